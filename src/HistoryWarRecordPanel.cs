/*
 * Lists finished duels from every time slot in a recycled scroll list, in reverse of the order
 * they were collected. InitUI gathers every duel whose end flag is set into BeanList and tells the
 * wrap helper how many rows there are; the helper then calls UpdateItem for each visible row,
 * which maps the index through GetDfBean and fills a HistoryWarItemDetail. Awake must run before
 * InitUI, because it creates the helper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HistoryWarRecordPanel : ComponentBase
{

    //对战记录列表
    public GameObject Table;

    //对战记录列表项
    GameObject HistoryWarItem;

    UIWrapContent wrapContent;
    UIWrapContentHelper WrapContentHelper;
    UITable uitable;
    //已结束的对战记录
    List<DuelFieldBean> BeanList = null;

    // Use this for initialization
    void Awake()
    {
        HistoryWarItem = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/ScoreRankItem") as GameObject;
        if (wrapContent == null)
        {
            wrapContent = Table.GetComponent<UIWrapContent>();
        }
        if (null == uitable)
        {
            uitable = Table.GetComponent<UITable>();
        }
        // The helper draws rows through UpdateItem; InitUI resets and refreshes it.
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }
    //更新item    
    void UpdateItem(GameObject go, int realIndex)
    {
        // Wrap indices can be negative, so the absolute value is used; an index past the list
        // leaves the row as it was.
        int _realIndex = Mathf.Abs(realIndex);

        if (_realIndex >= BeanList.Count)
        {
            return;
        }
        SetRankList(go, _realIndex);
    }

    private void SetRankList(GameObject go, int index)
    {
        HistoryWarItemDetail DamageRankItem = go.GetComponent<HistoryWarItemDetail>();

        DuelFieldBean bean = GetDfBean(index);
        if (bean == null)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
            return;
        }
        go.SetActive(true);
        DamageRankItem.Init(bean);
    }

    /// <summary>
    /// 需要倒序
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public DuelFieldBean GetDfBean(int index)
    {
        if (BeanList == null)
            return null;
         
        // Reverses the order: with 5 beans, index 0 returns BeanList[4] and index 4 returns
        // BeanList[0]; any other index returns null and the row is hidden.
        int realindex = BeanList.Count - index - 1;
        if (realindex > -1 && realindex < BeanList.Count)
        {
            return BeanList[realindex];
        }
        return null;
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    public override void InitUI(params object[] paramsList)
    {
        // Cleared rather than replaced, so GetTimeCount appends into the same list.
        if (BeanList != null)
            BeanList.Clear();

       List<TimeCompetitionBean> lis= Game.LeagueMatchMgr.GetTimeCompetitionBeanList();
       if (lis == null)
           return;
       // Must run before Refresh, since the row count comes from the list it collects.
       int count = GetTimeCount(lis);
       WrapContentHelper.ResetScroll();
       WrapContentHelper.Refresh(count, 2f, 3f, false, false);
    }

    private int GetTimeCount(List<TimeCompetitionBean> list)
    {
        int count=0;
        Dictionary<int, DuelFieldBean> duelFieldDic = null;
        for (int i = 0; i < list.Count; i++)
        {
            duelFieldDic = list[i].GetDuelFieldDic();
            if (duelFieldDic != null)
            {
                foreach (int key in duelFieldDic.Keys)
                {
                    // Only ended duels are collected; BeanList is created on first use, so with
                    // none ended the count stays 0.
                    if (duelFieldDic[key].GetEnd())
                    {
                        if (BeanList == null)
                            BeanList = new List<DuelFieldBean>();
                        BeanList.Add(duelFieldDic[key]);
                    }
                }
            }
        }
        if(BeanList!=null)
            count = BeanList.Count;
        return count;
    }
}
