/*
 * Four directions plus None, which is value 0 and therefore the default.
 */
namespace ZendaRa
{
	public enum Direction
	{
		None,
		Up,
		Down,
		Left,
		Right
	}
}
