/*
 * Load outcomes: SUCCESS is 0, followed by NETWORK_TIMEOUT 1 and SERVER_ERROR 2.
 */
namespace ZendaRa
{
	public enum LoadEvenetType
	{
		SUCCESS,
		NETWORK_TIMEOUT,
		SERVER_ERROR,
		FINISH = SUCCESS, AfterLoadData = SUCCESS, RESOURCES_UPDATE_FINISH_CONFIG_SUCCESS = SUCCESS
	}
}
