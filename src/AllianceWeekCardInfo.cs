/*
 * Shows the alliance weekly-card gift carousel and rebuilds it whenever the gift-list server event
 * fires while the component is enabled. InitPayGift checks availability, fetches reward entries
 * for the alliance's week card ids and fills the Grid by reusing children, adding one indicator
 * dot per gift. SetPanelAbsolute shows or hides the panel and dots. OnCenterCallBack moves the
 * highlighted dot as the carousel centers a new child, and lastIndex carries the highlighted
 * position between rebuilds.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class AllianceWeekCardInfo : MonoBehaviour
{
    public GameObject ActivityPanel;
    public UIGrid Grid;
    public GameObject CommonPayInfoPrefab;

    public UICenterOnChild uiCenterOnChild;
    public UIGrid YuanDianGrid;
    public GameObject YuanDianPrefab;

    public void RefreshAllGifts()
    {
        InitPayGift();
    }

    public class AnchorData
    {
        
    }

    private int absolute = -540;

    private int lastIndex = 0;

    void OnEnable()
    {
        uiCenterOnChild.onCenter += OnCenterCallBack;
        Game.Instance.S2CGetGiftsLaterEvent += RefreshAllGifts;
    }

    void OnDisable()
    {
        uiCenterOnChild.onCenter -= OnCenterCallBack;
        Game.Instance.S2CGetGiftsLaterEvent -= RefreshAllGifts;
    }

    //初始化礼包列表
    public void InitPayGift()
    {
        bool ifShow = false;
        // If any check fails (the feature is unavailable, there is no alliance, or there are no
        // card ids), the panel and dots are hidden before returning.
        if (!Game.FunctionMgr.JudgeIfCanAllianceWeeklyCard())
        {
            SetPanelAbsolute(ifShow);
            return;
        }
        if (Game.AlliancesMgr.AllianceInfo == null)
        {
            SetPanelAbsolute(ifShow);
            return;
        }
        List<int> cardIdList = Game.AlliancesMgr.WeekCardIdList;
        if (cardIdList == null || cardIdList.Count < 1)
        {
            SetPanelAbsolute(ifShow);
            return;
        }
        ifShow = InitGiftList(cardIdList);
        SetPanelAbsolute(ifShow);
    }
    
    private bool InitGiftList(List<int> cardIdList)
    {
        List<S2CPayReward> rewardList = Game.PayMsg.GetRewardListByIdList(new List<int>(cardIdList));
        rewardList.Sort((PayAcvitityList.CompareLines)); //排序
        // All existing children are hidden first, so leftovers from a longer earlier list stay
        // hidden while the first index children are reused or created.
        ResetUI();

        int index = 0;
        for (int i = 0; i < rewardList.Count; ++i)
        {
            if (rewardList[i] == null)
            {
                continue;
            }

            //礼包
            GameObject obj = ExtendTransformTools.GetOrCreateChild(Grid.transform, index, CommonPayInfoPrefab);
            // Entries missing a CommonPayInfo are destroyed and do not advance index, so the shown
            // gifts stay contiguous from child 0.
            if (obj == null || obj.GetComponent<CommonPayInfo>() == null)
            {
                Destroy(obj);
                continue;
            }

            //先显示普通信息
            obj.GetComponent<CommonPayInfo>().InitCommonPayInfo(rewardList[i], 2);
            obj.SetActive(true);
            index++;
        }

        //显示/隐藏小圆点
        for (int i = 0; i < index; i++)
        {            
            // One dot is made per shown gift. The dot at lastIndex gets the -lan texture and the
            // rest get -hui, so with 3 gifts and lastIndex 1 the middle dot differs.
            GameObject obj = ExtendTransformTools.GetOrCreateChild(YuanDianGrid.transform, i, YuanDianPrefab);
            obj.SetActive(true);
            if (i == lastIndex)
            {
                obj.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan");
            }
            else
            {
                obj.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui");
            }
        }
        return rewardList.Count > 0;
    }
    
    private void ResetUI()
    {
        ExtendTransformTools.ShowAllChild(Grid.transform, false);
        SetPanelAbsolute(false);
        ExtendTransformTools.ShowAllChild(YuanDianGrid.transform, false);
    }

    private void SetPanelAbsolute(bool isShowGift)
    {
        //没有礼包的时候要上移
        if (isShowGift)
        {
            absolute = -460;
        }
        else
        {
            absolute = -340;
        }

        ActivityPanel.gameObject.SetActive(isShowGift);
        // Dots show only when there is more than one week card id, so a single card shows its gift
        // with no dots.
        YuanDianGrid.gameObject.SetActive(isShowGift && Game.AlliancesMgr.WeekCardIdList.Count > 1);
    }

    private void OnCenterCallBack(GameObject centeredObject)
    {
        // Only indices that have a matching dot are handled. The previous dot is reset before the
        // new one is marked, and the new index is stored in lastIndex.
        int index = ExtendTransformTools.GetChildIndex(Grid.transform, centeredObject);
        if (index >= 0 && index < YuanDianGrid.transform.childCount)
        {
            if (lastIndex >= 0 && lastIndex < YuanDianGrid.transform.childCount)
            {
                GameObject lastobj = YuanDianGrid.GetChild(lastIndex).gameObject;
                lastobj.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui");
            }
            
            GameObject obj = YuanDianGrid.GetChild(index).gameObject;
            obj.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan");
            lastIndex = index;
        }
    }
}
