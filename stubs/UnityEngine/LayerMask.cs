// Stand-in for UnityEngine (Unity engine): LayerMask, with the project's layer names.
namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers and the project's (src ZendaRa.StrategyGameKit.Layer).
		internal static readonly string[] Names = {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Ground", "Wall", "Player", "Enemy", "PassThrough", "PlayerProjectile", "OpponentProjectile", "AllProjectile",
			"PlayerBase", "EnemyBase", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < Names.Length; i++)
				if (Names[i].Length > 0 && Names[i] == layerName) return i;
			return -1;
		}
	}
}
