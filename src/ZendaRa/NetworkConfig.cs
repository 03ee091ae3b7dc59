/*
 * Serializable connection settings for a player, including a heartbeat interval that defaults to
 * 30.
 */
using LitJson;
using System;

namespace ZendaRa
{
	[Serializable]
	public class NetworkConfig
	{
		public string appId;
		public string appKey;
		public SocialNetworkType socialNetworkType;
		public string userId;
		public string userName;
		public string serverAddress;
		public string uuid;
		public int heatBeatInterval = 30;//心跳包默认30秒
	}
}
