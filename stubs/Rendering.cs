// Stand-in for part of the Unity engine, written for this project: Sprite and LineRenderer (nothing is drawn).
namespace UnityEngine;

using System;

public class Sprite : Object
{
    public Sprite(string name) { this.name = name; }
}

public class LineRenderer : Component
{
    Vector3[] points = new Vector3[2];   // a new line has 2 positions, as in Unity

    public int positionCount { get => points.Length; set => Array.Resize(ref points, Math.Max(0, value)); }
    // Copies as many positions as positionCount holds (Unity).
    public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
    public Vector3 GetPosition(int index) => points[index];
}
