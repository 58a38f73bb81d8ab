// Stand-in for the standard assets' free-look camera: the game only enables it.
namespace UnityStandardAssets.Cameras {
	public class FreeLookCam : UnityEngine.MonoBehaviour { }
}
