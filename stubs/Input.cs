// Stand-in for part of the Unity engine, written for this project: Input (with setters for the host), KeyCode, Cursor.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Holds input the host feeds through the setters; Reset also clears axes and zeroes the pointer.
/// </summary>
public enum KeyCode
{
    Tab = 9, Return = 13, Escape = 27, Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    Mouse0 = 323, Mouse1, Mouse2,
}

// The host sets the input before a frame; downs and ups last that frame, axes and the pointer persist.
public static class Input
{
    static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
    static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static Vector3 mousePosition { get; set; }

    public static bool GetKeyDown(KeyCode key) =>
        keysDown.Contains(key) || key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2 && buttonsDown.Contains(key - KeyCode.Mouse0);
    public static bool anyKeyDown => keysDown.Count > 0 || buttonsDown.Count > 0;
    public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
    public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);
    /// <summary>
    /// An unset axis reads 0 here, unlike Unity, which throws for an undefined axis name.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;

    public static void SetKeyDown(KeyCode key) => keysDown.Add(key);
    public static void SetMouseButtonDown(int button) { buttonsDown.Add(button); }
    public static void SetMouseButtonUp(int button) { buttonsUp.Add(button); }
    public static void SetAxisRaw(string axisName, float value) => axes[axisName] = value;

    internal static void EndFrame() { keysDown.Clear(); buttonsDown.Clear(); buttonsUp.Clear(); }

    internal static void Reset()
    {
        EndFrame();
        axes.Clear();
        mousePosition = Vector3.zero;
    }
}

public static class Cursor
{
    public static bool visible { get; set; } = true;
}
