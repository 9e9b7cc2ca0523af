/*
 * Builds and drives the carrier skill tree window. InitCVSkillTree reads the skill point count and
 * the carrier's skill list from Game.CVMgr, then hides pooled nodes. It fills one CVSkillList per
 * skill through GetFreeSkill and moves the bottom button below the last one. While enabled, the
 * panel listens for skill, reset and point events and pushes them to the nodes in HSkillList.
 * InitCVSkillTree must run before these handlers, since they iterate HSkillList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class CVSkillPanel : ComponentBase
{
    public UILabel SkillTipsLabel;//技能总说明
    public UILabel SkillPointLab;//技能点数 
    public GameObject ResetSkillBtn;//重置技能按钮
    public GameObject SkillParent;//技能的父物体
    public GameObject BottomBtn;//底下的按钮

    /// <summary>
    /// Holds the nodes shown for the current carrier and is rebuilt by each InitCVSkillTree;
    /// totalList is the pool that keeps every node ever created.
    /// </summary>
    private List<CVSkillList> HSkillList;

  
    public int SkillPointCount;

    private GameObject SkillPrefab;

    private List<CVSkillList> totalList = new List<CVSkillList>();
    private int curCVProduceId;
    private int curInfoId;

    /// <summary>
    /// Points to the panel that ran Awake most recently.
    /// </summary>
    static CVSkillPanel _instance;

    public static CVSkillPanel Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        SkillPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVSkillList", false, true, true, null) as GameObject;
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.CVSkillUpdateEvent += CVSkillUpdate;
        Singleton<Game>.Instance.CVSkilResetUpdateEvent += CVSkillResetUpdate;
        Singleton<Game>.Instance.CVSkillPointUpdateEvent += CVSkillPointUpdate;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.CVSkillUpdateEvent -= CVSkillUpdate;
        Singleton<Game>.Instance.CVSkilResetUpdateEvent -= CVSkillResetUpdate;
        Singleton<Game>.Instance.CVSkillPointUpdateEvent -= CVSkillPointUpdate;
    }

    void CVSkillPointUpdate(PBIntKeyValue point)
    {
        // Stores the count only for the shown carrier, but rewrites the label on every event.
        if(point.key == curCVProduceId)
        {
            SkillPointCount = point.value;
        }
        SkillPointLab.text = SkillPointCount.ToString();
    }

    void CVSkillUpdate(int cvproduceId, int skillId, int skillLv)//技能更新时
    {
        // Refreshes the node whose skill changed with its new level. A node whose first link is
        // the changed skill is refreshed with level 0 only when the new level equals its unlock
        // level exactly, e.g. unlock level 3 triggers on the update to 3 but not on 4. The table
        // must also list that node among the skills linked to the change.
        for (int i = 0; i < HSkillList.Count; i++)
        {
            if (HSkillList[i].curCVSkillId == skillId)
            {
                HSkillList[i].Refresh(skillLv);
            }

            if(HSkillList[i].LinkSkillID == skillId && HSkillList[i].UnlockSkillLevel == skillLv)
            {
                List<int> linkskill = ExlField_CVSkill.GetSkillIdByLinkId(skillId, skillLv);//获得连接技能id 数组
                foreach(int linkid in linkskill)
                {
                    //刷新位置处于父技能下方，以及父技能左右两侧具有连接线的技能
                    if(HSkillList[i].curCVSkillId == linkid)
                    {
                        HSkillList[i].Refresh(0);
                    }
                }
            }
        }
    }
    void CVSkillResetUpdate()//技能重置更新
    {
        // Every node resets itself, then a fixed message is pushed.
        foreach (CVSkillList cvskilllist in HSkillList)
        {
            cvskilllist.ResetSkill();
        }
        Singleton<MessageTotalMgr>.Instance.PushMessage(110, false);
    }

    public void InitCVSkillTree(int CVProduceId,int CVInfoId)
    {
        HSkillList = new List<CVSkillList>();
        curCVProduceId = CVProduceId;
        curInfoId = CVInfoId;

        // Takes the skill points of the carrier being shown; the label is written inside the loop,
        // so it shows the stored count even when no carrier matches.
        foreach (S2CAirCraftCarrier C in Game.CVMgr.CVInfoList)
        {
            if(C.produceId == curCVProduceId)
            {
                SkillPointCount = C.skillPoint;
            }
            SkillPointLab.text = SkillPointCount.ToString();
        }
      
        // Pooled nodes are hidden first; GetFreeSkill reactivates them one at a time in skill
        // order.
        if (SkillParent.transform.childCount>0)
        {
            for(int k=0;k<SkillParent.transform.childCount;k++)
            {
                SkillParent.transform.GetChild(k).gameObject.SetActive(false);
            }
        }
        // Keeps the id of the last skill added, used below to place the bottom button; if no
        // layout row is found for it, the button is not moved.
        int lastskillid = -1;
        foreach (var item in Game.CVMgr.CVSkillDic)
        {
            if(item.Key == curCVProduceId)
            {
                for(int i =0;i<item.Value.Count;i++)
                {
                    CVSkillList skill = GetFreeSkill();
                    skill.gameObject.name = "skill" + i;
                    skill.InitSkillList(curInfoId, curCVProduceId, item.Value[i].key, item.Value[i].value);
                    lastskillid = item.Value[i].key;
                    HSkillList.Add(skill);
                }
            }
        }



        //根据前最后的技能位置，设定一键获取按钮的位置
        ExlRow SkillInfoLine = ExlField_CVSkill.GetSkillLine(curInfoId, lastskillid);
        if (SkillInfoLine != null)
        {
            string SkillPlace = SkillInfoLine.GetRowField(ExlField_CVSkill.SkillPlace).ToString();
            string[] SkillPlaceArray = SkillPlace.Split(',');
            float PlaceY = float.Parse(SkillPlaceArray[0]);
            float PlaceX = float.Parse(SkillPlaceArray[1]);
            float OffsetY = 200f;        //y轴偏移量
            BottomBtn.SetActive(true);
            // The button sits 150 below the last skill's row, e.g. row 4 gives 200 - 800 - 150 =
            // -750; x = -35 equals column 1 with a 165 offset.
            BottomBtn.transform.localPosition = new Vector3(-35, 200 - OffsetY * PlaceY - 150, 0);
        }

        SkillParent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    CVSkillList GetFreeSkill()
    {
        // Returns the first inactive pooled node after reactivating it; otherwise it instantiates
        // a new one under SkillParent and adds it to the pool.
        for (int i = 0; i < totalList.Count; i++)
        {
            if (totalList[i] != null && !totalList[i].gameObject.activeSelf)
            {
                totalList[i].gameObject.SetActive(true);
                return totalList[i];
            }
        }

        GameObject gameObject = NGUITools.AddChild(SkillParent, SkillPrefab);
        CVSkillList item = gameObject.GetComponent<CVSkillList>();
        totalList.Add(item);
        return item;
    }

    /// <summary>
    /// 点击重置按钮
    /// </summary>
    public void ClickResetBtn()
    {
        //获取物品
        ComponentBase items = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", -600, 0);
        // LookItemNum is the dialog's callback, and it sends the reset request for the current
        // carrier.
        if (items == null)
        {
            return;
        }
        ((ItemSingle)items).InitItemSingle(14, LookItemNum, null, ExlDataMgr.GetText(1701),0,"Target");
    }

    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    /// <summary>
    /// 点击重置
    /// </summary>
    /// <param name="msg"></param>
    private void LookItemNum(object msg)
    {
        GameSendMsg.C2SResetCVSkill(curCVProduceId);
    }

    void OnDestroy()
    {
        HSkillList.Clear();
    }

}
