/// <summary>
/// Door and gem start shown and the ring hidden; entering this trigger hides door and gem and shows
/// the ring.
/// </summary>
public class Gem_collect : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject door;
	public UnityEngine.GameObject gem;
	public UnityEngine.GameObject ring;

	public void Start ()
	{
		door.SetActive(true);
		gem.SetActive(true);
		ring.SetActive(false);
	}

	public void OnTriggerEnter ()
	{
		door.SetActive(false);
		gem.SetActive(false);
		ring.SetActive(true);
	}
}
