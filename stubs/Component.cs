// Stand-in for part of the Unity engine, written for this project: UnityEngine.Component and Behaviour.
namespace UnityEngine;

public class Component : Object
{
    internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public string tag { get => go.tag; set => go.tag = value; }
    public override string name { get => go.name; set => go.name = value; }

    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
}

public class Behaviour : Component
{
    bool on = true;

    public bool enabled
    {
        get => on;
        set
        {
            if (on == value) return;
            on = value;
            if (!Host.building && go.activeInHierarchy) Toggled(value);
        }
    }

    // Called when the behaviour starts or stops running (enabled changed, or its object (de)activated).
    internal virtual void Toggled(bool running) { }
}
