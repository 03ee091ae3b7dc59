// Stand-in for UnityEngine (Unity engine): LineRenderer (holds its points, nothing is drawn).
namespace UnityEngine
{
	public sealed class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}
	}
}
