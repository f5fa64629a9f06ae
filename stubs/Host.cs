// Stand-in for part of the Unity engine, written for this project: the player loop and the scene, with the
// host-facing API the example and the tests use (load a scene, run frames, find objects, read the printed lines).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine;

public static class Host
{
    public const float FixedStep = 0.02f;

    internal static readonly List<GameObject> objects = new List<GameObject>();   // creation order
    internal static readonly List<GameObject> roots = new List<GameObject>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    static readonly List<Invocation> invokes = new List<Invocation>();
    static readonly List<Object> toDestroy = new List<Object>();
    internal static bool building, loading, inFrame, endOfFrame;
    internal static int frame;          // the running frame, or the last one between frames
    internal static double now;         // the game's time, in seconds
    static string pendingScene;

    public static readonly Dictionary<string, Action> SceneLoaders = new Dictionary<string, Action>();
    public static bool QuitRequested;
    public static readonly List<string> Lines = new List<string>();
    public static readonly List<Exception> Exceptions = new List<Exception>();   // game exceptions, logged as Unity does

    // One line for the player's eyes and ears: to the console and to Lines.
    public static void Print(string line)
    {
        Console.Out.WriteLine(line);
        Lines.Add(line);
    }

    static Type Outer(Type t) => t.Name.StartsWith("<") && t.DeclaringType != null ? Outer(t.DeclaringType) : t;
    // "<Method>d__7" (an iterator) or "<Method>b__0" (a lambda): Method.
    internal static string Clean(string n) => n.StartsWith("<") && n.IndexOf('>') > 1 ? n.Substring(1, n.IndexOf('>') - 1) : n;

    internal static void Show(string line) { if (!building) Print(line); }
    internal static string OneLine(object o) => (o?.ToString() ?? "Null").Replace("\r\n", "\n").Replace("\n", "\\n");

    // An exception of the game's code: logged (with the game method it came from) and play goes on, as in Unity.
    public static void Report(Exception e)
    {
        Exceptions.Add(e);
        var m = new StackTrace(e).GetFrames().Select(f => f.GetMethod())
            .FirstOrDefault(x => x?.DeclaringType is { } d && d.Assembly != typeof(Host).Assembly && !(d.Namespace ?? "").StartsWith("System"));
        var at = m == null ? "" : $" (in {Outer(m.DeclaringType).Name}.{Clean(m.Name.StartsWith("<") ? m.Name : m.DeclaringType.Name.StartsWith("<") ? m.DeclaringType.Name : m.Name)})";
        Print($"Error: {e.GetType().Name}: {OneLine(e.Message)}{at}");
    }

