/*
 * Two equipment detail views. BootsItemList lists up to five boost attributes of the row held in
 * EquipMentMakingUI.EquipMentRow. EquipItemList is one selectable equipment entry: Init caches its
 * data and effect. A click binds the entry to the EquipmentComBinUI on the object passed to Init
 * and fills that view's five slots, with slot 1 the equipment and slots 2 to 5 the promote
 * materials. It also writes material ids and target quality into Game.EquipmentMgr and sets both
 * buttons from owned materials, silver and gold. Every helper needs ClickRadioBtn to have set
 * equipmentcombinui and CraftComBinUI, which refer to the same component.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 装备详图界面
/// </summary>
public class BootsItemList : MonoBehaviour
{
	private GameObject prefab;
	private ExlRow Line;
	public GameObject grid;
	private GameObject obj;
	
	void Awake()
	{
		// EquipMentRow must already be set when this object wakes, because Init reads it at once.
		Line=EquipMentMakingUI.EquipMentRow;
	    prefab=(GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentBootsAttrbuteListUI");
		Init();
	}
	
	public void Init()
	{
		// Five boost slots are read and id -1 marks an empty one. Calling Init again appends rows,
		// since the grid is never cleared.
		int Lenth=5;
		for(int i=0;i<Lenth;i++)
		{
		    int AttrbuteId=(int)Line.GetRowField(ExlField_EquipMent.BoostsID[i]);
			int AttrbuteVaule=(int)Line.GetRowField(ExlField_EquipMent.BoostsNUM[i]);	
			if(AttrbuteId!=-1)
			{
				obj=NGUITools.AddChild(grid,prefab);
				EquipMentSummaryStats equipmentsummarystats=obj.GetComponent<EquipMentSummaryStats>();
				equipmentsummarystats.InitRoleAttrbuteList(AttrbuteId,AttrbuteVaule,i);
			}
		}
	}
	
}
/// <summary>
/// 装备详图界面
/// </summary>
public class EquipItemList : MonoBehaviour
{
	public UITexture EquipmentTex;
	/// <summary>
	/// Object carrying the EquipmentComBinUI this entry fills; while it is null, clicks do nothing.
	/// </summary>
	private GameObject EquipmentComBin;
	public GameObject Effect;
	/// <summary>
	/// Loaded in Awake: Init shows Effect2 when the entry can be improved outside content state and
	/// Effect1 when it can inside it.
	/// </summary>
	private GameObject Effect1,Effect2;
	public UITexture BackTexture;
	public UISprite DuiHaoSpr;
	public UILabel lvLab;
	/// <summary>
	/// equipId is the equipment table id and UpID the item id; ShowEquipMentmaterial hands both to
	/// the combine view at its end.
	/// </summary>
	private int equipId=0;
	private int UpID=0;
	private UnityEngine.Texture texture;
	private bool ifcanimprove;
	net_pb.PBEquipInfo EquipInfoBackDrop;
	EquipmentComBinUI CraftComBinUI;
	List<int> MaterialIDList=new List<int>();
	/// <summary>
	/// NextCount picks the slot for the next missing material in GetMaterialToneGray. qualityID is
	/// the target quality, one above the current quality and capped at 6.
	/// </summary>
	int NextCount=0,qualityID=0;
	EquipmentComBinUI equipmentcombinui;
	
	void Awake()
	{
		Effect1=(GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipmentEffect1");
		Effect2=(GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipmentEffect2");
	}
	
	public void Init(net_pb.PBItem equipMent,net_pb.PBEquipInfo EquipInfo,bool ifCanInpriove,bool IsContentState,GameObject obj=null)
	{
	   	ifcanimprove=ifCanInpriove;
	    // When improvement is not possible, the effect children are left as they were.
	    if(ifCanInpriove==true&&IsContentState==false)
		{
		    //可以强化
			NGUITools.ClearChildren(Effect.transform,false);
			NGUITools.AddChild(Effect,Effect2);
		}
		else if(ifCanInpriove==true&&IsContentState==true)
		{
			//可以合成
		   NGUITools.ClearChildren(Effect.transform,false);
		   NGUITools.AddChild(Effect,Effect1);
		}
		EquipmentComBin=obj;
		EquipmentTex.mainTexture=GameAssetCache.LoadTexture(ExlField_EquipMent.GetRes(EquipInfo.equip_id));	
	  if(Game.EquipmentMgr.EquipmentCheck(equipMent.item_id)==true)
		{
		     DuiHaoSpr.gameObject.SetActive(true);
		}
	  	else 
		{
			DuiHaoSpr.gameObject.SetActive(false);
		}
	    lvLab.text=ExlDataMgr.GetText(2000173)+EquipInfo.level.ToString();
		texture=EquipmentTex.mainTexture;
		equipId=EquipInfo.equip_id;
		UpID=equipMent.item_id;
		EquipInfoBackDrop=EquipInfo;
		// At quality 6 the entry counts as not improvable and the effect root is hidden, so
		// ClickRadioBtn takes its not-improvable branch.
		if(EquipInfo.quality==6)
		{
			ifcanimprove=false;
		    Effect.SetActive(false);
		}
	}
	
	void ClickRadioBtn()
	{
	    if(EquipmentComBin!=null)
			{
			   // The required list is emptied on each click, because ShowEquipMentmaterial only
			   // appends to it.
			   if(MaterialIDList.Count!=0)
				{
					MaterialIDList.Clear();
				}
				equipmentcombinui=EquipmentComBin.GetComponent<EquipmentComBinUI>();
				CraftComBinUI=equipmentcombinui;
				
				// In forge state the click is ignored.
				if(equipmentcombinui.ifForge==true)
				{
				}
				else 
				{
					if(ifcanimprove==true)
					{
						ShowEquipMentmaterial(true);
						
					}
					else 
					{
						// At quality 6 the slots, prices and buttons are reset first, then the
						// view is refilled with both buttons forced off.
						if(EquipInfoBackDrop.quality==6)
						{
						  SetInitial();
						  ShowEquipMentmaterial(false);
						}
						else 
						{
						  ShowEquipMentmaterial(false);
						}
						// Runs after ShowEquipMentmaterial has turned EffectFang on, so a
						// non-improvable entry ends with it hidden.
						equipmentcombinui.EffectFang.SetActive(false);
					}
				}
			}
	}
	
	void SetInitial()
	{
		Game.EquipmentMgr._EquipMaterialID2=0;
		Game.EquipmentMgr._EquipMaterialID3=0;
		Game.EquipmentMgr._EquipMaterialID4=0;
		Game.EquipmentMgr._EquipMaterialID5=0;
		
		equipmentcombinui.texture1.mainTexture=null;
		equipmentcombinui.texture2.mainTexture=null;
		equipmentcombinui.texture3.mainTexture=null;
		equipmentcombinui.texture4.mainTexture=null;
		equipmentcombinui.texture5.mainTexture=null;
		equipmentcombinui.JinBiMoneyLab.text="0";
		equipmentcombinui.YinBiMoneyLab.text="0";
		equipmentcombinui.LeftBtn.isEnabled=false;
		equipmentcombinui.RightBtn.isEnabled=false;
	}
	
	
	string ShowImageByQuality(int itemid)
	{
		int QualityID=0;
		 ExlRow item=ExlDataMgr.Item.GetRowById(itemid);
		if(item!=null)
    	{
			QualityID=(int)item.GetRowField(ExlField_Item.ItemQuality);
			// Whenever the item row exists, the result follows the qualityID field, the target
			// quality, not the item's own quality. For example, item quality 3 with qualityID 4
			// gives DJ-ditu04. If the row is missing, QualityID stays 0 and null is returned.
			if(QualityID!=qualityID)
			{
				QualityID=qualityID;
			}
		}
		
		string BackName=null;
		// Values outside 1 to 6 leave BackName null.
		switch((int)QualityID)
		{
		case 1:BackName="Textures/CommonIcons/DJ-ditu01";break;
		case 2:BackName="Textures/CommonIcons/DJ-ditu02";break;
		case 3:BackName="Textures/CommonIcons/DJ-ditu03";break;
		case 4:BackName="Textures/CommonIcons/DJ-ditu04";break;
		case 5:BackName="Textures/CommonIcons/DJ-ditu05";break;
		case 6:BackName="Textures/CommonIcons/DJ-ditu06";break;
	    }
		return BackName;
	}
	void GetMaterialToneGray(int NextIndex,int ItemID)
	{
		// Shows a required material the player lacks, with its backdrop and overlay turned on.
		// NextIndex is the number of missing materials, so they take the last slots in order.
		// Example: with NextCount 1 and NextIndex 2, the first call fills slot 4 and raises
		// NextCount to 2, and the second fills slot 5.
		string BackName=ShowImageByQuality(ItemID);
		ExlRow row=ExlDataMgr.Material.GetRowById(ItemID);
		// Ids missing from the material table are skipped and leave NextCount unchanged.
		if(row==null)
		{
			return;
		}
		// A single missing material always goes to slot 5 without changing NextCount.
		if(NextIndex==1)
		{
			Game.EquipmentMgr._EquipMaterialID5=ItemID;
			CraftComBinUI.backdroptexture5.mainTexture=GameAssetCache.LoadTexture(BackName);
			CraftComBinUI.jinzhitexture5.gameObject.SetActive(true);
			CraftComBinUI.texture5.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
		}
		else if(NextIndex==2)
		{
			// Every branch breaks, so each call fills at most one slot. If NextCount already
			// exceeds NextIndex, nothing is filled.
			for(int i=NextCount;i<=NextIndex;i++)
			{
				if(i==1)
				{
					Game.EquipmentMgr._EquipMaterialID4=ItemID;
					CraftComBinUI.backdroptexture4.mainTexture=GameAssetCache.LoadTexture(BackName);
					CraftComBinUI.jinzhitexture4.gameObject.SetActive(true);
					CraftComBinUI.texture4.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
					NextCount++;
					break;
				}
				else if(i==2)
				{
				    Game.EquipmentMgr._EquipMaterialID5=ItemID;
					CraftComBinUI.backdroptexture5.mainTexture=GameAssetCache.LoadTexture(BackName);
                    CraftComBinUI.jinzhitexture5.gameObject.SetActive(true);
					CraftComBinUI.texture5.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
					NextCount++;
					break;
				}
			}
		}
	    else if(NextIndex==3)
		{
			for(int i=NextCount;i<=NextIndex;i++)
			{
				if(i==1)
				{
				   Game.EquipmentMgr._EquipMaterialID3=ItemID;
				   CraftComBinUI.backdroptexture3.mainTexture=GameAssetCache.LoadTexture(BackName);
                   CraftComBinUI.jinzhitexture3.gameObject.SetActive(true);
				   CraftComBinUI.texture3.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
					NextCount++;
					break;
				}
				else if(i==2)
				{
					Game.EquipmentMgr._EquipMaterialID4=ItemID;
					CraftComBinUI.backdroptexture4.mainTexture=GameAssetCache.LoadTexture(BackName);
					CraftComBinUI.jinzhitexture4.gameObject.SetActive(true);
					CraftComBinUI.texture4.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
					NextCount++;
					break;
				}
				else if(i==3)
				{
					Game.EquipmentMgr._EquipMaterialID5=ItemID;
					CraftComBinUI.backdroptexture5.mainTexture=GameAssetCache.LoadTexture(BackName);
                    CraftComBinUI.jinzhitexture5.gameObject.SetActive(true);
					CraftComBinUI.texture5.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
					NextCount++;
					break;
				}
			}
		}
		else 
		{
			// For four or more missing, or NextIndex 0: NextCount 1 to 3 fills slot NextCount+1,
			// and any other NextCount fills slot 5.
			for(int i=NextCount;i<=NextIndex;i++)
			{
				if(i==1)
				{
					Game.EquipmentMgr._EquipMaterialID2=ItemID;
					CraftComBinUI.backdroptexture2.mainTexture=GameAssetCache.LoadTexture(BackName);
					CraftComBinUI.jinzhitexture2.gameObject.SetActive(true);
					CraftComBinUI.texture2.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
					NextCount++;
					break;
				}
				else if(i==2)
				{
					Game.EquipmentMgr._EquipMaterialID3=ItemID;
					CraftComBinUI.backdroptexture3.mainTexture=GameAssetCache.LoadTexture(BackName);
                    CraftComBinUI.jinzhitexture3.gameObject.SetActive(true);
					CraftComBinUI.texture3.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
					NextCount++;
					break;
				}
				else if(i==3)
				{
					Game.EquipmentMgr._EquipMaterialID4=ItemID;
					CraftComBinUI.backdroptexture4.mainTexture=GameAssetCache.LoadTexture(BackName);
                    CraftComBinUI.jinzhitexture4.gameObject.SetActive(true);
					CraftComBinUI.texture4.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
					NextCount++;
					break;
				}
				else
				{
				   Game.EquipmentMgr._EquipMaterialID5=ItemID;
					CraftComBinUI.backdroptexture5.mainTexture=GameAssetCache.LoadTexture(BackName);
                    CraftComBinUI.jinzhitexture5.gameObject.SetActive(true);
					CraftComBinUI.texture5.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
					NextCount++;
					break;
				}
			}
		}
	}
	
	void SelectMaterialTone(int index,int itemid)
	  {
		// Fills the slot for an owned or substitute material: index 1 to 3 maps to slots 2 to 4,
		// any other index to slot 5. The overlay stays off, as ShowEquipMentmaterial hid it.
		string BackName=ShowImageByQuality(itemid);
		ExlRow row=ExlDataMgr.Material.GetRowById(itemid);
		if(index==1)
		{			
			CraftComBinUI.backdroptexture2.mainTexture=GameAssetCache.LoadTexture(BackName);	
			CraftComBinUI.texture2.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
			Game.EquipmentMgr._EquipMaterialID2=itemid;		
		}
		else if(index==2)
		{
			CraftComBinUI.backdroptexture3.mainTexture=GameAssetCache.LoadTexture(BackName);
			CraftComBinUI.texture3.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
			Game.EquipmentMgr._EquipMaterialID3=itemid;
		}
		else if(index==3)
		{
			CraftComBinUI.backdroptexture4.mainTexture=GameAssetCache.LoadTexture(BackName);
			CraftComBinUI.texture4.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
			Game.EquipmentMgr._EquipMaterialID4=itemid;
		}
		else
		{
			CraftComBinUI.backdroptexture5.mainTexture=GameAssetCache.LoadTexture(BackName);
			CraftComBinUI.texture5.mainTexture=GameAssetCache.LoadTexture(row.GetRowField(ExlField_Material.Res).ToString());
			Game.EquipmentMgr._EquipMaterialID5=itemid;
		}	
	}
	
	void ShowEquipMentmaterial(bool upgradeState)
	{
		// Resetting NextCount makes each refresh place missing materials from the first gray
		// position again.
		NextCount=1;
		equipmentcombinui.jinzhitexture2.gameObject.SetActive(false);
		equipmentcombinui.jinzhitexture3.gameObject.SetActive(false);
		equipmentcombinui.jinzhitexture4.gameObject.SetActive(false);
		equipmentcombinui.jinzhitexture5.gameObject.SetActive(false);
		
	    equipmentcombinui.backdroptexture1.mainTexture=null;
		equipmentcombinui.backdroptexture2.mainTexture=null;
		equipmentcombinui.backdroptexture3.mainTexture=null;
		equipmentcombinui.backdroptexture4.mainTexture=null;
        equipmentcombinui.backdroptexture5.mainTexture=null;

        equipmentcombinui.EffectFang.SetActive(true);

        CraftComBinUI.texture1.gameObject.SetActive(true);
        CraftComBinUI.texture2.gameObject.SetActive(true);
        CraftComBinUI.texture3.gameObject.SetActive(true);
        CraftComBinUI.texture4.gameObject.SetActive(true);
        CraftComBinUI.texture5.gameObject.SetActive(true);

		equipmentcombinui.texture1.mainTexture=texture;
			// Example: current quality 4 gives target 5, and quality 6 stays 6.
			if(EquipInfoBackDrop.quality<6)
			{
				qualityID=EquipInfoBackDrop.quality+1;
				equipmentcombinui.UpQualityUID=qualityID;
				Game.EquipmentMgr._MaterialQualityId=qualityID;
			}
			else 
			{
				 qualityID=6;
				equipmentcombinui.UpQualityUID=6;
				Game.EquipmentMgr._MaterialQualityId=6;
			}
				int NetCounter=0;
			int RowCount=ExlDataMgr.EquipmentPromote.GetRowCount();	
			ExlRow row;
			// Only rows for this equipment at its current quality are used. If none match, the
			// loop sets no material slot and no button.
			for(int i=0;i<RowCount;i++)
			{
				row=ExlDataMgr.EquipmentPromote.GetRowByIndex(i);
				if((int)row.GetRowField(ExlField_EquipMentPromote.EquipID)==equipId&&(int)row.GetRowField(ExlField_EquipMentPromote.NeedQuality)==EquipInfoBackDrop.quality)
				{
					int MaterialCount_1=(int)row.GetRowField(ExlField_EquipMentPromote.MaterialID_1);
					int MaterialCount_2=(int)row.GetRowField(ExlField_EquipMentPromote.MaterialID_2);
					int MaterialCount_3=(int)row.GetRowField(ExlField_EquipMentPromote.MaterialID_3);
					int MaterialCount_4=(int)row.GetRowField(ExlField_EquipMentPromote.MaterialID_4);
					// Repeated ids are kept; each Remove later takes out one occurrence.
					MaterialIDList.Add(MaterialCount_1);
					MaterialIDList.Add(MaterialCount_2);
					MaterialIDList.Add(MaterialCount_3);
					MaterialIDList.Add(MaterialCount_4);		
					// Each owned required id ticks off as many slots as its owned count allows.
					foreach(net_pb.PBItem item in Game.EquipmentMgr.EquipmentMakingList)
					{
						// NetCounter counts filled slots and slot NetCounter+1 receives the item.
						// Example: required A,A,B,C with three A owned fills slots 2 and 3 and
						// leaves B,C.
						for(int n=0;n<item.num&&MaterialIDList.Contains(item.item_id);n++)
						{
							NetCounter++;
							MaterialIDList.Remove(item.item_id);
							SelectMaterialTone(NetCounter,item.item_id);
						}
					}
					if(MaterialIDList.Count!=0)//材料包中有兄弟级别的材料
					{
						foreach(net_pb.PBItem item in Game.EquipmentMgr.EquipmentMakingList)
						{
							// Substitutes: an owned material with the same MaterialID type and a
							// strictly higher MaterialLevel covers one remaining requirement per
							// owned unit.
							ExlRow materialrow=ExlDataMgr.Material.GetRowById(item.item_id);
							if(materialrow==null)
							{
								continue;
							}
							string BigTypeItem=materialrow.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
							string BigTypeLevelItem=materialrow.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
							int left=item.num;
							for(int j=0;j<MaterialIDList.Count&&left>0;j++)
							{
				                ExlRow itemrow=ExlDataMgr.Material.GetRowById(MaterialIDList[j]);
								string BigTypelistitem=itemrow.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
			                    string BigTypeLevellistitem=itemrow.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
								if(BigTypeItem==BigTypelistitem)
								{
									// Levels are compared as integers parsed from the table
									// strings; int.Parse throws if a cell is not numeric.
									if(int.Parse(BigTypeLevelItem)>int.Parse(BigTypeLevellistitem))
									{
										NetCounter++;
										left--;
										// Removal and j--, which rechecks the entry that slid into
										// index j, only happen while NetCounter is at most 4,
										// keeping slots within 2 to 5.
										if(NetCounter<=4)
										{
											MaterialIDList.Remove(MaterialIDList[j]);
											j--;
											SelectMaterialTone(NetCounter,(int)itemrow.GetRowField(ExlField_EquipMaterial.ID));
										}
									}
								}
							}								
						}
					// Both buttons go off whenever exact matches left a gap, even if substitutes
					// then closed it; the NetCounter==4 check below turns them back on.
					equipmentcombinui.LeftBtn.isEnabled=false;
					equipmentcombinui.RightBtn.isEnabled=false;
					}
					if(MaterialIDList.Count!=0)//材料包中没有材料，或没有材料能达到兄弟级别
					{
						for(int k=0;k<MaterialIDList.Count;k++)
						{
							// The count passed is the number still missing, which decides which
							// slot the first gray material takes.
							GetMaterialToneGray(MaterialIDList.Count,MaterialIDList[k]);
						}
						equipmentcombinui.LeftBtn.isEnabled=false;
						equipmentcombinui.RightBtn.isEnabled=false;
					}
					// All four material slots covered: costs are shown and both buttons enabled,
					// then narrowed by silver and gold.
					if(NetCounter==4)//材料包中有材料
					{
						equipmentcombinui.LeftBtn.isEnabled=true;
						equipmentcombinui.RightBtn.isEnabled=true;
						string NeedSilverNum=GameCoinUtil.ToQianFenHaoString( (int)row.GetRowField(ExlField_EquipMentPromote.NeedSilver));
						int OriginalTime=(int)row.GetRowField(ExlField_EquipMentPromote.OriginalTime);
						int AccelerationValue=Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsBufferMgr.BoostBufferType.QuickHeChengTime);
						// Time scales by 10000/(10000+acceleration). Example: 3600 with
						// acceleration 2000 gives 3000.
						int RealityTime=(int)(OriginalTime*1.0*10000/(10000+AccelerationValue));
						equipmentcombinui.YinBiMoneyLab.text=NeedSilverNum;
						int RealityJin=ExlField_ItemInstantCost.GetCostGoldByTime(RealityTime);//实际需要物力（加速后）
						int RealityJinDiscount=ExlField_AccelerateDiscounts.GetDisCount(RealityJin);//打折后的实际物力
						
						if((int)row.GetRowField(ExlField_EquipMentPromote.NeedSilver)>Game.LocalResMgr.GetLocalSilver())//银币不足
						{
							// Short on silver: gold for the full NeedSilver amount is added to the
							// time gold and RightBtn goes off. LeftBtn also goes off if the
							// player's gold is below that sum.
							int buzudejin=ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER,(int)row.GetRowField(ExlField_EquipMentPromote.NeedSilver));
							equipmentcombinui.RightBtn.isEnabled=false;
							equipmentcombinui.JinBiMoneyLab.text=GameCoinUtil.ToQianFenHaoString(RealityJinDiscount+buzudejin);
							CommonCostGold.AddCostGold(equipmentcombinui.JinBiMoneyLab,(buzudejin+RealityJin),(buzudejin+RealityJinDiscount),Vector3.zero);//添加金币消耗
							int Cost=RealityJinDiscount+buzudejin;
						    if(Cost>Singleton<Game>.Instance.ClientRoleInfo.gold)
						    {
						     	equipmentcombinui.LeftBtn.isEnabled=false;
						    }
						}
						else //银币足够情况下
						{	
							// Enough silver: only the discounted time gold is shown and checked
							// against the player's gold.
							equipmentcombinui.JinBiMoneyLab.text=GameCoinUtil.ToQianFenHaoString(RealityJinDiscount);
							CommonCostGold.AddCostGold(equipmentcombinui.JinBiMoneyLab,RealityJin,RealityJinDiscount,Vector3.zero);//添加金币消耗
							
						    if(RealityJinDiscount>Singleton<Game>.Instance.ClientRoleInfo.gold)
						    {
						      equipmentcombinui.LeftBtn.isEnabled=false;
						    }
							
						}
				}
					// For a non-improvable entry the materials still show, but both buttons end
					// disabled, overriding the checks above.
					if(upgradeState==false)
					 {
						equipmentcombinui.LeftBtn.isEnabled=false;
						equipmentcombinui.RightBtn.isEnabled=false;
					}
			}
		}
			// Sizing and the 0.7 scale for slots 2 to 5 run after the loop, so they also apply
			// when no promote row matched.
			equipmentcombinui.texture1.MakePixelPerfect();
			equipmentcombinui.texture2.MakePixelPerfect();
			equipmentcombinui.texture3.MakePixelPerfect();
			equipmentcombinui.texture4.MakePixelPerfect();
			equipmentcombinui.texture5.MakePixelPerfect();

		    equipmentcombinui.texture2.transform.localScale = new Vector3(.7f, .7f, .7f);
		    equipmentcombinui.texture3.transform.localScale = new Vector3(.7f, .7f, .7f);
		    equipmentcombinui.texture4.transform.localScale = new Vector3(.7f, .7f, .7f);
		    equipmentcombinui.texture5.transform.localScale = new Vector3(.7f, .7f, .7f);
			// Passes the equipment ids, level and upgrade flag to the combine view and manager for
			// its later actions.
			equipmentcombinui.EquipInfoID=equipId;
			equipmentcombinui.EquipmentID = UpID;
			Game.EquipmentMgr.EquipLevel =EquipInfoBackDrop.level;
			equipmentcombinui.Isupgrade=true;
	}
}
