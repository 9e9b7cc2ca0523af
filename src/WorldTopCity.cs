/*
 * Drives the top bar of the city screen. It shows the player's head icon, level, VIP badge, power
 * total and three resource counts, and plays effects when these values change. OnEnable subscribes
 * to the game's change events and fills the bar; OnDisable removes the same handlers. ResUpdate,
 * RefreshGold and ChipUpdate compare current amounts with the stored old amounts and pass the
 * differences on to GetResourceNumEffect. PowerUpdate and Update share the powerInChange,
 * oldPowerNum and nowPowerNum fields, so the power label counts up in steps instead of jumping to
 * the new total.
 */
using net_pb;
using UnityEngine;

public class WorldTopCity : MonoBehaviour
{
    public UITexture MyHeadImg;

    public GameObject OilObj;
    public UILabel MyOil;
    public UILabel OilUpdateLab;
    public UISprite OilUpdateStateSpr;

    public GameObject ElectricObj;
    public UILabel MyElectric;
    public UILabel ElectricUpdateLab;
    public UISprite ElectricUpdateStateSpr;

    public GameObject UraniumObj;
    public UILabel MyUranium;
    public UILabel UraniumUpdateLab;
    public UISprite UraniumUpdateStateSpr;

    public UILabel PowerUpdateLab;
    public UISprite PowerUpdateStateSpr;

    public UILabel HeroLevel;
    public UILabel VipLevel;
    public UISprite VipBg1;
    public UILabel PowerLab;

    public GameObject AnchorCenterCity;    


    public GameObject VIPEffect;
    public GameObject CityActivity;

    /// <summary>
    /// Set by PowerUpdate and cleared by Update once oldPowerNum has reached nowPowerNum; while it
    /// is set, the once-a-second refresh in Update leaves PowerLab alone.
    /// </summary>
    private bool powerInChange = false;
    private long oldPowerNum;
    private long nowPowerNum;

    //获取资源播放的动效
    private GameObject ElectricityEffect;
    private UIAnimationCtrl ElectricityEffectCtrl;

    private GameObject OilEffect;
    private UIAnimationCtrl OilEffectCtrl;

    private GameObject UraniumEffect;
    private UIAnimationCtrl UraniumEffectCtrl;

    private static WorldTopCity _instance;

    /// <summary>
    /// Countdown in seconds to the next refresh of the resource labels; starting at 0 makes the
    /// first Update refresh at once.
    /// </summary>
    private float currTime = 0f;
    /// <summary>
    /// Realtime timestamp before which Update takes no further power count-up step.
    /// </summary>
    private float nextPowerUpTime = 0f;

    //资源变化动效
    private GameObject ElectricScaleEffect;
    private UIAnimationCtrl ElectricScaleEffectCtrl;

    private GameObject OilScaleEffect;
    private UIAnimationCtrl OilScaleEffectCtrl;

    private GameObject UraniumScaleEffect;
    private UIAnimationCtrl UraniumScaleEffectCtrl;


    Color VipColor = new Color(255/255f,239/255f,107/255f,255/255f);//色值FFEF6B
    /// <summary>
    /// Seconds between two count-up steps of the power label.
    /// </summary>
    float delayPowerUpTime = 0.1f;

    /// <summary>
    /// Assigned in Start and never cleared, so it is null until this component's first Start has
    /// run.
    /// </summary>
    public static WorldTopCity Instance { get { return _instance; } }


    private void OnEnable()
    {
        // Each handler added here is removed in the same pairing in OnDisable, so a disabled bar
        // no longer reacts to game events.
        Game.Instance.HeroLevelUpdate += InitTopCity;
        Game.Instance.HeroExpUpdate += InitTopCity;
        Game.Instance.VIPLevel += VipLevelUpdate;
        Game.Instance.VIPTime += PlayVIPEffect;
        Game.Instance.PowerUpdateEvent += PowerUpdate;
        Game.Instance.OnResourceUpdate += ResUpdate;
        Game.Instance.GoldUpdate += RefreshGold;
        Game.Instance.ChipUpdate += ChipUpdate;
        Game.Instance.HeadChange += HeadIconInit;
        

        // Refreshing here as well as on events makes a re-enabled bar show current values rather
        // than whatever it showed when it was disabled.
        PlayVIPEffect();

        InitTopCity();
    }

