// Stand-in for part of the Unity engine, written for this project: Vector2, Vector3, Quaternion, Mathf, Random, Color.
using System;
using System.Globalization;

namespace UnityEngine;

/// <summary>
/// Small value types and math helpers for the engine's vectors, rotations, angles, random numbers
/// and colours, each operation computed directly on the fields.
/// </summary>
public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 one => new Vector2(1, 1);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 right => new Vector2(1, 0);

    public float sqrMagnitude => x * x + y * y;
    public float magnitude => (float)Math.Sqrt(sqrMagnitude);
    public Vector2 normalized { get { var v = this; v.Normalize(); return v; } }
    public void Normalize() { float m = magnitude; this = m > 1e-5f ? this / m : zero; }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    // Approximate, as Unity: equal when the difference's squared length is under 1e-10.
    public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public override bool Equals(object o) => o is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
    public override int GetHashCode() => HashCode.Combine(x, y);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
}

/// <summary>
/// Unlike Unity's Vector3, this stub defines no == or != operator, so two Vector3 values compare
/// only through Equals, which is exact.
/// </summary>
public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);

    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => (float)Math.Sqrt(sqrMagnitude);
    public void Normalize() { float m = magnitude; this = m > 1e-5f ? this / m : zero; }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    public override bool Equals(object o) => o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
    public override int GetHashCode() => HashCode.Combine(x, y, z);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public struct Quaternion
{
    public float x, y, z, w;
    // Stored as given, not normalized (the game builds e.g. Quaternion(0, 0, 90, -90)).
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Quaternion Inverse(Quaternion q)
    {
        float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
        return n < 1e-20f ? identity : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }

    // Degrees; Unity's order: z first, then x, then y.
    public static Quaternion Euler(float x, float y, float z)
    {
        double h = Math.PI / 360;
        Quaternion Axis(float ax, float ay, float az, float deg) =>
            new Quaternion(ax * (float)Math.Sin(deg * h), ay * (float)Math.Sin(deg * h), az * (float)Math.Sin(deg * h), (float)Math.Cos(deg * h));
        return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
    }

    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

    // Degrees in 0..360, from the normalized quaternion (zero for a zero quaternion).
    public Vector3 eulerAngles
    {
        get
        {
            double n = Math.Sqrt(x * x + y * y + z * z + w * w);
            if (n < 1e-10) return Vector3.zero;
            double qx = x / n, qy = y / n, qz = z / n, qw = w / n;
            double ex = Math.Asin(Math.Clamp(2 * (qw * qx - qy * qz), -1, 1));
            double ey = Math.Atan2(2 * (qw * qy + qx * qz), 1 - 2 * (qx * qx + qy * qy));
            double ez = Math.Atan2(2 * (qw * qz + qx * qy), 1 - 2 * (qx * qx + qz * qz));
            float Deg(double r) { double d = r * 180 / Math.PI % 360; return (float)(d < 0 ? d + 360 : d + 0.0); }   // + 0.0: no -0
            return new Vector3(Deg(ex), Deg(ey), Deg(ez));
        }
    }
}

/// <summary>
/// DeltaAngle here returns -180 for an exact half turn: from 0 to 180 gives (180 + 540) % 360 - 180
/// = -180, where Unity returns 180.
/// </summary>
public static class Mathf
{
    public const float PI = (float)Math.PI;
    public const float Rad2Deg = 180f / PI;
    public static float Abs(float f) => Math.Abs(f);
    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    // The shortest turn from one angle to another, in -180..180 degrees.
    public static float DeltaAngle(float current, float target) => (float)(((target - current) % 360 + 540) % 360 - 180);
}

public static class Random
{
    static System.Random rng = new System.Random();
    // min inclusive, max exclusive; min when max <= min (Unity).
    public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
    /// <summary>
    /// NextDouble is always below 1, so this float Range never returns max, while Unity's float
    /// Range can return max.
    /// </summary>
    public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color white => new Color(1, 1, 1, 1);

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}
