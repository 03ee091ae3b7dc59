/*
 * Two pool growth options, INCREMENT as 0 and the default, DOUBLE as 1.
 */
namespace ZendaRa
{
	public enum PoolInflationType
	{
		INCREMENT,
		DOUBLE
	}
}
