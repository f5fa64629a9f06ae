/*
 * In scanner mode, a left click on an object plays its Escaner animation, shows the scanner text
 * panel and sends the object's name to PlayerScript.SendScann. ObjectActivate blocks further scans
 * until CloseScannerTextPanel clears it.
 */
using UnityEngine;

/// <summary>
/// Escanea los objetos de la escena con el modo escaner.
/// </summary>
public class ScannerObjectTrigger : Manager {

    public static Animator CurrentAnimator;
    public static bool ObjectActivate;
    public static bool CanScannObjects;
    public GameObject PanelTextScanner;

    void Awake()
    {
        _ScannerObjectTrigger = this;
    }

    void Update()
    {
        if (PlayerScript.ScannerMode && PlayerScript.PlayerActivate && !ObjectActivate && Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider)
            {
                string scanned = hit.collider.name;
                // Objects are matched by collider name: anything when CanScannObjects is set,
                // otherwise only Matt while FirsMattScan or MaquinaCentral while ScanMainDevice.
                if (CanScannObjects || (scanned == "Matt" && EventManager.FirsMattScan) || (scanned == "MaquinaCentral" && EventManager.ScanMainDevice))
                {
                    // The hit object needs an Animator; without one, Play is called on null.
                    CurrentAnimator = hit.collider.GetComponent<Animator>();
                    CurrentAnimator.Play("Escaner");
                    ObjectActivate = true;
                    PanelTextScanner.SetActive(true);
                    PlayerScript.SendScann(scanned);
                }
            }
        }
    }

    public void CloseScannerTextPanel()
    {
        PanelTextScanner.SetActive(false);
        ObjectActivate = false;
    }

    public void ActivateInformation()
    {
        _EventManager.CanvasClarisseInformation.SetActive(true);
    }
}
