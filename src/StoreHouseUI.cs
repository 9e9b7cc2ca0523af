/*
 * Drives a storehouse window with two tabs. One tab is a storage view showing capacity figures,
 * and the other is an upgrade view that hosts a building-upgrade list. InitStoreHouse must be
 * called first: it keeps the building info, builds the shared title bar, and picks the starting
 * tab by calling ClickStore or ClickUpgrade. While the component is enabled, role-boost and
 * main-city events rerun StoreHouseResource, so the storage figures follow live data. The upgrade
 * list and title bar are created on first need and reused afterwards.
 */
using UnityEngine;
using net_pb;
//仓库界面，也用于仓库容量建设升级界面
public class StoreHouseUI : ComponentBase
{
    public UIRadioButton[] Buttons;
    /// <summary>
    /// 仓库容量的界面
    /// </summary>
    public GameObject StoreHousePanel;
    /// <summary>
    /// 仓库升级界面
    /// </summary>
    public GameObject UpgradePanel;
    /// <summary>
    /// 仓库中的资源
    /// </summary>
    public UILabel[] ResourceNum;
    public GameObject InfoBottom;
    public UITexture StoreTex;
    GameObject buildPrefab;
    //建筑物数据模型
    S2CBuildingInfo info;
    GameObject cityprefab;
    GameObject titlePrefab;
    CommonUITitle uiTitle;
    BuildingUpItemList buildingUpdateMgr;

    /// <summary>
    /// The upgrade-list prefab is loaded here, before any InitStoreHouse call, because
    /// UpgradeByStoreHouse instantiates cityprefab without checking it.
    /// </summary>
    void Awake()
    {
        cityprefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject;
        buildPrefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem") as GameObject;
    }

    void Start()
    {

    }

    void Update()
    {
        //一直在转动的旋转框
        if (StoreTex.gameObject.activeSelf)
        {
            // Spins the storage texture at 20 degrees per second around its forward axis, scaled
            // by frame time so the speed does not depend on frame rate; ClickUpgrade hides the
            // texture, which stops the spin.
            StoreTex.gameObject.transform.Rotate(Vector3.forward, 20 * Time.deltaTime);
        }
    }

    void OnEnable()
    {
        // These handlers are attached here and detached in OnDisable in matching pairs, so a
        // disabled window gets no updates and re-enabling does not subscribe twice.
        Singleton<Game>.Instance.RoleBoostsUpdateTo += StoreHouseResource;
        Singleton<Game>.Instance.MainCityDataEvt += StoreHouseResource;
        Singleton<Game>.Instance.MainCityDataEvt += this.BuildUpdate;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.RoleBoostsUpdateTo -= StoreHouseResource;
        Singleton<Game>.Instance.MainCityDataEvt -= StoreHouseResource;
        Singleton<Game>.Instance.MainCityDataEvt -= this.BuildUpdate;
    }

    void BuildUpdate()
    {
    }

    /// <summary>
    /// 仓库建筑物信息UI初始化
    /// </summary>
    /// <param name="info"></param>
    public void InitStoreHouse(S2CBuildingInfo info)
    {
        this.info = info;

        // The title bar is created once per component; later calls only re-initialise it with the
        // new info.
        if (titlePrefab == null)
        {
            titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
        }
        if (uiTitle == null)
			uiTitle = NGUITools.AddChild(this.gameObject, titlePrefab).GetComponent<CommonUITitle>();
        
        uiTitle.Init(info, null, null);
        uiTitle.InitStrategyId(false, 0);

        //解锁默认进入仓库信息面板
        if (info.level < int.Parse(ExlField_GameConfig.GetArg2(11)))
        {
            // A level below the second argument of GameConfig row 11 opens on the upgrade tab, and
            // any other level opens the storage tab; with a threshold of 5, level 4 opens Upgrade
            // and level 5 opens Store. A non-numeric config value makes int.Parse throw.
            ClickUpgrade();
        }
        else
        {
            ClickStore();
        }
    }
    /// <summary>
    /// The list is created under UpgradePanel on the first call, and the same instance is
    /// re-initialised in upgrade mode on every call, so switching tabs does not pile up copies.
    /// </summary>
    void UpgradeByStoreHouse()
    {
        //升级的建筑物信息
        if (buildingUpdateMgr == null)
        {
            buildingUpdateMgr = NGUITools.AddChild(UpgradePanel, cityprefab).GetComponent<BuildingUpItemList>();
        }
        //创建或升级标志
        buildingUpdateMgr.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// Turning the list off and on makes Unity run its OnDisable and OnEnable again;
    /// buildingUpdateMgr must already exist, which means UpgradeByStoreHouse has run.
    /// </summary>
    void ShowUpPanel()
    {
        buildingUpdateMgr.gameObject.SetActive(false);
        buildingUpdateMgr.gameObject.SetActive(true);
    }

    /// <summary>
    /// Switches to the storage tab by setting the radio states, panel visibility and rotating
    /// texture, then refreshes the figures at once instead of waiting for the next event.
    /// </summary>
    void ClickStore()
    {
        Buttons[0].Set(true);
        Buttons[1].Set(false);
        StoreHousePanel.SetActive(true);
        UpgradePanel.SetActive(false);

        InfoBottom.SetActive(true);

        StoreTex.gameObject.SetActive(true);
        StoreHouseResource();

        // The radio styling gets index 0 with the first button and 1 with the second; ClickUpgrade
        // passes them crossed.
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0].gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1].gameObject, 120);
    }

    void StoreHouseResource()
    {
        // The first two labels both show the OTHER_STORAGE boost, formatted by
        // GameCoinUtil.ToQianFenHaoString.
        ResourceNum[0].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_STORAGE));
        ResourceNum[1].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_STORAGE));

        var mainCityLv = Game.CityMgr.BuildLevel(BuildingType.Storehouse);
        var arg = ExlField_GameConfig.GetArg1(11);

        // The third label stays "0" while the storehouse level is below the first argument of
        // GameConfig row 11; from that level on, it shows the same boost divided by 1000, so 25000
        // gives 25.
        if (mainCityLv < int.Parse(arg))
        {
            ResourceNum[2].text = "0";
        }
        else
        {
            var maxPro = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostsEnum.OTHER_STORAGE) / 1000;
            ResourceNum[2].text = GameCoinUtil.ToQianFenHaoString(maxPro);
        }
    }

    /// <summary>
    /// Switches to the upgrade tab: the upgrade list is refreshed before its panel is shown, and
    /// the storage panel, texture and bottom info are hidden.
    /// </summary>
    void ClickUpgrade()
    {
        Buttons[0].Set(false);
        Buttons[1].Set(true);
        UpgradeByStoreHouse();
        StoreTex.gameObject.SetActive(false);
        StoreHousePanel.SetActive(false);
        InfoBottom.SetActive(false);

        UpgradePanel.SetActive(true);

        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0].gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1].gameObject, 120);
    }
}
