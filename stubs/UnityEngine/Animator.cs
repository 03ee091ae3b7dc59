// Stand-in for UnityEngine (Unity engine): Animator (records the state it is told to play; nothing animates).
namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		internal string state;

		public void CrossFade(string stateName, float normalizedTransitionDuration) { state = stateName; }
	}
}
