// Stand-in for part of the Unity engine, written for this project: UnityEngine.GameObject.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    bool active = true;

    public string tag = "Untagged";
    public Transform transform { get; }

    public GameObject(string name) : this(name, Type.EmptyTypes) { }

    // typeof(RectTransform) among the types gives the object a RectTransform as its transform, as in Unity.
    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        types ??= Type.EmptyTypes;
        transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
        transform.go = this;
        components.Add(transform);
        Host.Register(this);
        foreach (var t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (active == value) return;
        bool was = activeInHierarchy;
        active = value;
        if (was != activeInHierarchy) Host.ActivationChanged(this, !was);
    }

    public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
    public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }

    // Self first, then the children depth-first; only active objects unless includeInactive (Unity).
    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
        if (!includeInactive && !activeInHierarchy) return default;
        var c = GetComponent<T>();
        if (c != null) return c;
        foreach (var ch in transform.children)
        {
            var r = ch.gameObject.GetComponentInChildren<T>(includeInactive);
            if (r != null) return r;
        }
        return default;
    }

    public T GetComponentInParent<T>()
    {
        for (var t = transform; t is not null; t = t.parent)
        {
            var c = t.gameObject.GetComponent<T>();
            if (c != null && t.gameObject.activeInHierarchy) return c;
        }
        return default;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type)) return GetComponent(type);   // the constructor makes the transform
        var c = (Component)Activator.CreateInstance(type);
        c.go = this;
        components.Add(c);
        if (c is MonoBehaviour mb && !Host.building && activeInHierarchy) mb.Wake();
        return c;
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        foreach (var g in Host.objects) if (g.tag == tag && g.activeInHierarchy) return g;
        return null;
    }

    public void SendMessage(string methodName) => Send(methodName, null, false);
    public void SendMessage(string methodName, object value) => Send(methodName, value, true);

    // Calls the method (public or private, on the class or a base) on every MonoBehaviour of this object, enabled
    // or not; inactive objects get no messages (Unity). A string value is converted to the parameter's type.
    void Send(string m, object value, bool hasValue)
    {
        if (!activeInHierarchy) { Host.Print($"Error: SendMessage {m}: {Host.PathOf(this)} is inactive"); return; }
        bool any = false;
        foreach (var c in components.ToArray())
        {
            if (c is not MonoBehaviour mb || Msg.Find(mb.GetType(), m, true) is not MethodInfo mi) continue;
            any = true;
            var ps = mi.GetParameters();
            if (ps.Length == 1 && !hasValue) { Host.Print($"Error: {mb.GetType().Name}.{m} requires 1 parameter"); continue; }
            object[] args;
            try { args = ps.Length == 0 ? null : new[] { Msg.Arg(value, ps[0].ParameterType) }; }
            catch (Exception e) { Host.Report(e); continue; }
            Msg.Call(mb, mi, args);
        }
        if (!any) Host.Print($"Error: SendMessage {m} has no receiver! ({Host.PathOf(this)})");
    }
}
