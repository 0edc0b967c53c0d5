// Stand-in for the engine's coroutine scheduler: resumes coroutines at their frame stage.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Coroutines
    {
        internal enum Wait { Frame, EndOfFrame, Time, Other }

        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            running.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            object y;
            try
            {
                if (!c.routine.MoveNext()) { Finish(c); return; }
                y = c.routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish(c);
                return;
            }
            if (c.done) return;
            c.frame = Time.frameCount;
            c.waitOn = y;
            switch (y)
            {
                case WaitForSeconds w: c.wait = Wait.Time; c.until = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: c.wait = Wait.EndOfFrame; break;
                case Coroutine _: c.wait = Wait.Other; break;
                case AsyncOperation _: c.wait = Wait.Other; break;
                case CustomYieldInstruction cy: c.wait = Wait.Other; c.waitOn = cy.keepWaiting ? cy : null; break;
                case IEnumerator e:
                    c.wait = Wait.Other;
                    c.waitOn = c.owner.go.activeInHierarchy ? Start(c.owner, e) : null;
                    break;
                default: c.wait = Wait.Frame; break;
            }
        }

        static bool Ready(Coroutine c, Wait stage)
        {
            if (stage != Wait.Frame) return c.wait == stage;
            if (c.frame >= Time.frameCount) return false;
            switch (c.wait)
            {
                case Wait.Frame: return true;
                case Wait.Time: return Time.time >= c.until;
                case Wait.Other:
                    switch (c.waitOn)
                    {
                        case Coroutine co: return co.done;
                        case AsyncOperation op: return op.isDone;
                        case CustomYieldInstruction cy: return !cy.keepWaiting;
                        default: return true;
                    }
                default: return false;
            }
        }

        internal static void Resume(Wait stage)
        {
            foreach (var c in running.ToArray())
                if (!c.done && Ready(c, stage)) Advance(c);
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
            foreach (var w in running.ToArray())
                if (!w.done && w.wait == Wait.Other && w.waitOn == c) Advance(w);
        }

        static void Remove(Predicate<Coroutine> match)
        {
            foreach (var c in running.ToArray())
                if (match(c)) { c.done = true; running.Remove(c); }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine) => Remove(c => c == routine && c.owner == owner);
        internal static void Stop(MonoBehaviour owner, IEnumerator routine) => Remove(c => c.routine == routine && c.owner == owner);
        internal static void StopAll(MonoBehaviour owner) => Remove(c => c.owner == owner);
        internal static void Clear() { foreach (var c in running) c.done = true; running.Clear(); }
    }
}