    private void OnDisable()
    {
        Game.Instance.HeroLevelUpdate -= InitTopCity;
        Game.Instance.HeroExpUpdate -= InitTopCity;
        Game.Instance.VIPLevel -= VipLevelUpdate;
        Game.Instance.VIPTime -= PlayVIPEffect;
        Game.Instance.PowerUpdateEvent -= PowerUpdate;
        Game.Instance.OnResourceUpdate -= ResUpdate;
        Game.Instance.GoldUpdate -= RefreshGold;
        Game.Instance.ChipUpdate -= ChipUpdate;
        Game.Instance.HeadChange -= HeadIconInit;
    }



    void Start()
    {
        _instance = this;
    }

    public void ClickVIPBtn()
    {
        // A null result means no panel opened, so nothing is initialised; the cast below throws if
        // the panel is not a VIPUI.
        ComponentBase cb = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/VIP/VIPUI", 0);
        if (cb == null)
            return;

        VIPUI ui = (VIPUI)cb;
        ui.InitVIP();
    }

    /// <summary>
    /// A type of 0 is ignored. For any other type, each delta is the current local amount minus the
    /// matching stored old amount. A positive delta plays that effect, and all three deltas, zero
    /// or negative included, go to InitRes.
    /// </summary>
    private void ResUpdate(int type)
    {
        if (type != 0)
        {
            long oilNum = 0;
            oilNum = Game.LocalResMgr.GetLocalWood() - Game.LocalResMgr.OldElectricNum;

            long electricNum = 0;
            electricNum = Game.LocalResMgr.GetLocalStone() - Game.LocalResMgr.OldOilNum;

            long uraniumNum = 0;
            uraniumNum = Game.LocalResMgr.GetLocalSilver() - Game.LocalResMgr.OldUraniumNum;

            if (oilNum > 0)
            {
                if (ElectricityEffect == null)
                {
                    // The prefab is loaded and attached under ElectricObj only once; later calls
                    // reuse the cached instance.
                    GameObject max = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Electricity_dh_01", false, true, true, null);
                    if (max != null)
                    {
                        ElectricityEffect = NGUITools.AddChild(ElectricObj, max);
                    }
                }
                if (ElectricityEffect != null)
                {
                    ElectricityEffect.SetActive(true);
                    // On the first pass the controller is only looked up and Play is not called.
                    // Play runs on later calls, and only if the animation is not already playing.
                    if (ElectricityEffectCtrl == null)
                    {
                        ElectricityEffectCtrl = ElectricityEffect.GetComponent<UIAnimationCtrl>();
                    }
                    else
                    {
                        if (!ElectricityEffectCtrl.isPlaying)
                            ElectricityEffectCtrl.Play();
                    }
                }
            }            
            if (electricNum > 0)
            {
                if (OilEffect == null)
                {
                    GameObject max = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Oil_dh_01", false, true, true, null);
                    if (max != null)
                    {
                        OilEffect = NGUITools.AddChild(OilObj, max);
                    }
                }
                if (OilEffect != null)
                {
                    OilEffect.SetActive(true);
                    if (OilEffectCtrl == null)
                    {
                        OilEffectCtrl = OilEffect.GetComponent<UIAnimationCtrl>();
                    }
                    else
                    {
                        if (!OilEffectCtrl.isPlaying)
                            OilEffectCtrl.Play();
                    }
                }
            }
            if (uraniumNum > 0)
            {
                if (UraniumEffect == null)
                {
                    GameObject max = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Uranium_dh_01", false, true, true, null);
                    if (max != null)
                    {
                        UraniumEffect = NGUITools.AddChild(UraniumObj, max);
                    }
                }
                if (UraniumEffect != null)
                {
                    UraniumEffect.SetActive(true);
                    if (UraniumEffectCtrl == null)
                    {
                        UraniumEffectCtrl = UraniumEffect.GetComponent<UIAnimationCtrl>();
                    }
                    else
                    {
                        if (!UraniumEffectCtrl.isPlaying)
                            UraniumEffectCtrl.Play();
                    }
                }
            }

            // The leading 0 and the two trailing zeros separate this resource popup from the gold
            // and chip calls below, which pass 1.
            GetResourceNumEffect.Instance.InitRes(0, oilNum, electricNum, uraniumNum, 0, 0);
        }

       
    }

    

