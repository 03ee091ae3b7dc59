// Stand-in for UnityEngine.Events (Unity engine): UnityEventBase, with the listeners wired in the inspector.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		// Listeners added from code are not copied by Instantiate, as in Unity.
		[System.NonSerialized] List<UnityAction> calls;

		// Listeners wired in the inspector, in a prefab: {"persistentCalls": [{"target": {"ref": PATH, "type": T},
		// "methodName": M}]}. Called before those added from code, with the event's argument when M takes one.
		[SerializeField] List<PersistentCall> persistentCalls;

		[System.Serializable]
		class PersistentCall
		{
			public Object target;
			public string methodName;
		}

		internal List<UnityAction> Calls { get { return calls ?? (calls = new List<UnityAction>()); } }

		public void RemoveAllListeners() { Calls.Clear(); }

		internal void InvokePersistent(params object[] args)
		{
			if (persistentCalls == null) return;
			foreach (PersistentCall p in persistentCalls.ToArray())
				if (p.target != null) Runner.SendMessageTo(p.target, p.methodName, args);
		}
	}
}
