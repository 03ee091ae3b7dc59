// Stand-in for Spine (spine-csharp runtime): Bone, held in its setup pose. World values are in the
// skeleton's space (units of its GameObject), rotation in degrees.
namespace Spine
{
	public class Bone
	{
		internal readonly string name;
		internal readonly float worldX;
		internal readonly float worldY;
		internal readonly float worldRotation;

		internal Bone(string name, float worldX, float worldY, float worldRotation)
		{
			this.name = name;
			this.worldX = worldX;
			this.worldY = worldY;
			this.worldRotation = worldRotation;
		}
	}
}
