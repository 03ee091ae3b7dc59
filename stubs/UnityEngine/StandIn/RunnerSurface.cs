// Stand-in for the Unity engine's player loop, the engine-surface part: input edges at the start of a frame,
// the 2D physics step, the IMGUI record at the end, and their reset with the world.
using UnityEngine.EventSystems;

namespace UnityEngine.StandIn
{
	public static partial class Runner
	{
		static partial void FrameStart() { Input.NextFrame(); }

		static partial void PhysicsStep() { Physics2D.Simulate(Time.deltaTime); }

		static partial void FrameEnd() { GUI.EndFrame(); }

		static partial void OnReset()
		{
			Input.Reset();
			Physics2D.Reset();
			GUI.Reset();
			EventSystem.selected = null;
			EventSystem.pointerOverUI = false;
			Random.Reset();
		}
	}
}
