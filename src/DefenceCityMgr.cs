/// <summary>
/// Holds the client-side city defence state: the maximum and current defence value, a per-call
/// drain rate, burn timers, the add-defence cooldown end time and the end time of immunity from
/// burning. InitDefence and UpdateDevenceValue run the same steps. Each copies a server
/// S2CCityDefenceInfo into the fields, derives the cooldown and immunity flags by comparing end
/// timestamps with the current time, may replace the limit through GetDefenceValue, and then
/// reloads config values through Init. Update is polled by the game loop. On its first call it
/// requests defence info. After that it refreshes the cooldown flag and, while burning, drains the
/// current value. Each time the burning state flips it calls Game.UpdateDockState once. The UI
/// panels read and write the state through the properties, and DefencePanel clears immunity through
/// StopImmuneBurn.
/// </summary>
public class DefenceCityMgr : Singleton<DefenceCityMgr>
{
    private float defenceValue = 0;                          //血量上限

    private float cur_defence_value = 0;                     //当前血量

    private float dropValue = 0;                              //掉血速度

    private double burningTime = 0;                          //燃烧时间

    private double cur_burningTime = 0;                      //剩余燃烧时间

    private double addDefenceTime = 0;                       //增加防御值冷却时间

    private double cur_addDefenceTime = 0;                   //剩余增加防御冷却时间

    private float addValue = 0;                              //增加防御值数值

    private float needMoney = 0;                             //扑灭需要金币数量

    private float times = 0;                                 //触发免疫燃烧状态需要的时长

    private bool isBurning = false;                          //是否碳化

    private bool isAddDefence = false;                       //是否进入防御增加CD

    private bool isSpecialArea = false;                       //是否是特殊区域

    private int level = 0;                                    //防不碳化时间用 
    private long roleId;                                      //玩家ID

    private bool isRepair = false;                            //是否修理中

    /// <summary>
    /// End of burn immunity as a whole-second timestamp, compared with server milliseconds divided
    /// by 1000.
    /// </summary>
    private int endImmueBurnTime;

    private bool isImmuneBurn = false;

    public int EndImmueBurnTime
    {
        get { return endImmueBurnTime; }
    }

    public bool IsImmuneBurn
    {
        get { return isImmuneBurn; }
    }

    /// <summary>
    /// Edge detector for the burning state: true means the next call that sees burning calls
    /// Game.UpdateDockState and flips this to false, so the dock state is updated once per change
    /// rather than every frame.
    /// </summary>
    private bool isUpdateDockState = true;

    public float DropValue
    {
        set
        {
            dropValue = value;
        }
        get
        {
            return dropValue;
        }
    }

    public float DefenceValue
    {
        set
        {
            defenceValue = value;
        }
        get
        {
            return defenceValue;
        }
    }

    public double BurningTime
    {
        set
        {
            burningTime = value;
        }
        get
        {
            return burningTime;
        }
    }

    public float Cur_defence_value
    {
        set
        {
            cur_defence_value = value;
        }
        get
        {
            return cur_defence_value;
        }
    }

    public bool IsBurning
    {
        set
        {
            isBurning = value;
             
        }
        get
        {
            return isBurning;
        }
    }

    public double Cur_burningTime
    {
        set
        {
            cur_burningTime = value;
        }
        get
        {
            return cur_burningTime;
        }
    }

    public double AddDefenceTime
    {
        set
        {
            addDefenceTime = value;
        }
        get
        {
            return addDefenceTime;
        }
    }

    public double Cur_addDefenceTime
    {
        set
        {
            cur_addDefenceTime = value;
        }
        get
        {
            return cur_addDefenceTime;
        }
    }

    public bool IsAddDefence
    {
        set
        {
            isAddDefence = value;
        }
        get
        {
            return isAddDefence;
        }
    }

    public float AddValue
    {
        set
        {
            addValue = value;
        }
        get
        {
            return addValue;
        }
    }

    public float NeedMoney
    {
        set
        {
            needMoney = value;
        }
        get
        {
            return needMoney;
        }
    }

