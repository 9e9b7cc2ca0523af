/*
 * Shows the appointment slots of one building and a detail panel for the member in the selected
 * slot. InitPowerAreaAppointHeroUI lays out one pooled PowerAreaAppointHeroItem per slot the
 * building can ever have. It marks slots beyond the current level as locked and fills the detail
 * panel through ClickGenius, which items also call when clicked. While enabled, the panel listens
 * to Game.Instance.AppointAPowerAreaHero and rebuilds itself from fresh building data, keeping the
 * selected index. ClickAppointBtn opens the hero selection window for the selected slot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class PowerAreaAppointHeroUI : ComponentBase {
	public CommonUITitle Title;

	public UITexture HeroIcon;
	public UISprite QualityBackLeft;
	public UILabel HeroName;
	public UILabel HeroLevel;  //等级
	public UILabel HeroTalent;  //天赋
	public UILabel HeroOrigin;  //品质


	public GameObject TipsBtn; 
	public GameObject TipsObj;
	public UILabel TipsName;
	public UILabel TipsAgent;
	public UILabel TipsDec;

	public GameObject AllAddBuffer;
	public PowerAreaHeroBuffer[] HeroBuffer; 
	public UIScrollView Sv;

	public UILabel AppointBtnLabel;

	public AirAddNums AddAge;
	public AirAddNums AddTalent;

	public UIScrollView ItemSV;
	public UIGrid ItemParent;

	/// <summary>
	/// NGUI colour prefixes placed before label text; "[-]" ends the colour.
	/// </summary>
	private string DackBlue = "[46717D]";
	private string LightGreen = "[9BFF7C]";

	private PBPeculiarBuildInfo BuildingInfo;

	/// <summary>
	/// Placeholder icon path for a selected slot with no member, the same path the items use.
	/// </summary>
	private string kong = "Textures/HeadIcons/yinengqu/tiancai_kong";
	private string _CurrHeroIcon = string.Empty;

	/// <summary>
	/// Item prefab, loaded on first need and reused for every later instance.
	/// </summary>
	private GameObject Child;
	
	/// <summary>
	/// Selected slot. It is kept across rebuilds, so a refresh after an appointment reselects the
	/// same slot.
	/// </summary>
	private int CurrentIndex;

	/// <summary>
	/// Pool of slot items. Entry i serves slot i, because all items are hidden first and slots are
	/// then requested in order from 0.
	/// </summary>
	private List<PowerAreaAppointHeroItem> ItemList = new List<PowerAreaAppointHeroItem>();

	/// <summary>
	/// The subscription follows the enable state, so a disabled panel receives no refreshes.
	/// </summary>
	void OnEnable ()
	{
		Game.Instance.AppointAPowerAreaHero+=AppointAHero;
	}

	void OnDisable()
	{
		Game.Instance.AppointAPowerAreaHero-=AppointAHero;
	}

	private void AppointAHero()
	{
		// Closes the loading indicator, looks up the manager's current copy of the building by id,
		// and rebuilds at the selected slot.
		LittleLoading.Close();
		PBPeculiarBuildInfo NewInfo = Game.PowerAreaMgr.GetBuildingInfo(BuildingInfo.buildId);
		InitPowerAreaAppointHeroUI(NewInfo,CurrentIndex);
	}

	public void InitPowerAreaAppointHeroUI(PBPeculiarBuildInfo info, int index =0)
	{
		Title.TitleLab.text = ExlDataMgr.GetText(2000460);
		CurrentIndex = index;
		BuildingInfo = info;
		CloseTips();

		TipsDec.text = DackBlue+ExlDataMgr.GetText(2000482)+"[-]";
		AllAddBuffer.SetActive(false);
		for(int i =0; i <HeroBuffer.Length;i++)
		{
			HeroBuffer[i].ResetBuffer();
		}

		HideAllItem();
		// currentLevelCount is the slot count at the building's present level. maxLevel asks the
		// same table at level 100 for the full count, for example 2 open of 4.
		int currentLevelCount = ExlField_AbilityArea.GetAppointCount(info.buildId,info.buildLevel);
		int maxLevel = ExlField_AbilityArea.GetAppointCount(info.buildId,100);
		for(int i =0; i< maxLevel;i++)
		{
			PowerAreaAppointHeroItem item =GetAFreeItem(i);
			// The suffix i+100 names slot 0 "...100". Names keep three digits, so text order
			// matches slot order up to slot 899.
			item.gameObject.name = "PowerAreaAppointHeroItem" + (i+100);

			item.Radiobutton.Set((i == CurrentIndex));

			// With three slots or fewer, dragging an item scrolls the outer view Sv. With more, it
			// scrolls the item row ItemSV.
			if(maxLevel<=3)
			{
				item.GetComponent<UIDragScrollView>().scrollView = Sv;
			}else{
				item.GetComponent<UIDragScrollView>().scrollView = ItemSV;
			}

			// Trace with 2 open of 4: slots 0 and 1 show their members, and slots 2 and 3 are
			// locked and show the level needed. When every slot is open, all slots take the else
			// branch.
			if(maxLevel>currentLevelCount)
			{
				if(i>currentLevelCount-1)
				{
					item.InitNextAppointLv(this,i,info.buildId);
				}
				else
				{
					PBPeculiarMemberInfo itemInfo = GetAppoinMember(i);
					item.InitPowerAreaAppointHeroItem(this,itemInfo,i);
					// Only the selected slot fills the detail panel. If the selected slot is
					// locked, no ClickGenius runs during layout.
					if(i == CurrentIndex)
					{
						ClickGenius(itemInfo,CurrentIndex);
					}
				}
			}
			else
			{
				PBPeculiarMemberInfo itemInfo = GetAppoinMember(i);
				item.InitPowerAreaAppointHeroItem(this,itemInfo,i);
				if(i == CurrentIndex)
				{
					ClickGenius(itemInfo,CurrentIndex);
				}
			}
		}
		// Grid layout and scroll reset run once, after all items are set, so positions reflect the
		// final set of active items.
		ItemParent.Reposition();
		ItemSV.ResetPosition();
	}

	

	/// <summary>
	/// Deactivates every pooled item; GetAFreeItem reactivates the ones still needed.
	/// </summary>
	private void HideAllItem()
	{
		for(int i =0; i <ItemList.Count;i++)
		{
			if(ItemList[i].gameObject.activeSelf)
			{
				ItemList[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// With index -1, the first inactive item is reused. With a slot index, only that entry is
	/// reused, and only if it is inactive. Otherwise a new instance is created under ItemParent and
	/// appended to the pool.
	/// </summary>
	private PowerAreaAppointHeroItem GetAFreeItem(int index =-1)
	{
		if(index<0)
		{
			for(int i =0; i <ItemList.Count;i++)
			{
				if(ItemList[i].gameObject.activeSelf==false)
				{
					ItemList[i].gameObject.SetActive(true);
					return ItemList[i];
				}
			}
		}
		else
		{
			if(index<ItemList.Count)
			{
				if(ItemList[index].gameObject.activeSelf==false)
				{
					ItemList[index].gameObject.SetActive(true);
					return ItemList[index];
				}
			}		
		}
		
		if(Child==null)
		{
			Child = GameAssetCache.LoadPrefab("Prefabs/PowerArea/PowerAreaAppointHeroItem") as GameObject;
		}
		
		GameObject Item = NGUITools.AddChild(ItemParent.gameObject,Child);
		PowerAreaAppointHeroItem new_item = Item.GetComponent<PowerAreaAppointHeroItem>();
		ItemList.Add(new_item);
		return new_item;
	}
	

	/// <summary>
	/// Same stale-download check as the items, applied only to the detail panel icon.
	/// </summary>
	private void DownLoadHeroIconIconCallback(string assetName)
	{
		if(!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
		{
			HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
		}
	}

	/// <summary>
	/// Called for the selected slot during layout and by items when clicked. It stores the index so
	/// later rebuilds and ClickAppointBtn use it.
	/// </summary>
	public void ClickGenius(PBPeculiarMemberInfo memberinfo,int index)
	{
		CurrentIndex = index;
		if(memberinfo == null)
		{
			SetNullHero();
		}
		else
		{
			InitCurrentHero(BuildingInfo.buildId,memberinfo);
		}
	}

	/// <summary>
	/// The slot index picks an id from geniusIds, then a linear search of members finds the entry
	/// whose memberId matches. An index past the end of geniusIds, or no match, returns null, and
	/// the slot shows as empty.
	/// </summary>
	private PBPeculiarMemberInfo GetAppoinMember(int index)
	{
		if(index>=BuildingInfo.geniusIds.Count)
		{
			return null;
		}
		else
		{
			int heroid = BuildingInfo.geniusIds[index];
			
			PBPeculiarMemberInfo memberinfo = null;
			for(int i = 0; i < BuildingInfo.members.Count ; i ++)
			{
				if(BuildingInfo.members[i].memberId == heroid)
				{
					memberinfo = BuildingInfo.members[i];
					break;
				}
			}
			return memberinfo;
		}
	}
	
	/// <summary>
	/// Fills the parts that depend only on the genius id: icon, translated name, and tips title and
	/// text.
	/// </summary>
	private void InitCurrentHero(int heroid)
	{
		_CurrHeroIcon = ExlField_Genius.GetGeniusIconBYID(heroid);
		HeroIcon.mainTexture  = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
		HeroName.text = ExlDataMgr.GetTranslation(ExlField_Genius.GetGeniusNameBYID(heroid));
		TipsName.text = HeroName.text;
		TipsDec.text = DackBlue+ExlDataMgr.GetText(2000482)+"[-]"+ExlField_Genius.GetGeniusInfoBYID(heroid);
	}
	
	/// <summary>
	/// Returns the detail panel to its empty state: placeholder icon, cleared name and talent,
	/// quality 0 text, white backing and reset buffers.
	/// </summary>
	private void SetNullHero()
	{
		AppointBtnLabel.text = ExlDataMgr.GetText(2000460);
		TipsBtn.SetActive(false);
		_CurrHeroIcon = kong;
		HeroIcon.mainTexture  = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
		
		HeroName.text = string.Empty;
		TipsName.text = HeroName.text;
		TipsDec.text = DackBlue+ExlDataMgr.GetText(2000482);
		HeroLevel.text = DackBlue+ExlDataMgr.GetText(2000487);  //等级
		HeroTalent.text = string.Empty;  //天赋
		HeroOrigin.text = DackBlue+ ExlDataMgr.GetText(2000485)+"[-]" + Game.PowerAreaMgr.GetQualityText(0);  //品质

		QualityBackLeft.color = Color.white;

		for(int i =0; i <HeroBuffer.Length;i++)
		{
			HeroBuffer[i].ResetBuffer();
		}
	}
	
	private void InitCurrentHero(int buildingid, PBPeculiarMemberInfo info)
	{
		InitCurrentHero(info.geniusId);
		AppointBtnLabel.text = ExlDataMgr.GetText(4916);
		TipsBtn.SetActive(true);
		int quality = ExlField_GeniusLevel.GetQuality(info.level,info.talent);
		TipsDec.text = DackBlue+ExlDataMgr.GetText(2000482)+"[-]"+ExlField_Genius.GetGeniusInfoBYID(info.geniusId);
		HeroLevel.text = DackBlue+ExlDataMgr.GetText(2000487)+"[-]"+ExlDataMgr.GetText(1619)+info.level;  //等级
		HeroTalent.text = ((int)info.talent).ToString();  //天赋
		HeroOrigin.text = DackBlue+ExlDataMgr.GetText(2000485)+"[-]" + Game.PowerAreaMgr.GetQualityText(quality);  //品质
		
		QualityBackLeft.color = Game.PowerAreaMgr.GetQualityColor(quality);

		// Without a table row for this genius, the buffer area is hidden and its three entries are
		// reset.
		ExlRow row =ExlDataMgr.Genius.GetRowById(info.geniusId);

		if(row==null)
		{
			AllAddBuffer.SetActive(false);
			HeroBuffer[0].ResetBuffer();
			HeroBuffer[1].ResetBuffer();
			HeroBuffer[2].ResetBuffer();
			return;
		}
		
		AllAddBuffer.SetActive(true);
		// Each of the three buffers reads its own numbered column set (_1, _2, _3) from the row,
		// combined with the member's talent and level. HeroBuffer needs at least three entries.
		HeroBuffer[0].InitPowerAreaHeroBuffer(row.GetRowField(ExlField_Genius.Res_1).ToString(),
		                                 (int)row.GetRowField(ExlField_Genius.BonusID_1),
		                                 (int)row.GetRowField(ExlField_Genius.ValueID_1),
		                                 (int)info.talent,info.level,
		                                 (float)row.GetRowField(ExlField_Genius.Arg_1),
		                                 (int)row.GetRowField(ExlField_Genius.ResQua_1));
		
		HeroBuffer[1].InitPowerAreaHeroBuffer(row.GetRowField(ExlField_Genius.Res_2).ToString(),
		                                 (int)row.GetRowField(ExlField_Genius.BonusID_2),
		                                 (int)row.GetRowField(ExlField_Genius.ValueID_2),
		                                 (int)info.talent,info.level,
		                                 (float)row.GetRowField(ExlField_Genius.Arg_2),
		                                 (int)row.GetRowField(ExlField_Genius.ResQua_2));
		
		HeroBuffer[2].InitPowerAreaHeroBuffer(row.GetRowField(ExlField_Genius.Res_3).ToString(),
		                                 (int)row.GetRowField(ExlField_Genius.BonusID_3),
		                                 (int)row.GetRowField(ExlField_Genius.ValueID_3),
		                                 (int)info.talent,info.level,
		                                 (float)row.GetRowField(ExlField_Genius.Arg_3),
		                                 (int)row.GetRowField(ExlField_Genius.ResQua_3));
	}
	
	public void ClickTips()
	{
		if(TipsObj!=null)
		{
			if(TipsObj.activeSelf==false)
			{
				TipsObj.SetActive(true);
			}
		}
	}
	
	public void CloseTips()
	{
		if(TipsObj!=null)
		{
			if(TipsObj.activeSelf)
			{
				TipsObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// An empty members list pushes a message instead of opening the window. Otherwise the
	/// selection window receives the building, the value 2 and the selected slot.
	/// </summary>
	public void ClickAppointBtn()
	{
		if(BuildingInfo.members.Count==0)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127079);
			return;
		}
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroUI");
		PowerAreaHeroUI pUI = (PowerAreaHeroUI)componentBase;
		pUI.InitPowerAreaHeroUI(BuildingInfo,2,CurrentIndex);
	}

	public void ClickFireBtn()
	{

	}


}
