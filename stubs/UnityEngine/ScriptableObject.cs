// Stand-in for UnityEngine (Unity engine): ScriptableObject, a data asset.
using System;
using System.Runtime.CompilerServices;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public ScriptableObject() { }

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(string className) { return CreateInstance(Runner.FindType(className)); }

		// Private constructors are allowed, as in Unity; Awake and OnEnable run if the class has them.
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Runner.SendMessageTo(so, "Awake");
			Runner.SendMessageTo(so, "OnEnable");
			return so;
		}
	}
}
