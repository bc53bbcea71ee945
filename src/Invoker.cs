using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The named list of listeners behind a UnityEvent; each listener is a method of a target object.
/// </summary>
[Serializable]
public class Invoker
{
	public string name;
	public bool readOnlyName;
	public bool debugInvoker;
	public Listener[] listeners;

	public Invoker(string name, bool readOnlyName)
	{
		this.name = name;
		this.readOnlyName = readOnlyName;
	}

	[Serializable]
	public class Listener
	{
		public UnityEngine.Object target;
		public string methodName;

		public void Fire(string eventName, bool debug, object[] parameters)
		{
			if (debug)
				Debug.Log(eventName + " calls " + target.name + "." + methodName);
			target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, parameters);
		}
	}
}
