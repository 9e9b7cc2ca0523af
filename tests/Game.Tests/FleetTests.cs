// The fleet's jobs through the game's own request senders (GameSendMsg, as the shipyard, the
// carrier skill box and the carrier equipment panels send them) and reply handlers
// (GameProcessMsg), against the game server stand-in's fleet part (stubs/GameServer/FleetHandlers):
// building warships, carrier skills, carrier equipment on and off, research with gold,
// submarines on and off, and the managers' own rules.
using System;
using System.Threading;
using GameServer;
using net_pb;
using Xunit;

public class FleetTests : GameSession
{
	private const int CV = FleetHandlers.FIRST_CV_PRODUCE_ID;
	private const int EQUIP = 3001;

	public FleetTests()
	{
		EnterGame("device-fleet-test");
		// the warships and carriers of a new role, as S2CAfterEnterGame (troops, roleAirCraft) hands
		// them to the managers; the equipment lists as the new role's first equipment messages
		Game.BarrackMgr.InitBarrackInfo(new FleetHandlers().Troops());
		Game.CVMgr.CVInfoListInit(new FleetHandlers().Carriers());
		Game.AcademyMgr.InitAcadmyList(new FleetHandlers().Research().entry);
		Game.CVMgr.RoleItemCVEquipList.Clear();
		Game.CVMgr.RoleAircraftCVEquipList.Clear();
	}

	private static PBRoleAircraftCVEquip OnCarrier(int pos)
	{
		return Game.CVMgr.RoleAircraftCVEquipList.Find(e => e.produceId == CV && e.pos == pos);
	}

