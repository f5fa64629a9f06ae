/*
 * Static helpers whose only effect is writing a message to Debug.Log.
 */
using UnityEngine;

public static class BorrarLuego {

    public static void prueba(string chain)
    {
        Debug.Log(chain);
    }

    public static void prueba2()
    {
        Debug.Log("Dialogo");
    }
}
