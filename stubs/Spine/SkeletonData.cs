// Stand-in for Spine (spine-csharp runtime): SkeletonData, the setup of a skeleton as a SkeletonDataAsset
// describes it: bones (parents first), slots, skin names and animations.
using System.Collections.Generic;
using Spine.Unity;

namespace Spine
{
	public class SkeletonData
	{
		internal readonly SkeletonDataAsset.BoneInfo[] bones;
		internal readonly SkeletonDataAsset.SlotInfo[] slots;
		internal readonly List<string> skins;
		internal readonly List<Animation> animations = new List<Animation>();

		internal SkeletonData(SkeletonDataAsset asset)
		{
			bones = asset.bones ?? new SkeletonDataAsset.BoneInfo[0];
			slots = asset.slots ?? new SkeletonDataAsset.SlotInfo[0];
			skins = new List<string>(asset.skins ?? new string[0]);
			Dictionary<string, EventData> eventData = new Dictionary<string, EventData>();
			foreach (SkeletonDataAsset.AnimationInfo info in asset.animations ?? new SkeletonDataAsset.AnimationInfo[0])
			{
				Animation animation = new Animation(info.name, info.duration);
				foreach (SkeletonDataAsset.EventInfo e in info.events ?? new SkeletonDataAsset.EventInfo[0])
				{
					if (!eventData.ContainsKey(e.name))
					{
						eventData[e.name] = new EventData(e.name);
					}
					animation.events.Add(new KeyValuePair<float, EventData>(e.time, eventData[e.name]));
				}
				animation.events.Sort((a, b) => a.Key.CompareTo(b.Key));
				animations.Add(animation);
			}
		}

		/// <summary>
		/// A null name is not rejected and finds nothing unless an animation has a null name,
		/// unlike spine-csharp, which throws ArgumentNullException.
		/// </summary>
		public Animation FindAnimation(string animationName)
		{
			return animations.Find(animation => animation.name == animationName);
		}
	}
}
