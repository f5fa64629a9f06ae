using UnityEngine;

/// <summary>
/// Glitch del panel negro: filtro de la cámara y su sonido.
/// </summary>
public class Glitch : MonoBehaviour {

    public void ActivateGlitch()
    {
        ActivateGlitchWithoutSound();
        GetComponent<AudioSource>().Play();
    }

    public void ActivateGlitchWithoutSound()
    {
        Camera.main.GetComponent<CameraFilterPack_FX_Glitch1>().enabled = true;
    }

    public void DesactivateGlitch()
    {
        Camera.main.GetComponent<CameraFilterPack_FX_Glitch1>().enabled = false;
        GetComponent<AudioSource>().Stop();
    }
}
