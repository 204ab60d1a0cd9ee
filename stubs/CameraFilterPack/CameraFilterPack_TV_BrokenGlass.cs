// Stand-in for Camera Filter Pack's TV_BrokenGlass effect: a plain stand-in; only its enabled flag.
using UnityEngine;

public class CameraFilterPack_TV_BrokenGlass : MonoBehaviour
{
}
