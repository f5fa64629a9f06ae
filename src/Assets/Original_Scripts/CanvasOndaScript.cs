/*
 * Closing hides this object and Canvas2, clears the static device-open flag, then leaves interface
 * mode.
 */
using UnityEngine;

public class CanvasOndaScript : Manager{
    public GameObject Canvas2;

    public void Close()
    {
        gameObject.SetActive(false);
        Canvas2.SetActive(false);
        ScannerMainDeviceTrigger.MainDeviceOpen = false;

        _EventManager.InterfaceModeOff();
    }
}
