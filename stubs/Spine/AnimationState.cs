// Stand-in for Spine (spine-csharp runtime): AnimationState, the animations playing on a skeleton, one per
// track. Setting an animation raises End for the one it replaces and Start for the new one. Update moves the
// tracks' time on and raises Event at each event's time and Complete at the end of each pass; a looping
// animation starts a new pass, one that does not loop stays current, holding its end, and raises nothing more.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);

		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

		public event TrackEntryDelegate Start;
		public event TrackEntryDelegate End;
		public event TrackEntryDelegate Complete;
		public event TrackEntryEventDelegate Event;

		readonly SkeletonData data;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		internal AnimationState(SkeletonData data)
		{
			this.data = data;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		// The pose is not computed; true while some track has an animation.
		public bool Apply(Skeleton skeleton)
		{
			return tracks.Exists(entry => entry != null);
		}

		internal void ClearTrack(int trackIndex)
		{
			TrackEntry old = GetCurrent(trackIndex);
			if (old != null)
			{
				tracks[trackIndex] = null;
				if (End != null)
				{
					End(old);
				}
			}
		}

		internal TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Animation animation = data.FindAnimation(animationName);
			if (animation == null)
			{
				throw new ArgumentException("Animation not found: " + animationName, "animationName");
			}
			while (tracks.Count <= trackIndex)
			{
				tracks.Add(null);
			}
			TrackEntry old = tracks[trackIndex];
			TrackEntry entry = new TrackEntry(animation, loop);
			tracks[trackIndex] = entry;
			if (old != null && End != null)
			{
				End(old);
			}
			if (Start != null)
			{
				Start(entry);
			}
			return entry;
		}

		internal void Update(float delta)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				if (tracks[i] != null)
				{
					Advance(i, tracks[i], delta);
				}
			}
		}

		// Raises what falls in (from, to] of the entry's time, the events of pass k being at k * duration +
		// their time. A fresh entry starts from -1, so events at time 0 fire on its first update. It stops
		// when a handler puts another animation on the track.
		void Advance(int trackIndex, TrackEntry entry, float delta)
		{
			double from = entry.time;
			double to = Math.Max(from, 0) + delta;
			entry.time = to;
			float duration = entry.animation.duration;
			int pass = from <= 0 || duration <= 0f ? 0 : (int)(from / duration);
			while (pass * (double)duration <= to && (pass == 0 || entry.loop))
			{
				double passStart = pass * (double)duration;
				foreach (KeyValuePair<float, EventData> e in entry.animation.events)
				{
					double at = passStart + e.Key;
					if (at > from && at <= to && Event != null)
					{
						Event(entry, new Event(e.Value));
						if (GetCurrent(trackIndex) != entry)
						{
							return;
						}
					}
				}
				double end = passStart + duration;
				if (end > from && end <= to && Complete != null)
				{
					Complete(entry);
					if (GetCurrent(trackIndex) != entry)
					{
						return;
					}
				}
				if (duration <= 0f)
				{
					return;
				}
				pass++;
			}
		}
	}
}
