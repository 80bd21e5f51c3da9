// Stand-in for NGUI (Tasharen's UI kit): a handler naming a no-argument method of a script, called by reflection.
using System;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (target == null || string.IsNullOrEmpty(methodName)) return;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            // Only no-argument methods are found here; NGUI's EventDelegate can also call methods
            // that take parameters.
            MethodInfo method = type.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }
        Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
    }
}
