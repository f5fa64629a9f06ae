// Stand-in for part of the Unity engine, written for this project: UnityEngine.MonoBehaviour (message methods found
// by name, coroutines, Invoke) and the reflection helper that calls the game's message methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    // Awake, then OnEnable if enabled (Unity runs Awake even for a disabled component of an active object).
    internal void Wake()
    {
        awoken = true;
        Msg.Send(this, "Awake");
        if (enabled && !destroyed) Msg.Send(this, "OnEnable");
    }

    internal override void Toggled(bool running)
    {
        // Only OnEnable: no OnDisable is ever sent here, while Unity sends it on disabling or
        // deactivation.
        if (awoken && running) Msg.Send(this, "OnEnable");
    }

    public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
    public Coroutine StartCoroutine(string methodName)
    {
        var c = StartCoroutine((IEnumerator)Msg.Call(this, Msg.Find(GetType(), methodName, false), null));
        if (c != null) c.method = methodName;
        return c;
    }

    public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }
    public void StopCoroutine(IEnumerator routine) => Stop(c => ReferenceEquals(c.routine, routine));
    // Stops this behaviour's running coroutines started by that name (Unity: not those started from an IEnumerator).
    public void StopCoroutine(string methodName) => Stop(c => c.method == methodName);
    public void StopAllCoroutines() => Stop(c => true);

    void Stop(Predicate<Coroutine> which)
    {
        foreach (var c in Host.coroutines) if (c.owner == (object)this && which(c)) c.done = true;
    }

    public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, -1);

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        if (repeatRate <= 0.00001f) throw new ArgumentException("Invoke repeat rate has to be larger than 0.00001F");
        Host.AddInvoke(this, methodName, time, repeatRate);
    }

    public void CancelInvoke() => Host.CancelInvokes(this, null);
    public void CancelInvoke(string methodName) => Host.CancelInvokes(this, methodName);
}

static class Msg
{
    static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

    // The most derived method of that name (public or private), with no parameter (or one when oneArg).
    internal static MethodInfo Find(Type type, string name, bool oneArg)
    {
        if (cache.TryGetValue((type, name, oneArg), out var m)) return m;
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var mi in t.GetMethods(all))
                if (mi.Name == name && !mi.ContainsGenericParameters && mi.GetParameters().Length <= (oneArg ? 1 : 0)) { m = mi; break; }
        return cache[(type, name, oneArg)] = m;
    }

    internal static object Call(object target, MethodInfo m, object[] args)
    {
        try { return m.Invoke(target, args); }
        catch (TargetInvocationException e) { Host.Report(e.InnerException ?? e); }
        return null;
    }

    // A message such as Awake or Update; a message method returning IEnumerator (e.g. IEnumerator Start) becomes a coroutine.
    internal static void Send(MonoBehaviour mb, string name)
    {
        var m = Find(mb.GetType(), name, false);
        if (m != null && Call(mb, m, null) is IEnumerator e) mb.StartCoroutine(e);
    }

    // Converts a typed argument: "3" to int, "0.5" to float, "true" to bool, an enum name, or a path to a
    // GameObject / Component (an object reference, as an event's argument in the editor).
    internal static object Arg(object v, Type t)
    {
        if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t.IsInstanceOfType(v)) return v;
        if (v is string s)
        {
            if (t == typeof(GameObject)) return Host.Find(s);
            if (typeof(Component).IsAssignableFrom(t)) return Host.Find(s)?.GetComponent(t);
            if (t.IsEnum) return Enum.Parse(t, s, true);
        }
        return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
    }
}