    public bool IsSpecialArea
    {
        set
        {
            isSpecialArea = value;
        }
        get
        {
            return isSpecialArea;
        }
    }

    public bool IsRepair
    {
        set
        {
            isRepair = value;
        }
        get
        {
            return isRepair;
        }
    }

    /// <summary>
    /// Makes Update send the defence info request only on its first call.
    /// </summary>
    private bool isFirst = true;

    /// <summary>
    /// Reads four arguments of GameConfig row 184 with float.Parse, which throws if an argument is
    /// not numeric. Both info handlers call this last, so addValue, addDefenceTime and needMoney
    /// always come from config, not from the server message.
    /// </summary>
    public void Init()
    {
        addValue = float.Parse(ExlField_GameConfig.GetArg3(184));                 //增加防御值
        addDefenceTime = float.Parse(ExlField_GameConfig.GetArg4(184));           //增加防御值CD

        // The config burn time is used only when no positive value is already set, so a server
        // stateKeepTime such as 1800 is kept, while 0 falls back to the table.
        if (burningTime <= 0)
        {
            burningTime = float.Parse(ExlField_GameConfig.GetArg1(184));            //表格数据燃烧时间
        }

        needMoney = float.Parse(ExlField_GameConfig.GetArg2(184));                //扑灭燃烧
    }

    public void InitDefence(net_pb.S2CCityDefenceInfo defenceInfo)        //初始化防御值数据
    {
        roleId = defenceInfo.roleId;
        cur_defence_value = defenceInfo.defenceInfo.defenceValue;
        defenceValue = defenceInfo.defenceInfo.defenceLimit;
        burningTime = defenceInfo.defenceInfo.stateKeepTime;
        // Only state value 3 sets burning; every other value clears it.
        if (defenceInfo.defenceInfo.defenceState == 3)
        {
            isBurning = true;
        }
        else
        {
            isBurning = false;
        }
        // Stored as an end timestamp, not a duration: DefencePanel subtracts the current
        // xDateSeconds from it to get the seconds left.
        cur_burningTime = defenceInfo.defenceInfo.stateEndTime;
        dropValue = defenceInfo.defenceInfo.stateSpeed;
        // The cooldown end is taken from ClientRoleInfo, which AddDefenceFinish keeps in step with
        // the latest increase reply.
        cur_addDefenceTime = Singleton<Game>.instance.ClientRoleInfo.cityDefenceIncrCD;
        // Still cooling down while the end time is ahead of now: for example, an end of 1000 and a
        // now of 940 gives 60 > 0, so isAddDefence is true.
        if (cur_addDefenceTime - double.Parse(PayAcvitityList.xDateSeconds()) > 0)
        {
           isAddDefence = true;
        }
        else
        {
            isAddDefence = false; 
        }

        endImmueBurnTime = defenceInfo.defenceInfo.encroachingCD;

        // Server milliseconds are turned into whole seconds: for example, an end of 5000 and a now
        // of 4990500 ms gives 5000 - 4990 = 10, so immunity is on.
        int time = endImmueBurnTime - (int)(Game.GetServerTimeMilliseconds() / 1000);
        if (time > 0)
        {
            isImmuneBurn = true;
        }
        else
        {
            isImmuneBurn = false;
        }

        // The limit just read from the server may be overwritten by the DockUP table value for the
        // current dock level.
        GetDefenceValue();

        // Must run after the server copy so the burn-time fallback sees the server value.
        Init();
    }

