// The message ids and their handlers: a request framed by the game's own writer
// (SocketStreamWriter_bw), the reply frame read back by SocketStreamReader_bw and handed by its
// MsgProcessMgr_bw to the GameProcessMsg handler registered for the reply id.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using net_pb;
using Xunit;

public class ProtocolTests
{
	/// <summary>
	/// Serializes the body and lets the game's writer wrap it into a frame under the message id.
	/// </summary>
	private static byte[] Frame<T>(int msgId, T body)
	{
		MemoryStream stream = new MemoryStream();
		ProtoBuf.Serializer.Serialize<T>(stream, body);
		return new SocketStreamWriter_bw().MakeStream(msgId, stream);
	}

	private static int ReadInt(byte[] frame, int offset)
	{
		// Frame integers are big-endian, so the raw BitConverter value is converted to host order.
		return IPAddress.NetworkToHostOrder(BitConverter.ToInt32(frame, offset));
	}

	private static SocketStreamReader_bw Reader()
	{
		SocketStreamReader_bw reader = new SocketStreamReader_bw();
		reader.ProcessMsgHandle.SetGameProcess(new GameProcessMsg());
		return reader;
	}

	[Fact]
	public void ServerTimeRequestAndReplyReachTheServerTimeHandler()
	{
		byte[] request = Frame(C2S_ActionEnumEnum.C2S_GET_SERVER_TIME, new PBLong { value = 1234 });
		// The leading length counts every byte after its own four.
		Assert.Equal(request.Length - 4, ReadInt(request, 0));
		Assert.Equal(C2S_ActionEnumEnum.C2S_GET_SERVER_TIME, ReadInt(request, 4));
		// The body begins after a 13-byte header, so this reads back the serialized request.
		PBLong sent = ProtoBuf.Serializer.Deserialize<PBLong>(new MemoryStream(request, 13, request.Length - 13));
		Assert.Equal(1234, sent.value);

		byte[] reply = Frame(S2C_ActionEnumEnum.S2C_GET_SERVER_TIME_SERVER, new PBLongKeyValue { key = sent.value, value = 1700000000123 });
		SocketStreamReader_bw reader = Reader();
		// the reply arrives in two reads, cut inside the body
		reader.DidReadData(reply, 16);
		reader.ProcessMsgHandle.ProcessMsg();
		// Nothing may be dispatched from the partial frame, so the server time is still unchanged.
		Assert.NotEqual(1700000000123, Game.GetServerTimeMilliseconds());
		byte[] rest = new byte[reply.Length - 16];
		Array.Copy(reply, 16, rest, 0, rest.Length);
		reader.DidReadData(rest, rest.Length);
		reader.ProcessMsgHandle.ProcessMsg();
		Assert.Equal(1700000000123, Game.GetServerTimeMilliseconds());
	}

	[Fact]
	public void WhilePausedOnlyTheServerTimeReplyIsDropped()
	{
		// A fresh role info gives the kills handler a target, so 17 can only come from this frame.
		Singleton<Game>.Instance.ClientRoleInfo = new PBRoleInfo();
		SocketStreamReader_bw reader = Reader();
		// The pause flag is shared static state, so the finally block clears it even if processing
		// throws.
		Global.isPausd = true;
		try
		{
			byte[] time = Frame(S2C_ActionEnumEnum.S2C_GET_SERVER_TIME_SERVER, new PBLongKeyValue { value = 42 });
			byte[] kills = Frame(S2C_ActionEnumEnum.S2CRoleKillsUpdate, new PBInt { value = 17 });
			byte[] both = new byte[time.Length + kills.Length];
			time.CopyTo(both, 0);
			kills.CopyTo(both, time.Length);
			// Both frames arrive in one read, so the reader must split them itself.
			reader.DidReadData(both, both.Length);
			reader.ProcessMsgHandle.ProcessMsg();
		}
		finally
		{
			Global.isPausd = false;
		}
		Assert.NotEqual(42, Game.GetServerTimeMilliseconds());
		Assert.Equal(17, Singleton<Game>.Instance.ClientRoleInfo.kills);
	}

	[Fact]
	public void EveryReplyIdHasItsOwnHandlerAndUnknownIdsNone()
	{
		GameProcessMsg process = new GameProcessMsg();
		FieldInfo[] ids = typeof(S2C_ActionEnumEnum).GetFields();
		foreach (FieldInfo id in ids)
		{
			// Reflection reads each public field's value as a reply id; every one must map to a
			// handler.
			Assert.NotNull(process.GetMessageHandler((int)id.GetValue(null)));
		}
		// Equal counts mean no two reply ids share a value.
		Assert.Equal(ids.Length, new System.Collections.Generic.HashSet<object>(Array.ConvertAll(ids, id => id.GetValue(null))).Count);
		Assert.Equal("S2CGetServerTime", process.GetMessageHandler(S2C_ActionEnumEnum.S2C_GET_SERVER_TIME_SERVER).Method.Name);
		Assert.Null(process.GetMessageHandler(C2S_ActionEnumEnum.C2S_GET_SERVER_TIME));
	}
}
