// Stand-in for NGUI's EventDelegate: a target and a method name, invoked by reflection with the caller's parameter values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    [Serializable]
    public class Parameter
    {
        public object value;
    }

    public UnityEngine.Object target;
    public string methodName;
    [NonSerialized] private Parameter[] mParameters;

    public EventDelegate()
    {
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public Parameter[] parameters
    {
        get { return mParameters ?? (mParameters = Method(Receiver()).GetParameters().Select(p => new Parameter()).ToArray()); }
    }

    // A GameObject target (or a component without the method) hands the call to the component on that object that has it.
    private UnityEngine.Object Receiver()
    {
        if (Method(target) != null)
        {
            return target;
        }
        GameObject go = target as GameObject ?? ((Component)target).gameObject;
        return go.GetComponents<MonoBehaviour>().First(m => Method(m) != null);
    }

    private MethodInfo Method(object obj)
    {
        return obj.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    public void Execute()
    {
        UnityEngine.Object receiver = Receiver();
        object[] args = parameters.Select(p => p.value).ToArray();
        Method(receiver).Invoke(receiver, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            del.Execute();
        }
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        list.Clear();
        list.Add(del);
    }
}
