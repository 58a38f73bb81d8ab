/*
 * Snaps a vertical scroll list so one button settles at a centre marker. Each frame it measures
 * every button's world-space vertical distance to the centre and, unless Goto has fixed a target,
 * takes the nearest as minButtonNum. It then halts slow scrolling and, when no drag is in
 * progress, eases Content toward that button. StartDrag and EndDrag must be called from drag
 * events; LevelSelection reads minButtonNum. At least two buttons are required, because button
 * spacing is read from bttn[0] and bttn[1].
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnap : MonoBehaviour {

	public RectTransform Content;
	public Button[] bttn;
	public RectTransform center;
	public float[] distance;
	public float[] distReposition;
	private bool dragging = false;
	private int bttnDistance;
	public int minButtonNum;
	public int currentbtn;
	private int bttnLength;
	private bool messagesend;
	private GameManager gm;
    private bool targetnearestbutton = true;

    // Use this for initialization
    void Start ()
    {
		// Throws if no object named GameManager with a GameManager component exists.
		gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		bttnLength = bttn.Length;
		distance = new float[bttnLength];
		distReposition = new float[bttnLength];
		bttnDistance = (int)Mathf.Abs (bttn [1].GetComponent<RectTransform> ().anchoredPosition.y - bttn [0].GetComponent<RectTransform> ().anchoredPosition.y);
	}

	void Update ()
    {
        for (int a = 0; a < bttn.Length; a++)
        {
            distReposition[a] = center.GetComponent<RectTransform>().position.y - bttn[a].GetComponent<RectTransform>().position.y;
            distance[a] = Mathf.Abs(distReposition[a]);
		}

        if (targetnearestbutton)
        {
            float minDistance = Mathf.Min(distance);
            for (int a = 0; a < bttn.Length; a++)
            {
                // On ties the loop keeps the last matching index.
                if (minDistance == distance[a])
                {
                    minButtonNum = a;
                }
            }
        }
		// Speeds under 100 units per second are zeroed so leftover inertia stops and the snap
		// takes over.
		if (100 > Mathf.Abs (GetComponent<ScrollRect> ().velocity.y)) {
			GetComponent<ScrollRect> ().velocity = Vector2.zero;
		}

		if (!dragging)
        {
            LerpToBttn (-bttn [minButtonNum].GetComponent<RectTransform> ().anchoredPosition.y);
		}
	}

	void LerpToBttn (float position)
    {
		// Each frame covers 10 × deltaTime of the remaining gap, about a sixth at 60 fps.
		float newY = Mathf.Lerp (Content.anchoredPosition.y, position, Time.deltaTime * 10f);
		// Jumps to the target inside 5 units so the easing ends: target -300 from -280 gives about
		// -283.3, within 5, so -300.
		if (Mathf.Abs (position - newY) < 5) {
			newY = position;
		}

		if (Mathf.Abs (newY) >= Mathf.Abs (position) - 3 && Mathf.Abs (newY) <= Mathf.Abs (position) + 3) {
			if (!messagesend) {
				messagesend = true;
			}
		}

		Content.anchoredPosition = new Vector2 (Content.anchoredPosition.x, newY);
	}

	public void StartDrag()
    {
        messagesend = false;
        dragging = true;
        targetnearestbutton = true;
    }

	public void EndDrag()
	{
		dragging = false;
    }

    public void Goto(int btn)
    {
        // Stops nearest-button tracking so the chosen index holds until the next StartDrag turns
        // it back on.
        targetnearestbutton = false;
        minButtonNum = btn;
        currentbtn = minButtonNum;
        messagesend = true;
    }

	public void onMove(){
		
	}

	/// <summary>
	/// Rebuilds the list from Content's first length children; length must not exceed the child
	/// count.
	/// </summary>
	public void buttonLength(int length)
    {
		bttn = new Button[length];
		for (int a = 0; a < bttn.Length; a++) {
			bttn [a] = Content.transform.GetChild (a).GetComponent<Button> ();
		}
		bttnLength = bttn.Length;
		distance = new float[bttnLength];
		distReposition = new float[bttnLength];
		bttnDistance = (int)Mathf.Abs (bttn [1].GetComponent<RectTransform> ().anchoredPosition.y - bttn [0].GetComponent<RectTransform> ().anchoredPosition.y);
	}
}
