// Stand-in for Spine.Unity (spine-unity): SkeletonDataAsset, the placeholder skeleton a SkeletonAnimation
// plays. It is a settings asset in src/Resources (<path>.asset), referenced from a prefab's SkeletonAnimation
// as "skeletonDataAsset": {"asset": "Resources/<path>"}. Shape:
//   {"type": "Spine.Unity.SkeletonDataAsset", "fields": {
//     "bones": [{"name": "root", "parent": "", "x": 0, "y": 0, "rotation": 0},
//               {"name": "gun", "parent": "root", "x": 0.4, "y": 1.1, "rotation": 0}],
//     "slots": [{"name": "toukui", "attachment": "toukui"}],
//     "skins": ["default", "1"],
//     "animations": [{"name": "idle", "duration": 1.0, "events": []},
//                    {"name": "attack0", "duration": 0.5, "events": [{"name": "attackover", "time": 0.4}]}]}}
// bones: parents before children; x, y in units of the skeleton's GameObject, relative to the parent bone;
// rotation in degrees. slots: "attachment" names the region attachment the slot shows in its setup pose
// (empty: none). skins: the names SetSkin accepts. animations: duration in seconds, events at times in
// seconds from the animation's start.
using System;
using Spine;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
		[Serializable]
		public class BoneInfo
		{
			public string name;
			public string parent;
			public float x;
			public float y;
			public float rotation;
		}

		[Serializable]
		public class SlotInfo
		{
			public string name;
			public string attachment;
		}

		[Serializable]
		public class EventInfo
		{
			public string name;
			public float time;
		}

		[Serializable]
		public class AnimationInfo
		{
			public string name;
			public float duration;
			public EventInfo[] events;
		}

		public BoneInfo[] bones;
		public SlotInfo[] slots;
		public string[] skins;
		public AnimationInfo[] animations;

		[NonSerialized]
		SkeletonData skeletonData;

		public SkeletonData GetSkeletonData(bool quiet)
		{
			if (skeletonData == null)
			{
				skeletonData = new SkeletonData(this);
			}
			return skeletonData;
		}
	}
}
