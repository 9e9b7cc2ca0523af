/*
 * Shows a grid of reward items, taken either from a member gift quality resolved through the
 * alliance gift and chest tables or from a comma-separated reward string. Both paths hide the
 * current items and fill pooled Paypackage_info views from GetFreeList. The item count is capped
 * at showLength until the full list is requested, and the More or Cancel button is placed under
 * the last row. Button clicks are forwarded to AllianceCardPanel with both stored sources.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using net_pb;

public class MoreGiftInfo : MonoBehaviour {

	GameObject ItemListPrefab;
	public GameObject ItemParents;
    public UILabel TitleLabel;
    public GameObject MoreBtn;
    public GameObject CancelBtn;
    /// <summary>
    /// A non-zero getGift takes precedence over reward in Ext.
    /// </summary>
    public int getGift = 0;
    public string reward;

    /// <summary>
    /// Grid layout: items per row, row step (negative, so rows go downward), column step, items
    /// shown before More, and the button's extra y offset.
    /// </summary>
    public int oneLineCount = 3;
	public int height = - 111;
	public int width = 160;
    public int showLength = 6;
    public int moreBtnOffset = 5;

    /// <summary>
    /// Pool of item views. Inactive ones are reused before new ones are created.
    /// </summary>
    private List<Paypackage_info> totalinfoList = new List<Paypackage_info>();
	// Use this for initialization
	void  Awake (){
		ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayRewardUISuccessList") as GameObject;
	}

    /// <summary>
    /// Re-runs the summary display from whichever source is stored; reachable from the component's
    /// context menu.
    /// </summary>
    [ContextMenu("Reset Clipping Position")]
    public void Ext()
    {
        if (getGift != 0)
        {
            InitMemberReward(getGift);
        }
        else
        {
            InitPayReward(reward);
        }
        
    }

    /// <summary>
    /// Summary view: title shown, More visible. CreateGoldPackage then decides whether More stays
    /// visible.
    /// </summary>
    public void InitMemberReward(int getGift)
    {
        this.getGift = getGift;
        TitleLabel.text = ExlDataMgr.GetText(2000999);
        CancelBtn.SetActive(false);
        MoreBtn.SetActive(true);
        CreateGoldPackage(getGift,false);
    }

    public void InitPayReward(string reward)
    {
        this.reward = reward;
        TitleLabel.text = ExlDataMgr.GetText(2000998);
        CancelBtn.SetActive(false);
        MoreBtn.SetActive(true);
        CreateGoldPackage(reward, false);
    }

    /// <summary>
    /// 显示会员礼物全部
    /// </summary>
    public void ShowAllGift(int getGift)
    {
        // Full view: title hidden and Cancel shown in place of More.
        TitleLabel.gameObject.SetActive(false);
        CancelBtn.SetActive(true);
        MoreBtn.SetActive(false);
        CreateGoldPackage(getGift ,true);
    }

    /// <summary>
    /// 显示首充礼物全部
    /// </summary>
    public void ShowAllGift(string reward)
    {
        TitleLabel.gameObject.SetActive(false);
        CancelBtn.SetActive(true);
        MoreBtn.SetActive(false);
        CreateGoldPackage(reward, true);
    }
    /// <summary>
    /// 生成会员的礼包
    /// </summary>
    private void CreateGoldPackage(int getGift,bool isMore)
    {
        //加载军团工会等级
        int allianceGiftLv = -1;
        // A missing alliance, missing gift row, rand or number below 1, or empty chest list each
        // hide the whole component and return.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            allianceGiftLv = Game.AlliancesMgr.AllianceInfo.gift_level;
        }
        //如果军团数据为空，则不显示会员奖励数据
        if (allianceGiftLv == -1)
        {
            this.gameObject.SetActive(false);
            return;
        }

        //获取军团礼物数据
        ExlRow lineForQuaANDLevel = ExlField_AllianceGift.GetLineForQuaANDLevel(getGift, allianceGiftLv);

        //如果军团礼物数据为空，则不显示会员奖励数据
        if (lineForQuaANDLevel == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        //军团礼物数据处理
        int allianceGift_rand = int.Parse(lineForQuaANDLevel.GetRowField(ExlField_AllianceGift.RandItem[0]).ToString());
        int allinceGift_number = int.Parse(lineForQuaANDLevel.GetRowField(ExlField_AllianceGift.Number[0]).ToString());

        //如果军团礼物数据为空，则不显示会员奖励数据
        if (allianceGift_rand < 1 || allinceGift_number < 1)
        {
            this.gameObject.SetActive(false);
            return;
        }

        //查询数据，获取奖励列表
        List<PBIntKeyValue> pbInitInfoList = ExlField_Chest.GetItemIdNumForBoxId(allianceGift_rand);
        //如果为空，则不显示会员奖励数据
        if (pbInitInfoList == null || pbInitInfoList.Count < 1)
        {
            this.gameObject.SetActive(false);
            return;
        }

        //清除所有物品显示
        for (int i = 0; i < ItemParents.transform.childCount; i++)
        {
            // Hiding every item first lets GetFreeList hand them out again in pool order, so item
            // i lands in grid slot i.
            ItemParents.transform.GetChild(i).gameObject.SetActive(false);
        }

        bool isShowMoreBtn = false;
        int textCount = pbInitInfoList.Count;
        // Example: 8 items with showLength 6 show 6 plus the More button; with isMore, all 8 are
        // shown.
        if (!isMore && pbInitInfoList.Count > showLength)
        {
            isShowMoreBtn = true;
            textCount = showLength;
        }
        //根据奖励列表生成显示
        for (int i = 0; i < textCount; i++)
        {
            // Counts are multiplied by the gift Number: an entry of 2 with Number 3 shows 6.
            GetFreeList().InitItemShow(pbInitInfoList[i].key, pbInitInfoList[i].value * allinceGift_number);
        }

        //处理显示
        if (MoreBtn.activeSelf != isShowMoreBtn)
        {
            MoreBtn.SetActive(isShowMoreBtn);
        }

        if (MoreBtn.activeSelf)
        {
            // Places the button under the last row: 6 items give (5 / 3) * -111 + 5 = -106.
            int height = ((textCount - 1) / oneLineCount) * this.height + moreBtnOffset;
            MoreBtn.transform.localPosition = new Vector3(-9, height);
        }

        if (CancelBtn.activeSelf)
        {
            int height = ((textCount - 1) / oneLineCount) * this.height + moreBtnOffset;
            CancelBtn.transform.localPosition = new Vector3(-9, height);
        }
    }

    /// <summary>
    /// 根据商城数据在页面显示道具信息
    /// </summary>
    void CreateGoldPackage(string Reward, bool isMore)
	{
        // Empty entries still count toward textCount and the showLength cap, but create no item.
        string[] goldpackages = Reward.Split(',');
        //清除所有物品显示
        for (int i = 0; i < ItemParents.transform.childCount; i++)
        {
            ItemParents.transform.GetChild(i).gameObject.SetActive(false);
        }
        bool isShowMoreBtn = false;
        int textCount = goldpackages.Length;
        if (!isMore && goldpackages.Length > showLength)
        {
            isShowMoreBtn = true;
            textCount = showLength;
        }
        for (int i = 0; i < textCount; i++)
        {
            if (!string.IsNullOrEmpty(goldpackages[i]))
            {
                Paypackage_info info = GetFreeList();
                info.InitItemList(goldpackages[i]);
                // The object name is PayPackage followed by the entry's text before its first
                // colon.
                info.name = "PayPackage" + string.Format("{0:d3}", goldpackages[i].Split(':')[0]);
            }
        }

        //处理显示
        if (MoreBtn.activeSelf != isShowMoreBtn)
        {
            MoreBtn.SetActive(isShowMoreBtn);
        }

        if (MoreBtn.activeSelf)
        {
            int height = ((textCount - 1) / oneLineCount)*this.height + moreBtnOffset;
            MoreBtn.transform.localPosition = new Vector3(-9, height);
        }

        if (CancelBtn.activeSelf)
        {
            int height = ((textCount - 1) / oneLineCount) * this.height + moreBtnOffset;
            CancelBtn.transform.localPosition = new Vector3(-9, height);
        }

    }

	/// <summary>
	/// 获取空闲的道具显示项
	/// </summary>
	/// <returns>
	/// The free list.
	/// </returns>
	Paypackage_info GetFreeList()
	{
		// Positions follow pool index. With 3 per row, width 160 and height -111, index 4 goes to
		// (160, -111). A new view is appended at the next index, and its collider width is set to
		// 160.
		for(int i = 0;i < totalinfoList.Count;i++)
		{
			if(totalinfoList[i] != null && !totalinfoList[i].gameObject.activeSelf)
			{
				totalinfoList[i].gameObject.SetActive(true);
				
				int x = i % oneLineCount * width;
				int y = i / oneLineCount * height;
				totalinfoList[i].transform.localPosition = new Vector3(x,y);	
				return totalinfoList[i];
			}
			
		}
        // Loads again here when the load in Awake returned null.
        if (ItemListPrefab == null)
        {
            ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayRewardUISuccessList") as GameObject;
        }
        GameObject obj =  NGUITools.AddChild(ItemParents,ItemListPrefab);
        int x1 = totalinfoList.Count % oneLineCount * width;
        int y1 = totalinfoList.Count / oneLineCount * height;
        obj.transform.localPosition = new Vector3(x1, y1);
        Paypackage_info info = obj.GetComponent<Paypackage_info>();
		totalinfoList.Add(info);
        BoxCollider parentCollider = info.GetComponent<BoxCollider>();
        if(parentCollider != null)
        {
            parentCollider.size = new Vector3(160, parentCollider.size.y);
        }
		return info;
	}

    /// <summary>
    /// Both handlers do nothing when no AllianceCardPanel instance exists.
    /// </summary>
    public void MoreBtnClick()
    {
        if(AllianceCardPanel.Instance != null)
        {
            AllianceCardPanel.Instance.MoreBtnClick(getGift, reward);
        }
        
    }

    public void CancelBtnClick()
    {
        if(AllianceCardPanel.Instance != null)
        {
            AllianceCardPanel.Instance.CancelBtnClick(getGift, reward);
        }
        
    }
}
