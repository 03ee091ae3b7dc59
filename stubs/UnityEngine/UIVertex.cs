// Stand-in for UnityEngine (Unity engine): UIVertex.
namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
	}
}
