/*
 * Ad placement points at game start, middle and end, valued 0 to 2.
 */
namespace ZendaRa
{
	public enum AdsPosition
	{
		GameStart,
		GameMiddle,
		GameEnd
	}
}
