// Stand-in for UnityEngine (Unity engine): KeyCode (the keys src names, with Unity's values).
namespace UnityEngine
{
	public enum KeyCode
	{
		Space = 32,
		A = 97,
		D = 100,
		P = 112,
		Q = 113,
		W = 119,
		UpArrow = 273,
		DownArrow = 274,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		RightControl = 305,
		LeftControl = 306,
	}
}
