// Stand-in for UnityEngine.Events (Unity engine): UnityEventBase.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		// Listeners added from code are not copied by Instantiate, as in Unity.
		[System.NonSerialized] List<UnityAction> calls;

		internal List<UnityAction> Calls { get { return calls ?? (calls = new List<UnityAction>()); } }

		public void RemoveAllListeners() { Calls.Clear(); }
	}
}
