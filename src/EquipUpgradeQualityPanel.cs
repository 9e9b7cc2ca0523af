/*
 * Shows the quality-upgrade screen for one equipment id. InitUI reads three rows for that id: the
 * next-quality equipment row, the quality-up row with cost and materials, and the current
 * equipment row. From them it fills the next item's name, icon and attribute comparison, the
 * optional skill block, the material slots and the cost button. An upgrade click checks equipment,
 * materials and resource in that order, then either opens the buy window or sends the upgrade
 * request. The server reply comes back through the game's equip-upgrade event into
 * UpdateEquipment, which rebuilds the panel or closes all windows. The click and buy paths read
 * fields that InitUI fills, so InitUI must run first.
 */
using System;
using UnityEngine;
using net_pb;
using LitJson;

public class EquipUpgradeQualityPanel : ComponentBase
{
    public UILabel EquipName; //装备名
    public UISprite nextEquipSpr;
    public UISprite nextEquipGroundSpr;
    public UITexture nextIcon;
    public UILabel nextPlusLab;

    public UILabel nextLevel;
	/// <summary>
	/// The four attribute rows. HideAll hides them and GetFreeGO shows them. Each needs two UILabel
	/// children: child 0 takes the next value and child 1 the current value.
	/// </summary>
	public GameObject[] Atr = new GameObject[4];
	public GameObject Skillobj;

	public GameObject Skill;
	public UILabel SkillName;		
	public UILabel SkillDis;
	public UITexture SkillSpr;
	public UITexture SkillQuality;
	public UILabel SkillLab;
	public UITable SkillGrid;
	/// <summary>
	/// Icon name of the skill last requested; DownLoadAssetCallback_2 compares finished downloads
	/// against it.
	/// </summary>
	private string skillIconStr;

	public UIButton Btn_1;
	public UISprite BtnSpr;
	public UILabel BtnLab;			//按钮上的话
	public EquipUpgradeMaterItemUI[] NeedItems;
	public UISprite SpriteLine;
	public UITable UpgardeTabel;
	[HideInInspector]
	public int ItemId;
	/// <summary>
	/// atr_* and atr_value_* hold the attribute ids and values from the next-quality row;
	/// cur_atr_value_* hold the same slots from the current row. An id of 0 or less leaves that
	/// slot unshown.
	/// </summary>
	private int atr_1;
	private int atr_2;
	private int atr_3;
	private int atr_4;
	private int atr_value_1;
	private int atr_value_2;
	private int atr_value_3;
	private int atr_value_4;
	private int cur_atr_value_1;
	private int cur_atr_value_2;
	private int cur_atr_value_3;
	private int cur_atr_value_4;
	
	private int quality;
	private int level;
	private int skill;
	private int skill_value;
	private ExlRow nextEquipQualityRow;
	/// <summary>
	/// InitButtonState writes costTypes and OwnResourceNum for resource ids 2 to 4, and BuyItemOnce
	/// passes them to the buy window.
	/// </summary>
	private CostTypes costTypes = CostTypes.TIME;
	
	private ExlRow curEquipQualityRow;
	private ExlRow curQualityRow;
	private int needResourceId;	//需要资源id  1 金币 2铀矿 3电力 4石油
	private int needNum;	//需要资源的数量
	/// <summary>
	/// Count of '|'-separated entries in the material field, so "a|b|c" gives 3. It decides how
	/// many NeedItems slots are laid out, shown and checked.
	/// </summary>
	private int materialsKind; //需要道具种类
	public TweenAlpha[] tweens;

	private int OwnResourceNum;

	private string nextIconStr;

	void Awake()
	{
		// Paired with the removal in OnDestroy, so a destroyed panel stops receiving upgrade
		// replies.
		Singleton<Game>.Instance.onEquipUPQCEvent += UpdateEquipment;
	}

	void OnDestroy()
	{
		Singleton<Game>.Instance.onEquipUPQCEvent -= UpdateEquipment;
	}
	
