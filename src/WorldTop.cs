/*
 * Top bar that shows three local resource amounts and plays gain effects. Update refreshes the
 * labels at most about once a second from LocalResMgr. While enabled, the bar listens to resource,
 * gold, chip and cross-world events, and OnDisable removes the same handlers. ResUpdate compares
 * the current amounts with the Old* snapshots in LocalResMgr and plays an effect for each resource
 * that grew. It also passes the differences to GetResourceNumEffect, and the PlayGet*Anim methods
 * play a second set of effects on demand.
 */
using net_pb;
using UnityEngine;

public class WorldTop : MonoBehaviour
{
    public GameObject OilObj;           //石材
    public UILabel MyOil;
    public GameObject ElectricObj;      //木材
    public UILabel MyElectricity;
    public GameObject UraniumObj;       //铀矿（毛皮）
    public UILabel MyUrainum;

    public PirateFindBtn FindPirateBtn;

    private GameObject ElectricityEffect;//电力效果
    private UIAnimationCtrl ElectricityEffectCtrl;
    private GameObject OilEffect;//石油效果
    private UIAnimationCtrl OilEffectCtrl;
    private GameObject UraniumEffect;//铀矿
    private UIAnimationCtrl UraniumEffectCtrl;

    /// <summary>
    /// Set only in Start, so Instance is null until a WorldTop has started; the latest one to start
    /// replaces it.
    /// </summary>
    private static WorldTop _instance;

    /// <summary>
    /// Refresh countdown. It starts at 0, so the first Update fills the labels at once.
    /// </summary>
    private float currTime;
    public static WorldTop Instance
    {
        get
        {
            return _instance;
        }
    }
    void Start()
    {
        _instance = this;
    }


    /// <summary>
    /// Handlers added here are removed in OnDisable, so repeated enable and disable cycles do not
    /// stack duplicate subscriptions.
    /// </summary>
    private void OnEnable()
    {
        Game.Instance.OnResourceUpdate += ResUpdate;
        Game.Instance.GoldUpdate += RefreshGold;
        Game.Instance.ChipUpdate += ChipUpdate;
        Game.Instance.OnS2CCrossWorldEve += JudgeIfShowBtn;
        FindPirateBtn.JudgeIfShowBtn();
    }

    private void OnDisable()
    {
        Game.Instance.OnResourceUpdate -= ResUpdate;
        Game.Instance.GoldUpdate -= RefreshGold;
        Game.Instance.ChipUpdate -= ChipUpdate;
        Game.Instance.OnS2CCrossWorldEve -= JudgeIfShowBtn;
        FindPirateBtn.SetPirateBtnFalse();
    }

    void Update()
    {
        // After each refresh the timer resets to one second, so the labels can lag the real
        // amounts by up to that long.
        currTime -= RealTime.deltaTime;
        if (currTime <= 0f)
        {
            // When LocalResMgr is missing, the timer still resets and the refresh is retried a
            // second later.
            if (Game.LocalResMgr != null)
            {
                MyOil.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()); //石材
                MyElectricity.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());    //木材
                MyUrainum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());      //毛皮
            }
            currTime = 1f;
        }
    }

    void JudgeIfShowBtn()
    {
        FindPirateBtn.JudgeIfShowBtn();
    }

    /// <summary>
    /// Type 0 is ignored. Each gain is the current amount minus the Old* snapshot, and only
    /// positive gains play an effect, though all three values go to InitRes. For example, wood 1200
    /// against a snapshot of 1000 gives 200.
    /// </summary>
    void ResUpdate(int type)
    {
        if (type == 0)
        {
            return;
        }

        long GetElectric = 0;
        GetElectric = Game.LocalResMgr.GetLocalWood() - Game.LocalResMgr.OldElectricNum;
        long GetOil = 0;
        GetOil = Game.LocalResMgr.GetLocalStone() - Game.LocalResMgr.OldOilNum;
        long GetUranium = 0;
        GetUranium = Game.LocalResMgr.GetLocalSilver() - Game.LocalResMgr.OldUraniumNum;

        if (GetElectric > 0)
        {
            // The effect is instantiated once under the resource object and reused. On the first
            // gain the controller is only fetched, not played; later gains call Play only if it is
            // not already playing.
            if (ElectricityEffect == null)
            {
                var t = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Electricity_dh_01");
                if (t != null)
                {
                    ElectricityEffect = NGUITools.AddChild(ElectricObj, t);
                }
            }
            if (ElectricityEffect != null)
            {
                ElectricityEffect.SetActive(true);
                if (ElectricityEffectCtrl == null)
                {
                    ElectricityEffectCtrl = ElectricityEffect.GetComponent<UIAnimationCtrl>();
                }
                else
                {
                    if (!ElectricityEffectCtrl.isPlaying)
                    {
                        ElectricityEffectCtrl.Play();
                    }
                }
            }
        }
        //石材
        if (GetOil > 0)
        {
            if (OilEffect == null)
            {
                var t = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Oil_dh_01");
                if (t != null)
                {
                    OilEffect = NGUITools.AddChild(OilObj, t);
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
                    {
                        OilEffectCtrl.Play();
                    }
                }
            }
        }

        //铀矿
        if (GetUranium > 0)
        {
            if (UraniumEffect == null)
            {
                var t = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Uranium_dh_01");
                if (t != null)
                {
                    UraniumEffect = NGUITools.AddChild(UraniumObj, t);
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
                    {
                        UraniumEffectCtrl.Play();
                    }
                }
            }
        }

        // Argument order is wood, stone, then silver gain, with first argument 0 and the last two
        // slots zero.
        GetResourceNumEffect.Instance.InitRes(0, GetElectric, GetOil, GetUranium, 0, 0);
    }

    /// <summary>
    /// Passes the gold gain in the fifth slot with first argument 1; ChipUpdate uses the sixth
    /// slot.
    /// </summary>
    void RefreshGold()
    {
        long GetGold = Singleton<Game>.Instance.ClientRoleInfo.gold - Game.LocalResMgr.OldGoldNum;
        GetResourceNumEffect.Instance.InitRes(1, 0, 0, 0, GetGold);
    }

    void ChipUpdate()
    {
        long GetChip = Singleton<Game>.Instance.ClientRoleInfo.chip - Game.LocalResMgr.OldChipNum;
        GetResourceNumEffect.Instance.InitRes(1, 0, 0, 0, 0, GetChip);
    }

    private GameObject ElectricScaleEffect;
    private UIAnimationCtrl ElectricScaleEffectCtrl;

    /// <summary>
    /// Uses a second effect prefab with the same lazy creation. The first call only creates it and
    /// fetches its controller; later calls Play even if it is already playing.
    /// </summary>
    public void PlayGetElectricAnim()
    {
        if (ElectricScaleEffect == null)
        {
            var t = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Electricity_dh_02");
            if (t != null)
            {
                ElectricScaleEffect = NGUITools.AddChild(ElectricObj, t);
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

    private GameObject OilScaleEffect;
    private UIAnimationCtrl OilScaleEffectCtrl;

    public void PlayGetOilAnim()
    {
        if (OilScaleEffect == null)
        {
            var t = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Oil_dh_02");
            if (t != null)
            {
                OilScaleEffect = NGUITools.AddChild(OilObj, t);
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

    private GameObject UraniumScaleEffect;
    private UIAnimationCtrl UraniumScaleEffectCtrl;

    public void PlayGetUraniumAnim()
    {
        if (UraniumScaleEffect == null)
        {
            var t = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Uranium_dh_02");
            if (t != null)
            {
                UraniumScaleEffect = NGUITools.AddChild(UraniumObj, t);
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
}
