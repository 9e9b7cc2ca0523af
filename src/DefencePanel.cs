/*
 * Panel that shows the burn status and the add-defence cooldown, with buttons to request a defence
 * increase or to put out a fire. While enabled it listens to three Game events (increase,
 * extinguish, info). Each button sends a request behind a loading indicator, and the matching
 * handler closes the indicator and writes the result into Game.DefenceMgr. Each frame, Update
 * works out the seconds left on the burn and cooldown from the manager's end timestamps. It
 * restyles the burn section once per burning change through isChance_A/isChance_B and refreshes
 * the countdown and immunity labels.
 */
using UnityEngine;
using System;

public class DefencePanel : ComponentBase
{

    public UILabel LabImmBurnStr;
    public UILabel AddTime_lable;
    public UILabel Add_lable;

    public UIButton Add_btn;
    public UILabel Add_btn_lable;

    public UILabel BurningTime_lable;
    public UILabel Burning_lable;

    public UIButton Burning_btn;
    public UISprite Burning_sprite;
    public UILabel Burning_btn_lable;

    public UISprite Burning_kuang_sprite;
    public UISprite Burning_title_right_sprite;
    public UISprite Burning_jianbian_left_obj;
    public UISprite Burning_jianbian_right_obj;
    public UILabel Burning_title_lable;


    /// <summary>
    /// Seconds left on the cooldown, recomputed at the start of each Update from the manager's end
    /// timestamp.
    /// </summary>
    private double times_AddDefence = 0;

    private double times_Burning = 0;

    private string times_AddDefence_Str;

    private string times_Burning_Str;

    /// <summary>
    /// Extra amount from the CAPITAL_REPAIR_VALUE_ONCE_ boost, shown next to the base increase on
    /// the button.
    /// </summary>
    private int boost_Capital_Repair_one = 0;//军事修复增加数值

    private double boost_Capital_Repair_two = 0;//军事修复增加减少CD

    private double add_Value_CD = 0;//添加军事修复值的CD

    /// <summary>
    /// The A colours carry alpha 121/255, about 0.47, and are used for the translucent title
    /// sprite.
    /// </summary>
    private Color RedAColor = new Color(254/255.0f, 93/255.0f, 93/255.0f,121/255.0f);

    private Color BlueAColor = new Color(132/255.0f, 248 / 255.0f, 1, 121 / 255.0f);

    private Color RedColor = new Color(254/255.0f, 93/255.0f, 93/255.0f);

    private Color BlueColor = new Color(132 / 255.0f, 248 / 255.0f, 1);

    private Color NormorColor = new Color(58/255.0f, 231 / 255.0f, 1);

    private Color AttackColor = new Color(1, 69/255.0f ,69/255.0f);

    /// <summary>
    /// isChance_A arms the burning styling and isChance_B arms the normal styling; applying one
    /// clears its own flag and re-arms the other, so each style is set once per change. Both start
    /// true, so the first frame applies whichever style matches.
    /// </summary>
    private bool isChance_A = true;

    private bool isChance_B = true;

    private bool tempFlag = false;
    void OnEnable()
    {
        Singleton<Game>.Instance.OnCityDefenceIncrEvent += new Game.OnCityDefenceIncr(AddDefenceFinish);
        Singleton<Game>.Instance.OnCityDefenceOutFireEvent += new Game.OnCityDefenceOutFire(DestroyBurningFinish);
        Singleton<Game>.Instance.OnCityDefenceInfoEvent += new Game.OnCityDefenceInfo(GetInfoFinish);
        // Runs on every enable, so the button texts pick up the current config and boost values
        // each time the panel is shown.
        Init();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnCityDefenceIncrEvent -= new Game.OnCityDefenceIncr(AddDefenceFinish);
        Singleton<Game>.Instance.OnCityDefenceOutFireEvent -= new Game.OnCityDefenceOutFire(DestroyBurningFinish);
        Singleton<Game>.Instance.OnCityDefenceInfoEvent -= new Game.OnCityDefenceInfo(GetInfoFinish);
    }

