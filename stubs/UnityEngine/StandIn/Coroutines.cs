// Stand-in for Unity's coroutine scheduler: resumes routines on the frame loop by what they yield.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { Owner = owner };
            c.Stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        public static void Stop(Coroutine c)
        {
            if (c == null) return;
            c.Done = true;
            running.Remove(c);
        }

        public static void StopAll(Behaviour owner)
        {
            foreach (var c in running.Where(c => c.Owner == owner).ToList()) Stop(c);
        }

        public static void Clear() => running.Clear();

        /// <summary>Resumes every routine whose wait is over; endOfFrame picks WaitForEndOfFrame waits.</summary>
        public static void Resume(bool endOfFrame)
        {
            foreach (var c in running.ToList())
            {
                if (c.Done || (c.Waiting is WaitForEndOfFrame) != endOfFrame) continue;
                if (c.Owner is object && (!c.Owner || !c.Owner.gameObject.activeInHierarchy)) { Stop(c); continue; }
                if (!endOfFrame && c.ResumedFrame == Time.frameCount) continue;
                if (!Ready(c.Waiting)) continue;
                Advance(c);
            }
        }

        static bool Ready(object wait)
        {
            switch (wait)
            {
                case WaitForSeconds w: return Time.time >= w.Until;
                case CustomYieldInstruction w: return !w.keepWaiting;
                case Coroutine w: return w.Done;
                case AsyncOperation w: return w.isDone;
                default: return true;
            }
        }

        static void Advance(Coroutine c)
        {
            c.ResumedFrame = Time.frameCount;
            while (c.Stack.Count > 0)
            {
                var top = c.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(c); return; }
                if (!moved) { c.Stack.Pop(); continue; }
                var y = top.Current;
                if (y is WaitForSeconds w) w.Until = Time.time + w.Seconds;
                if (y is CustomYieldInstruction cy && Ready(cy)) continue;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.Stack.Push(nested); continue; }
                c.Waiting = y;
                return;
            }
            Stop(c);
        }
    }
}
