// Stand-in for UnityEngine.UI (Unity engine): VertexHelper, a list of vertices (empty: no meshes are built).
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		readonly List<UIVertex> vertices = new List<UIVertex>();

		public int currentVertCount { get { return vertices.Count; } }
		public int currentIndexCount { get { return vertices.Count / 4 * 6; } }

		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			for (int q = 0; q + 3 < vertices.Count; q += 4)
				foreach (int i in new[] { 0, 1, 2, 2, 3, 0 }) stream.Add(vertices[q + i]);
		}

		public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }
	}
}
