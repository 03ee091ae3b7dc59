// Stand-in for UnityEngine (Unity engine): Behaviour, a component that can be enabled and disabled.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Runner.Refresh(this);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
	}
}
