// Stand-in for part of the Unity engine, written for this project: Transform and RectTransform.
// Simplified: the world position is the parent's world position plus localPosition (the parents' rotation and
// scale are not applied to positions); the world rotation is the parent's rotation * localRotation.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    Transform up;
    internal readonly List<Transform> children = new List<Transform>();   // sibling order

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Transform parent { get => up; set => SetParent(value); }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public Vector3 position
    {
        get => up is null ? localPosition : up.position + localPosition;
        set => localPosition = up is null ? value : value - up.position;
    }

    public Quaternion rotation
    {
        get => up is null ? localRotation : up.rotation * localRotation;
        set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
    }

    public Vector3 eulerAngles => rotation.eulerAngles;

    // Self space, as Unity's default.
    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

    public void SetParent(Transform p) => SetParent(p, true);

    // Appended as the last sibling; keeps the world position and rotation when worldPositionStays (Unity).
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (ReferenceEquals(p, up)) return;
        for (var t = p; t is not null; t = t.up) if (t == (object)this) return;
        Vector3 wp = position;
        Quaternion wr = rotation;
        bool was = gameObject.activeInHierarchy;
        if (up is null) Host.roots.Remove(gameObject); else up.children.Remove(this);
        up = p;
        if (p is null) Host.roots.Add(gameObject); else p.children.Add(this);
        if (worldPositionStays) { position = wp; rotation = wr; }
        if (was != gameObject.activeInHierarchy) Host.ActivationChanged(gameObject, !was);
    }

    // A direct child by name, or a path "a/b"; inactive children too.
    public Transform Find(string n)
    {
        Transform t = this;
        foreach (var part in n.Split('/'))
            if ((t = t.children.Find(c => c.name == part)) is null) return null;
        return t;
    }

    public Transform FindChild(string n) => Find(n);
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    // Anchors are not modelled: the anchored position is localPosition's x and y.
    public Vector2 anchoredPosition
    {
        get => localPosition;
        set => localPosition = new Vector3(value.x, value.y, localPosition.z);
    }
}
