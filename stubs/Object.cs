// Stand-in for part of the Unity engine, written for this project: UnityEngine.Object (the base of every engine
// object, with Unity's "a destroyed object equals null" comparison) and the Header attribute.
using System;

namespace UnityEngine;

public class Object
{
    string _name;
    internal bool destroyed;

    public virtual string name { get => _name; set => _name = value; }

    // Deferred to the end of the frame, as in Unity (Host.Frame does it).
    public static void Destroy(Object obj) { if (obj) Host.DestroyLater(obj); }

    static bool IsNull(Object o) => (object)o == null || o.destroyed;
    public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);
    public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
    public override int GetHashCode() => base.GetHashCode();
    public override string ToString() => $"{name} ({GetType().Name})";
}

[AttributeUsage(AttributeTargets.Field)]
public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}
