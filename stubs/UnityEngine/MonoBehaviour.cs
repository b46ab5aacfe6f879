// Stand-in for the Unity engine's MonoBehaviour: coroutines (null, WaitForSeconds in scaled time,
// WaitForEndOfFrame, nested ones), Invoke/CancelInvoke by name, and messages found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float waitUntil = -1;
        internal bool endOfFrame, done;
        internal Coroutine waitFor;
        internal IEnumerator waitForRoutine;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<(string name, float at)> invokes = new List<(string, float)>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = this };
            coroutines.Add(co);
            Step(co);
            return co;
        }
        /// <summary>
        /// If no method has that name, Find gives null and the Invoke call throws a
        /// NullReferenceException here. Unity logs an error that the coroutine could not be started
        /// instead.
        /// </summary>
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Messages.Find(GetType(), methodName).Invoke(this, null));
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time));
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.name == methodName);

        // Runs one step of the coroutine and records what it waits for next.
        internal static void Step(Coroutine co)
        {
            if (co.done) return;
            co.waitUntil = -1; co.endOfFrame = false; co.waitFor = null;
            if (co.waitForRoutine != null) { co.waitFor = co.owner.StartCoroutine(co.waitForRoutine); co.waitForRoutine = null; if (!co.waitFor.done) return; co.waitFor = null; }
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { co.done = true; co.owner.coroutines.Remove(co); return; }
            switch (co.routine.Current)
            {
                case WaitForSeconds w: co.waitUntil = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: co.endOfFrame = true; break;
                case Coroutine c: co.waitFor = c; break;
                case IEnumerator e: co.waitFor = co.owner.StartCoroutine(e); break;
            }
        }

        internal void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.endOfFrame != endOfFrame) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (co.waitUntil >= 0 && Time.time < co.waitUntil) continue;
                Step(co);
            }
        }

        internal void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (Time.time < inv.at || !invokes.Remove(inv)) continue;
                // A name with no matching method is dropped without a word here, whereas Unity
                // logs an error that the invoked method could not be called.
                Messages.Call(this, inv.name, null);
            }
        }
    }

    // Finds and calls a script's message method by name, at any visibility, as Unity does.
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
            return cache[(type, name)] = m;
        }

        internal static bool Call(MonoBehaviour target, string name, object arg)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                object r = m.Invoke(target, args);
                if (r is IEnumerator e && target) target.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException) { Debug.LogError($"{name} of {target.GetType().Name} cannot take the argument {arg}"); }
            return true;
        }
    }
}
