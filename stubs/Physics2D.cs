// Stand-in for part of the Unity engine, written for this project: 2D raycasts against box colliders.
// Simplified: a box is axis-aligned and centred on its transform's world position; rotation, scale and offset are
// not applied.
using System;

namespace UnityEngine;

public struct RaycastHit2D
{
    public Collider2D collider;
}

public class Collider2D : Behaviour { }

public class BoxCollider2D : Collider2D
{
    public Vector2 size { get; set; } = Vector2.one;
}

public static class Physics2D
{
    // The nearest enabled collider on an active object along the ray (no length limit). A ray starting inside a
    // box hits it at distance 0 (Unity's queriesStartInColliders). A zero direction returns the collider under
    // the point: the smallest one, and of equal ones the last created (drawn on top).
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
    {
        var d = direction.normalized;
        bool pick = d == Vector2.zero;
        BoxCollider2D best = null;
        float bestKey = float.MaxValue;
        foreach (var g in Host.objects)
        {
            if (!g.activeInHierarchy) continue;
            foreach (var c in g.components)
            {
                if (c is not BoxCollider2D box || !box.enabled) continue;
                Vector2 centre = box.transform.position, half = new Vector2(Math.Abs(box.size.x), Math.Abs(box.size.y)) / 2;
                Vector2 min = centre - half, max = centre + half;
                float key;
                if (pick)
                {
                    if (origin.x < min.x || origin.x > max.x || origin.y < min.y || origin.y > max.y) continue;
                    key = half.x * half.y;
                }
                else if (!Hit(origin, d, min, max, out key)) continue;
                if (key <= bestKey) { best = box; bestKey = key; }
            }
        }
        if (best is null) return default;
        return new RaycastHit2D { collider = best };
    }

    static bool Hit(Vector2 o, Vector2 d, Vector2 min, Vector2 max, out float entry)
    {
        entry = 0;
        float exit = float.MaxValue;
        return Slab(o.x, d.x, min.x, max.x, ref entry, ref exit) && Slab(o.y, d.y, min.y, max.y, ref entry, ref exit);
    }

    // Narrows the ray's interval [entry, exit] to the box's slab on one axis.
    static bool Slab(float o, float d, float min, float max, ref float entry, ref float exit)
    {
        if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
        float t1 = (min - o) / d, t2 = (max - o) / d;
        entry = Math.Max(entry, Math.Min(t1, t2));
        exit = Math.Min(exit, Math.Max(t1, t2));
        return entry <= exit;
    }
}
