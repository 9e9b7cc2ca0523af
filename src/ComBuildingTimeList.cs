/*
 * Shows a rotating countdown bar for one or more timed queues, held in a list with one entry per
 * queue type. InitTimeInfo stores or replaces an entry and starts the per-frame loop. Update then
 * either rebuilds the display for a single entry every frame or cycles through several entries
 * every four seconds, handing each in turn to SetQueueTimeInfo. SetQueueTimeInfo recomputes
 * remaining seconds from server time and redraws the label, slider, bar sprite and icon. The
 * free-time threshold comes from the VIP limit, which is read on each display call and on the VIP
 * event this component listens to while enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using net_pb;

public class ComBuildingTimeList : MonoBehaviour
{
    /// <summary>
    /// Holds at most one entry per queue type, because InitTimeInfo replaces an entry with a
    /// matching type instead of adding a duplicate.
    /// </summary>
    private List<PBQueueTimeInfo> totalInfo = new List<PBQueueTimeInfo>();

    public List<PBQueueTimeInfo> TotalInfoList { get { return totalInfo; } set { totalInfo = value; } }

#region UI
    public Slider queueSlider;
    public Text timeLab;
    public Image ItemIcon;
    public Image JinduTiao;
    private const string ZiseTitle = "TY_jindutiao_hl";
    private const string LanseTitle = "TY_jindutiao3";
#endregion

    private int type = 0;
    private bool bol = false;
    private int AllTime;
    /// <summary>
    /// Remaining seconds at or under which a type 1 queue gets the highlighted bar sprite. It is 30
    /// until a VIP limit is read.
    /// </summary>
    private int FreeTime = 30;
    bool isHave = false;

    /// <summary>
    /// Remaining seconds of the entry on display, counted down locally between rebuilds from server
    /// time.
    /// </summary>
    double d_delta = 0f;
    bool changebol;

    int index = 0;

    /// <summary>
    /// Value of Time.realtimeSinceStartup after which the next entry may be shown. It starts at 0,
    /// so the first rotation happens on the first frame.
    /// </summary>
    float nextChangeTime;
    float DelayChangeTime = 4f;

    void OnEnable()
    {
        Singleton<Game>.Instance.VIPLevel += QueueFreeTime;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.VIPLevel -= QueueFreeTime;
    }
    void QueueFreeTime()
    {
        if (Game.VIPMgr != null)
        {
            FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
        }
    }

    //初始化
    public void InitTimeInfo(PBQueueTimeInfo info)
    {
        QueueFreeTime();
        isHave = false;
        for (int i = 0; i < totalInfo.Count; i++)
        {
            if(totalInfo[i].type == info.type)
            {
                totalInfo[i] = info;
                 isHave = true;
                break;
            }
        }
        if(!isHave)
        {
            totalInfo.Add(info);
        }
        // Setting bol arms Update; until it is set, nothing is drawn even after entries are added.
        bol = true;
    }

    public void SetQueueTimeInfo(PBQueueTimeInfo info)
    {
        QueueFreeTime();
        type = info.type;
        // Remaining seconds are the end time minus server time converted from milliseconds; for
        // example, endTime 1000 at server time 940000 ms gives 60.
        float tempTime = info.endTime - Game.GetServerTimeMilliseconds() / 1000;
        d_delta = tempTime;
        AllTime = info.finalTime - info.beginTime;
        if(d_delta <= 0)
        {
            timeLab.text = ("00:00");
        }
        else
        {
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)d_delta);
        }
        // Only a type 1 queue switches to the highlighted bar once its remaining time falls to the
        // free threshold. Every other case uses the plain bar.
        if (d_delta <= FreeTime && info.type == 1)
        {
            JinduTiao.sprite = GameAssetCache.LoadSprite_UGUI(ZiseTitle);
        }
        else
        {
            JinduTiao.sprite = GameAssetCache.LoadSprite_UGUI(LanseTitle);
        }
        d_delta -= Time.deltaTime;

        // Progress is elapsed time over total time: a 100 s queue with 25 s left sets the slider
        // to (100-25)/100 = 0.75.
        double tempFinishTime = AllTime - d_delta;
        queueSlider.value = (float)(tempFinishTime / AllTime);

        if (type == 1)
        {   //建筑
            ItemIcon.sprite = GameAssetCache.LoadSprite_UGUI("DL-zhizao_01");
        }
        else if (type == 2)
        {   //科技
            ItemIcon.sprite = GameAssetCache.LoadSprite_UGUI("DL-yanjiu_01");
        }
        else if (type == 10)
        {   //造船厂
            ItemIcon.sprite = GameAssetCache.LoadSprite_UGUI("DL-weixiu_01");
        }
        else if (type == 9)
        {   //飞机
            ItemIcon.sprite = GameAssetCache.LoadSprite_UGUI("DL-zhizao_01");
        }
        else if (type == 7)
        {   //制造
            ItemIcon.sprite = GameAssetCache.LoadSprite_UGUI("DL-zhanliejian_01");
        }
        else if (type == 11)
        {  //巡洋舰制造
            ItemIcon.sprite = GameAssetCache.LoadSprite_UGUI("DL-xunyangjan_01");
        }
        else if (type == 12)
        {
            ItemIcon.sprite = GameAssetCache.LoadSprite_UGUI("DL-quzhujian_01");
        }
    }

    void Update()
    {
        if (bol)
        {
            // On reaching zero, the local countdown hides the object, but the list checks below
            // still run for the rest of this frame.
            if (d_delta > 0f)
            {
                d_delta -= Time.deltaTime;
                timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)d_delta);

                if (d_delta <= 0f)
                {   //时间到了
                    d_delta = 0f;
                    bol = false;
                    this.gameObject.SetActive(false);
                }
            }
            // With one entry, the display is rebuilt from server time every frame, which overrides
            // the local countdown. With two or more entries, it is rebuilt only when the
            // four-second timer expires.
            if (totalInfo.Count == 0)
                this.gameObject.SetActive(false);
            else if (totalInfo.Count == 1)
                SetQueueTimeInfo(totalInfo[0]);
            else if (totalInfo.Count >= 2)
            {
                if (Time.realtimeSinceStartup > nextChangeTime)
                {
                    nextChangeTime = Time.realtimeSinceStartup + DelayChangeTime;

                    // index steps through every held queue and wraps back to 0 after the last.
                    if (index >= totalInfo.Count)
                        index = 0;
                    // Trace with three entries: the first switch shows entry 0 and sets index to
                    // 1, the next shows 1 and sets 2, and the third shows entry 2 (the last) and
                    // resets index to 0.
                    if (index < totalInfo.Count - 1)
                    {
                        SetQueueTimeInfo(totalInfo[index]);
                        index += 1;
                    }
                    else
                    {
                        SetQueueTimeInfo(totalInfo[index]);
                        index = 0;
                    }
                }
            }
        }
    }
}
