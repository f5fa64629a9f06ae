/*
 * Drives one laser puzzle screen. Right clicks rotate the reflecting receptor under the cursor
 * until the puzzle is won. Launch starts all three beams and the power bar after half a second.
 * The other methods close the screen, return to the main device panel or rotate the crystal being
 * dragged.
 */
using UnityEngine;

public class LaserManager: Manager
{
    private RaycastHit2D ray;
    public LaserBeamScript laserBeam1, laserBeam2, laserBeam3;
    public PowerReceptor Power;
    public Transform PanelFiguras;
    /// <summary>
    /// Set by PowerReceptor.WinState; once true, right clicks stop rotating receptors.
    /// </summary>
    public static bool win = false;
    private Vector3[] FigurasPositions;

    void Start()
    {
        // Records the positions of PanelFiguras' children; at most ten fit.
        FigurasPositions = new Vector3[10];
        for (var i = 0; i < PanelFiguras.childCount; i++)
        {
            FigurasPositions[i] = PanelFiguras.GetChild(i).position;
        }
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            if (!win)
            {
                // A zero-direction cast works as a point test at the world position under the
                // mouse.
                ray = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                if (ray.collider)
                {
                    if (ray.collider.tag == "Receptor")
                    {
                        ray.collider.GetComponent<ReceptorLaser>().ChangeRotation();
                    }
                }
            }
        }
    }

    public void Launch()
    {
        Invoke("InvokeLaunch", 0.5f);
    }

    void InvokeLaunch()
    {
        laserBeam1.Launch();
        laserBeam2.Launch();
        laserBeam3.Launch();

        Power.LaunchPowerBar();
    }

    public void CloseLaserCanvas()
    {
        gameObject.SetActive(false);
        ScannerMainDeviceTrigger.MainDeviceOpen = false;
    }

    public void GoBack()
    {
        Manager._EventManager.MainDevicePanel.SetActive(true);
        gameObject.SetActive(false);
    }

    public void Rotate()
    {
        if (DragCristal.itemBeingDragged)
        {
            DragCristal.itemBeingDragged.GetComponent<DragCristal>().ChangeRotation();
        }
    }
}
