// Stand-in for the NGUI add-on's EventDelegate: a call to run later, either a method named on a
// target MonoBehaviour (found by reflection, as set up in a scene) or a callback given in code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    [NonSerialized] Callback _callback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { _callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public bool Execute()
    {
        if (_callback != null) { _callback(); return true; }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        var method = FindMethod(target.GetType(), methodName);
        if (method == null) return false;
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        return true;
    }

    static MethodInfo FindMethod(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            var m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                null, Type.EmptyTypes, null);
            if (m != null) return m;
        }
        return null;
    }

    // Runs every delegate in the list; a delegate may change the list while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var del in list.ToArray())
            del?.Execute();
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    // Adds the callback unless the list already holds it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        var del = list.Find(d => d != null && d._callback != null && d._callback == callback);
        if (del != null) return del;
        del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }
}
