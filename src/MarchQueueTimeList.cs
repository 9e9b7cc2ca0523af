/*
 * Shows one march in one of three MarchQueueMore sub-panels (running, return, support), picked
 * from the march's state and marchType. InitQueueTimeMarchInfo stores the march and optional ship
 * formation, then calls derailMarchState. That method activates one panel, hides the other two and
 * passes the same march and formation on. OnEnable subscribes to the Game singleton's
 * alliance-march and language-change events and OnDisable removes them, so derailMarchState also
 * reruns on each language change. The alliance-march callback acts only while isBtnClick is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class MarchQueueTimeList : MonoBehaviour
{
	public UISlider queueSlider;
	public UILabel labName;
    public UILabel timeLab;
    public UIButton SpeedUpBtn;
    public UILabel TargetPoint;
	public UILabel TargetLab;
	public UISprite ItemSpr;
	public GameObject BackBtn;
    public GameObject SpeedItemBtn;
    public string titleType;
    public MarchQueueMore marchQueueRunning;
    public MarchQueueMore marchQueueReturn;
    public MarchQueueMore marchQueueSupport;

    private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;
    private float TICKT_TIME = 3f;
    /// <summary>
    /// Starts as an empty message so that derailMarchState can read state and marchType without a
    /// null reference, even when OnEnable calls it before any march has been assigned.
    /// </summary>
    private net_pb.PBMarchInfo MarchInfo = new net_pb.PBMarchInfo();

    bool bol = false;
    bool bol1 = false;
    bool isBtnClick = false;

    WorldLandData data;
    bool ifShowData = false;
    private List<net_pb.PBMarchInfo> RallyMarchesList = new List<net_pb.PBMarchInfo>();

    net_pb.S2CWarShipFormation shipFormation = null;
    private net_pb.PBMarchInfo info = null;
    int commandPower = 0;

    void Start()
    {
    }

    void OnEnable() 
    {
        Singleton<Game>.Instance.HallWarAllianceMarches += Instance_HallWarAllianceMarches;
        Singleton<Game>.Instance.ChangeLanguageEvt += derailMarchState;
        // Refreshes the sub-panels on each enable, using whichever march was stored last.
        derailMarchState();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.HallWarAllianceMarches -= Instance_HallWarAllianceMarches;
        Singleton<Game>.Instance.ChangeLanguageEvt -= derailMarchState;
    }


    /// <summary>
    /// 获取联盟行军队列的回调
    /// </summary>
    /// <param name="Marches"></param>
    void Instance_HallWarAllianceMarches(net_pb.S2CAllianceMarches Marches)
    {
        // Alliance march lists that arrive while isBtnClick is false are ignored entirely,
        // including the loading overlay and the speed-up button state.
        if (isBtnClick)
        {
            LittleLoading.Close();
            SpeedUpBtn.isEnabled = true;
            RallyMarchesList = new List<net_pb.PBMarchInfo>();
            // The server's rally list replaces the local one; the loop below considers only the
            // entry whose rallyId equals the stored march's.
            RallyMarchesList = Marches.rally_marches;

            foreach (net_pb.PBMarchInfo item in RallyMarchesList)
            {
                if (item == null)
                {
                    continue;
                }
                if (!item.rallyId.Equals(MarchInfo.rallyId))
                {
                    continue;
                }
                GameObject obj = null;
                if (obj == null)
                {
                    return;
                }
                HallOfWarRally hasTroops = obj.GetComponent<HallOfWarRally>();
                hasTroops.InitRallyInfo(item, 0, item.targetTime - item.curTime, Marches.rally_troops);
                isBtnClick = false;
                break;
            }

        }

    }

    public void InitQueueTimeMarchInfo(net_pb.PBMarchInfo info, QueueTimeBattleButtonUI.QueueType queueType,  net_pb.S2CWarShipFormation shipFormation = null)
    {
        // MarchInfo drives the state checks and info is what the sub-panels receive; both point to
        // the same march.
        this.MarchInfo = info;
        this.info = info;
        this.shipFormation =shipFormation;
        derailMarchState();
    }

    void derailMarchState()
    {
        // Branch order matters: the return check runs first, so a march with marchType 7 and state
        // 5 shows the return panel, not the running one. If the state and type match no branch,
        // all three panels keep their previous active state and data.
        if (MarchInfo.state == 6 || MarchInfo.marchType==7 || MarchInfo.marchType == 22)
        {
            marchQueueRunning.gameObject.SetActive(false);
            marchQueueSupport.gameObject.SetActive(false);
            marchQueueReturn.gameObject.SetActive(true);
            marchQueueReturn.InitQueueTimeMarchInfo(info, shipFormation);
            marchQueueReturn.MarchReturn();
        }
        else if (MarchInfo.state == 5 || MarchInfo.state == 2 || MarchInfo.state == 1 || MarchInfo.state == 7 || MarchInfo.state == 12)
        {
            marchQueueRunning.gameObject.SetActive(true);
            marchQueueSupport.gameObject.SetActive(false);
            marchQueueReturn.gameObject.SetActive(false);
            marchQueueRunning.InitQueueTimeMarchInfo(info, shipFormation);
            marchQueueRunning.MarchRunning();
        }
        else if (MarchInfo.state == 4 || MarchInfo.state == 9 || MarchInfo.state == 10 || MarchInfo.state == 8)
        {
            marchQueueRunning.gameObject.SetActive(false);
            marchQueueSupport.gameObject.SetActive(true);
            marchQueueReturn.gameObject.SetActive(false);
            marchQueueSupport.InitQueueTimeMarchInfo(info, shipFormation);
            marchQueueSupport.MarchSupport();
        }
    }
}
