// Stand-in for part of the Unity engine, written for this project: coroutines (Coroutine and the yield instructions).
// Host.Frame resumes them: WaitForFixedUpdate after FixedUpdate; null, WaitForSeconds, WaitWhile, WaitUntil and a
// Coroutine after Update, from the frame after the yield on; WaitForEndOfFrame at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class WaitForSeconds(float seconds) { internal readonly float seconds = seconds; }

public sealed class WaitForFixedUpdate { }
public sealed class WaitForEndOfFrame { }

// Unity's CustomYieldInstruction is also an IEnumerator; here the host asks keepWaiting directly.
public abstract class CustomYieldInstruction { public abstract bool keepWaiting { get; } }
public sealed class WaitWhile(Func<bool> predicate) : CustomYieldInstruction { public override bool keepWaiting => predicate(); }
public sealed class WaitUntil(Func<bool> predicate) : CustomYieldInstruction { public override bool keepWaiting => !predicate(); }

public sealed class Coroutine
{
    internal enum Kind { Frame, Seconds, Custom, Other, Fixed, EndOfFrame }

    internal readonly MonoBehaviour owner;
    internal readonly IEnumerator routine;
    internal string method;                 // the method's name when started by name, for StopCoroutine(string)
    readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal bool done;                     // finished or stopped
    internal Kind kind;
    int minFrame;                           // not resumed before this frame
    double due;
    object wait;

    Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
        stack.Push(routine);
    }

    internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine)
    {
        if (routine == null) throw new NullReferenceException("routine is null");
        if (!mb.gameObject.activeInHierarchy)
        {
            Host.Print($"Error: Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
            return null;
        }
        var c = new Coroutine(mb, routine);
        Host.coroutines.Add(c);
        c.Step();
        return c;
    }

    internal bool Ready(Kind phase)
    {
        if (done || Host.frame < minFrame) return false;
        if (phase != Kind.Frame) return kind == phase;
        switch (kind)
        {
            case Kind.Frame: return true;
            case Kind.Seconds: return Host.now + 1e-4 >= due;
            case Kind.Other: return ((Coroutine)wait).done;
            case Kind.Custom:
                try { return !((CustomYieldInstruction)wait).keepWaiting; }
                catch (Exception e) { Host.Report(e); done = true; return false; }
            default: return false;
        }
    }

    // Runs the iterator up to its next yield; a yielded IEnumerator runs at once as a nested coroutine.
    internal void Step()
    {
        while (!done)
        {
            var top = stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e) { Host.Report(e); done = true; return; }
            if (done) return;
            if (!more)
            {
                stack.Pop();
                if (stack.Count == 0) done = true;
                continue;
            }
            var y = top.Current;
            if (y is IEnumerator nested) { stack.Push(nested); continue; }
            Wait(y);
            return;
        }
    }

    void Wait(object y)
    {
        wait = y;
        minFrame = Host.frame + 1;
        switch (y)
        {
            case WaitForSeconds s: kind = Kind.Seconds; due = Host.now + s.seconds; break;
            case CustomYieldInstruction: kind = Kind.Custom; break;
            case Coroutine: kind = Kind.Other; break;
            case WaitForFixedUpdate: kind = Kind.Fixed; break;
            case WaitForEndOfFrame:
                kind = Kind.EndOfFrame;
                if (Host.inFrame && !Host.endOfFrame) minFrame = Host.frame;   // this frame's end
                break;
            default: kind = Kind.Frame; break;      // null (and anything else): the next frame
        }
    }
}
