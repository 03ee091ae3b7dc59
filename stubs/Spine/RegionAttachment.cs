// Stand-in for Spine (spine-csharp runtime): RegionAttachment, an image placed on a bone. Data only.
namespace Spine
{
	public class RegionAttachment : Attachment
	{
		public float y;
		public float[] offset = new float[8];
		internal float[] uvs = new float[4];

		public RegionAttachment(string name) : base(name)
		{
			ScaleX = 1f;
			ScaleY = 1f;
		}

		public float X { get; set; }

		public float Y
		{
			get { return y; }
			set { y = value; }
		}

		public float Rotation { get; set; }
		public float ScaleX { get; set; }
		public float ScaleY { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public string Path { get; set; }
		public object RendererObject { get; set; }

		// Which part of the texture is shown: (u, v) to (u2, v2); rotate is not kept.
		public void SetUVs(float u, float v, float u2, float v2, bool rotate)
		{
			uvs = new float[] { u, v, u2, v2 };
		}
	}
}