    private void RefreshGold()
    {
        // The gain since the stored old gold amount, passed as the fifth InitRes argument;
        // ChipUpdate passes its delta as the sixth.
        long i = Game.Instance.ClientRoleInfo.gold - Game.LocalResMgr.OldGoldNum;
        GetResourceNumEffect.Instance.InitRes(1, 0, 0, 0, i, 0);
    }

    private void ChipUpdate()
    {
        long i = Game.Instance.ClientRoleInfo.chip - Game.LocalResMgr.OldChipNum;
        GetResourceNumEffect.Instance.InitRes(1, 0, 0, 0, 0, i);
    }

    private void PowerUpdate()
    {
        // The sign of the change picks the display. Zero hides the label. A gain is shown in green
        // with the small green arrow and floats from y -4 up to 30. A loss is shown in red with
        // the red arrow and sinks to -25. Both move over 2 seconds and fade out over 1.5 seconds.
        long diff = Game.Instance.GetTotalPower() - Game.Instance.OldTotaPower;
        
        if (diff == 0)
        {
            PowerUpdateLab.gameObject.SetActive(false);
        }
        else if (diff > 0)
        {
            PowerUpdateLab.gameObject.SetActive(true);
            PowerUpdateLab.text = GameCoinUtil.ToQianFenHaoString(diff);
            PowerUpdateLab.color = new Color(61/255f, 219 / 255f, 41 / 255f);
            PowerUpdateStateSpr.spriteName = "TY-xiaolvjiantou";
            TweenPosition tween1 = TweenPosition.Begin(PowerUpdateLab.gameObject, 2f, Vector3.zero);
            tween1.from = new Vector3(43f, -4, 0f);
            tween1.to = new Vector3(43f, 30, 0f);
            tween1.style = UITweener.Style.Once;
            // ResetToBeginning restarts the tween from its from position, even if an earlier
            // change's tween is still running.
            tween1.ResetToBeginning();
            TweenAlpha tween2 = TweenAlpha.Begin(PowerUpdateLab.gameObject, 1.5f, 0);
            tween2.from = 1f;
            tween2.to = 0f;
            tween2.style = UITweener.Style.Once;
        }
        else
        {
            PowerUpdateLab.gameObject.SetActive(true);
            PowerUpdateLab.text = GameCoinUtil.ToQianFenHaoString(diff);
            PowerUpdateLab.color = new Color(194 / 255f, 14 / 255f, 16 / 255f);
            PowerUpdateStateSpr.spriteName = "TY-xiaohongjiantou";
            TweenPosition tween1 = TweenPosition.Begin(PowerUpdateLab.gameObject, 2f, Vector3.zero);
            tween1.from = new Vector3(43, -4, 0);
            tween1.to = new Vector3(43, -25, 0);
            tween1.style = UITweener.Style.Once;
            tween1.ResetToBeginning();
            TweenAlpha tween2 = TweenAlpha.Begin(PowerUpdateLab.gameObject, 1.5f, 0);
            tween2.from = 1f;
            tween2.to = 0f;
            tween2.style = UITweener.Style.Once;
        }

        // Hands the count-up to Update. After a loss oldPowerNum is already above nowPowerNum, so
        // the next step just clears the flag, and the next once-a-second refresh writes the total.
        powerInChange = true;
        oldPowerNum = Game.Instance.OldTotaPower;
        nowPowerNum = Game.Instance.GetTotalPower();
    }

