/*
 * Drives the upgrade panel for one carrier's colour quality. InitUI takes a carrier record and
 * looks up its current and next quality rows. It fills the child widgets with the uranium cost,
 * required materials, attributes and gift offer. OnClickUpQua checks the max quality, the base
 * level, the materials and the uranium, and opens a purchase window on any shortfall. Otherwise it
 * sends the upgrade request. Between Start and OnDestroy the panel listens for carrier updates,
 * and a higher quality for the same carrier shows the success panel through GetCV.
 */
using UnityEngine;
using net_pb;

public class CVBaseClassUI :  ComponentBase
{
	public CVBasicInfoUI CVBasicInfo;
	public UILabel NeedULabel;
	public BaseClassMaterItemUI[] NeedItems;
	public CVBaseAttributeUI[] BasisAttributes;//基础属性
	public CVBaseAttributeMgrUI CvBaseAttMgr;//成长属性
	public UpGiftUI GiftUI;
	public UIScrollView SV;
	
	/// <summary>
	/// Carrier being shown; UpdateCV replaces it on each matching update, and every click handler
	/// reads its ids from it.
	/// </summary>
	private S2CAirCraftCarrier _CurrBaseInfo;
	/// <summary>
	/// Next quality row is only passed on to child widgets for preview; cost and material data come
	/// from the current row.
	/// </summary>
	private ExlRow _NextQualityRow;
	private ExlRow _CurrBaseQualityRow;

	void Start ()
	{
		// Paired with the removal in OnDestroy so a destroyed panel stops receiving carrier
		// updates.
		Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
	}

	void OnDestroy ()
	{
		Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;		
	}

	public override void InitUI (params object[] paramsList)
	{
		// A null or empty parameter list returns early and keeps whatever state a previous call
		// set.
		if( paramsList == null  || paramsList.Length <1){return;}

		_CurrBaseInfo = (S2CAirCraftCarrier)paramsList[0];
		//强化
		_NextQualityRow=ExlField_CVQualityNew.GetNextQualityRow(_CurrBaseInfo.infoId,_CurrBaseInfo.colorQuality);
		_CurrBaseQualityRow = ExlField_CVQualityNew.GetQualityRow (_CurrBaseInfo.infoId, _CurrBaseInfo.colorQuality);

		if (CVBasicInfo != null) {
			CVBasicInfo.Init(_CurrBaseInfo,_NextQualityRow);
		}
		
		int needu = (int)_CurrBaseQualityRow.GetRowField (ExlField_CVQualityNew.NeedU);
		// A negative NeedU is shown as 0 (e.g. -1 displays "0"); OnClickUpQua reads the raw value
		// instead.
		if(needu<0){
			needu=0;
		}
		NeedULabel.text = GameCoinUtil.ToQianFenHaoString(needu);
		
		InitNeedItems(_CurrBaseQualityRow);
		
		InitBasisAttributes (_CurrBaseInfo, _CurrBaseQualityRow, _NextQualityRow);

		CvBaseAttMgr.InitSpecialAttribute(_CurrBaseInfo,_CurrBaseQualityRow,_NextQualityRow);

		// Stores the gift item for this carrier's id, level and quality on the shared
		// UpgradeGiftMgr before the gift widget is initialised.
		Game.UpgradeGiftMgr.Getitem= ExlField_GiftPush.GetItemId(_CurrBaseInfo.infoId,_CurrBaseInfo.level,1,1,_CurrBaseInfo.colorQuality);		
		GiftUI.InitUpGiftUI(false);

		if(SV!=null){
			SV.ResetPosition();
		}
	}

