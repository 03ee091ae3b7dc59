// Stand-in for Spine (spine-csharp runtime): Attachment, what a slot shows.
namespace Spine
{
	public abstract class Attachment
	{
		protected Attachment(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}
}
