// Stand-in for UnityEngine (Unity engine): LayerMask. The layer names are Unity's built-in ones and the
// project's, which the host sets (Runner.LayerNames).
namespace UnityEngine
{
	public struct LayerMask
	{
		static string[] Names { get { return StandIn.Runner.LayerNames; } }

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < Names.Length; i++)
				if (Names[i].Length > 0 && Names[i] == layerName) return i;
			return -1;
		}
	}
}
