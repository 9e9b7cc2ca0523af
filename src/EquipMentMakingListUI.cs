/*
 * Lists smithy ids and drives one craftable item in the making list. Init records the crafting
 * row, the equipment id and its icon. A craft click copies that selection into Game.EquipmentMgr
 * and closes two panels, depending on the build queue held by Game.QueTimeMgr.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Consecutive ids from 20001 to 20005, which match the equipment and making table row ids used in
/// the other files.
/// </summary>
enum smithyid:int
{
    weaponsmithy = 20001,//武器
    armorsmithy,         //防具
    ornamentsmithy,      //首饰
    clothingsmithy,      //靴子
    decorationsmithy,    //饰品通灵玉
}


public class EquipMentMakingListUI : MonoBehaviour 
{
    /// <summary>
    /// 装备制作信息里的内容（2个提示label，1个icon，1个按钮）
    /// </summary>
    public UILabel DesLab;  //装备的介绍
    public UILabel TypeNameLab; //装备的种类名称

    public UITexture Icon;

    /// <summary>
    /// 制作装备按按钮
    /// </summary>
    public UIImageButton CollectBtn;

    ExlRow EquipLine;
    public static ExlRow EquipMentLine; //装备信息

    public static string Str;
    string ResStr;
    public static int EquipIndex; //制作装备的ID传到服务器
    int index;


    /// <summary>
    /// 初始化装备制作的信息
    /// </summary>
    /// <param name="Line"></param>
    /// <param name="EquipMent"></param>
    /// <param name="i"></param>
    public void Init(ExlRow Line, ExlRow EquipMent, int i)
    {
        EquipLine = Line;
        // The equipment id is kept here and later handed to EquipmentMgr as EquipInfoID.
        index = i;
        Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_EquipMent.GetRes(i));
        ResStr = ExlField_EquipMent.GetRes(i);
        TypeNameLab.text = Line.GetRowField(ExlField_EquipMentMaking.EquipName).ToString();
        DesLab.text = EquipMent.GetRowField(ExlField_EquipMent.EquipTip).ToString();
    }


    /// <summary>
    /// 保存点击按钮之后的信息
    /// </summary>
    public void ClickCraftBtn()
    {
        QueTimeListIsCraft();
    }

    //队列锻造
    void QueTimeListIsCraft()
    {
        List<net_pb.PBQueueTimeInfo> lm = new List<net_pb.PBQueueTimeInfo>(); //队列里的信息
        lm.Clear();
        // The new list is replaced at once by the manager's own queue list.
        lm = Game.QueTimeMgr.QueueTimeList;
        if (lm.Count == 0)
        {//队列控件不存在信息
            // A new selection always starts at level 1 with material quality 1.
            Game.EquipmentMgr.LineRow = EquipLine;
            Game.EquipmentMgr.IconRes = ResStr;
            Game.EquipmentMgr.EquipInfoID = index;
            Game.EquipmentMgr.EquipLevel = 1;
            Game.EquipmentMgr._MaterialQualityId = 1;
            // Called twice, so the two most recently opened panels are both closed.
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        }
        else
        {//队列控件存在信息
            //服务器返回的打造时间队列信息
            foreach (net_pb.PBQueueTimeInfo item in Game.QueTimeMgr.QueueTimeList)
            {
                // If any queued entry has type 9, nothing is stored and no panel is closed.
                if (item.type == 9)
                {
                    return;
                }
            }

            // No entry is type 9 by this point, so the first entry matches. In effect, any
            // non-empty queue without type 9 behaves like an empty one.
            foreach (net_pb.PBQueueTimeInfo Item in Game.QueTimeMgr.QueueTimeList)
            {
                if (Item.type != 9)
                {
                    Game.EquipmentMgr.LineRow = EquipLine;
                    Game.EquipmentMgr.IconRes = ResStr;
                    Game.EquipmentMgr.EquipInfoID = index;
                    Game.EquipmentMgr.EquipLevel = 1;
                    Game.EquipmentMgr._MaterialQualityId = 1;
                    WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
                    WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
                    return;
                }
            }          
        }
        
    }

}