	/// <summary>
	/// Ignores updates while the panel is inactive, null records and other carriers. The record is
	/// replaced on every match, but the quality rows and widgets are not refreshed here.
	/// </summary>
	void UpdateCV (S2CAirCraftCarrier info)
	{
		//当前面板已经被关闭或者被挂起
		if( ! gameObject.activeInHierarchy){return;}

		//当前CV为空-->上层逻辑错误了
		if(info == null){return;}

		//不是当前处理的CV
		if(info.produceId != _CurrBaseInfo.produceId){return;}

		//下面开始正常的处理逻辑
		if(info.produceId == _CurrBaseInfo.produceId && info.colorQuality>_CurrBaseInfo.colorQuality)
		{
			// Only a rise in colorQuality counts as a successful upgrade.
			GetCV(info);
		}
		_CurrBaseInfo = info;
	}

	#region ================ PRIVATE METHOD ================
	/// <summary>
	/// 初始化需要的材料
	/// </summary>
	/// <param name="row">品质配置行.</param>
	public void InitNeedItems(ExlRow row) {
		for(int i=0;i<NeedItems.Length;i++) {
			// Slots are numbered from 1, so NeedItems[0] maps to the NeedItemID_1/NeedItemNUM_1
			// columns.
			NeedItems[i].Init(row,i+1);
		}
	}
	/// <summary>
	/// 初始化CV属性数据
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="CurrQuality">Curr quality.</param>
	/// <param name="nextQuality">Next quality.</param>
	public void InitBasisAttributes(S2CAirCraftCarrier info,ExlRow CurrQuality,ExlRow nextQuality) {
		for(int i=0;i<BasisAttributes.Length;i++) {
			BasisAttributes[i].InitBasisAttribute(info,CurrQuality,nextQuality);
		}
	}
	#endregion
	#region ================ EVENT METHOD ================
	public void ClickClose() {
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	private int _BuyResUCostGold;
	public void OnClickUpQua() {
		//检查是否已经最高等级
		int needLevel = -1;
		if(Game.CVMgr.JudgeQualityMaxLevel(_CurrBaseInfo.infoId,_CurrBaseInfo.colorQuality))
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127049, false);
			return;
		}

