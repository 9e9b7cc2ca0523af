using System.Collections.Generic;
using Xunit;

// Game is one partial class over src/Game*.cs; each delegate stands once. These go through the
// static relays that raise Game's events, with the delegate copies that were kept.
public class GameEventsTests
{
	[Fact]
	public void BlockListRelayHandsTheServerListToSubscribers()
	{
		List<net_pb.PBAlliance> got = null;
		Game.OnAllianceBlockListResp handler = list => got = list;
		List<net_pb.PBAlliance> sent = new List<net_pb.PBAlliance> { new net_pb.PBAlliance() };
		Singleton<Game>.Instance.AllianceBlockListResp += handler;
		try
		{
			Game.S2CAllianceBlockListResp(sent);
		}
		finally
		{
			Singleton<Game>.Instance.AllianceBlockListResp -= handler;
		}
		Assert.Same(sent, got);
	}

	[Fact]
	public void BindRelayPassesTheStateAndDropsItWithoutSubscribers()
	{
		Game.OnBindAccountDelete(1);
		int got = -1;
		Game.OnBindAccount handler = isBind => got = isBind;
		Singleton<Game>.Instance.OnBindAccountEvent += handler;
		try
		{
			Game.OnBindAccountDelete(1);
		}
		finally
		{
			Singleton<Game>.Instance.OnBindAccountEvent -= handler;
		}
		Assert.Equal(1, got);
	}
}
