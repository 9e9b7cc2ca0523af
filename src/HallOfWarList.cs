/*
 * Drives one row in a rally or defense list, showing the owner, the target, troops gathered
 * against capacity, and a countdown with a progress slider. InitHallOfWarList fills the labels and
 * starts the countdown. Update then ticks it down every frame. A click opens the rally detail
 * panel and hands it the remaining time, so that panel continues the same countdown.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;


public class HallOfWarList : MonoBehaviour
{
    public UILabel RallyOwnerLab;
    public UILabel TargetLab;
    public UILabel RallyCountLab;
    public UISlider TimeSlider;
    public UILabel TimeUntilLab;
    public UILabel TimeLab;
    public GameObject Effect;
    public UILabel TimeUnitlMarchLabel;
    public int MarchId;
    /// <summary>
    /// Gates the countdown in Update. InitHallOfWarList sets it, and it is cleared once time runs
    /// out.
    /// </summary>
    private bool bol = false;
    private float TimeSecond = 0;
    private float AllTimeSecond = 0;
    private int HallType = 0;
    private PBMarchInfo MarchInfos = new PBMarchInfo();
    List<PBIntKeyValue> mCount = new List<PBIntKeyValue>();

    void Awake()
    {
        Effect.SetActive(false);
    }

    void OnEnable()
    {
        // Uses the same formula as InitHallOfWarList, so a re-enabled row resumes from the stored
        // march rather than from its last ticked value.
        TimeSecond = MarchInfos.targetTime - MarchInfos.curTime-Game.QueTimeMgr.returnCountDowm();
    }
    void Start()
    {
    }

    void Update()
    {
        if (bol)
        {
            if (TimeSecond <= 0)
            {
                bol = false;
                GameDebug.Log("时间到了网服务器同步消息");
                return;
            }
            TimeLab.text = DateTimeExtend.ToSmartTimeFormatString ((int)TimeSecond);
            // The effect turns on the first time fewer than 900 seconds remain and is never turned
            // off here.
            if(TimeSecond < 900 && Effect.activeSelf == false)
            {
                Effect.SetActive(true);
            }
            TimeSecond -= RealTime.deltaTime;
            // AllTimeSecond is the march's targetTime. For example, 450 seconds left with a
            // targetTime of 900 sets the slider to 0.5.
            TimeSlider.value = TimeSecond / AllTimeSecond;
        }
    }

    public void InitHallOfWarList(PBMarchInfo Info, int Type, List<PBIntKeyValue> marchCount)
    {
        HallType = Type;
        MarchInfos = Info;
        this.MarchId = Info.marchId;
        mCount = marchCount;
        RallyOwnerLab.text = ExlDataMgr.GetText(2804) + ":(" + Info.originAllianceTag + ")" + Info.heroName;
        if (Info.targetAllianceId == 0) 
        {
            TargetLab.text = ExlDataMgr.GetText(2805) + ":" + Info.targetRoleName;
        }
        else
        {
            TargetLab.text = ExlDataMgr.GetText(2805) + ":(" + Info.targetAllianceTag + ")" + Info.targetRoleName;
        }
        if (TimeUnitlMarchLabel != null)
        {
            TimeUnitlMarchLabel.text = ExlDataMgr.GetText(2813);
        }

        int marchcount = 0;
        // If several entries share the rallyId, the last one wins; if none match, the count stays
        // 0.
        foreach (PBIntKeyValue item in marchCount) 
        {
            if (Info.rallyId == item.key)
            {
                marchcount = item.value;
            }
        }

        int troopCount = 0;
        foreach (var item in Info.troop)
        {
            troopCount += item.value;
        }

        // Type 0 adds this march's own troops to the rally capacity, so a capacity of 5000 with
        // troops of 700 and 500 shows 6200. Other types use the target's reinforce capacity.
        RallyCountLab.text = GameCoinUtil.ToQianFenHaoString(marchcount) + "/" + GameCoinUtil.ToQianFenHaoString((Type == 0)? (Info.rallyTroopCapacity + troopCount) : Info.targetReinforceTroopCapacity);
        AllTimeSecond = Info.targetTime;
        TimeSecond = MarchInfos.targetTime - MarchInfos.curTime-Game.QueTimeMgr.returnCountDowm();
        bol = true;
    }

    void OnClick()
    {

        ComponentBase currentUIPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/HallOfWar/HallOfWarRally");
        if (currentUIPanel == null)
        { 
           return;
        }
        HallOfWarRally test = (HallOfWarRally)currentUIPanel;
        // Passes the live TimeSecond so the detail panel starts from the value this row currently
        // shows.
        test.InitRallyInfo(MarchInfos, HallType, TimeSecond, mCount);
    }
}
