using net_pb;
using UnityEngine;

/// <summary>
/// State badge over an unlocked power-area building: while a hero trains (upgradeId set) it counts down the
/// training time left (surplusTime, seconds), otherwise it shows how many members the building holds.
/// </summary>
public class PowerAreaState : MonoBehaviour
{
    public UILabel StateLabel;
    public GameObject UpgradeObj;

    private PowerAreaBuiildingItem owner;
    private PBPeculiarBuildInfo info;
    private float endTime;

    public void InitPowerAteaState(PowerAreaBuiildingItem item, PBPeculiarBuildInfo buildInfo)
    {
        owner = item;
        info = buildInfo;
        endTime = Time.realtimeSinceStartup + buildInfo.surplusTime;
        gameObject.SetActive(true);
        if (UpgradeObj != null)
        {
            UpgradeObj.SetActive(buildInfo.upgradeId > 0);
        }
        Refresh();
    }

    void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        if (info == null || StateLabel == null)
        {
            return;
        }
        if (info.upgradeId > 0)
        {
            StateLabel.text = DateTimeExtend.ToSmartTimeFormatString(Mathf.Max(0, (int)(endTime - Time.realtimeSinceStartup)));
        }
        else
        {
            StateLabel.text = info.members.Count.ToString();
        }
    }
}
