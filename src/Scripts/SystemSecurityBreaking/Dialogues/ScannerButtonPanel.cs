/*
 * Slides the side panel in on pointer enter and out on exit, holding it in while DialogueOn is
 * set; entering also clears EventManager._NextDay during SystemSecurity.
 */
using UnityEngine;

/// <summary>
/// Panel lateral de Clarisse.
/// </summary>
public class ScannerButtonPanel : Manager {

    public static bool DialogueOn;
    public GameObject ModuloIzquierda;
    public GameObject ScannerButton;

    void Awake()
    {
        _ScannerButtonPanel = this;
    }

    /// <summary>
    /// Static, so it needs Awake to have set _ScannerButtonPanel first.
    /// </summary>
    public static void LaunchButton()
    {
        _ScannerButtonPanel.ScannerButton.SetActive(true);
    }

    public void ActivarModuloIzquierda()
    {
        ModuloIzquierda.SetActive(true);
    }

    public void OnPointerEnter()
    {
        if (EventManager.SystemSecurity)
        {
            EventManager._NextDay = false;
        }
        GetComponent<Animator>().Play("PanelIn");
    }

    public void OnPointerExit()
    {
        if (!DialogueOn)
        {
            GetComponent<Animator>().Play("PanelOut");
        }
    }
}
