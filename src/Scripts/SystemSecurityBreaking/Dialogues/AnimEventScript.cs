using UnityEngine;

public class AnimEventScript : MonoBehaviour {

    public static EventManager MyEventScript;

    /// <summary>
    /// Evento al final de las animaciones de Matt: sigue la línea de eventos.
    /// </summary>
    public void AnimationEnd()
    {
        MyEventScript.SetPauseAnim(false);
    }
}
