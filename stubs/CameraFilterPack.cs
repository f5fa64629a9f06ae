// Stand-in for the Camera Filter Pack asset (a bought Unity asset of image effects), written for this project.
// The effects are rendering; the game only switches them on and off (enabled).
using UnityEngine;

public class CameraFilterPack_TV_VHS_Rewind : MonoBehaviour { }

public class CameraFilterPack_FX_Glitch1 : MonoBehaviour { }

public class CameraFilterPack_Color_RGB : MonoBehaviour { }
