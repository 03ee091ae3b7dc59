// Stand-in for UnityEngine.UI (Unity engine): BaseMeshEffect (never called: no meshes are built).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}
}
