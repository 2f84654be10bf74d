// Stand-in runtime: calls script messages by name (Awake, Update, SendMessage ...), runs coroutines and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Finds a method by name on the most-derived type first (private ones too) and calls it; a thrown exception is printed, as Unity does.</summary>
    internal static partial class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        /// <summary>The methods named so on the first type of the chain that declares one, those taking no arguments first.</summary>
        internal static MethodInfo[] Find(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            found = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] here = t.GetMethods(Flags).Where(m => m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).ToArray();
                if (here.Length > 0) { found = here; break; }
            }
            return byName[name] = found;
        }

        /// <summary>Calls the message without arguments (or with its one parameter's default); null when the script has no such method.</summary>
        internal static object Call(MonoBehaviour target, string name)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0) return null;
            MethodInfo m = methods[0];
            ParameterInfo[] ps = m.GetParameters();
            // A message method with one parameter is called with that parameter's default value
            // here, whereas Unity's SendMessage without a value logs a failed call for such a
            // method.
            return Invoke(target, m, ps.Length == 0 ? null : new[] { Default(ps[0].ParameterType) });
        }

        /// <summary>Calls the one-parameter form with the value, else the form without parameters.</summary>
        internal static object Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == 1 && Fits(x.GetParameters()[0].ParameterType, value)) ?? methods.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return null;
            return Invoke(target, m, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal static bool Has(MonoBehaviour target, string name) { return Find(target.GetType(), name).Length > 0; }

        static bool Fits(Type type, object value) { return value == null ? !type.IsValueType : type.IsInstanceOfType(value); }
        static object Default(Type type) { return type.IsValueType ? Activator.CreateInstance(type) : null; }

        static object Invoke(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e) { Debug.LogException(e); }

        /// <summary>SendMessage: every script on the active targets that has the method gets it.</summary>
        internal static void Send(IList<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets)
            {
                if (!go || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (!mb || !Has(mb, name)) continue;
                    received = true;
                    if (value == null) Call(mb, name); else Call(mb, name, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver && targets.Count > 0)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }

    internal static partial class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.gameObject != null && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            running.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in running.ToArray())
                if ((object)co.owner == owner && which(co)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        internal static void Clear() { running.Clear(); }

        static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Messages.Report(e);
                more = false;
            }
            if (co.done) return;
            if (!more) { Finish(co); return; }
            object y = co.routine.Current;
            if (y is IEnumerator) y = Start(co.owner, (IEnumerator)y);
            co.waitFor = y;
            if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
        }

        /// <summary>Resumes every coroutine whose wait is over; at the end of the frame, those waiting for it.</summary>
        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || (co.owner.gameObject != null && !co.owner.gameObject.activeInHierarchy)) { Finish(co); continue; }
                object w = co.waitFor;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= co.resumeAt;
                else if (w is Coroutine) ready = ((Coroutine)w).done;
                else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
                else if (w is WWW) ready = ((WWW)w).isDone;
                else ready = true;
                if (ready) Step(co);
            }
        }
    }

    internal static partial class Invokes
    {
        partial class Entry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at, repeat;
        }

        static readonly List<Entry> pending = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string method, float time, float repeat)
        {
            pending.Add(new Entry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            pending.RemoveAll(e => (object)e.owner == owner && (method == null || e.method == method));
        }

        internal static bool Pending(MonoBehaviour owner, string method)
        {
            return pending.Any(e => (object)e.owner == owner && (method == null || e.method == method));
        }

        internal static void Clear() { pending.Clear(); }

        internal static void Run()
        {
            foreach (Entry e in pending.ToArray())
            {
                if (!pending.Contains(e) || Time.time < e.at) continue;
                if (!e.owner) { pending.Remove(e); continue; }
                if (e.repeat > 0f) e.at += e.repeat; else pending.Remove(e);
                Messages.Call(e.owner, e.method);
            }
        }
    }
}
