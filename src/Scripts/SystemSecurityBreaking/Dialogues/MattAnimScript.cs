using UnityEngine;

public class MattAnimScript : MonoBehaviour {

    /// <summary>
    /// Para la línea de eventos hasta que acabe la animación de Matt.
    /// </summary>
    public void StopTimeLine()
    {
        Manager._EventManager.SetPauseAnim(true);
    }
}
