using UnityEngine;
using Xunit;

public class PayTests
{
	[Fact]
	public void StorePurchaseOnThisPlayerEndsUnpaid()
	{
		Game.Instance.ClientRoleInfo = new net_pb.PBRoleInfo();
		var chargedBefore = Game.Instance.ClientRoleInfo.total_charge;
		new GameObject("Global").AddComponent<SpecialWarShips_SDK>();
		// the game's own start step: log and charge addresses come from the settings
		SdkforWin.InitBaseInfo();
		// a store build: the Google store path, not the game server's test buy
		bool testBuy = SdkforWin.isTestBuy;
		SdkforWin.isTestBuy = false;
		SdkforWin.GoodsID = "com.special.ageofsail.strategygames.001.gem";
		Game.IsInGamePausding = false;
		try
		{
			// the server's answer to ThroughArgs hands the order to the store
			SdkforWin.buyGold("order-1");

			Assert.True(Game.IsInGamePausding);
			// the store never answers on this player: no order is recorded and nothing is charged
			Assert.Equal(string.Empty, Pay.PayCheckGoogleMgr.GetStateByPayLoad("order-1"));
			Assert.Equal(chargedBefore, Game.Instance.ClientRoleInfo.total_charge);
		}
		finally
		{
			// the game waits for the store with its messages paused; the later tests' game does not
			Game.IsInGamePausding = false;
			SdkforWin.isTestBuy = testBuy;
		}
	}
}
