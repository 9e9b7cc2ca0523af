/*
 * Shows the icons over a carrier in the city: a repair icon while the carrier is in state 3, a
 * star-up icon when Game.CVMgr.JudgeCanUpQua approves it, and otherwise a level-up icon when the
 * carrier has skill points. InitCityCVRepairAndUpgrade stores the carrier info that every later
 * refresh reads. OnEnable and three game events (item, carrier info and resource changes) all
 * redraw the upgrade icons from that stored info. Event handlers are attached in Start and
 * detached in OnDestroy.
 */
using UnityEngine;
using net_pb;

public class CityCVRepairAndUpgrade : MonoBehaviour {

    public GameObject RepairEffect;//维修图标
    public GameObject UpEffect;//升级图标
    public GameObject UpQualityGO;//升星图标
    // 钢铁部队进化：引入航母维修界面。
    public GameObject EvolutionGo;
    public UnityEngine.UI.Text TimeLabel;
    /// <summary>
    /// Carrier currently shown; null until InitCityCVRepairAndUpgrade gives one, and every refresh
    /// returns early while it is null.
    /// </summary>
    private S2CAirCraftCarrier _CurrInfo;

    private bool ShowCountDown = false;

    private void OnEnable()
    {
        //每次打开航母界面强制刷新一次，航母兼容前端旧数据结构。
        DisplayUpIcon(_CurrInfo);
    }

    void Start()
    {
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
        Singleton<Game>.Instance.OnResourceUpdate += OnResourceUpdate;
    }
    void OnDestroy()
    {

        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
        Singleton<Game>.Instance.OnResourceUpdate -= OnResourceUpdate;
    }

    public void InitCityCVRepairAndUpgrade(S2CAirCraftCarrier info)
    {
        _CurrInfo = info;
        // Both icons are cleared first so a reused panel does not keep icons from the previous
        // carrier; the repair icon is only set here and is not touched by the event refreshes.
        RepairEffect.SetActive(false);
        UpEffect.SetActive(false);
        if (null != info)
        {
            if (info.state == 3)//维修状态
            {
                RepairEffect.SetActive(true);
            }
            //显示是否有道具升级
            DisplayUpIcon(_CurrInfo);
        }
    }

    //显示航母是否满足升星条件
    private bool DisplayUpQualityIcon(S2CAirCraftCarrier info)
    {
        // Returns whether the star-up icon is now shown, so the caller can give it priority over
        // the level-up icon.
        if (Game.CVMgr.JudgeCanUpQua(info))
        {
            if (!UpQualityGO.activeSelf)
            {
                UpQualityGO.SetActive(true);
            }
            return true;
        }

        if (UpQualityGO.activeSelf)
        {
            UpQualityGO.SetActive(false);
        }
        //需要升级为false
        return false;
    }

    //显示航母升级icon
    private void DisplayUpIcon(S2CAirCraftCarrier info)
    {
        if (info == null)
        {
            return;
        }

        //先显示升星
        if (DisplayUpQualityIcon(info))
        {
            if (UpEffect.activeSelf)
            {
                UpEffect.SetActive(false);
            }
            return;
        }

        //显示升级
        if (info.skillPoint > 0)
        {
            UpEffect.SetActive(true);
        }
        else if (UpEffect.activeSelf)
        {
            UpEffect.SetActive(false);
        }
    }

    private void ItemS2CUpdate(int itemId)
    {
        // Inactive panels skip the refresh; OnEnable redraws once they open again.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        DisplayUpIcon(_CurrInfo);
    }

    /// <summary>
    /// 右方航母官邸更新时响应
    /// </summary>
    /// <param name="info"></param>
    private void UpdateCV(S2CAirCraftCarrier info)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (_CurrInfo != null)
        {
            // Updates for a different carrier are ignored, but the icons are still redrawn from
            // the stored info.
            if (_CurrInfo.produceId == info.produceId)
            {
                _CurrInfo = info;
            }
        }
        DisplayUpIcon(_CurrInfo);
    }

    private void OnResourceUpdate(int type)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // Only resource type 1 can change the upgrade icons here; all other types are ignored.
        if (type != 1)
        {
            return;
        }
        DisplayUpIcon(_CurrInfo);
    }

    //钢铁部队进化：航母进化界面跳转方法
    public void ClickEvoLution()
    {
    }

}
