using UnityEngine;

/// <summary>
/// Resalta las partes de la máquina central mientras se leen sus líneas.
/// </summary>
public class MaquinaCentralSelection : Manager {

    public GameObject[] Parts;

    void Awake()
    {
        _MaquinaCentralScript = this;
    }

    public void Explication(int n)
    {
        if (n >= 0)
        {
            Parts[n].SetActive(true);
        }
    }

    public void ExitExplication(int n)
    {
        if (n >= 0)
        {
            Parts[n].SetActive(false);
        }
    }
}