    private void VipLevelUpdate()
    {
        // An active VIP gets a white background and the VipColor text; an inactive one is drawn
        // all in black.
        bool a = Game.VIPMgr.GetifActive();
        if ( a == true)
        {
            VipBg1.color = Color.white;
            VipLevel.color = VipColor;
        }
        else
        {
            VipBg1.color = Color.black;
            VipLevel.color = Color.black;
        }


        int vipLevel = Game.Instance.ClientRoleInfo.vip_level;

        // A one-digit level gets a space after "VIP" and a two-digit level does not; with three or
        // more digits the label text is left unchanged.
        if (vipLevel.ToString().Length == 1)
        {
            VipLevel.text = "VIP " + vipLevel;
        }
        else if (vipLevel.ToString().Length == 2)
        {
            VipLevel.text = "VIP" + vipLevel;
        }
    }

    private void InitTopCity()
    {
        // Sets the texture directly from the avatar path, then HeadIconInit applies the same path
        // together with the avatarCustom value.
        MyHeadImg.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + Game.Instance.ClientRoleInfo.avatar);
        
        // The argument is not read; the avatar always comes from ClientRoleInfo.
        HeadIconInit(string.Empty);

        VipLevelUpdate();
        PowerLab.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.GetTotalPower());

        int lvl = Game.Instance.ClientRoleInfo.level;
        HeroLevel.text = lvl.ToString();
        long exp = Game.Instance.ClientRoleInfo.experience;
        long tmpLastLevelExp = ExlField_Hero.GetHeroReachExp(lvl);
        long tmpThisTimeAddExp = exp - tmpLastLevelExp;
        long tmpNeedAddExp = ExlField_Hero.GetHeroReachExp(lvl + 1);
    }

    private void HeadIconInit(string avatar)
    {
        // Called both from InitTopCity and from the HeadChange event.
        Game.HeadImageDownAndLoadMgr.SetImage(MyHeadImg, "Textures/HeadIcons/" + Game.Instance.ClientRoleInfo.avatar, Game.Instance.ClientRoleInfo.avatarCustom);
    }


    void Update()
    {
        // Counts down in real time, so the refresh below runs about once per second.
        currTime -= RealTime.deltaTime;

        if (currTime <= 0f)
        {
            // MyOil shows the stone amount and MyElectric shows the wood amount; a missing
            // LocalResMgr shows 0 instead of throwing.
            MyOil.text = GameCoinUtil.CoinFormat(Game.LocalResMgr == null ? 0 : Game.LocalResMgr.GetLocalStone());
            MyElectric.text = GameCoinUtil.CoinFormat(Game.LocalResMgr == null ? 0 : Game.LocalResMgr.GetLocalWood());
            MyUranium.text = GameCoinUtil.CoinFormat(Game.LocalResMgr == null ? 0 : Game.LocalResMgr.GetLocalSilver());


            if (!powerInChange)
            {
                PowerLab.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.GetTotalPower());
            }

            currTime = 1f;
        }

        // Count-up ticks run every delayPowerUpTime seconds, separately from the 1-second refresh
        // above.
        if (Time.realtimeSinceStartup > nextPowerUpTime)
        {
            nextPowerUpTime = Time.realtimeSinceStartup + delayPowerUpTime;

            if (powerInChange)
            {
                if (oldPowerNum < nowPowerNum)
                {
                    // Each step adds one fiftieth of the new total. For example, going from 9000
                    // to 10000 adds 200 per step, so it takes five steps, about 0.5 seconds. The
                    // last step can overshoot the total; the once-a-second refresh corrects the
                    // label after the flag is cleared.
                    oldPowerNum += nowPowerNum / 50;
                    PowerLab.text = GameCoinUtil.ToQianFenHaoString(oldPowerNum);
                }
                else
                {
                    powerInChange = false;
                }
            }
        }
    }

    /// <summary>
    /// Does the same colouring as VipLevelUpdate and also switches VIPEffect on or off; here both
    /// digit counts produce "VIP" with no space.
    /// </summary>
    private void PlayVIPEffect()
    {
        if (Game.VIPMgr.GetifActive() == true)
        {
            VIPEffect.SetActive(true);
            VipBg1.color = Color.white;
            VipLevel.color = VipColor;
        }
        else
        {
            VIPEffect.SetActive(false);
            VipBg1.color = Color.black;
            VipLevel.color = Color.black;
        }
        int vipLevel = Game.Instance.ClientRoleInfo.vip_level;

        if (vipLevel.ToString().Length == 1)
        {
            VipLevel.text = "VIP" + vipLevel;
        }
        else if (vipLevel.ToString().Length == 2)
        {
            VipLevel.text = "VIP" + vipLevel;
        }
    }


    /// <summary>
    /// Closes every open panel before opening the role attribute panel, and resets IsAllianceToAttr
    /// to false first.
    /// </summary>
    private void ClickHeroObj()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        Game.Instance.IsAllianceToAttr = false;
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/RoleAttrbutePrefab/RoleAttrbute", 0);
    }

    /// <summary>
    /// A linear search over the main city's buildings that returns the first entry whose int type
    /// equals the given enum value, or null if there is none.
    /// </summary>
    private S2CBuildingInfo HasBuildInfo(BuildingType type)
    {
        foreach (S2CBuildingInfo city_BuildingInfo in Game.CityMgr.MainCityInfo.building_info)
        {
            if ((int)type == city_BuildingInfo.type)
            {
                return city_BuildingInfo;
            }
        }
        return null;
    }


    /// <summary>
    /// Unlike the gain effects in ResUpdate, later calls call Play without checking isPlaying, so a
    /// running animation is started again.
    /// </summary>
    public void PlayGetElectricAnim()//电力加成动画
    {
        if (ElectricScaleEffect == null)
        {
            GameObject max = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Electricity_dh_02", false, true, true, null);
            if (max != null)
            {
                ElectricScaleEffect = NGUITools.AddChild(ElectricObj, max);
            }
        }
        if (ElectricScaleEffect != null)
        {
            ElectricScaleEffect.SetActive(true);
            if (ElectricScaleEffectCtrl == null)
            {
                ElectricScaleEffectCtrl = ElectricScaleEffect.GetComponent<UIAnimationCtrl>();
            }
            else
            {
                ElectricScaleEffectCtrl.Play();
            }
        }
    }

    /// <summary>
    /// Same load-once-then-replay pattern as PlayGetElectricAnim, attached under OilObj.
    /// </summary>
    public void PlayGetOilAnim()//能源加成动画
    {
        if (OilScaleEffect == null)
        {
            GameObject max = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Oil_dh_02", false, true, true, null);
            if (max != null)
            {
                OilScaleEffect = NGUITools.AddChild(OilObj, max);
            }
        }
        if (OilScaleEffect != null)
        {
            OilScaleEffect.SetActive(true);
            if (OilScaleEffectCtrl == null)
            {
                OilScaleEffectCtrl = OilScaleEffect.GetComponent<UIAnimationCtrl>();
            }
            else
            {
                OilScaleEffectCtrl.Play();
            }
        }
    }

    /// <summary>
    /// Same load-once-then-replay pattern, attached under UraniumObj.
    /// </summary>
    public void PlayGetUraniumAnim()//铀矿加成动画
    {
        if (UraniumScaleEffect == null)
        {
            GameObject max = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Uranium_dh_02", false, true, true, null);
            if (max != null)
            {
                UraniumScaleEffect = NGUITools.AddChild(UraniumObj, max);
            }
        }
        if (UraniumScaleEffect != null)
        {
            UraniumScaleEffect.SetActive(true);
            if (UraniumScaleEffectCtrl == null)
            {
                UraniumScaleEffectCtrl = UraniumScaleEffect.GetComponent<UIAnimationCtrl>();
            }
            else
            {
                UraniumScaleEffectCtrl.Play();
            }
        }
    }

    /// <summary>
    /// The objActive argument is not read; the call only asks the ActivityEnterUI on CityActivity,
    /// if both are present, to reposition itself.
    /// </summary>
    public void SetCityActivityPosition(bool objActive)
    {
        if (CityActivity != null)
        {
            ActivityEnterUI aeu = CityActivity.GetComponent<ActivityEnterUI>();
            if (aeu != null)
            {
                aeu.Reposition();
            }
        }     
    }
}
