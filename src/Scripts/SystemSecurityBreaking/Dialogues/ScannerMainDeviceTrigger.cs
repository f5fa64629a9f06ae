/*
 * Clicking this object's collider outside scanner mode opens either the generator canvases with
 * the wave launched or the main device panel, then sets MainDeviceOpen and enters interface mode.
 */
using UnityEngine;

/// <summary>
/// Abre la máquina central al pulsarla fuera del modo escaner.
/// </summary>
public class ScannerMainDeviceTrigger : Manager {

    public static bool MainDeviceOpen;
    public OndaSin Onda;

    void Update()
    {
        // MainDeviceOpen blocks further clicks until other code resets it.
        if (Input.GetMouseButtonDown(0) && !PlayerScript.ScannerMode && !MainDeviceOpen)
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider && hit.collider.gameObject == gameObject)
            {
                // The generator wins if both flags are set; with neither, returning keeps
                // MainDeviceOpen false so a later click retries.
                if (PlayerScript.CanGenerator)
                {
                    _EventManager.CanvasGenerator.SetActive(true);
                    _EventManager.CanvasGenerator2.SetActive(true);
                    Onda.Launch();
                }
                else if (PlayerScript.CanMainDevice)
                {
                    _EventManager.MainDevicePanel.SetActive(true);
                }
                else
                {
                    return;
                }
                MainDeviceOpen = true;
                _EventManager.InterfaceModeOn();
            }
        }
    }
}