    // Replaces the scene: every object goes at once (no messages), then build() makes the new one with every
    // field set, then Awake/OnEnable run on the active objects in creation order, then its first frame runs.
    public static void LoadScene(string name, Action build)
    {
        foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
        foreach (var c in coroutines) c.done = true;
        objects.Clear(); roots.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
        pendingScene = null;
        Input.Reset();
        Print("Scene: " + name);
        building = true;
        try { build?.Invoke(); } finally { building = false; }
        loading = true;
        try
        {
            foreach (var g in objects.ToArray())
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && g.activeInHierarchy) mb.Wake();
        }
        finally { loading = false; }
        Frame();   // the scene's first frame: Start runs before any input reaches it, as in Unity
    }

    internal static void RequestScene(string name)
    {
        if (!SceneLoaders.ContainsKey(name))
            Print($"Error: Scene '{name}' couldn't be loaded because it has not been added to the build settings");
        else if (inFrame || loading) pendingScene = name;
        else LoadScene(name, SceneLoaders[name]);
    }

    public static void Frame()
    {
        frame++;
        now += FixedStep;
        inFrame = true;
        endOfFrame = false;
        try
        {
            foreach (var mb in Behaviours())
                if (Running(mb) && !mb.started) { mb.started = true; Msg.Send(mb, "Start"); }
            foreach (var mb in Behaviours()) if (mb.started && Running(mb)) Msg.Send(mb, "FixedUpdate");
            Resume(Coroutine.Kind.Fixed);
            foreach (var mb in Behaviours()) if (mb.started && Running(mb)) Msg.Send(mb, "Update");
            Resume(Coroutine.Kind.Frame);
            RunInvokes();
            endOfFrame = true;
            Resume(Coroutine.Kind.EndOfFrame);
            for (int k = 0; k < toDestroy.Count; k++) DestroyNow(toDestroy[k]);
            toDestroy.Clear();
        }
        finally
        {
            inFrame = false;
            Input.EndFrame();
        }
        if (pendingScene is { } n) { pendingScene = null; LoadScene(n, SceneLoaders[n]); }
    }

    // round(seconds / 0.02) frames, at least one.
    public static void Wait(float seconds)
    {
        int n = Math.Max(1, (int)Math.Round(seconds / FixedStep));
        for (int i = 0; i < n && !QuitRequested; i++) Frame();
    }

    // Names from a scene root joined by '/', inactive objects too; null if none.
    public static GameObject Find(string path)
    {
        var parts = path.Split('/');
        foreach (var r in roots) if (Walk(r.transform, parts, 0) is { } g) return g;
        return null;
    }

    static GameObject Walk(Transform t, string[] parts, int i)
    {
        if (t.name != parts[i]) return null;
        if (i == parts.Length - 1) return t.gameObject;
        foreach (var ch in t.children) if (Walk(ch, parts, i + 1) is { } g) return g;
        return null;
    }

    public static string PathOf(GameObject g)
    {
        var names = new List<string>();
        for (var t = g.transform; t is not null; t = t.parent) names.Insert(0, t.name);
        return string.Join("/", names);
    }

    internal static void Register(GameObject g) { objects.Add(g); roots.Add(g); }

    static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
    static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;

    static void Resume(Coroutine.Kind phase)
    {
        foreach (var c in coroutines.ToArray()) if (c.Ready(phase)) c.Step();
        coroutines.RemoveAll(c => c.done);
    }

    internal static void ActivationChanged(GameObject g, bool on) { if (!building) Cascade(g, on); }

    // Activation: first Awake (or OnEnable again) on the object and its active children, parent first.
    // Deactivation: the coroutines of every behaviour there stop (Unity).
    static void Cascade(GameObject g, bool on)
    {
        if (on && !g.activeInHierarchy) return;
        foreach (var c in g.components.ToArray())
        {
            if (c.destroyed || c is not Behaviour b) continue;
            if (on && b is MonoBehaviour mb && !mb.awoken) mb.Wake();
            else if (b.enabled) b.Toggled(on);
            if (!on && b is MonoBehaviour m) m.StopAllCoroutines();
        }
        foreach (var ch in g.transform.children.ToArray()) if (ch.gameObject.activeSelf) Cascade(ch.gameObject, on);
    }

    internal static void DestroyLater(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }

    static void DestroyNow(Object o)
    {
        if (o.destroyed) return;
        if (o is GameObject g)
        {
            if (g.activeInHierarchy) Cascade(g, false);
            if (g.transform.parent is { } p) p.children.Remove(g.transform); else roots.Remove(g);
            Kill(g);
        }
        else if (o is Transform) Print("Error: Destroying the transform component is not allowed.");
        else if (o is Component c)
        {
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) b.Toggled(false);
            c.gameObject.components.Remove(c);
            KillComponent(c);
        }
        else o.destroyed = true;
    }

    static void Kill(GameObject g)
    {
        g.destroyed = true;
        objects.Remove(g);
        foreach (var c in g.components) KillComponent(c);
        foreach (var ch in g.transform.children) Kill(ch.gameObject);
    }

    static void KillComponent(Component c)
    {
        c.destroyed = true;
        if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); CancelInvokes(mb, null); }
    }

    // rate <= 0: once; frame: not run again in that frame.
    class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public int frame; public bool dead; }

    internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate) =>
        invokes.Add(new Invocation { owner = mb, method = method, due = now + time, rate = rate, frame = frame });

    internal static void CancelInvokes(MonoBehaviour mb, string method)
    {
        foreach (var i in invokes) if (i.owner == (object)mb && (method == null || i.method == method)) i.dead = true;
    }

    // Invokes go on while the behaviour is disabled or its object inactive (Unity); they end with the behaviour.
    static void RunInvokes()
    {
        foreach (var i in invokes.ToArray())
        {
            if (i.dead || i.frame >= frame || now + 1e-4 < i.due) continue;
            i.frame = frame;
            if (i.rate > 0) i.due += i.rate; else i.dead = true;
            var m = Msg.Find(i.owner.GetType(), i.method, false);
            if (m == null) Print($"Error: Trying to Invoke method: {i.owner.GetType().Name}.{i.method} couldn't be called.");
            else Msg.Call(i.owner, m, null);
        }
        invokes.RemoveAll(i => i.dead);
    }
}
