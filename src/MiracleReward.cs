/*
 * Shows the reward ladder for a miracle score panel: type 0 uses the main miracle tables and
 * texts, type 1 the small miracle ones. StartInit builds the list of ways to earn points and adds
 * a shared title bar. It then either asks the server for the player's score and reward row, or,
 * when the matching struct flag is off, shows zero points and picks a reward row from server-start
 * days and total power. The chosen row's rewards fill PoinItem slots indexed by level, and
 * SetSilder maps the score onto a slider split into five equal segments, colouring each reached
 * level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MiracleReward : ComponentBase {
	/// <summary>
	/// Score read by SetSilder; StartInit or the server reply overwrites it before InitItem runs.
	/// </summary>
	private long myPoints = 3000;
	public UnityEngine.GameObject OldTitle;
	public GameObject btnTopHelp;
	public GameObject btnBottomHelp;

	public UILabel TitletypeLab;
	public UILabel labelTitle;
	public UILabel labelPoint;
	public UILabel labelGetPoint;
	public UILabel labelPointNum;
	
	public UISlider slider;
	
	
	/// <summary>
	/// Needs at least five entries, because reward levels 0 to 4 index it directly in InitItem and
	/// SetReachedColor.
	/// </summary>
	public List<PoinItem> pointItemList;
	
	
	
	public UITable TablePointWay;
	/// <summary>
	/// Created on first use in InitPointWayList and reused afterwards; filled only while the
	/// CVLossPoints module is open.
	/// </summary>
	private FromInfo ShipFromInfo;
	private FromInfo CVFromInfo;
	/// <summary>
	/// For type 0 this flag chooses between the server score and reward row, or the local days and
	/// power lookup in InitItem; MinMiracleStrct does the same for type 1.
	/// </summary>
	public bool MiracleStrct = false;
	public bool MinMiracleStrct = false;
	public UIScrollView UIScrollView;
	
	/// <summary>
	/// 0 selects the main miracle tables and texts, 1 the small miracle ones; StartInit sets it
	/// before anything else reads it.
	/// </summary>
	private int rewardType;
	private int curWonderId;
	private CommonUITitleSmall uiTitle;
	private GameObject titlePrefab;
	/// <summary>
	/// Must be called before the panel shows data. It sets rewardType first because
	/// InitPointWayList and InitItem both branch on it. Types other than 0 and 1 still get the earn
	/// list and title bar, but no title text and no rewards.
	/// </summary>
	public void StartInit(int type = 0, int wonderId = -1) {
		this.curWonderId = wonderId;
		rewardType = type;
		InitPointWayList();
		// The prefab and the title bar are created once and kept, so repeated StartInit calls
		// reuse the same title instance.
		if (titlePrefab==null) {
			titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true) as GameObject;
		}
		if (uiTitle == null) {
			uiTitle = NGUITools.AddChild(this.gameObject, titlePrefab).GetComponent<CommonUITitleSmall>();
		}
		TitletypeLab = uiTitle.TitleLab;
		if (type == 0) {
			TitletypeLab.text = ExlDataMgr.GetText(7002);
			if (MiracleStrct) {
				// Both types share one handler. The request is sent only after subscribing, and
				// OnDisable removes the handler under the same type and flag condition.
				Singleton<Game>.Instance.S2CWONDER_SEE_SCORE_Event += OnC2S_WONDER_SEE_SCORE;	
				GameSendMsg.C2S_WONDER_SEE_SCORE();
			}else{
				// Without the server score the panel shows 0 points. The id passed to InitItem is
				// unused in this case, because the non-struct branch looks the row up by days and
				// power instead.
				myPoints = 0;
				labelPointNum.text = myPoints.ToQianFenHaoString()+"";
				InitItem(9999);
			}
		}else if(type == 1){
			TitletypeLab.text = ExlDataMgr.GetText(2000191);
			if (MinMiracleStrct) {
				Singleton<Game>.Instance.S2CWONDER_SEE_SCORE_Event += OnC2S_WONDER_SEE_SCORE;	
				GameSendMsg.C2S_Minwonder_see_Score(curWonderId);
			}else{
				myPoints = 0;
				labelPointNum.text = myPoints.ToQianFenHaoString()+"";
				InitItem(9999);
			}
			
		}
	}

	/// <summary>
	/// Server reply: value is the score, and key is the reward row id that InitItem reads through
	/// GetRowById.
	/// </summary>
	void OnC2S_WONDER_SEE_SCORE (net_pb.PBIntKeyValue item)
	{
		this.myPoints = item.value;
		this.labelPointNum.text = this.myPoints.ToQianFenHaoString();
		this.InitItem(item.key);
    }

    void On_Minwonder_see_Score(net_pb.PBIntKeyValue item)
    {
        this.myPoints = item.value;
        this.labelPointNum.text = this.myPoints.ToQianFenHaoString();
        this.InitItem(item.key);
    }
	
	/// <summary>
	/// Unsubscribes under the same condition StartInit used to subscribe, so rewardType and the
	/// flags must not change in between.
	/// </summary>
	void OnDisable(){
		if (rewardType == 0 && MiracleStrct) {
			Singleton<Game>.Instance.S2CWONDER_SEE_SCORE_Event -= OnC2S_WONDER_SEE_SCORE;
		}else if(rewardType == 1 && MinMiracleStrct){
			Singleton<Game>.Instance.S2CWONDER_SEE_SCORE_Event -= OnC2S_WONDER_SEE_SCORE;
		}
	}

	/// <summary>
	/// Any rewardType other than 0 gets the small miracle help text.
	/// </summary>
	public void OnClickDownTopBtn() {
		string tipstr = string.Empty;
		if (rewardType == 0) {  //神迹积分
			tipstr = ExlDataMgr.GetText (2001365);
		} else {               //小神迹积分
			tipstr = ExlDataMgr.GetText (2001364);
		}
		DesTipMgr.OnenTip (string.Empty, tipstr, btnTopHelp, new UnityEngine.Vector3(-250,-70,0), false, true);
	}
	
	public void OnClickDownBottomBtn() {
		string tipstr = ExlDataMgr.GetText(2000212);
		DesTipMgr.OnenTip (string.Empty, tipstr, btnBottomHelp, new UnityEngine.Vector3(-250,-70,0), false, true);
	}
	public void OnCloseTip() {
		DesTipMgr.CloseTip ();
	}
	
	//初始化积分获取方法
	void InitPointWayList() {
		if(Game.FunctionMgr.IsOpenModule(FunctionSwitchType.CVLossPoints)) {
			if(OldTitle != null) OldTitle.SetActive(false);
			if (ShipFromInfo == null) {
				GameObject obj = GameAssetCache.LoadPrefab("Prefabs/Miracle/ShipIntegral", false, true, true) as GameObject;
				
				GameObject go = NGUITools.AddChild(TablePointWay.gameObject, obj);
				go.SetActive(true);
				ShipFromInfo = go.GetComponent<FromInfo>();
				ShipFromInfo.Init(false, rewardType == 0);
			} else {
				ShipFromInfo.gameObject.SetActive(true);
				ShipFromInfo.Init(false, rewardType == 0);
			}
			
			if (CVFromInfo == null) {
				GameObject obj = GameAssetCache.LoadPrefab("Prefabs/Miracle/AircraftCarrierIntegral", false, true, true) as GameObject;
				
				GameObject go = NGUITools.AddChild(TablePointWay.gameObject, obj);
				go.SetActive(true);
				CVFromInfo = go.GetComponent<FromInfo>();
				CVFromInfo.Init(true, rewardType == 0);
			} else {
				CVFromInfo.gameObject.SetActive(true);
				CVFromInfo.Init(true, rewardType == 0);
			}
			
			
			
		}else{
			// Only the prefab's ActivityGetWayList component is used, as the template for
			// CloneInner.
			var activityGetWayListPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityGetWayList", false, true, true) as GameObject;
			ActivityGetWayList activityGetWayList = activityGetWayListPrefab.GetComponent<ActivityGetWayList>();
			
			if(OldTitle != null) OldTitle.SetActive(true);
			
			int count = 0;
			ExlData exlData = null;
			int getWayTitleFieldName = -1;
			int getWayTitleFieldName_1 = -1;
			int getWayTextFieldName = -1;
			int getWayTextFieldName_1 = -1;
			int idFieldName = -1;
			
			if (rewardType == 0) {
				count = ExlDataMgr.IntegralData.GetRowCount();
				exlData = ExlDataMgr.IntegralData;
				getWayTitleFieldName = ExlField_IntegralData.GetWay;
				getWayTitleFieldName_1 = ExlField_IntegralData.GetWay_1;
				getWayTextFieldName = ExlField_IntegralData.GetPt;
				getWayTextFieldName_1 = ExlField_IntegralData.GetPt_1;
				idFieldName = ExlField_IntegralData.ID;
			}else if (rewardType == 1) {
				count = ExlDataMgr.MinMiracleIntegralData.GetRowCount();
				exlData = ExlDataMgr.MinMiracleIntegralData;
				getWayTitleFieldName = ExlField_MinMiracleIntegralData.GetWay;
				getWayTitleFieldName_1 = ExlField_MinMiracleIntegralData.GetWay_1;
				getWayTextFieldName = ExlField_MinMiracleIntegralData.GetPt;
				getWayTextFieldName_1 = ExlField_MinMiracleIntegralData.GetPt_1;
				idFieldName = ExlField_MinMiracleIntegralData.ID;
			}
			
			// Makes two entries per table row: row 3 yields entries 6 and 7, built from
			// GetWay/GetPt and GetWay_1/GetPt_1 respectively. A count of 0 (no rows, or a type
			// other than 0 and 1) produces no entries.
			List<ActivityGetWayList> items = CloneInner<ActivityGetWayList>(TablePointWay, count * 2, activityGetWayList);
			
			for (int i = 0; i < items.Count; i++) {
				ExlRow exlRow = exlData.GetRowByIndex(i / 2);
				if (i % 2 == 0) {
					string titleKey = exlRow.GetRowField(getWayTitleFieldName).ToString();
					string title = ExlDataMgr.GetTranslation(titleKey);
					string getWayText = exlRow.GetRowField(getWayTextFieldName).ToString();
					int id = (int)exlRow.GetRowField(idFieldName);
					// The name is a prefix digit plus id+1000. For example, id 5 gives 01005 here
					// and 11005 for the second column. Adding 1000 keeps ids 0 to 8999 at four
					// digits, so the names compare as strings in numeric order.
					items[i].gameObject.name = "0" + (id + 1000);
					items[i].Init(title, getWayText);
				}else{
					string titleKey = exlRow.GetRowField(getWayTitleFieldName_1).ToString();
					string title = ExlDataMgr.GetTranslation(titleKey);
					string getWayText = exlRow.GetRowField(getWayTextFieldName_1).ToString();
					int id = (int)exlRow.GetRowField(idFieldName);
					items[i].gameObject.name = "1" + (id + 1000);
					items[i].Init(title, getWayText);
				}
			}
		}
		
		
		// Requests a re-layout of the table and resets the scroll view, which must sit on the
		// table's parent object.
		TablePointWay.repositionNow = true;
		TablePointWay.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// Picks one reward row, fills the PoinItem slots from it and updates the slider. If no row is
	/// found, the slots and slider keep their previous state and only the delayed scroll reset
	/// runs.
	/// </summary>
	void InitItem (int id) {
		ExlRow row = null;
		
		if(rewardType == 0) {
			if (MiracleStrct) {
				row = ExlDataMgr.BermudaAward.GetRowById(id);
			}else{
				long selfPower = Singleton<Game>.Instance.GetTotalPower();
				int days =  Singleton<Game>.Instance.GameStartDays;
				// Scans rows in table order and takes the first whose AreaStart and PowerRange
				// each hold two comma-separated numbers bracketing the server days and the total
				// power; an upper bound of -1 means no limit. Example: with days 10 and power
				// 50000, ranges 5,-1 and 40000,60000 fail the first test but match the third. Rows
				// whose fields do not split into exactly two parts are skipped.
				for (int i = 0; i < ExlDataMgr.BermudaAward.GetRowCount(); i++) {
					var tempRow = ExlDataMgr.BermudaAward.GetRowByIndex(i);
					if (tempRow != null) {
						string[] dayRange = (tempRow.GetRowField(ExlField_BermudaAward.AreaStart).ToString()).Split(',');
						string[] powerRange = (tempRow.GetRowField(ExlField_BermudaAward.PowerRange).ToString()).Split(',');
						if (dayRange.Length == 2 && powerRange.Length == 2) {
							if (days >= int.Parse(dayRange[0]) && days <= int.Parse(dayRange[1]) && selfPower >= long.Parse(powerRange[0]) && selfPower <= long.Parse(powerRange[1])) {
								row = tempRow;
								break;
							}else if (long.Parse(powerRange[1]) == -1 && selfPower >= long.Parse(powerRange[0]) && days >= int.Parse(dayRange[0]) && days <= int.Parse(dayRange[1])) {
								row = tempRow;
								break;
							}else if (int.Parse(dayRange[1]) == -1 && days >= int.Parse(dayRange[0]) && selfPower >= long.Parse(powerRange[0]) && selfPower <= long.Parse(powerRange[1])) {
								row = tempRow;
								break;
							}else if (long.Parse(powerRange[1]) == -1 && int.Parse(dayRange[1]) == -1 && selfPower >= long.Parse(powerRange[0]) && days >= int.Parse(dayRange[0])) {
								row = tempRow;
								break;
							}
						}
					}
				}
			}
		}else{
			if(MinMiracleStrct) {
				row = ExlDataMgr.MinWonderPointReward.GetRowById(id);
			} else {
				long selfPower = Singleton<Game>.Instance.GetTotalPower();
				int days =  Singleton<Game>.Instance.GameStartDays;
				// Same first-match search as the main miracle branch, run over the small miracle
				// reward table.
				for (int i = 0; i < ExlDataMgr.MinWonderPointReward.GetRowCount(); i++) {
					var tempRow = ExlDataMgr.MinWonderPointReward.GetRowByIndex(i);
					if (tempRow != null) {
						string[] dayRange = (tempRow.GetRowField(ExlField_MinMiraclePointReward.AreaStart).ToString()).Split(',');
						string[] powerRange = (tempRow.GetRowField(ExlField_MinMiraclePointReward.PowerRange).ToString()).Split(',');
						if (dayRange.Length == 2 && powerRange.Length == 2) {
							if (days >= int.Parse(dayRange[0]) && days <= int.Parse(dayRange[1]) && selfPower >= long.Parse(powerRange[0]) && selfPower <= long.Parse(powerRange[1])) {
								row = tempRow;
								break;
							}else if (long.Parse(powerRange[1]) == -1 && selfPower >= long.Parse(powerRange[0]) && days >= int.Parse(dayRange[0]) && days <= int.Parse(dayRange[1])) {
								row = tempRow;
								break;
							}else if (int.Parse(dayRange[1]) == -1 && days >= int.Parse(dayRange[0]) && selfPower >= long.Parse(powerRange[0]) && selfPower <= long.Parse(powerRange[1])) {
								row = tempRow;
								break;
							}else if (long.Parse(powerRange[1]) == -1 && int.Parse(dayRange[1]) == -1 && selfPower >= long.Parse(powerRange[0]) && days >= int.Parse(dayRange[0])) {
								row = tempRow;
								break;
							}
						}
					}
				}
			}
		}

				
		if(row != null) {
			List<RewardInfoResult> result = new List<RewardInfoResult>();
			if (rewardType == 0) {
				result = ExlField_BermudaAward.GetResultByRow(row);
			} else {
				result = ExlField_MinMiraclePointReward.GetResultByRow(row);
			}
			long target1 = 0;
			long target2 = 0;
			long target3 = 0;
			long target4 = 0;
			long target5 = 0;
			if(result != null) {
				// Level 4 holds the lowest threshold and level 0 the highest, so target1 to
				// target5 run in ascending order as SetSilder expects. Each level also fills the
				// slot at that index.
				result.ForEach(item => {
					if (item.level == 4) target1 = item.targetPoint;
					else if (item.level == 3) target2 = item.targetPoint;
					else if (item.level == 2) target3 = item.targetPoint;
					else if (item.level == 1) target4 = item.targetPoint;
					else if (item.level == 0) target5 = item.targetPoint;
					pointItemList[item.level].InitItem(item.id, item.num, item.targetPoint, item.nameStr, item.isEffect);
				});
				SetSilder(target1, target2, target3, target4, target5);
			}
		}
		
		CallDelay(()=>UIScrollView.ResetPosition(),0.1f);
		
	}
	
	
	/// <summary>
	/// Each of the five thresholds owns a fifth of the slider, filled linearly between the previous
	/// and the next threshold. Example: with targets 1000, 2000, 4000, 8000 and 16000, a score of
	/// 3000 takes the third branch: (3000-2000)/(4000-2000)/5+0.4 = 0.5, and levels 4 and 3 are
	/// coloured as reached. Below target1 the value is myPoints/(target1*5), so 500 points gives
	/// 0.1.
	/// </summary>
	void SetSilder(long target1, long target2, long target3, long target4, long target5) {
		if(myPoints < target1) {
			slider.value = (float)(myPoints * 1.0f / (target1 * 5));
			SetReachedColor(null);
		}else if(myPoints < target2) {
			slider.value = (myPoints - target1) / (target2 - (float)target1) / 5f + 0.2f;
			SetReachedColor(new int[]{4});
		}else if(myPoints < target3) {
			slider.value = (myPoints - target2) / (target3 - (float)target2) / 5f + 0.4f;
			SetReachedColor(new int[]{4, 3});
		}else if(myPoints < target4) {
			slider.value =  (myPoints - target3) / (target4 - (float)target3) / 5f + 0.6f;
			SetReachedColor(new int[]{4, 3, 2});
		}else if(myPoints < target5) {
			slider.value = (myPoints - target4) / (target5 - (float)target4) / 5f + 0.8f;
			SetReachedColor(new int[]{4, 3, 2, 1});
		}else {
			slider.value = 1;
			SetReachedColor(new int[]{4, 3, 2, 1, 0});
		}
	}
	
	/// <summary>
	/// Resets every slot to the not-reached colour first, then marks the listed levels; null marks
	/// none.
	/// </summary>
	void SetReachedColor(int[] array) {
		pointItemList.ForEach(item => {
			item.SetColorReach(false);
		});
		if(array != null) {
			for (int i = 0; i < array.Length; i++) {
				pointItemList[array[i]].SetColorReach(true);
			}
		}
	}
	
	/// <summary>
	/// One reward level slot. It shows an item, carrier or plane reward with its target score, and
	/// opens a description tip on long press.
	/// </summary>
	[Serializable]
	public class PoinItem {
		
		
		
		public UILabel labelTargetPoint;
		public UISprite spriteTargetPoint;
		public GameObject itemObj;
		
		public UILabel lableTitle;
		public UILabel labelContent;
		public UILabel labelCount;

		public UITexture spItemBg;
		public UITexture spItemIcon;
		
		public UISprite spriteBg;
		public GameObject effectObj;
		
		public GameObject cvObj;
		public UITexture cvIcon;
		public UILabel cvName;
		public GameObject planeObj;
		public UITexture planeIcon;
		public UILabel plabeName;
		
		
		/// <summary>
		/// itemNum is the count shown on the label; tipsNum is the raw count used when formatting
		/// the tip name.
		/// </summary>
		int itemId;
		int itemNum;
		int tipsNum = 0;
		private GameObject desObj;
		private Color colorReach = new Color(1, 0.5176471f, 0.1607843f);
		private Color colorNotReach = new Color(0.2745098f, 0.2745098f, 0.2745098f);
		
		string tipsStr = string.Empty;
		string nameStr = string.Empty;

		/// <summary>
		/// Texture paths last requested. DownLoadAssetCallback compares against them, so only a
		/// download matching the current icon updates the view.
		/// </summary>
		string _CurrSpItemIcon = string.Empty;
		string _CurrCvIcon = string.Empty;
		string _CurrPlaneIcon = string.Empty;
		string _CurrSpItemBg = string.Empty;
		
		/// <summary>
		/// Ids 10001 to 10009 always display a count of 1, while tipsNum keeps the real count. Item
		/// group 9 shows the plane view, and group 10 shows the carrier view through the item's
		/// Arg1 into CVData. Any other group shows the generic item view with a quality background
		/// and a count.
		/// </summary>
		public void InitItem (int itemId, int itemNum, long targetPoint, string labelContentStr, int isEffect = 0) {
			this.itemId = itemId;
			if (this.itemId > 10000 && this.itemId < 10011 && this.itemId != 10010)
				this.itemNum = 1;
			else this.itemNum = itemNum;
			tipsNum = itemNum;
			labelTargetPoint.text = targetPoint.ToQianFenHaoString();
			// The effect starts hidden; only the generic branch with isEffect 1 turns it on.
			this.effectObj.SetActive(false);
			int type = ExlField_Item.GetItemGroup(itemId);
			if(type == 9) {
				planeObj.SetActive(true);
				itemObj.SetActive(false);
				cvObj.SetActive(false);
				ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
				if (row != null) {
					tipsStr = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
					// A translated description of "0" is treated as no description.
					if (tipsStr == "0") tipsStr = string.Empty;
					nameStr = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
					plabeName.text = nameStr;
					_CurrPlaneIcon = row.GetRowField(ExlField_Item.Res).ToString();
					
					planeIcon.mainTexture = GameAssetCache.LoadTexture(_CurrPlaneIcon, true, true, true, true, true, null, DownLoadAssetCallback);
					desObj = planeIcon.gameObject;
					LongPressEvent LongPress = planeIcon.GetComponent<LongPressEvent>();
					if(LongPress == null)
					{
						LongPress = planeIcon.gameObject.AddComponent<LongPressEvent>();
					}
					// The slot is reinitialised and its LongPressEvent component persists, so
					// clearing first stops repeated calls from stacking duplicate callbacks.
					LongPress.onPress.Clear();
					LongPress.onRelease.Clear();
					LongPress.onPress.Add(new EventDelegate(()=>{
						OnClickDown();
					}));
					
					LongPress.onRelease.Add(new EventDelegate(()=>{
						OnClickUp();
					}));
					
				}
				
			}else if(type == 10) {
				cvObj.SetActive(true);
				planeObj.SetActive(false);
				itemObj.SetActive(false);
				ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
				
				if (row != null) {
					tipsStr = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
					if (tipsStr == "0") tipsStr = string.Empty;
					nameStr = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
					cvName.text = nameStr;
					int arg0 = (int)row.GetRowField(ExlField_Item.Arg1);
					ExlRow cvRow = ExlDataMgr.CVData.GetRowById(arg0);
					
					if (cvRow != null) {
						_CurrCvIcon = cvRow.GetRowField(ExlField_CVData.BodyRes).ToString();
						cvIcon.mainTexture = GameAssetCache.LoadTexture(_CurrCvIcon, true, true, true, true, true, null, DownLoadAssetCallback);
					}
					desObj = cvIcon.gameObject;
					
					LongPressEvent LongPress = cvIcon.GetComponent<LongPressEvent>();
					if(LongPress == null)
					{
						LongPress = cvIcon.gameObject.AddComponent<LongPressEvent>();
					}
					LongPress.onPress.Clear();
					LongPress.onRelease.Clear();
					LongPress.onPress.Add(new EventDelegate(()=>{
						OnClickDown();
					}));
					
					LongPress.onRelease.Add(new EventDelegate(()=>{
						OnClickUp();
					}));
				}
				
			}else {
				itemObj.SetActive(true);
				cvObj.SetActive(false);
				planeObj.SetActive(false);
				labelContent.text = labelContentStr;
				labelCount.text = "X" + this.itemNum;
				if (isEffect == 0) effectObj.SetActive(false);
				else if(isEffect == 1) effectObj.SetActive(true);
				ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
				if (row != null) {
					tipsStr = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
					if (tipsStr == "0") tipsStr = string.Empty;
					nameStr = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
					_CurrSpItemBg = GameAssetCache.GetQualityPath((int)row.GetRowField(ExlField_Item.ItemQuality));
					spItemBg.mainTexture = GameAssetCache.LoadTexture(_CurrSpItemBg, true, true, true, true, true, null, DownLoadAssetCallback);
					// In this branch the tip anchors to the background texture; the plane and
					// carrier branches anchor it to the icon.
					desObj = spItemBg.gameObject;
					_CurrSpItemIcon = row.GetRowField(ExlField_Item.Res).ToString();
					spItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrSpItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
					
					
					LongPressEvent LongPress = spItemIcon.GetComponent<LongPressEvent>();
					if(LongPress == null)
					{
						LongPress = spItemIcon.gameObject.AddComponent<LongPressEvent>();
					}
					LongPress.onPress.Clear();
					LongPress.onRelease.Clear();
					LongPress.onPress.Add(new EventDelegate(()=>{
						OnClickDown();
					}));
					
					LongPress.onRelease.Add(new EventDelegate(()=>{
						OnClickUp();
					}));
					
				}
			}
		}
		
		
		/// <summary>
		/// Called when an asynchronous texture download finishes. It compares the name
		/// case-insensitively against every current path and reloads only the matching view, so
		/// downloads for paths replaced since then are ignored.
		/// </summary>
		private void DownLoadAssetCallback(string assetName) {
			if (string.IsNullOrEmpty(assetName)) return;
			assetName = assetName.ToLower();
			if (_CurrSpItemIcon.ToLower() == assetName) {
				spItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrSpItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
			}
			if (_CurrCvIcon.ToLower() == assetName) {
				cvIcon.mainTexture = GameAssetCache.LoadTexture(_CurrCvIcon, true, true, true, true, true, null, DownLoadAssetCallback);
			}
			if (_CurrPlaneIcon.ToLower() == assetName) {
				planeIcon.mainTexture = GameAssetCache.LoadTexture(_CurrPlaneIcon, true, true, true, true, true, null, DownLoadAssetCallback);
			}
			if (_CurrSpItemBg.ToLower() == assetName) {
				spItemBg.mainTexture = GameAssetCache.LoadTexture(_CurrSpItemBg, true, true, true, true, true, null, DownLoadAssetCallback);
			}
		}
		
		public void OnChangeLanguage () {
		}
		
		/// <summary>
		/// Runs on long press. If the item-box check returns true, it takes over and no tip is
		/// shown. For the listed item types, the translated name is a format string filled with the
		/// raw count.
		/// </summary>
		public void OnClickDown () {
			//返回结果是否触发了恭喜获得神将现实信息
			if(TipMessageMgr.Instance.CanShowGeniusAndItemBox(itemId)) return;
			var row = ExlDataMgr.Item.GetRowById(itemId);
			if(row != null) {
				int type = (int)row.GetRowField(ExlField_Item.ItemType);
				if (type == 101
				    || type == 102
				    || type == 103
				    || type == 104
				    || type == 105
				    || type == 106
				    || type == 108
				    || type == 109
				    || type == 111) {
					nameStr = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString()),tipsNum.ToQianFenHaoString());
				} else nameStr = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
			}
			// The description is re-read here, replacing the one cached in InitItem. A name that
			// is empty or "0" shows the tip without a title, at a different offset.
			tipsStr = ExlField_Item.GetItemDes(itemId);
			if (!string.IsNullOrEmpty(nameStr) && nameStr != "0") {
				DesTipMgr.OnenTip (nameStr, tipsStr, desObj.gameObject, new Vector3(10f, -30f, 0f), true, true);
			}else{
				DesTipMgr.OnenTip (string.Empty, tipsStr, desObj.gameObject, new Vector3(0f, -50f, 0f), false, true);
			}
		}
		
		public void OnClickUp () {
			DesTipMgr.CloseTip ();
		}
		
		//设置积分选中颜色改变
		public void SetColorReach(bool ifReached) {
			spriteTargetPoint.color = ifReached ? colorReach : colorNotReach;
		}
	}
}
