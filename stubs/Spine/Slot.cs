// Stand-in for Spine (spine-csharp runtime): Slot, a place on a bone that shows one attachment.
namespace Spine
{
	public class Slot
	{
		internal readonly string name;
		internal readonly Attachment setupAttachment;

		internal Slot(string name, Attachment setupAttachment)
		{
			this.name = name;
			this.setupAttachment = setupAttachment;
			Attachment = setupAttachment;
		}

		public Attachment Attachment { get; set; }
	}
}
