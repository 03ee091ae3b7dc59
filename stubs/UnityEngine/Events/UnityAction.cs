// Stand-in for UnityEngine.Events (Unity engine): UnityAction.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
