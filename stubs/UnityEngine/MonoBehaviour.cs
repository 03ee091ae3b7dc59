// Stand-in for UnityEngine (Unity engine): MonoBehaviour, the base of game scripts (invokes and coroutines).
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public MonoBehaviour() { }

		public void Invoke(string methodName, float time) { Runner.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Runner.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Runner.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Runner.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Runner.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Runner.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Runner.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = (IEnumerator)Runner.CallByName(this, methodName, value == null ? new object[0] : new[] { value });
			return Runner.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) { Runner.StopCoroutines(this, c => c.root == routine); }
		public void StopCoroutine(Coroutine routine) { Runner.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Runner.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { Runner.StopCoroutines(this, c => true); }

		public static void print(object message) { Debug.Log(message); }
	}
}
