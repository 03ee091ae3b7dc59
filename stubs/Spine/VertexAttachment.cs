// Stand-in for Spine (spine-csharp runtime): VertexAttachment, an attachment made of vertices. Data only.
namespace Spine
{
	public abstract class VertexAttachment : Attachment
	{
		protected VertexAttachment(string name) : base(name)
		{
		}

		public int[] Bones { get; set; }
		public float[] Vertices { get; set; }
		public int WorldVerticesLength { get; set; }
	}
}
