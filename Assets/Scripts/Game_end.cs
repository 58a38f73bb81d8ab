/// <summary>
/// Hides the door and particles at start, then shows both once any collider enters this trigger.
/// </summary>
public class Game_end : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject door;
	public UnityEngine.GameObject Particles;

	public void Start ()
	{
		door.SetActive(false);
		Particles.SetActive(false);
	}

	public void OnTriggerEnter ()
	{
		door.SetActive(true);
		Particles.SetActive(true);
	}
}
