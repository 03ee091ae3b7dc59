/*
 * The game's socket client. The first message sent connects to NetworkConfig.serverAddress
 * ("host:port"). Each message travels as one frame: its body length, then its ProtoDic id, each a
 * big-endian int (Converter), then the protobuf body. A background thread reads the server's
 * frames and queues the parsed messages; Update hands each to the ServerToClientHandler added for
 * its type and sends a HeartBeat every NetworkConfig.heatBeatInterval seconds.
 */
using Google.Protobuf;
using Msg;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace ZendaRa
{
	public class NetManager : MonoBehaviour
	{
		private TcpClient client;
		private float heartBeatTimer;
		private readonly Queue<IMessage> received = new Queue<IMessage>();
		private readonly Dictionary<Type, ServerToClientHandler> handlers = new Dictionary<Type, ServerToClientHandler>();

		public static NetManager Instance
		{
			get { return Singleton<NetManager>.Instance; }
		}

		public void AddHandler(Type type, ServerToClientHandler handler)
		{
			ServerToClientHandler old;
			handlers.TryGetValue(type, out old);
			handlers[type] = old + handler;
		}

		public void SendMessage(IMessage msg)
		{
			TcpClient connected = client;
			if (connected == null)
			{
				string[] address = ZendaRaData.Instance.networkConfig.serverAddress.Split(':');
				client = connected = new TcpClient(address[0], int.Parse(address[1]));
				new Thread(() => Receive(connected)) { IsBackground = true }.Start();
			}
			byte[] body = msg.ToByteArray();
			byte[] frame = new byte[8 + body.Length];
			BitConverter.GetBytes(Converter.GetBigEndian(body.Length)).CopyTo(frame, 0);
			BitConverter.GetBytes(Converter.GetBigEndian(ProtoDic.GetProtoIdByProtoType(msg.GetType()))).CopyTo(frame, 4);
			body.CopyTo(frame, 8);
			connected.GetStream().Write(frame, 0, frame.Length);
		}

		void Receive(TcpClient connected)
		{
			NetworkStream stream = connected.GetStream();
			byte[] header = new byte[8];
			try
			{
				while (true)
				{
					stream.ReadExactly(header, 0, 8);
					byte[] body = new byte[Converter.GetBigEndian(BitConverter.ToInt32(header, 0))];
					stream.ReadExactly(body, 0, body.Length);
					int protoId = Converter.GetBigEndian(BitConverter.ToInt32(header, 4));
					if (!ProtoDic.ContainProtoId(protoId))
						continue;
					IMessage msg = ProtoDic.GetMessageParser(ProtoDic.GetProtoTypeByProtoId(protoId).TypeHandle).ParseFrom(body);
					lock (received)
						received.Enqueue(msg);
				}
			}
			catch (Exception e)
			{
				Debug.Log("NetManager: disconnected, " + (e is EndOfStreamException ? DisType.Disconnect : DisType.Exception) + ": " + e.Message);
				connected.Close();
				client = null;
			}
		}

		void Update()
		{
			while (true)
			{
				IMessage msg;
				lock (received)
				{
					if (received.Count == 0)
						break;
					msg = received.Dequeue();
				}
				ServerToClientHandler handler;
				if (handlers.TryGetValue(msg.GetType(), out handler))
					handler(msg);
			}
			if (client == null)
				return;
			heartBeatTimer += Time.unscaledDeltaTime;
			if (heartBeatTimer >= ZendaRaData.Instance.networkConfig.heatBeatInterval)
			{
				heartBeatTimer = 0;
				SendMessage(new HeartBeat());
			}
		}

		void OnDestroy()
		{
			if (client != null)
				client.Close();
		}
	}
}
