/*
 * Drives the level-select screen. On start it sets the zero-based count of unlocked levels from
 * Preferences, plays the first music clip and shows a banner. Every physics step it enables the
 * start button only while the button snapped in ScrollRectSnap is at or below that count.
 * Selecting a level saves the snapped index, starts the game through LevelManager, then fades a
 * black screen in and out with DOTween while swapping cameras.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

public class LevelSelection : MonoBehaviour {

	public AudioClip BtnClickClip, bgm1, bgm2;
	public AudioSource srcBtnClick;
	public GameObject pleaseWait,mainMenu, levelSelection,movingcamera, maincamera,blackscreen;
	public Button start;
	public Button[] levels;
	public Sprite lockSprite;
	[Header("Multiple lock sprites")]
	public bool multipleLocks;
	public Sprite[] multipleLockSprite;

	public ScrollRectSnap scroll;
	public LevelManager levelmanager;

	int totalunlocked;


	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		// LevelUnlock is converted to a zero-based index: a value of 3 gives 2, so snapped buttons
		// 0 to 2 are playable.
		totalunlocked = Preferences.Instance.LevelUnlock-1;
		srcBtnClick.clip = bgm1;
        srcBtnClick.Play();
        ZalrefenSdk.Instance.ShowBanner();



    }
    private void OnEnable()
    {
        // Start runs once, but OnEnable runs each time the panel is activated, so returning here
        // picks up levels unlocked since.
        totalunlocked = Preferences.Instance.LevelUnlock - 1;
    }

    void FixedUpdate () {

		if (scroll.minButtonNum <= totalunlocked) {
			start.interactable = true;
		}
		else
		{
			start.interactable = false;
		}
	}

	public void btn_back()
	{
		mainMenu.SetActive (true);
		levelSelection.SetActive (false);

	}

	public void btnSelectLevel (int levelNum)
	{
		startDialog ();
		// The stored level is the button snapped to the centre, not the levelNum argument.
		Preferences.Instance.Level = scroll.minButtonNum;
		levelmanager.StartGame ();
		// Fades to opaque in 0.25 s, swaps panels and cameras while hidden, then fades out over
		// 0.5 s; the SDK calls fire when that fade-out begins.
		blackscreen.GetComponent<Image> ().DOFade (1, 0.25f).OnComplete (() => {
			levelSelection.SetActive (false);
			movingcamera.SetActive(false);
			maincamera.SetActive(true);
			blackscreen.GetComponent<Image> ().DOFade (0, 0.5f).OnStart(() =>
				{
					ZalrefenSdk.Instance.ShowSequence(1);
					ZalrefenSdk.Instance.HideBanner();
				});
		});
		// Runs at once, before the tween callbacks above.
		srcBtnClick.clip = bgm2;
        srcBtnClick.Play();
    }

    public static void startDialog()
    {
    }
}
