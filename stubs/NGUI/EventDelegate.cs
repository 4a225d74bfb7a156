// Part of the stand-in for the NGUI library: a call kept in a list (button clicks, tween ends).
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// Runs either a callback or a method of a target script, found by name.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    private Callback callback;
    private MonoBehaviour target;
    private string methodName;

    private EventDelegate(Callback _callback)
    {
        callback = _callback;
    }

    public EventDelegate(MonoBehaviour _target, string _methodName)
    {
        target = _target;
        methodName = _methodName;
    }

    public void Execute()
    {
        if (callback != null)
        {
            callback();
            return;
        }
        // A destroyed target is skipped, as its calls are gone with it.
        if (target == null)
            return;

        MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
        if (method == null)
        {
            Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
            return;
        }
        try
        {
            method.Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    /// <summary>
    /// Replaces what the list holds with this one callback.
    /// </summary>
    public static EventDelegate Set(List<EventDelegate> _list, Callback _callback)
    {
        _list.Clear();
        return Add(_list, _callback);
    }

    public static EventDelegate Add(List<EventDelegate> _list, Callback _callback)
    {
        EventDelegate del = new EventDelegate(_callback);
        _list.Add(del);
        return del;
    }

    /// <summary>
    /// Runs every entry in order; a callback may change the list while it runs.
    /// </summary>
    public static void Execute(List<EventDelegate> _list)
    {
        foreach (EventDelegate del in _list.ToArray())
        {
            del.Execute();
        }
    }
}
