// Stand-in for UnityEngine.Events (Unity engine): UnityEvent.
namespace UnityEngine.Events
{
	[System.Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Calls.Add(call); }

		// Listeners added or removed while invoking take effect from the next call, as in Unity.
		internal void Invoke()
		{
			foreach (UnityAction call in Calls.ToArray()) call();
		}
	}
}
