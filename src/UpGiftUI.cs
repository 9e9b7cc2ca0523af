/*
 * Runs a carousel of upgrade-gift cards. The cards are built from the '|'-separated pay group ids
 * in Game.UpgradeGiftMgr.Getitem, each matched to a reward in Game.PayMsg.PayRewardList. Cards and
 * indicator dots come from pools that are hidden and then reused in list order, so the shown cards
 * are always the first entries of GiftList. Update moves the centre to the next card every three
 * seconds, and the centring callback highlights the dot of the centred card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpGiftUI : MonoBehaviour
{
    public UIScrollView SV;
    
    public UIGrid Grid;

    public UICenterOnChild center;
    public UIGrid TransGrid;
    GameObject Child;
    bool ShowEffect;
    GameObject TransChild;
    
    /// <summary>
    /// Starts at 0, so the first frame with cards moves to the next card at once. After that the
    /// wait is three seconds.
    /// </summary>
    float updateCd = 0;
    int index = 0;
    /// <summary>
    /// length counts every id in Getitem, while shown counts only the ids that matched a reward.
    /// </summary>
    int length = 0;
    int shown = 0;

    List<UpGiftPayInfo> GiftList = new List<UpGiftPayInfo>();
    List<UISprite> TransSprList = new List<UISprite>();
    bool IsFristInit = true;

    void Awake()
    {
        // Awake builds the carousel. The first OnEnable then skips it, and later enables rebuild
        // from the current Getitem.
        IsFristInit = true;
        InitUpGiftUI(true);
    }
    void OnEnable()
    {
        center.onCenter += OnDragFinish;
        SV.onDragStarted += OnDragStarted;

        if (IsFristInit)
        {
            IsFristInit = false;
        }
        else
        {
            InitUpGiftUI(true);
        }
    }
    void OnDisable()
    {
        center.onCenter -= OnDragFinish;
        SV.onDragStarted -= OnDragStarted;
        // Zeroing length stops Update from rotating. Clearing Getitem means a later enable shows
        // nothing until new ids are set.
        length = 0;
        if (Game.UpgradeGiftMgr != null)
            Game.UpgradeGiftMgr.Getitem = string.Empty;
    }

    private void OnDragStarted()
    {
        // While dragging, the centred card's effect turns off.
        if (center.centeredObject != null)
        {
            var ugpi = center.centeredObject.GetComponent<UpGiftPayInfo>();
            if (ugpi != null)
                ugpi.OnCenter(null);
        }
    }

    private void OnDragFinish(GameObject centeredObject)
    {
        if (center.centeredObject != null)
        {
            // Dots are updated only when there is one dot per pooled card. The first sprite name
            // marks the centred card and the second marks all others.
            if (GiftList.Count == TransSprList.Count)
            {
                for (int i = 0; i < GiftList.Count; i++)
                {
                    var result = GiftList[i].OnCenter(centeredObject);
                    if (i< TransSprList.Count)
                    {
                        if (result)
                        {
                            TransSprList[i].spriteName = "TY-qiehuanxiaodian-lan";
                        }
                        else {
                            TransSprList[i].spriteName = "TY-qiehuanxiaodian-hui";
                        }
                    }
                }
                
            }
        }
    }

    void Update()
    {
        
        if (GiftList != null && length > 0 && shown > 0)
        {
            updateCd -= Time.deltaTime;
            if (updateCd < 0)
            {
                updateCd = 3;
                index++;
                // Cycles through the shown cards only. With shown = 3 the index goes 1, 2, 0, 1
                // and so on.
                index = index % shown;
                
                center.CenterOn(GiftList[index].transform);
            }
        }
    }


    public void InitUpGiftUI(bool ShowEffect = true)
    {
        index = 0;
        // Stored so every card built during this pass gets the same effect setting.
        this.ShowEffect = ShowEffect;
        InitUpGiftUI(Game.UpgradeGiftMgr.Getitem);
    }
    private void InitUpGiftUI(string Getitem)
    {
        SetAllItemFalse();
        SV.gameObject.SetActive(false);
        // Everything is hidden and the counts are reset before rebuilding. The scroll view stays
        // hidden unless at least one id matches.
        length = 0;
        shown = 0;
        if (Getitem == string.Empty)
            return;
        string[] strarry = Getitem.Split('|');
        int tp = strarry.Length;
        length = tp;
        for (int i = 0; i < tp; i++)
        {
            // Example: "12|-1|15" gives length 3. The -1 never matches, so at most two cards are
            // shown. An id that is not a number throws here.
            int pg = int.Parse(strarry[i]);
            net_pb.S2CPayReward payinfo = getGiftPayInfo(pg);
            if (payinfo != null)
            {
                if (!SV.gameObject.activeSelf)
                {
                    SV.gameObject.SetActive(true);
                }
                UpGiftPayInfo pi = GetFreePayItem();
                shown++;
                pi.InitUpGiftPayInfo(payinfo, ShowEffect);
                // One dot is switched on for each card shown, which keeps the dot pool the same
                // size as the card pool.
                UISprite tmp = GetFreeTransSpr();

            }
            else
            {
                Debug.Log("payinfo == null");
            }
        }
        Grid.Reposition();
        TransGrid.Reposition();
        if (GiftList.Count > 0)
        {
            // Centres the first pooled card after the layout is done.
            center.CenterOn(GiftList[0].transform);
        }
        else if (center.centeredObject != null)
        {
            center.CenterOn(center.centeredObject.transform);
        }
    }

    /// <summary>
    /// 根据payGroup获取商品的信息
    /// </summary>
    private net_pb.S2CPayReward getGiftPayInfo(int PayGroup)
    {
        // -1 is the sentinel for no gift and never matches.
        if (PayGroup == -1)//初始化没有
            return null;
        net_pb.S2CPayReward cpRes = null;
        // Returns the first reward whose payGroup matches, or null.
        for (int i = 0,length = Game.PayMsg.PayRewardList.Count; i < length; i++)
        {
            cpRes = Game.PayMsg.PayRewardList[i];
            if (cpRes != null && cpRes.payGroup == PayGroup)
                return cpRes;
        }
        return null;
    }

    private void SetAllItemFalse()
    {
        for (int i = 0; i < GiftList.Count; i++)
        {
            if (GiftList[i].gameObject.activeSelf)
            {
                GiftList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < TransSprList.Count; i++)
        {
            if(TransSprList[i].gameObject.activeSelf)
            {
                TransSprList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获取一个未开启的itemobj（没有则自动添加）
    /// </summary>
    /// <returns></returns>
    public UpGiftPayInfo GetFreePayItem()
    {
        // Reuses the first inactive card. Otherwise it instantiates a new card from a prefab that
        // is loaded once and cached in Child.
        for (int i = 0; i < GiftList.Count; i++)
        {
            if (!GiftList[i].gameObject.activeSelf)
            {
                GiftList[i].gameObject.SetActive(true);
                return GiftList[i];
            }
        }
        if (Child == null)
        {
            Child = GameAssetCache.LoadPrefab("Prefabs/UpGiftUI/UpGiftPayInfo") as GameObject;
        }
        GameObject Obj = NGUITools.AddChild(Grid.gameObject, Child);
        UpGiftPayInfo UGPI = Obj.GetComponent<UpGiftPayInfo>();
        GiftList.Add(UGPI);
        return UGPI;
    }

    /// <summary>
    /// 获取一个未开启的transspriteobj（没有则自动添加）
    /// </summary>
    /// <returns></returns>
    public UISprite GetFreeTransSpr()
    {
        // Same pooling as GetFreePayItem, for the indicator dots under TransGrid, with the prefab
        // cached in TransChild.
        for (int i = 0; i < TransSprList.Count; i++)
        {
            if (!TransSprList[i].gameObject.activeSelf)
            {
                TransSprList[i].gameObject.SetActive(true);
                return TransSprList[i];
            }
        }
        if (TransChild == null)
        {
            TransChild = GameAssetCache.LoadPrefab("Prefabs/UpGiftUI/UpGiftTransSpr") as GameObject;
        }
        GameObject Obj = NGUITools.AddChild(TransGrid.gameObject, TransChild);
        UISprite USprite = Obj.GetComponent<UISprite>();
        TransSprList.Add(USprite);
        return USprite;
    }

    /// <summary>
    /// 是否有加强礼包
    /// </summary>
    /// <returns></returns>
    public bool GetShowState()
    {
        // True whenever Getitem held any id, even if none of them matched a reward.
        return length > 0;
    }
}
