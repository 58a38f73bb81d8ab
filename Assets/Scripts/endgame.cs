/// <summary>
/// Reloads the current level when a collider named "main player" enters this trigger; other
/// colliders are ignored.
/// </summary>
public class endgame : UnityEngine.MonoBehaviour
{
	public void Start ()
	{
	}

	public void OnTriggerEnter ( UnityEngine.Collider other )
	{
		if(other.name == "main player") UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
	}
}
