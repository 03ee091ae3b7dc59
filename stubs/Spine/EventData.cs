// Stand-in for Spine (spine-csharp runtime): EventData, an event's name as the skeleton data declares it.
namespace Spine
{
	public class EventData
	{
		public string name;

		internal EventData(string name)
		{
			this.name = name;
		}
	}
}
