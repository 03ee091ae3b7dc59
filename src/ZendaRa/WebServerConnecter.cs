/*
 * Asks the game server for its time: GetTimeStamp starts a request to the configured server
 * address, which answers a WebDataModel.TimestampModel as JSON.
 */
using UnityEngine;

namespace ZendaRa
{
    public class WebServerConnecter
    {
        public static WebServerConnecter Instance
        {
            get { return Singleton<WebServerConnecter>.Instance; }
        }

        public WWW GetTimeStamp()
        {
            return new WWW(ZendaRaData.Instance.networkConfig.serverAddress);
        }
    }
}
