/*
 * A serializable event made of the parameter types it expects and an Invoker that holds its name
 * and listeners. InspectorNamePostfix turns the types into a signature label. ParametersSupported
 * checks that a method's parameters match those types exactly and in order. Fire passes the
 * arguments to each listener together with the invoker's name and debug flag. A null
 * parameterTypes means the event takes no parameters.
 */
using System;
using System.Reflection;
using UnityEngine;
[Serializable]
public class UnityEvent
{
    public Type[] parameterTypes;
    public Invoker invoker;

    public UnityEvent()
    {
        parameterTypes = null;
        invoker = new Invoker("UnityEvent", false);
    }

    public UnityEvent(params Type[] parameterTypes)
    {
        this.parameterTypes = parameterTypes;
        invoker = new Invoker("Unity Event", false);
    }

    public UnityEvent(string name, bool readOnlyName, params Type[] parameterTypes)
    {
        invoker = new Invoker(name, readOnlyName);
        this.parameterTypes = parameterTypes;
    }

    public string name
    {
        get { return invoker.name; }
        set { invoker.name = value; }
    }

    public string InspectorNamePostfix()
    {
        // For example, with int and string the label is " ( Int32, String )".
        if (parameterTypes == null) return " ()";
        string str = " ( ";

        var notFirstDeclaration = false;
        for (int i = 0; i < parameterTypes.Length; i++)
        {
            var parameterType = parameterTypes[i];

            if (notFirstDeclaration == false)
            {
                notFirstDeclaration = true;
            }
            else
            {
                str += ",";
            }

            str += " " + parameterType.Name;
        }
        str += " )";
        return str;
    }

    public bool ParametersSupported(ParameterInfo[] parameters)
    {
        // A null parameter array and an empty one are treated the same, so a method with no
        // parameters matches an event with no types.
        if((parameters == null || parameters.Length == 0) &&
            (parameterTypes == null || parameterTypes.Length == 0))
        { return true; }

        if (parameters == null || parameterTypes == null)
            return false;

        if (parameters.Length != parameterTypes.Length)
            return false;

        for (int i = 0; i < parameters.Length; i++)
        {
            // Types must match exactly, so a parameter of a base or derived type is rejected.
            if (parameters[i].ParameterType != parameterTypes[i])
                return false;
        }
        return true;
    }

    public void Fire(params object[] parameters)
    {
        Invoker.Listener[] listeners = invoker.listeners;
        // An invoker with no listener array does nothing when fired.
        if (listeners == null) { return; }
        for (int i = 0; i < listeners.Length; i++)
        {
            listeners[i].Fire(invoker.name, invoker.debugInvoker, parameters);
        }
    }
}
