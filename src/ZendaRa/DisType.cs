/*
 * Two-valued type: Exception is 0 and the default, and Disconnect is 1.
 */
namespace ZendaRa
{
	public enum DisType
	{
		Exception,
		Disconnect
	}
}
