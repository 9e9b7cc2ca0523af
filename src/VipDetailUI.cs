/*
 * Fills one of two sliding detail panels with the benefit lines for a VIP level, and moves the
 * panel between left, center and right. Lines are pooled. SetDetailFalse hides every line, and
 * GetDetailObj returns a hidden one or creates a new child of DetailParent, so a rebuild reuses
 * objects. Move sets the tween's start and end and opens BackPanel. The tween then calls MoveOver
 * when it finishes, which closes BackPanel again.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipDetailUI : MonoBehaviour {
    public GameObject DetailParent;
    public UIScrollView Sv;
    public TweenPosition Tp;
    private List<VIPItemLine> DetailList = new List<VIPItemLine>();
    /// <summary>
    /// The panels sit 640 units apart. VIPUI treats a panel at 320 or more to either side as
    /// off-center.
    /// </summary>
    Vector3 Left = new Vector3(-640.0f, 0.0f, 0.0f);
    Vector3 Center = new Vector3(0.0f, 0.0f, 0.0f);
    Vector3 Right = new Vector3(640.0f, 0.0f, 0.0f);
    private GameObject detailObj;
    private int Level;

    void Awake()
    {
        detailObj = GameAssetCache.LoadPrefab("Prefabs/VIP/VIPItemLine", false, true, true, null)as GameObject;
    }
	/// <summary>
	/// 回收并获取一个对象
	/// </summary>
	VIPItemLine GetDetailObj()
	{ 
		// Returns the first hidden line after reactivating it. A new line is added to DetailList
		// only when every pooled line is in use.
		foreach(VIPItemLine item in DetailList)
		{
            if(!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }
	    VIPItemLine vipLine = NGUITools.AddChild(DetailParent, detailObj).GetComponent<VIPItemLine>();
        DetailList.Add(vipLine);
		return vipLine;
	}

    /// <summary>
    /// 1 moves left to center, 2 center to right, 3 center to left, 4 right to center. Any other
    /// value keeps the previous start and end.
    /// </summary>
    public void Move(int state)
    {
        switch (state)
        {
            case 1:
                Tp.from = Left;
                Tp.to = Center;
                break;
            case 2:
                Tp.from = Center;
                Tp.to = Right;
                break;
            case 3:
                Tp.from = Center;
                Tp.to = Left;
                break;
            case 4:
                Tp.from = Right;
                Tp.to = Center;
                break;
        }
        BackPanel.Open();
        Tp.callWhenFinished = "MoveOver";
		Tp.eventReceiver = gameObject;
        Tp.ResetToBeginning();
        Tp.PlayForward();
    }

    void MoveOver()
    {
        BackPanel.Close();
    }
    /// <summary>
    /// 先把当前面板的组件进行回收,再初始化
    /// </summary>

    public void ShowDetaiel(int ThisLevel)
    {

        // Level starts at 0, so asking for the level already shown returns without rebuilding.
        // This includes level 0 on a fresh panel.
        if (Level == ThisLevel)
        {
            return;
        }
        Level = ThisLevel;
        SetDetailFalse();
        // The second Init argument is an order number: 1 for free time, 2 to 4 for the text rows,
        // 5 for the discount, 6 to 23 for boost slots 0 to 17, 24 for the fourth text and 25 to 30
        // for slots 18 to 23.
        GetDetailObj().Init(ThisLevel, 1, ExlDataMgr.GetText(2617),DateTimeExtend.ToSmartTimeFormatString((int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.FreeTime)));
        for (int i = 0, end = 24; i < end; i++)
        {
            int order = 6;
            if (i >= 18)
            {
                order = 7;//加速道具放在最下面
            }
            int boostId = (int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.BoostID[i]);
            int boostValue = (int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.NUM[i]);
            // A boost id of -1 marks an empty slot.
            if (boostId != -1)
            {
                ExlRow ep = ExlDataMgr.RoleBoosts.GetRowById(boostId);
                string name = ExlDataMgr.GetTranslation(ep.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());

                if (ExlField_RoleBoosts.GetValueType(boostId) == 0)//绝对值
                {
                    GetDetailObj().Init(ThisLevel, i + order, name, "+" + boostValue);
                }
                else
                {
                    // Percent values are stored in hundredths and divided as integers, so 1550
                    // shows as +15%.
                    GetDetailObj().Init(ThisLevel, i + order, name, "+" + boostValue / 100 + "%");
                }
            }
        }

        // This division is done in floating point, so 250 shows as 2.5%.
        GetDetailObj().Init(ThisLevel, 5, ExlDataMgr.GetText(4102), (float)((int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.DiscountPumpingTimes) / 100.0f) + "%");
        GetDetailObj().Init(ThisLevel, 2, ExlDataMgr.GetText(2002025), ExlDataMgr.GetTranslation(ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.Text_1).ToString()), true);
        GetDetailObj().Init(ThisLevel, 3, ExlDataMgr.GetText(2002026), ExlDataMgr.GetTranslation(ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.Text_2).ToString()), true);
        GetDetailObj().Init(ThisLevel, 4, ExlDataMgr.GetText(2002024), ExlDataMgr.GetTranslation(ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.Text_3).ToString()), true);
        // The fourth text row is left out in audit-service mode.
        if(!Singleton<Game>.Instance.IfInAuditService())
        {
            GetDetailObj().Init(ThisLevel, 24, ExlDataMgr.GetText(2002027),ExlDataMgr.GetTranslation(ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.Text_4).ToString()), true);
        }
        UIGrid grid = DetailParent.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
            grid.Reposition();//先把UIGrid修改后再设置位置，UIgrid的设置遍历的是UiPanel的List，而不是真正子类数
        }
        Sv.RepositionLate();
    }

    void SetDetailFalse()
    {
        foreach(VIPItemLine item in DetailList)
        {   
            item.gameObject.SetActive(false);
            item.gameObject.name = "VIPItemLine999";
        }
    }
}