    public void UpdateDevenceValue(net_pb.S2CCityDefenceInfo defenceInfo)        //更新防御值数据
    {
        roleId = defenceInfo.roleId;
        cur_defence_value = defenceInfo.defenceInfo.defenceValue;
        defenceValue = defenceInfo.defenceInfo.defenceLimit;
        burningTime = defenceInfo.defenceInfo.stateKeepTime;
        if (defenceInfo.defenceInfo.defenceState == 3)
        {
            isBurning = true;
        }
        else
        {
            isBurning = false;
        }
        cur_burningTime = defenceInfo.defenceInfo.stateEndTime;
        dropValue = defenceInfo.defenceInfo.stateSpeed;
        cur_addDefenceTime = Singleton<Game>.Instance.ClientRoleInfo.cityDefenceIncrCD;
        if (cur_addDefenceTime - double.Parse(PayAcvitityList.xDateSeconds()) > 0)
        {
            isAddDefence = true;
        }
        else
        {
            isAddDefence = false;
        }

        endImmueBurnTime = defenceInfo.defenceInfo.encroachingCD;

        int time = endImmueBurnTime - (int)(Game.GetServerTimeMilliseconds() / 1000);
        if (time > 0)
        {
            isImmuneBurn = true;
        }
        else
        {
            isImmuneBurn = false;
        }

        GetDefenceValue();

        Init();
    }

    /// <summary>
    /// Clears only the flag; endImmueBurnTime is kept until the next info message replaces it.
    /// </summary>
    public void StopImmuneBurn()
    {
        isImmuneBurn = false;
    }
    
    /// <summary>
    /// Scans every DockUP row for one whose Level equals the current Dock building level and whose
    /// ServerID matches the current server. If several rows match, the last one wins; if none
    /// match, defenceValue keeps its previous value.
    /// </summary>
    public void GetDefenceValue()
    {
        for (int i = 0; i < ExlDataMgr.DockUP.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.DockUP.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_DockUP.Level) == Game.CityMgr.BuildLevel(BuildingType.Dock) && ExlDataMgr.IsCurrentServer(row.GetRowField(ExlField_DockUP.ServerID).ToString()))
                {
                    defenceValue =(int)row.GetRowField(ExlField_DockUP.Defend);
                }
            }
        }
    }

    /// <summary>
    /// Local increase, clamped to the limit: 950 + 100 with a limit of 1000 gives 1000. The flag
    /// set here lasts only until the next Update, which recomputes it from cur_addDefenceTime.
    /// </summary>
    public void AddDefenceValue( )
    {
        isAddDefence = true;
        cur_defence_value += AddValue;
        if (cur_defence_value >= defenceValue)
        {
            cur_defence_value = defenceValue;
        }
    }

    public void Update()
    {
        if (isFirst)
        {
            isFirst = false;
            GameSendMsg.C2SCityDefence();
        }

        // Clamps a value that the previous call's drain pushed below zero; this call's drain
        // happens after the clamp.
        if (cur_defence_value <= 0)
        {
            cur_defence_value = 0;
        }

        // Recomputed on every call, so the flag turns false on its own once the cooldown end time
        // passes.
        if (cur_addDefenceTime - double.Parse(PayAcvitityList.xDateSeconds()) > 0)
        {
            isAddDefence = true;
        }
        else 
        {
            isAddDefence = false;
        }

        if (IsBurning == true)
        {
            if (isUpdateDockState == true)
            {
                isUpdateDockState = !isUpdateDockState;
                Game.UpdateDockState();
            }

            // dropValue is subtracted once per call, with no time scaling.
            cur_defence_value -= dropValue;
        }
        else
        {
            // Burning has stopped since the last flip: re-arm the detector and update the dock
            // state once.
            if (isUpdateDockState == false)
            {
                isUpdateDockState = !isUpdateDockState;
                Game.UpdateDockState();
            }
        }
    }



    /// <summary>
    /// A missing LoginFlyStatus entry counts as 0; only a value of 1 queues the LoginTransfrom
    /// popup.
    /// </summary>
    public void InitLoginTeleport()
    {
        int status = 0;

        if (Singleton<Game>.Instance.RoleData.ContainsKey(RoleAttributeType.LoginFlyStatus) == true)
        {
            status = (int)Singleton<Game>.Instance.RoleData[RoleAttributeType.LoginFlyStatus];
        }

        if(status == 1)
        {
            Game.PopupControlMgr.SetPopInfo(new System.Object[] { EPopWindow.LoginTransfrom });
        }
    }

    /// <summary>
    /// Opens the StrongChangeWorldPos prefab window through WorldUIMain.
    /// </summary>
    public void MoveCity()
    {
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/StrongChangeWorldPos", 0);
    }
}
