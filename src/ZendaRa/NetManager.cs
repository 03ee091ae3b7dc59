/*
 * The game's socket client. The first message sent connects to NetworkConfig.serverAddress
 * ("host:port"). Each message travels as one frame: its body length, then its ProtoDic id, each a
 * big-endian int (Converter), then the protobuf body.
 */
using Google.Protobuf;
using System;
using System.Net.Sockets;
using UnityEngine;

namespace ZendaRa
{
	public class NetManager : MonoBehaviour
	{
		private TcpClient client;

		public static NetManager Instance
		{
			get { return Singleton<NetManager>.Instance; }
		}

		public void SendMessage(IMessage msg)
		{
			if (client == null)
			{
				string[] address = ZendaRaData.Instance.networkConfig.serverAddress.Split(':');
				client = new TcpClient(address[0], int.Parse(address[1]));
			}
			byte[] body = msg.ToByteArray();
			byte[] frame = new byte[8 + body.Length];
			BitConverter.GetBytes(Converter.GetBigEndian(body.Length)).CopyTo(frame, 0);
			BitConverter.GetBytes(Converter.GetBigEndian(ProtoDic.GetProtoIdByProtoType(msg.GetType()))).CopyTo(frame, 4);
			body.CopyTo(frame, 8);
			client.GetStream().Write(frame, 0, frame.Length);
		}
	}
}
