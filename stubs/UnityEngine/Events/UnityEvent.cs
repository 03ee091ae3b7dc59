// Stand-in for UnityEngine.Events (Unity engine): UnityEvent and UnityEvent<T0>.
namespace UnityEngine.Events
{
	[System.Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Calls.Add(call); }

		// Listeners added or removed while invoking take effect from the next call, as in Unity.
		internal void Invoke()
		{
			InvokePersistent();
			foreach (UnityAction call in Calls.ToArray()) call();
		}
	}

	[System.Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		internal void Invoke(T0 arg0) { InvokePersistent(arg0); }
	}
}
