// Stands in for NGUI's EventDelegate: a call to a script's method by name (private ones too) with its parameters, or to a plain callback.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class EventDelegate
{
    public delegate void Callback();

    /// <summary>One argument: its value if set, else obj.</summary>
    public class Parameter
    {
        public Object obj;
        object mValue;

        public object value { get { return mValue ?? obj; } set { mValue = value; } }
    }

    MonoBehaviour mTarget;
    string mMethodName;
    Parameter[] mParameters;
    Callback mCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public void Set(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        mParameters = null;
        mCallback = null;
    }

    /// <summary>One entry per parameter of the target method (the overload with the most parameters).</summary>
    public Parameter[] parameters
    {
        get
        {
            if (mParameters == null)
            {
                MethodInfo m = Methods().OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                int n = m != null ? m.GetParameters().Length : 0;
                mParameters = new Parameter[n];
                for (int i = 0; i < n; i++) mParameters[i] = new Parameter();
            }
            return mParameters;
        }
    }

    /// <summary>The methods of that name on the most-derived type that declares one.</summary>
    IEnumerable<MethodInfo> Methods()
    {
        if ((object)mTarget == null || string.IsNullOrEmpty(mMethodName)) return Enumerable.Empty<MethodInfo>();
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo[] here = t.GetMethods(flags).Where(x => x.Name == mMethodName && !x.IsGenericMethod).ToArray();
            if (here.Length > 0) return here;
        }
        return Enumerable.Empty<MethodInfo>();
    }

    /// <summary>Calls the callback, or the target's method; nothing when the target has been destroyed.</summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            Object owner = mCallback.Target as Object;
            if ((object)owner != null && !owner) return false;
            mCallback();
            return true;
        }
        if (!mTarget) return false;
        int count = mParameters != null ? mParameters.Length : 0;
        MethodInfo m = Methods().FirstOrDefault(x => x.GetParameters().Length == count)
            ?? Methods().OrderBy(x => x.GetParameters().Length).FirstOrDefault();
        if (m == null)
        {
            Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName);
            return false;
        }
        ParameterInfo[] ps = m.GetParameters();
        object[] args = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            object v = i < count && mParameters[i] != null ? mParameters[i].value : null;
            args[i] = v == null && ps[i].HasDefaultValue ? ps[i].DefaultValue : Convert(v, ps[i].ParameterType);
        }
        try
        {
            m.Invoke(mTarget, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        return true;
    }

    /// <summary>Fits an argument to a parameter type: a GameObject or component gives the wanted component, text and numbers convert.</summary>
    static object Convert(object v, Type type)
    {
        if (v == null || v is Object && !(Object)v) return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type.IsInstanceOfType(v)) return v;
        GameObject go = v as GameObject ?? (v is Component ? ((Component)v).gameObject : null);
        if (go != null && type == typeof(GameObject)) return go;
        if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
        if (type.IsEnum) return v is string ? Enum.Parse(type, (string)v, true) : Enum.ToObject(type, v);
        return System.Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
    }

    bool Same(EventDelegate other)
    {
        if (mCallback != null) return other.mCallback != null && mCallback.Equals(other.mCallback);
        return other.mCallback == null && ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
    }

    /// <summary>Runs each delegate of the list in order (the list as it stands while running).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
            if (list[i] != null) list[i].Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate ed = new EventDelegate(callback);
        Add(list, ed);
        return list.First(x => x != null && x.Same(ed));
    }

    /// <summary>Adds unless an equal delegate is already there.</summary>
    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null && ev != null && !list.Any(x => x != null && x.Same(ev))) list.Add(ev);
    }

    public static void Set(List<EventDelegate> list, EventDelegate ev)
    {
        list.Clear();
        list.Add(ev);
    }
}
