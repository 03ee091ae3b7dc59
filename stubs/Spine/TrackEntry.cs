// Stand-in for Spine (spine-csharp runtime): TrackEntry, an animation playing on a track of an AnimationState.
namespace Spine
{
	public class TrackEntry
	{
		public Animation animation;
		internal readonly bool loop;
		internal double time = -1;

		internal TrackEntry(Animation animation, bool loop)
		{
			this.animation = animation;
			this.loop = loop;
		}
	}
}
