/*
 * Switches the VHS rewind filter on the main camera on or off.
 */
using UnityEngine;

public class Rewired : MonoBehaviour {

    public void ActivateRewire()
    {
        Camera.main.GetComponent<CameraFilterPack_TV_VHS_Rewind>().enabled = true;
    }

    public void DesactivateRewire()
    {
        Camera.main.GetComponent<CameraFilterPack_TV_VHS_Rewind>().enabled = false;
    }
}
