/// <summary>
/// The door starts active and is deactivated when any collider enters this trigger.
/// </summary>
public class Game_start : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject door;

	public void Start () { door.SetActive(true); }

	public void OnTriggerEnter () { door.SetActive(false); }
}