		// needLevel is filled by the check and shown in the message.
		if(Game.CVMgr.JudgeBaseLevelLimitColorQuality(_CurrBaseInfo.colorQuality,out needLevel) == false)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127048, false, needLevel);
			return;
		}

		if(_CurrBaseInfo ==null || _CurrBaseInfo.produceId < 1) { return;}

		// Missing materials open the purchase window instead of sending the request.
		if(!IsItemFullfill()) {
			BuyItemOnce();
			return;
		}
		
		int NeedUValue = (int)_CurrBaseQualityRow.GetRowField (ExlField_CVQualityNew.NeedU);
		
		// Gold price of the uranium shortfall, e.g. need 5000, own 3000 gives the cost of 2000;
		// BuyResU later compares gold against it.
		_BuyResUCostGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, NeedUValue - (int)Singleton<Game>.Instance.ClientRoleInfo.uranium); 

		if(NeedUValue > (int)Singleton<Game>.Instance.ClientRoleInfo.uranium )
		{
			BuyItemOnce();
			return;
		}
		
		// The loading overlay covers the server round trip; GetCV closes it when the upgraded
		// record arrives.
		LittleLoading.Open (3f);
		GameSendMsg.C2SCVColorQualityUp(_CurrBaseInfo.produceId);
	}
	
	public void ClickBuyItem() {
		if(_CurrBaseQualityRow!=null) {
			BuyItems(_CurrBaseQualityRow);
		}
	}
	
	public void BuyItemOnce() {
		if(_CurrBaseQualityRow==null)
			return;
		ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/CommonPrefab/CommonGetResUI",-1200);
		if(window != null) {
			CommonGetResUI buyGetResUI = (CommonGetResUI)window;

			int itemId1 = (int)_CurrBaseQualityRow.GetRowField(ExlField_CVQualityNew.NeedItemID_1);
			int itemCount1 = (int)_CurrBaseQualityRow.GetRowField(ExlField_CVQualityNew.NeedItemNUM_1);

			int itemId2 = (int)_CurrBaseQualityRow.GetRowField(ExlField_CVQualityNew.NeedItemID_2);
			int itemCount2 = (int)_CurrBaseQualityRow.GetRowField(ExlField_CVQualityNew.NeedItemNUM_2);

			int itemId3 = (int)_CurrBaseQualityRow.GetRowField(ExlField_CVQualityNew.NeedItemID_3);
			int itemCount3 = (int)_CurrBaseQualityRow.GetRowField(ExlField_CVQualityNew.NeedItemNUM_3);

			int ownitemcount1=Game.ItemsMgr.ItemOwnCount(itemId1);
			int ownitemcount2=Game.ItemsMgr.ItemOwnCount(itemId2);
			int ownitemcount3=Game.ItemsMgr.ItemOwnCount(itemId3);
			int NeedUValue = (int)_CurrBaseQualityRow.GetRowField (ExlField_CVQualityNew.NeedU);
			
			_BuyResUCostGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, NeedUValue - (int)Singleton<Game>.Instance.ClientRoleInfo.uranium); 

			// Each count passed is required minus owned (need 10, own 4 gives 6), which is zero or
			// negative when enough is owned; QualityUpByBuyItem runs after purchase.
			buyGetResUI.InitCommonGetItem(itemId1,itemCount1-ownitemcount1,
			                              itemId2,itemCount2-ownitemcount2,
			                              itemId3,itemCount3-ownitemcount3,
			                              QualityUpByBuyItem,ExlDataMgr.GetText(2000513),
			                              NeedUValue - (int)Singleton<Game>.Instance.ClientRoleInfo.uranium,CostTypes.SILVER);
		}
	}
	/// <summary>
	/// Sends the request without the loading overlay that OnClickUpQua opens.
	/// </summary>
	void QualityUpByBuyItem() {
		GameSendMsg.C2SCVColorQualityUp(_CurrBaseInfo.produceId);
	}
	
	public void BuyResU(object obj) {
		// _BuyResUCostGold comes from the latest OnClickUpQua or BuyItemOnce and stays 0 if
		// neither has run.
		if(Singleton<Game>.Instance.ClientRoleInfo.gold >= _BuyResUCostGold ) {
			GameSendMsg.C2SCVColorQualityUp(_CurrBaseInfo.produceId);
			WorldUIMain.Instance.CloseWindowsBase(null);
		}
		else {
			Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
		}
	}

	/// <summary>
	/// 材料是否已经足够
	/// </summary>
	/// <returns>The item fullfill.</returns>
	bool IsItemFullfill() {
		// Stops at the first slot lacking items; an empty slot array counts as fulfilled.
		for(int i=0;i<NeedItems.Length;i++) {
			if(NeedItems[i].HaveItemEnough() == false) {
				return false;
			}
		}
		return true;
	}
	void BuyItems(ExlRow baseQualityRow) {
		ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon",0,0);
		if(window == null) {
			return;
		}
		((ItemCommon)window).InitItemCommon((int)baseQualityRow.GetRowField(ExlField_CVQualityNew.ItemBoxID), null, null);
	}
	#endregion


	void GetCV(S2CAirCraftCarrier info)
	{
		LittleLoading.Close();
		ExlRow CVRow = ExlDataMgr.CVData.GetRowById(info.infoId);
		// Unknown carrier ids skip the success display, though the loading overlay is already
		// closed.
		if(CVRow != null)
		{
			WorldUIMain.Instance.CloseAllUIPanel();
			WorldUIMain.Instance.CloseAllWindows();
			// All panels and windows are closed before the success panel is attached under the
			// city UI.
			GameObject package = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel", false, true, true, null);
			GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI,package);
			go.GetComponent<CVGetSuccessUI>().Init(CVRow,info.colorQuality);
			Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, CVRow.GetRowField(ExlField_CVData.CVImageID));
		}
	}
}