	/// <summary>
	/// The shipyard's build button (ShipFactoryWarShipUnLock.OnClickMakeBtn) builds warships:
	/// the barracks count them and the ship is unlocked; a second build adds to the count.
	/// </summary>
	[Fact]
	public void BuiltWarshipsAreCountedInTheBarracks()
	{
		Assert.False(Game.BarrackMgr.GetIfUnlock(1));
		Assert.True(GameSendMsg.C2STroopBuild(1, 5, (int)BBCoinType.ECT_Gold));
		Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 5));
		Assert.True(Game.BarrackMgr.GetIfUnlock(1));
		Assert.True(GameSendMsg.C2STroopBuild(1, 3, (int)BBCoinType.ECT_Gold));
		Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 8));
		Assert.Single(Game.BarrackMgr.BarrackInfo);
	}

	/// <summary>
	/// The skill box's up button spends the carrier's skill point; with none left nothing
	/// changes; the reset takes the skill levels away and gives the points back.
	/// </summary>
	[Fact]
	public void CarrierSkillUpSpendsPointsAndResetGivesThemBack()
	{
		Assert.True(GameSendMsg.C2SCVSkillUP(CV, 101));
		// the skill and the carrier's points come in two replies
		Assert.True(Pump(() => Game.CVMgr.GetSkillLv(CV, 101) == 1 && Game.CVMgr.GetCVInfoByProduceId(CV).skillPoint == 0));

		Assert.True(GameSendMsg.C2SCVSkillUP(CV, 102));
		Assert.True(GameSendMsg.C2SResetCVSkill(CV));
		Assert.True(Pump(() => Game.CVMgr.GetSkillIDbyCVProductID(CV).Count == 0));
		Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(CV).skillPoint == FleetHandlers.SKILL_POINTS_PER_LEVEL));
		Assert.Equal(0, Game.CVMgr.GetSkillLv(CV, 102));
	}

	/// <summary>
	/// The equipment panel puts an item from the bag on a carrier slot and takes it off again:
	/// the bag count and the carrier's slot follow.
	/// </summary>
	[Fact]
	public void EquipmentGoesOnTheCarrierAndComesBackToTheBag()
	{
		Assert.True(GameSendMsg.C2SCVEquipInstall(EQUIP, CV, 1));
		Assert.True(Pump(() => OnCarrier(1) != null));
		Assert.Equal(EQUIP, OnCarrier(1).itemId);
		Assert.Equal(1, Game.CVMgr.GetOwnEquipmentNum(EQUIP));

		Assert.True(GameSendMsg.C2SCVEquipUninstall(CV, 1));
		Assert.True(Pump(() => OnCarrier(1) == null));
		Assert.Equal(2, Game.CVMgr.GetOwnEquipmentNum(EQUIP));
	}

	/// <summary>
	/// An item that is not in the bag is refused; the next good request still goes on.
	/// </summary>
	[Fact]
	public void EquipmentNotInTheBagIsRefused()
	{
		Assert.True(GameSendMsg.C2SCVEquipInstall(9999, CV, 2));
		Assert.True(GameSendMsg.C2SCVEquipInstall(EQUIP, CV, 3));
		Assert.True(Pump(() => OnCarrier(3) != null));
		Assert.Null(OnCarrier(2));
	}

	/// <summary>
	/// The research window's gold button (StrengthenOneSkill.ClickImmediatelyBtn2) raises the
	/// research one level at once, each time it is pressed.
	/// </summary>
	[Fact]
	public void GoldResearchRaisesTheLevelAtOnce()
	{
		Assert.Equal(0, Game.AcademyMgr.GetLevel(201));
		Assert.True(GameSendMsg.C2SSkillUp(FleetHandlers.RESEARCH_WITH_GOLD, 201));
		Assert.True(Pump(() => Game.AcademyMgr.GetLevel(201) == 1));
		Assert.True(GameSendMsg.C2SSkillUp(FleetHandlers.RESEARCH_WITH_GOLD, 201));
		Assert.True(Pump(() => Game.AcademyMgr.GetLevel(201) == 2));
		Assert.Single(Game.AcademyMgr.AcademySkillList);
	}

	private static SubmarineMgr.SubItem Submarine()
	{
		return Game.SubmarineMgr.SubmarineInfos.Find(s => s.SubInfo.produceId == FleetHandlers.FIRST_SUB_PRODUCE_ID);
	}

	/// <summary>
	/// The submarine goes onto a carrier slot and comes off again; its star comes from the Sub
	/// table.
	/// </summary>
	[Fact]
	public void SubmarineGoesOnACarrierAndComesOff()
	{
		Assert.True(GameSendMsg.C2SSubmarineTakeOn(CV, FleetHandlers.FIRST_SUB_PRODUCE_ID, 1));
		Assert.True(Pump(() => Submarine() != null && Submarine().SubInfo.airCraftProduceId == CV));
		Assert.Equal(1, Submarine().SubInfo.airCraftPos);
		Assert.Equal(1, Submarine().SubStar);

		Assert.True(GameSendMsg.C2SSubmarineTakeOff(FleetHandlers.FIRST_SUB_PRODUCE_ID));
		Assert.True(Pump(() => Submarine().SubInfo.airCraftProduceId == 0));
	}

	/// <summary>
	/// Weapon pieces come only from bag type 8; an update to 0 takes the piece away.
	/// </summary>
	[Fact]
	public void WeaponPiecesFollowOnlyTheirBag()
	{
		Game.BarrackMgr.WeaponDebrisUpdate(new S2CItemUpdate { type = 1, item_id = 501, num = 4 });
		Assert.Equal(0, Game.BarrackMgr.ItemOwnCount(501));
		Game.BarrackMgr.WeaponDebrisUpdate(new S2CItemUpdate { type = ShipFactoryMgr.BAG_WEAPON_PATCH, item_id = 501, num = 4 });
		Assert.Equal(4, Game.BarrackMgr.ItemOwnCount(501));
		Game.BarrackMgr.WeaponDebrisUpdate(new S2CItemUpdate { type = ShipFactoryMgr.BAG_WEAPON_PATCH, item_id = 501, num = 0 });
		Assert.Equal(0, Game.BarrackMgr.ItemOwnCount(501));
	}

	/// <summary>
	/// A slot holds one piece: an update for a taken slot replaces it.
	/// </summary>
	[Fact]
	public void ACarrierSlotHoldsOnePiece()
	{
		Game.CVMgr.UpdateRoleAircraftCVEquipList(new PBRoleAircraftCVEquip { produceId = 7, pos = 4, itemId = 1 });
		Game.CVMgr.UpdateRoleAircraftCVEquipList(new PBRoleAircraftCVEquip { produceId = 7, pos = 4, itemId = 2 });
		Assert.Single(Game.CVMgr.RoleAircraftCVEquipList.FindAll(e => e.produceId == 7));
		Assert.Equal(2, Game.CVMgr.RoleAircraftCVEquipList.Find(e => e.produceId == 7).itemId);
	}
}
