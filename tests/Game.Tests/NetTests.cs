// [net] The network login path of the Test rig: NetManager frames the Login to a loopback server started here,
// hands the server's LoginSuccessfull to the handler added for it, beats its heart; and its framing of replies.
using System;
using System.Collections.Generic;
using System.Buffers.Binary;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Google.Protobuf;
using Msg;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZendaRa;

public class NetTests : GameTest, IDisposable
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly List<object> handled = new List<object>();
	NetworkStream server;

	// The Test rig loads the framework and sends its Login to the listener; the server side reads the Login frame.
	Login ConnectAndLogin()
	{
		listener.Start();
		global::Test rig = new GameObject("Test").AddComponent<global::Test>();
		Run("wait 1");
		ZendaRaData.Instance.networkConfig.serverAddress = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
		NetManager.Instance.AddHandler(typeof(LoginSuccessfull), data => handled.Add(data));
		NetManager.Instance.AddHandler(typeof(LoginFaild), data => handled.Add(data));
		Runner.SendMessageTo(rig, "DelaySend");
		server = listener.AcceptTcpClient().GetStream();
		server.ReadTimeout = 5000;
		(int id, byte[] body) = ReadFrame();
		Assert.Equal(1, id);
		return Login.Parser.ParseFrom(body);
	}

	(int, byte[]) ReadFrame()
	{
		byte[] header = new byte[8];
		server.ReadExactly(header);
		byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(header)];
		server.ReadExactly(body);
		return (BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(4)), body);
	}

	static byte[] Frame(int id, IMessage msg)
	{
		byte[] body = msg.ToByteArray();
		byte[] frame = new byte[8 + body.Length];
		BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
		BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), id);
		body.CopyTo(frame, 8);
		return frame;
	}

	// Steps frames (real time passing for the socket thread) until `count` messages were handled or 5 s passed.
	void StepUntilHandled(int count)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (handled.Count < count && clock.ElapsedMilliseconds < 5000)
		{
			Runner.Step();
			Thread.Sleep(1);
		}
	}

	[Fact]
	public void LoginReachesTheServerAndItsAnswerReachesTheHandler()
	{
		Login login = ConnectAndLogin();
		Assert.Equal("8888", login.Userid);
		Assert.Equal("sample player", login.UserName);
		Assert.Equal(1, login.SocialNetworkType);

		server.Write(Frame(3, new LoginSuccessfull { PlayerBaseInfo = new PlayerBaseInfo() }));
		StepUntilHandled(1);
		Assert.IsType<LoginSuccessfull>(Assert.Single(handled));

		Run("wait 27");
		Thread.Sleep(100);
		Assert.False(server.DataAvailable);
		Run("wait 3");
		(int id, byte[] body) = ReadFrame();
		Assert.Equal(0, id);
		Assert.Empty(body);
	}

	[Fact]
	public void AMessageSplitAcrossReadsIsHandledOnceWhole()
	{
		ConnectAndLogin();
		byte[] frame = Frame(4, new LoginFaild { Code = LoginFaild.Types.ErrorCode.LoginRepeat });
		foreach (byte b in frame)
		{
			Assert.Empty(handled);
			server.Write(new[] { b });
			Thread.Sleep(5);
			Runner.Step();
		}
		StepUntilHandled(1);
		Assert.Equal(LoginFaild.Types.ErrorCode.LoginRepeat, Assert.IsType<LoginFaild>(Assert.Single(handled)).Code);
	}

	[Fact]
	public void TwoMessagesInOneReadAreBothHandledInOrder()
	{
		ConnectAndLogin();
		byte[] first = Frame(4, new LoginFaild { Code = LoginFaild.Types.ErrorCode.AccIdinvalid });
		byte[] second = Frame(3, new LoginSuccessfull());
		server.Write([.. first, .. second]);
		StepUntilHandled(2);
		Assert.Equal(2, handled.Count);
		Assert.Equal(LoginFaild.Types.ErrorCode.AccIdinvalid, Assert.IsType<LoginFaild>(handled[0]).Code);
		Assert.IsType<LoginSuccessfull>(handled[1]);
	}

	public new void Dispose()
	{
		server?.Close();
		listener.Stop();
		base.Dispose();
	}
}
