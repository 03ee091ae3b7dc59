/*
 * Maps numeric message ids to protocol message types, and maps types to their Protobuf parsers.
 * Ids and types live in two parallel lists, so the entries at the same index in each list form one
 * pairing. The Contain methods let callers check membership before using the lookup methods, which
 * index the lists directly.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;

namespace ZendaRa
{
	public class ProtoDic
	{
		// 消息id容器-用于区分消息判断类型
		static List<int> _protoId = new List<int> {
			0,		//HeartBeat
			1,		//Login
			2,		//PlayerBaseInfo
			3,		//LoginSuccessfull
			4,		//LoginFaild
		};

		// 消息类型容器-用于区分消息类型
		static List<Type> _protoType = new List<Type> {
			typeof(Msg.HeartBeat),	//HeartBeat
			typeof(Msg.Login),	//Login
			typeof(Msg.PlayerBaseInfo),	//PlayerBaseInfo
			typeof(Msg.LoginSuccessfull),	//LoginSuccessfull
			typeof(Msg.LoginFaild),	//LoginFaild
		};

		private static readonly Dictionary<RuntimeTypeHandle, MessageParser> Parsers = new Dictionary<RuntimeTypeHandle, MessageParser> {
			{typeof(Msg.HeartBeat).TypeHandle, Msg.HeartBeat.Parser},	//HeartBeat
			{typeof(Msg.Login).TypeHandle, Msg.Login.Parser},	//Login
			{typeof(Msg.PlayerBaseInfo).TypeHandle, Msg.PlayerBaseInfo.Parser},	//PlayerBaseInfo
			{typeof(Msg.LoginSuccessfull).TypeHandle, Msg.LoginSuccessfull.Parser},	//LoginSuccessfull
			{typeof(Msg.LoginFaild).TypeHandle, Msg.LoginFaild.Parser},	//LoginFaild
		};

		public static MessageParser GetMessageParser (RuntimeTypeHandle typeHandle)
		{
			MessageParser result;
			// An unregistered type leaves result null, so callers get null rather than an
			// exception.
			Parsers.TryGetValue (typeHandle, out result);
			return result;
		}

		public static Type GetProtoTypeByProtoId (int protoId)
		{
			// IndexOf returns -1 for an unknown id, and indexing with -1 throws
			// ArgumentOutOfRangeException, so check ContainProtoId first; for example, id 2 gives
			// index 2 and Msg.PlayerBaseInfo.
			int index = _protoId.IndexOf(protoId);
			return _protoType[index];
		}

		public static int GetProtoIdByProtoType (Type type)
		{
			int index = _protoType.IndexOf(type);
			return _protoId[index];
		}

		public static bool ContainProtoId(int protoId)
		{
			if (_protoId.Contains(protoId))
			{
				return true;
			}

			return false;
		}

		public static bool ContainProtoType (Type type)
		{
			if(_protoType.Contains(type))
			{
				return true;
			}

			return false;
		}
	}
}