	public void InitUI(int infoId)
	{	
		ItemId = infoId;
		// The next row drives the display and the quality-up row supplies cost and materials. The
		// current equipment row supplies the values that the next ones are compared against.
		nextEquipQualityRow = ExlField_EquipmentQualityUp.GetNextQualityInfoById(ItemId);
		curQualityRow = ExlDataMgr.EquipmentQualityUp.GetRowById(ItemId);
		curEquipQualityRow = ExlDataMgr.CVEquipment.GetRowById(ItemId);
		needResourceId = (int)curQualityRow.GetRowField(ExlField_EquipmentQualityUp.ResourceId);
		needNum = (int)curQualityRow.GetRowField(ExlField_EquipmentQualityUp.NeedNum);
		materialsKind = curQualityRow.GetRowField(ExlField_EquipmentQualityUp.Need_Material).ToString().Split('|').Length;
		
		// InitEquipmentInfo ends by setting the button state, which reads needResourceId and
		// needNum, so those must be read first.
		InitEquipmentInfo(ItemId, nextEquipQualityRow);
		InitNeedItems(curQualityRow);
		
		// Rewinds each tween and makes its sprite fully transparent, so every rebuild starts with
		// these sprites hidden.
		for(int i = 0; i < tweens.Length; i ++)
		{
			tweens[i].ResetToBeginning();
			tweens[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
		}
	}

	/// <summary>
	/// 初始化装备信息
	/// </summary>
	public void InitEquipmentInfo(int id, ExlRow row)
	{
		// With a null next row, nothing on the panel is refreshed, including the cost button and
		// attributes.
		if(row != null)
		{
		    nextIconStr =row.GetRowField(ExlField_CVEquipment.EquipmentIcon).ToString();
			nextIcon.mainTexture = GameAssetCache.LoadTexture(nextIconStr, true, true, true, true, true, null,DownLoadAssetCallback);
			nextEquipSpr.spriteName = Game.CVMgr.EquapQualityAttBgSpr((int)row.GetRowField(ExlField_CVEquipment.ItemQuality));
			nextEquipGroundSpr.color = ExlField_CVEquipment.GetQualityEquipBgColor((int)row.GetRowField(ExlField_CVEquipment.ItemQuality));
			// Built from the translated name, a space, text 1619 and the level from the next row.
			EquipName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVEquipment.ItemName).ToString())+" " + ExlDataMgr.GetText(1619) + row.GetRowField(ExlField_CVEquipment.EquipmentLevel).ToString();	//装备名称
			
			// The colour comes from the id that GetNextIDbyid returns for the current id, not from
			// the row passed in.
			EquipName.color = ExlField_CVEquipment.GetItemColor(ExlField_EquipmentQualityUp.GetNextIDbyid(id));
			string plus = row.GetRowField(ExlField_CVEquipment.Strengthen_NEW).ToString();
			if(nextLevel!=null){
				// Reads the level for ItemId, the current id, whereas the name above uses the next
				// row's level.
				nextLevel.text=ExlDataMgr.GetText(1619)+ ExlField_CVEquipment.GetLevelById(ItemId);
			}
			// A strengthen value of "0" hides the plus label; any other string is shown unchanged.
			if(plus =="0")
			{
				nextPlusLab.gameObject.SetActive(false);
			}
			else
			{
				nextPlusLab.gameObject.SetActive(true);
				nextPlusLab.text = plus;
			}
			
			atr_1 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_1);
			atr_2 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_2);
			atr_3 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_3);
			atr_4 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_4);
			atr_value_1 = (int)row.GetRowField(ExlField_CVEquipment.Value_1);
			atr_value_2 = (int)row.GetRowField(ExlField_CVEquipment.Value_2);
			atr_value_3 = (int)row.GetRowField(ExlField_CVEquipment.Value_3);
			atr_value_4 = (int)row.GetRowField(ExlField_CVEquipment.Value_4);
			
			cur_atr_value_1  = (int)curEquipQualityRow.GetRowField(ExlField_CVEquipment.Value_1);
			cur_atr_value_2 = (int)curEquipQualityRow.GetRowField(ExlField_CVEquipment.Value_2);
			cur_atr_value_3 = (int)curEquipQualityRow.GetRowField(ExlField_CVEquipment.Value_3);
			cur_atr_value_4 = (int)curEquipQualityRow.GetRowField(ExlField_CVEquipment.Value_4);
			
			// Everything is hidden first, so GetFreeGO fills slots in order and skips unused
			// attributes. With atr_1 = 0 and atr_2 = 5, attribute 5 lands in the first slot.
			HideAll();
			
			if(atr_1 > 0)
			{
				GetFreeGO(atr_1, cur_atr_value_1, atr_value_1, 1);
			}
			if(atr_2 > 0)
			{
                GetFreeGO(atr_2, cur_atr_value_2, atr_value_2, 2);
			}
			if(atr_3 > 0)
			{
                GetFreeGO(atr_3, cur_atr_value_3, atr_value_3, 3);
			}
			if(atr_4 > 0)
			{
                GetFreeGO(atr_4, cur_atr_value_4, atr_value_4, 4);
			}
			
			skill = (int)row.GetRowField(ExlField_CVEquipment.Skill);
			// Skill ids of 1 or below show the Skillobj placeholder instead of the skill block.
			if(skill > 1)
			{
				Skill.SetActive(true);
				Skillobj.SetActive(false);
				
				SkillName.text = ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetNameById(skill));
				
				skillIconStr = ExlField_EquipmentSkill.GetIconById(skill);
				// If the texture is not yet cached, DownLoadAssetCallback_2 reloads it when the
				// named asset arrives.
				SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true, true, true, true, null,DownLoadAssetCallback_2);
				
				SkillDis.text = ExlField_EquipmentSkill.GetDescribeById(skill);
				SkillQuality.mainTexture = GameAssetCache.LoadTexture(Game.CVMgr.ShowQualityItemBackgroundSpr(ExlField_EquipmentSkill.GetQualityById(skill)), true, true, true, true, true, null,DownLoadAssetCallback_2);
				
				SkillLab.text = ExlField_EquipmentSkill.GetSkillCDById(skill);
				// Re-lays out the skill block once its texts and textures are set;
				// UpgardeTabel.RepositionLate below does the same for the whole panel.
				SkillGrid.Reposition();
				
			}
			else
			{
				Skill.SetActive(false);
				Skillobj.SetActive(true);
			}
			
			InitButtonState();
			UpgardeTabel.RepositionLate();
		}
	}
	
	private void InitButtonState()
	{
		// Picks the cost icon, then colours the amount grey when enough of the resource is held
		// and red otherwise. Ids outside 1 to 4 leave the icon and colour as they were.
		switch(needResourceId){
		case 1:
			BtnSpr.spriteName = "ICON-DJ-jinbi";
			// Holding exactly needNum keeps the cost grey.
			// JudgeResourceSatisfied uses the same rule, so the colour matches what a click will
			// do.
			if(needNum <= Singleton<Game>.Instance.ClientRoleInfo.gold){
				BtnLab.color = new Color(0.7411765f,0.7411765f,0.7411765f,1);
			}else{

				BtnLab.color = new Color(1f,0,0,1);
			}
			break;
		case 2:
			BtnSpr.spriteName ="ICON-DJ-you";
			if(needNum <= Singleton<Game>.Instance.ClientRoleInfo.uranium){
				BtnLab.color = new Color(0.7411765f,0.7411765f,0.7411765f,1);
			}else{
				BtnLab.color = new Color(1f,0,0,1);
			}
			// Cases 2 to 4 also record the cost type and the held amount for BuyItemOnce, while
			// case 1 leaves both as they were.
			costTypes = CostTypes.SILVER;
			OwnResourceNum = (int)Singleton<Game>.Instance.ClientRoleInfo.uranium;
			break;			
		case 3:
			BtnSpr.spriteName = "ICON-DJ-dianli";
			if(needNum <= Singleton<Game>.Instance.ClientRoleInfo.electric){
				BtnLab.color = new Color(0.7411765f,0.7411765f,0.7411765f,1);
			}else{
				BtnLab.color = new Color(1f,0,0,1);
			}
			costTypes = CostTypes.WOOD;
			OwnResourceNum = (int)Singleton<Game>.Instance.ClientRoleInfo.electric;
			break;			
		case 4:
			BtnSpr.spriteName = "ICON-DJ-shiyou";
			if(needNum <= Singleton<Game>.Instance.ClientRoleInfo.oil){
				BtnLab.color = new Color(0.7411765f,0.7411765f,0.7411765f,1);
			}else{
				BtnLab.color = new Color(1f,0,0,1);
			}
			costTypes = CostTypes.STONE;
			OwnResourceNum = (int)Singleton<Game>.Instance.ClientRoleInfo.oil;
			break;			
		}
		
		// The amount text is set whatever resource id matched, including none.
		BtnLab.text = GameCoinUtil.ToQianFenHaoString(needNum);
	}

	private void DownLoadAssetCallback(string assetName)
	{
		// The name comparison ignores case. Downloads for any other asset, such as an icon
		// requested by an earlier InitUI, are ignored.
		if(!string.IsNullOrEmpty(nextIconStr) && nextIconStr.ToLower() == assetName.ToLower())
		{
			nextIcon.mainTexture = GameAssetCache.LoadTexture(nextIconStr, true, true, true, true, true, null,DownLoadAssetCallback);
		}
	}

	
	private void DownLoadAssetCallback_2(string assetName)
	{
		if(!string.IsNullOrEmpty(skillIconStr)&& skillIconStr.ToLower() == assetName.ToLower())
		{
			SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true, true, true, true, null,DownLoadAssetCallback_2);
		}
	}
	
	
	/// <summary>
	/// Fills the first non-null inactive slot of Atr with the boost name and both values, then
	/// stops. When no slot is free, the attribute is not shown.
	/// </summary>
	private void GetFreeGO(int atr, int curValue, int nextValue, int index)
	{
		for(int i = 0; i < Atr.Length; i++)
		{
			if(Atr[i] != null && Atr[i].gameObject.activeSelf == false)
			{
				Atr[i].gameObject.SetActive(true);
				ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(atr);
				Atr[i].GetComponent<UILabel>().text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
				int propertyType = ExlField_RoleBoosts.GetValueType(atr);
				// Value type 1 is stored in ten-thousandths and shown as a percentage, so 1500
				// becomes 1500 / 10000 * 100, about 15, followed by "%". Other types show the raw
				// integers.
				if(propertyType == 1)
				{
					Atr[i].transform.GetChild(1).GetComponent<UILabel>().text = (curValue / 10000.0f) * 100+ "%";
					Atr[i].transform.GetChild(0).GetComponent<UILabel>().text = (nextValue / 10000.0f) * 100 + "%";	
				}
				else
				{
					Atr[i].transform.GetChild(1).GetComponent<UILabel>().text = curValue.ToString();
					Atr[i].transform.GetChild(0).GetComponent<UILabel>().text = nextValue.ToString();
				}
				break;
			}
		}
	}
	
	
	
	/// <summary>
	/// Every Atr entry must be non-null here. The skill area is also reset to its placeholder.
	/// </summary>
	private void  HideAll()
	{
		for(int i = 0; i < Atr.Length; i++)
		{
			if(Atr[i].activeSelf)
			{
				Atr[i].gameObject.SetActive(false);
			}
		}
		Skill.SetActive(false);
		Skillobj.SetActive(true);
	}
	
	//显示装备品质背景颜色
	public Color ShowQualgroundSpr(int qualityId)
	{
		// Qualities 1 to 5 map to dark tints and 6 reuses the tint of 5. Any other value gets
		// light grey.
		switch(qualityId)
		{
		case 1:         //白-【普通】
			return new Color (0.3019608f,0.3019608f,0.3019608f);
		case 2:         //绿色-【稀有】
			return new Color (0.17254902f,0.3019608f,0.1254902f);
		case 3:         //蓝-【珍贵】
			return new Color (0.14901961f,0.26666668f,0.3764706f) ;
		case 4:         //紫-【史诗】
			return new Color (0.37254903f,0.20784314f,0.36862746f);
		case 5:         //橙-【神话】
			return new Color(0.32941177f,0.24705882f,0.09803922f);
		case 6:
			return new Color(0.32941177f,0.24705882f,0.09803922f);
		default:        //未知默认白色背景
			return new Color (0.90588236f,0.90588236f,0.90588236f);
		}
		
	}


	public void InitNeedItems(ExlRow row)
	{
		// Hiding every slot first keeps slots beyond materialsKind hidden after a rebuild with
		// fewer materials.
		for(int i = 0; i < NeedItems.Length; i++)
		{
			NeedItems[i].gameObject.SetActive(false); 
		}		
		// One slot is centred on x; two sit at -85 and 85, and three at -165, 0 and 165, with y
		// and z kept. SpriteLine grows with the count. Any other count keeps earlier positions and
		// line height.
		switch(materialsKind)
		{
		case 1:
			NeedItems[0].transform.localPosition = new Vector3(0, NeedItems[0].transform.localPosition.y, NeedItems[0].transform.localPosition.z);
			SpriteLine.height = 0;
			break;
		case 2:
			NeedItems[0].transform.localPosition = new Vector3(-85, NeedItems[0].transform.localPosition.y, NeedItems[0].transform.localPosition.z);
			NeedItems[1].transform.localPosition = new Vector3(85, NeedItems[1].transform.localPosition.y, NeedItems[1].transform.localPosition.z);
			SpriteLine.height =180;
			break;
		case 3:
			NeedItems[0].transform.localPosition = new Vector3(-165, NeedItems[0].transform.localPosition.y, NeedItems[0].transform.localPosition.z);
			NeedItems[1].transform.localPosition = new Vector3(0, NeedItems[1].transform.localPosition.y, NeedItems[1].transform.localPosition.z);
			NeedItems[2].transform.localPosition = new Vector3(165, NeedItems[2].transform.localPosition.y, NeedItems[2].transform.localPosition.z);
			SpriteLine.height = 340;
			break;
		  
		}
		// NeedItems must have at least materialsKind entries. Init receives the row, a 1-based
		// slot number and 2.
		for(int i = 0; i < materialsKind; i++)
		{
			NeedItems[i].gameObject.SetActive(true); 
			NeedItems[i] .Init(row, i + 1,2);
		}
	}
	
	
	/*
		 * 按钮事件： 点击升级
		 * 
		 * */
	public void OnClickUpLevel()
	{
		// A shortage of equipment materials shows message -19002 and offers no purchase. A
		// shortage of items or resource opens the buy window. Only when all three checks pass is
		// the upgrade sent, behind a loading overlay that UpdateEquipment closes.
		if(IsEuuipItemFullfill() == false)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-19002,false);
			return;
		}
		if(IsItemFullfill() == false)
		{
			BuyItemOnce();
			return;
		}
		if(JudgeResourceSatisfied() == false)
		{
			BuyItemOnce();
			return;
		}

		LittleLoading.Open(10);
		GameSendMsg.C2SCVEquipUpQc(ItemId, 1);
		
	}

	public void BuyItemOnce()
	{
		// Requires InitUI to have run; before that there is no row to read materials from.
		if(curQualityRow ==null){
			return;
		}
		 ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/CommonPrefab/CommonGetResUI", 0);
		if(componentBase != null)
		{
			CommonGetResUI resUI = (CommonGetResUI)componentBase;
			// Id and count fields are parallel '|' lists, so entry k of one belongs to entry k of
			// the other. The count list must have at least as many entries as the id list.
			string[] itemIdArr = curQualityRow.GetRowField(ExlField_EquipmentQualityUp.Need_Material).ToString().Split('|');
			string[] itemNumArr = curQualityRow.GetRowField(ExlField_EquipmentQualityUp.Material_Num).ToString().Split('|');

			int itemId1 = 0;
			int itemId2 = 0;
			int itemId3 = 0;
			
			int itemCount1 = 0;
			int itemCount2 = 0;
			int itemCount3 = 0;
			
			if(itemIdArr.Length >= 1)
			{
				itemId1 = int.Parse(itemIdArr[0]);
				itemCount1 = int.Parse(itemNumArr[0]);
			}
			if(itemIdArr.Length >= 2)
			{
				itemId2 = int.Parse(itemIdArr[1]);
				itemCount2 = int.Parse(itemNumArr[1]);
			}
			if(itemIdArr.Length >= 3)
			{
				itemId3 = int.Parse(itemIdArr[2]);
				itemCount3 = int.Parse(itemNumArr[2]);
			}
			
			// Each passed amount is need minus owned: need 5 and own 2 passes 3. It is zero or
			// negative when enough is held, and unused slots pass id 0 and count 0.
			int havecount1 = GetItemCount(itemId1);
			int havecount2 = GetItemCount(itemId2);
			int havecount3 = GetItemCount(itemId3);
			
			// The resource shortfall is NeedNum minus the OwnResourceNum recorded by the last
			// InitButtonState.
			int gold = (int)curQualityRow.GetRowField(ExlField_EquipmentQualityUp.NeedNum);
			resUI.InitCommonGetItem(itemId1, itemCount1- havecount1,
			                        itemId2, itemCount2- havecount2,
			                        itemId3, itemCount3- havecount3,
			                        QualityUpByBuyItem, ExlDataMgr.GetText(2001290), gold - OwnResourceNum, costTypes);
		}
	}

	private int GetItemCount(int itemId)
	{
		// Items of type 66 are counted from owned equipment and all others from the item
		// inventory.
		if(ExlField_Item.GetItemType(itemId) == 66)
		{
			return Game.CVMgr.GetOwnEquipmentNum(itemId);
		}
		else
		{
			return Game.ItemsMgr.ItemOwnCount(itemId);
		}
	}
	
	/// <summary>
	/// Callback for the buy window; sends the same request as a passing upgrade click.
	/// </summary>
	private void QualityUpByBuyItem()
	{
		LittleLoading.Open(10);
		GameSendMsg.C2SCVEquipUpQc(ItemId, 1);
	}
	
	private bool JudgeResourceSatisfied()
	{
		// A resource id below 1 means no resource cost, and ids above 4 fall through to false.
		if(needResourceId < 1)
		{
			return true;
		}

		switch(needResourceId)
		{
		case 1:
			if(needNum <= Singleton<Game>.Instance.ClientRoleInfo.gold)
			{
				return true;
			}
			break;
		case 2:
			if(needNum <= Singleton<Game>.Instance.ClientRoleInfo.uranium)
			{
				return true;
			}
			break;			
		case 3:
			if(needNum <= Singleton<Game>.Instance.ClientRoleInfo.electric)
			{
				return true;
			}
			break;		
		case 4:
			if(needNum <= Singleton<Game>.Instance.ClientRoleInfo.oil)
			{
				return true;
			}
			break;						
		}
		return false;
	}

	private bool IsItemFullfill()
	{
		// Checks only the first materialsKind slots, the ones InitNeedItems activated.
		for(int i = 0; i < materialsKind; i++)
		{
			if(NeedItems[i].HaveItemEnough() == false)
			{
				return false;
			}
		}
		return true;
	}

	private bool IsEuuipItemFullfill()
	{
		for(int i = 0; i < materialsKind; i++)
		{
			if(NeedItems[i].HaveEquipItemEnough() == false)
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// 接服务器回复
	/// </summary>
	private void UpdateEquipment(PBRoleItemCVEquip info)
	{
		// Replies while the panel is inactive are ignored, and the loading overlay is not closed
		// here.
		if(!gameObject.activeSelf)
		{
			return;
		}
		LittleLoading.Close();

		// If ItemId is still owned, the panel is rebuilt for it; otherwise every window closes.
		if(Game.CVMgr.GetOwnEquipmentNum(ItemId) > 0)
		{
			InitUI(ItemId);
		}
		else
		{
			WorldUIMain.Instance.CloseAllWindows();
		}
	}
	
	public void ClickClose()
	{
		WorldUIMain.Instance.CloseWindowsBase();
	}
}
