// Stand-in for Spine (spine-csharp runtime): MeshAttachment, a textured mesh on bones. Data only, except
// UpdateUVs, which maps RegionUVs into the region (RegionU, RegionV)-(RegionU2, RegionV2).
namespace Spine
{
	public class MeshAttachment : VertexAttachment
	{
		public int[] triangles;
		internal float[] uvs;

		public MeshAttachment(string name) : base(name)
		{
		}

		public int[] Triangles
		{
			get { return triangles; }
			set { triangles = value; }
		}

		public int[] Edges { get; set; }
		public int HullLength { get; set; }
		public string Path { get; set; }
		public object RendererObject { get; set; }
		public bool RegionRotate { get; set; }
		public float RegionU { get; set; }
		public float RegionV { get; set; }
		public float RegionU2 { get; set; }
		public float RegionV2 { get; set; }
		public float[] RegionUVs { get; set; }

		public void UpdateUVs()
		{
			uvs = new float[RegionUVs.Length];
			for (int i = 0; i + 1 < uvs.Length; i += 2)
			{
				uvs[i] = RegionU + RegionUVs[i] * (RegionU2 - RegionU);
				uvs[i + 1] = RegionV + RegionUVs[i + 1] * (RegionV2 - RegionV);
			}
		}
	}
}
