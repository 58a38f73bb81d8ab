/// <summary>
/// The enemies object starts inactive and is activated when any collider enters this trigger.
/// </summary>
public class door_open : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject enemies;

	public void Start () { enemies.SetActive(false); }

	public void OnTriggerEnter () { enemies.SetActive(true); }
}
