/// <summary>
/// Destroys its own game object deadTime seconds after Awake runs.
/// </summary>
public class KillScript : UnityEngine.MonoBehaviour
{
	public float deadTime;

	public void Awake () => UnityEngine.Object.Destroy(gameObject, deadTime);
}
