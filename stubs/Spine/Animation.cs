// Stand-in for Spine (spine-csharp runtime): Animation, a named clip with its duration and its timed events.
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		public float duration;
		internal readonly string name;
		internal readonly List<KeyValuePair<float, EventData>> events = new List<KeyValuePair<float, EventData>>();

		internal Animation(string name, float duration)
		{
			this.name = name;
			this.duration = duration;
		}

		public float Duration
		{
			get { return duration; }
			set { duration = value; }
		}
	}
}
