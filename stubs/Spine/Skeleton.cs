// Stand-in for Spine (spine-csharp runtime): Skeleton, one instance of a SkeletonData: its bones (setup
// pose), its slots (each showing the region attachment its setup names, or nothing) and the current skin.
using System;
using System.Collections.Generic;
using Spine.Unity;

namespace Spine
{
	public class Skeleton
	{
		public SkeletonData data;
		internal readonly List<Bone> bones = new List<Bone>();
		internal readonly List<Slot> slots = new List<Slot>();
		internal string skin;

		internal Skeleton(SkeletonData data)
		{
			this.data = data;
			foreach (SkeletonDataAsset.BoneInfo info in data.bones)
			{
				Bone parent = FindBone(info.parent);
				if (parent == null)
				{
					bones.Add(new Bone(info.name, info.x, info.y, info.rotation));
					continue;
				}
				double radians = parent.worldRotation * Math.PI / 180.0;
				float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
				bones.Add(new Bone(info.name, parent.worldX + info.x * cos - info.y * sin, parent.worldY + info.x * sin + info.y * cos,
					parent.worldRotation + info.rotation));
			}
			foreach (SkeletonDataAsset.SlotInfo info in data.slots)
			{
				slots.Add(new Slot(info.name, string.IsNullOrEmpty(info.attachment) ? null : new RegionAttachment(info.attachment)));
			}
		}

		public SkeletonData Data
		{
			get { return data; }
		}

		public Bone FindBone(string boneName)
		{
			return bones.Find(bone => bone.name == boneName);
		}

		public Slot FindSlot(string slotName)
		{
			return slots.Find(slot => slot.name == slotName);
		}

		public void SetSkin(string skinName)
		{
			if (!data.skins.Contains(skinName))
			{
				throw new ArgumentException("Skin not found: " + skinName, "skinName");
			}
			skin = skinName;
		}

		public void SetSlotsToSetupPose()
		{
			foreach (Slot slot in slots)
			{
				slot.Attachment = slot.setupAttachment;
			}
		}

		// Bones never leave their setup pose, so this resets the slots.
		public void SetToSetupPose()
		{
			SetSlotsToSetupPose();
		}
	}
}
