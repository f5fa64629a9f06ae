// Stand-in for part of the Unity engine, written for this project: UnityEvent and UnityAction.
namespace UnityEngine.Events;

using System.Collections.Generic;

public delegate void UnityAction();

public class UnityEvent
{
    readonly List<UnityAction> calls = new List<UnityAction>();
    public void AddListener(UnityAction call) => calls.Add(call);
    public void Invoke() { foreach (var c in calls.ToArray()) c(); }
}