    private void GetInfoFinish(net_pb.S2CCityDefenceInfo info)
    {
        if (info != null)
        {
            LittleLoading.Close();

            Game.DefenceMgr.UpdateDevenceValue(info);

            // Shows the immunity line only if the latest server data says immunity is active.
            LabImmBurnStr.gameObject.SetActive(Game.DefenceMgr.IsImmuneBurn);
        }
    }

    void Init()
    {
        boost_Capital_Repair_one = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostBuffer_Type.CAPITAL_REPAIR_VALUE_ONCE_);
        if (boost_Capital_Repair_one > 0)
        {
            // The boost follows the base value after an NGUI colour tag: an AddValue of 100 and a
            // boost of 20 give "100+[08A100]20".
            Add_btn_lable.text = Game.DefenceMgr.AddValue.ToString() + "+[08A100]" + boost_Capital_Repair_one;
        }
        else
        {
            Add_btn_lable.text = Game.DefenceMgr.AddValue.ToString();
        }

        Burning_btn_lable.text = Game.DefenceMgr.NeedMoney.ToString();
        // AddDefenceTime divided by 60 and cut to an integer: 3600 gives 60, and 90 gives 1.
        Add_lable.text = string.Format(ExlDataMgr.GetText(2000621), (int)(Game.DefenceMgr.AddDefenceTime/60));
        AddDefenceInit();
    }

    private void AddDefenceInit()
    {
        // During cooldown the countdown label is shown and the add button is disabled; otherwise
        // the label is hidden and the button is enabled.
        if (Game.DefenceMgr.IsAddDefence)
        {
            AddTime_lable.gameObject.SetActive(true);
            Add_btn.isEnabled = false;
        }
        else
        {
            AddTime_lable.gameObject.SetActive(false);
            Add_btn.isEnabled = true;
        }
    }

    void Update()
    {
        // Negative once the end time has passed, which skips the countdown update below.
        times_Burning = Game.DefenceMgr.Cur_burningTime - double.Parse(PayAcvitityList.xDateSeconds());

        times_AddDefence = Game.DefenceMgr.Cur_addDefenceTime - double.Parse(PayAcvitityList.xDateSeconds());

        if (Game.DefenceMgr.IsBurning)
        {
            if(isChance_A)
            {
                isChance_A = false;
                isChance_B = true;
                Burning_btn.gameObject.SetActive(true);
                BurningTime_lable.gameObject.SetActive(true);

                Burning_jianbian_left_obj.color = RedColor;
                Burning_jianbian_right_obj.color = RedColor;

                Burning_kuang_sprite.color = AttackColor;
                Burning_title_right_sprite.color = RedAColor;
                Burning_sprite.color = Color.red;
                Burning_title_lable.color = RedColor;
            }

            // DropValue is rounded to three places (0.12345 shows as 0.123) and BurningTime is
            // shown divided by 60 and cut to an integer.
            Burning_lable.text = string.Format(ExlDataMgr.GetText(2000622), Math.Round((double)Game.DefenceMgr.DropValue, 3),(int)(Game.DefenceMgr.BurningTime / 60)); 
        }
        else
        {
            if (isChance_B)
            {
                isChance_B = false;
                isChance_A = true;
                Burning_btn.gameObject.SetActive(false);
                BurningTime_lable.gameObject.SetActive(false);

                Burning_jianbian_left_obj.color = BlueColor;
                Burning_jianbian_right_obj.color = BlueColor;

                Burning_kuang_sprite.color = NormorColor;
                Burning_title_right_sprite.color = BlueAColor;
                Burning_sprite.color = Color.white;
                Burning_title_lable.color = BlueColor;
            }
            Burning_lable.text = ExlDataMgr.GetText(2000623);
        }

        // Called every frame so the button follows the manager's cooldown flag, which the
        // manager's Update keeps current.
        AddDefenceInit();

        if (times_AddDefence > 0)
        {
            // This subtraction affects only this frame's label, since the value is recomputed from
            // the timestamp at the start of the next Update.
            times_AddDefence -= RealTime.deltaTime;
            if (AddTime_lable.gameObject.activeSelf)
            {
                // The cast cuts off the fraction, so 59.9 seconds left shows as 59.
                times_AddDefence_Str = DateTimeExtend.ToHourMinuteSecondString((int)times_AddDefence);
                AddTime_lable.text = times_AddDefence_Str;
            }
        }
        if (times_Burning > 0)
        {
            times_Burning -= RealTime.deltaTime;
            if (BurningTime_lable.gameObject.activeSelf)
            {
                times_Burning_Str = DateTimeExtend.ToHourMinuteSecondString((int)times_Burning);
                BurningTime_lable.text = times_Burning_Str;
            }
        }

        if (Game.DefenceMgr.IsImmuneBurn)
        {
            int time = Game.DefenceMgr.EndImmueBurnTime - (int)(Game.GetServerTimeMilliseconds() / 1000);

            LabImmBurnStr.text = DateTimeExtend.ToHourMinuteSecondString(time);
        }

        // When the countdown reaches zero or below, the manager's flag is cleared; later frames
        // then skip this block, and DefenceOfCity sees the change.
        if (Game.DefenceMgr.IsImmuneBurn)
        {
            LabImmBurnStr.gameObject.SetActive(true);
            int time = Game.DefenceMgr.EndImmueBurnTime - (int)(Game.GetServerTimeMilliseconds() / 1000);
            if (time > 0)
                LabImmBurnStr.text = string.Format(ExlDataMgr.GetText(2001350), DateTimeExtend.ToHourMinuteSecondString(time));
            else 
            {
                Game.DefenceMgr.StopImmuneBurn();
                LabImmBurnStr.gameObject.SetActive(false);
            }
        }

    }

    #region 增加防御值按钮
    public void AddDefenceValue()
    {
        net_pb.C2SCityDefenceIncr defenceIncr = new net_pb.C2SCityDefenceIncr();
        // Asks for one increase; AddDefenceFinish closes the loading indicator when a non-null
        // reply arrives.
        defenceIncr.incrCount = 1;
        LittleLoading.Open(3);
        GameSendMsg.C2SAddDefenceValue(defenceIncr);
    }
    #endregion

    private void AddDefenceFinish(net_pb.S2CCityDefenceIncr info)
    {
        if (info != null)
        {
            LittleLoading.Close();

            // The server's value replaces the local one, and the new cooldown end is stored both
            // in the manager and in ClientRoleInfo, which is the value later info replies are
            // compared against.
            Game.DefenceMgr.Cur_defence_value = info.defenceInfo.defenceValue;
            Game.DefenceMgr.Cur_addDefenceTime = info.cityDefenceIncrCD;
            Singleton<Game>.Instance.ClientRoleInfo.cityDefenceIncrCD = info.cityDefenceIncrCD;

            if (info.cityDefenceIncrCD - double.Parse(PayAcvitityList.xDateSeconds()) > 0)
            {
                Game.DefenceMgr.IsAddDefence = true;
            }
            else
            {
                Game.DefenceMgr.IsAddDefence = false;
            }
        }
    }

    #region 扑灭按钮
    public void DestroyBurning()
    {
        net_pb.C2SCityDefenceOutFire defenceFire = new net_pb.C2SCityDefenceOutFire();

        // Asks to put out one fire; DestroyBurningFinish handles the reply.
        defenceFire.ofCount = 1;

        LittleLoading.Open(3);
        GameSendMsg.C2SDestroyBurning(defenceFire);
    }

    #endregion
    private void DestroyBurningFinish(net_pb.S2CCityDefenceOutFire info)
    {
        if (info != null)
        {
            LittleLoading.Close();

            // Clears burning locally only; on its next call the manager's Update sees the change
            // and updates the dock state once.
            Game.DefenceMgr.IsBurning = false;
        }
    }

    /// <summary>
    /// Rounds half up: 1.2345 to 2 places gives 123.45 + 0.5 = 123.95, floor 123, so 1.23. For
    /// negatives, -1.25 to 1 place gives -12.5 + 0.5 = -12, so -1.2.
    /// </summary>
    public double Round(double value, int digit)
    {
        double vt = Math.Pow(10, digit);
        double tempVal = value * vt + 0.5f;
        double tempVal2 = Math.Floor(tempVal);
        return tempVal2 / vt;
    }
}
