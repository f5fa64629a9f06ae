// Stand-in for part of the Unity engine, written for this project: Camera.
namespace UnityEngine;

public class Camera : Behaviour
{
    // The first enabled camera on an active object tagged "MainCamera" (creation order).
    public static Camera main
    {
        get
        {
            foreach (var g in Host.objects)
                if (g.tag == "MainCamera" && g.activeInHierarchy)
                    foreach (var c in g.components) if (c is Camera cam && cam.enabled) return cam;
            return null;
        }
    }

    // Screen and world coordinates are the same here.
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}
