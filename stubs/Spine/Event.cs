// Stand-in for Spine (spine-csharp runtime): Event, one firing of an animation's event.
namespace Spine
{
	public class Event
	{
		internal Event(EventData data)
		{
			Data = data;
		}

		public EventData Data { get; private set; }
	}
}
