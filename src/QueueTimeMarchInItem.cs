/*
 * Shows a march's remaining time in a world UI window. InitPBMarchInfo, fed by
 * S2CPlayerMarchChangeEvt, adopts the first march received after enable and then accepts updates
 * only for that marchId; a state change on that march closes the window. The march state picks a
 * QueueTimeType that selects the label texts. Update writes the time left and progress each frame,
 * closes the window when curTime reaches targetTime, and switches the name label every three real
 * seconds.
 */
using UnityEngine;

/// <summary>
/// 行军队列
/// </summary>
public class QueueTimeMarchInItem : MonoBehaviour
{
    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;

    #region private

    /// <summary>
    /// Replaced by each accepted message; its curTime and targetTime drive Update.
    /// </summary>
    net_pb.PBMarchInfo MarchInfo = new net_pb.PBMarchInfo();
	
	//行军状态
	private int MarchStats  = 0;

    bool bol = false;
    bool changebol = false;

    /// <summary>
    /// Starts at 0 so the first running frame shows the type text at once.
    /// </summary>
    float TICKT_TIME = 0f;

    /// <summary>
    /// True after enable, so the next march message is taken as this item's march whatever its id.
    /// </summary>
    bool iffristin = false;

    QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;

    #endregion

    #region unity-----

    void OnEnable()
    {
        bol = false;
        changebol = false;
        TICKT_TIME = 0f;
        iffristin = true;

        queueSlider.value = 0;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += InitPBMarchInfo;
        
        
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= InitPBMarchInfo;
    }

    void Awake()
    {
        queueSlider.value = 0;
        
    }

	// Use this for initialization
	void Start () 
	{
	}

    #endregion

    #region march----

    public void InitPBMarchInfo(net_pb.PBMarchInfo  MarchInfos)
	{
        if (iffristin)
        {
            MarchInfo = MarchInfos;
            MarchStats = MarchInfos.state;
            iffristin = false;
            bol = true;
        }
        else if (MarchInfo.marchId == MarchInfos.marchId)
        {
            MarchInfo = MarchInfos;

            // A changed state ends this display: the window closes once, and the type mapping
            // below is skipped.
            if (MarchInfos.state != MarchStats)
            {
                if (bol)
                {
                    bol = false;
                    WorldUIMain.Instance.CloseUIWindow();
                }
                return;
            }
        }
        else
        {
            return;
        }

        // States 1 to 3 map to marching, 5 to resource, 6 to returning, and 7 and 11 to war; any
        // other state keeps the previous type.
        if (MarchInfo.state == 1 || MarchInfo.state == 2 || MarchInfo.state == 3)
        {
            QTimeType = QueueTimeType.QUEUE_MARING;
        }
        else if (MarchInfo.state == 5)
        {
            QTimeType = QueueTimeType.QUEUE_RESOURCE;
        }
        else if (MarchInfo.state == 6)
        {
            QTimeType = QueueTimeType.QUEUE_RETURNING;
        }
        else if (MarchInfo.state == 7 || MarchInfo.state == 11)
        {
            QTimeType = QueueTimeType.QUEUE_WAR;
        }
		
	}
    #endregion

    void Update()
    {
        if ( bol == true)
        {
            // Shows targetTime minus curTime, truncated to whole seconds.
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(MarchInfo.targetTime - MarchInfo.curTime));

            queueSlider.value = (float)(MarchInfo.curTime / MarchInfo.targetTime);

            // Closes the window once; clearing bol stops all further Update work.
            if (MarchInfo.curTime >= MarchInfo.targetTime && bol )
            {
                bol = false;
                
                WorldUIMain.Instance.CloseUIWindow();
                
            }

            TICKT_TIME -= RealTime.deltaTime;
            if (TICKT_TIME <= 0f)
            {
                if (changebol)
                {
                    InitShowInfo();
                    TICKT_TIME = 3f;
                    changebol = false;
                    
                }
                else
                {
                    InitShowTypeInfo();
                    TICKT_TIME = 3f;
                    changebol = true;
                    
                }
                
            }
            
        }
    }
    
    

    private void InitShowTypeInfo()
    {
        labName.text = ExlField_SlotsType.GetSlotsShowType((int)QTimeType);
    }

    

    /// <summary>
    /// States 1 to 3 show the target's view coordinates, 6 the origin's, 5 shows 0 and getCount,
    /// and 7 the raw format. Any other state, including 11, leaves the label empty.
    /// </summary>
    private void InitShowInfo()
    {
        //行军
        string normalshow = ExlField_SlotsType.GetSlotsShowInfo((int)QTimeType);

        string pehnamstr = string.Empty;
        
        WorldUnit Wunit = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);

        if (MarchInfo.state == 6)
        {
            //返回过程显示出发地
            Wunit = World.TransformLandToUnit(MarchInfo.origin.x, MarchInfo.origin.y);
        }

        // Land coordinates become a world unit, then view units, which are what the label shows.
        WorldUnit newunit = World.TransformUnitToViewUnit(Wunit.x, Wunit.y);

        if (MarchInfo.state == 1 || MarchInfo.state == 2 || MarchInfo.state == 3)
        {
            pehnamstr = string.Format(normalshow, newunit.x, newunit.y);
        }
        else if (MarchInfo.state == 5)
        {
            pehnamstr = string.Format(normalshow,0, MarchInfo.getCount);
        }
        else if (MarchInfo.state == 6)
        {
            pehnamstr = string.Format(normalshow, newunit.x, newunit.y);
        }
        else if (MarchInfo.state == 7)
        {
            pehnamstr = normalshow;
        }

        labName.text = pehnamstr;

    }

}
