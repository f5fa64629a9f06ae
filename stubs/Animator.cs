// Stand-in for part of the Unity engine, written for this project: Animator. No animation runs; it remembers the
// state last played (CurrentState, for the host) and its bools. Play prints "Anim <path>: <state>".
using System.Collections.Generic;

namespace UnityEngine;

public class Animator : Behaviour
{
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

    // The state last played; a scene builder may set the default state.
    public string CurrentState { get; set; }
    public IReadOnlyDictionary<string, bool> Bools => bools;

    public void Play(string stateName) => Play(stateName, -1);

    /// <summary>
    /// The layer is ignored, unlike Unity.
    /// </summary>
    public void Play(string stateName, int layer)
    {
        CurrentState = stateName;
        Host.Show($"Anim {Host.PathOf(gameObject)}: {stateName}");
    }

    public void SetBool(string name, bool value) => bools[name] = value;
}
