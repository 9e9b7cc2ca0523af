/*
 * Shows the left-side radar readout for one incoming march, choosing how much detail to reveal
 * from the player's watch tower level. One of two init overloads stores either a PVE pirate record
 * or a PVP server watch record, clears the other and sets isPlayerInfo. InitInfo then reads the
 * tower level and hands type, level and target text to levelDiffInfo. SetShowInfo then picks the
 * tint, info view and sub-panel on levelDiffPanel by march type and level tier. While the panel is
 * enabled, a removal event for the same march type resets this state and closes the right-side
 * window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using net_pb;
/// <summary>
///说明：雷达分走线等级的左侧UI显示
/// </summary>
public class RadarLevelDiffPanel : ComponentBase
{
    /// <summary>
    /// Translucent red tint applied to hostile march views: attack, attack RC and pursue.
    /// </summary>
    private Color RedGongji = new Color(0.99607843f, 0.3647059f, 0.3647059f, 0.2784314f);
    /// <summary>
    /// Translucent green tint applied to reinforcement views.
    /// </summary>
    private Color GreenYuanzhu = new Color(0.627451f, 1, 0.5137255f, 0.2784314f);
    /// <summary>
    /// Receives the watch data plus type, level and target text, and switches which info block is
    /// visible.
    /// </summary>
    public LevelDiffInfo levelDiffInfo;
    /// <summary>
    /// 大面板
    /// </summary>
    public LevelDiffPanel levelDiffPanel;
    /// <summary>
    /// 面板类型   1 攻击  2 增援 3对方追击 4对方驻扎 5追击
    /// </summary>
    private int _marchType;
    /// <summary>
    /// 雷达等级
    /// </summary>
    private int _RaderLevel;
    /// <summary>
    /// 显示敌人的信息
    /// </summary>
    private string _aimInfo;

    /// <summary>
    /// PVE敌人的信息
    /// </summary>
    private PirateAnimationData _Piratewatch = null;

    /// <summary>
    /// PVP source record, set only by the S2CWatchInfo overload and read through hint.troopInfo for
    /// the ship lists at higher tower levels.
    /// </summary>
    private S2CWatchInfo _WatchInfo = null;
    /// <summary>
    /// PVE == false  /  PVP == true
    /// </summary>
    private bool isPlayerInfo = true;
    /// <summary>
    /// Each instance that runs Start overwrites this, so it holds the most recently started panel.
    /// </summary>
    static RadarLevelDiffPanel Single = null;

    void Start()
    {
        Single = this;
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the handler attached only while
        // the panel is active, so a hidden panel ignores removal events.
        Game.Instance.OnWatchTowerInfoRmEvt += RemoveWatchTowerItem;
    }

    void OnDisable()
    {
        Game.Instance.OnWatchTowerInfoRmEvt -= RemoveWatchTowerItem;
    }

    /// <summary>
    /// Matches on march type alone, not on the particular watch record, so any removal of the same
    /// type clears the panel and closes the right-side window; removals of other types are ignored.
    /// </summary>
    void RemoveWatchTowerItem(S2CWatchInfo watch)
    {
        if (_marchType == watch.type)
        {
            isPlayerInfo = false;
            _WatchInfo = null;
            _Piratewatch = null;
            _marchType = 0;
            WorldUIMain.Instance.CloseUIWindow(WinAnimationType.e_RightOnly);
        }
    }
    /// <summary>
    /// 横道初始化
    /// </summary>
    public void RadarLevelDiffPanelInit(PirateAnimationData watch, int type, string aimInfo)
    {
        // PVE path: clearing _WatchInfo keeps the PVP branches in SetShowInfo from reading a
        // record left over from an earlier PVP init.
        this.isPlayerInfo = false;
        this._WatchInfo = null;

        this._Piratewatch = watch;
        this._aimInfo = aimInfo;
        this._marchType = type;
        levelDiffInfo.SetDataStrctLevelDiffInfo(watch);
        InitInfo();
       
    }

	/// <summary>
	/// 横道初始化
	/// </summary>
    public void RadarLevelDiffPanelInit(S2CWatchInfo watch, int type, string aimInfo)
    {
        // PVP path: _Piratewatch is cleared so the attack branches use the server troop data
        // instead of building a pirate fleet.
        this.isPlayerInfo = true;
        this._Piratewatch = null;

        this._WatchInfo = watch;
        this._aimInfo = aimInfo;
        this._marchType = type;
        levelDiffInfo.SetDataStrctLevelDiffInfo(watch);
        InitInfo();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void InitInfo()
    {
        // The tower level is read again on every init, so the tier always reflects the level at
        // the time the panel is opened.
        _RaderLevel = Convert.ToInt32(Game.CityMgr.GetWatchTowerLevel());
        // Runs before SetShowInfo so levelDiffInfo already has type, level and target text when a
        // view is chosen.
        levelDiffInfo.levelDiffInfoInit(_marchType,_RaderLevel,_aimInfo);
        SetShowInfo();

    }

    /// <summary>
    /// 根据走线类型设置显示
    /// </summary>
    private void SetShowInfo()
    {
        // Tiers by tower level: below 6 shows the five view, 6 to 10 the eleven view inside the
        // five panel, and higher levels open detailed panels where the type has them. A type
        // matching no case leaves the panel as it was. For example, level 12 attack opens the
        // fifteen attack panel with a ship list, while level 12 pursue still shows only the trace
        // time.
        switch (_marchType)
        {
            case (int)TileState.TS_ATTACK:
                levelDiffPanel.SetRedBgTitleColor();
                levelDiffPanel.fiveCenterBg.color = RedGongji;
                levelDiffPanel.SetRedBgTitleColor();
                if (_RaderLevel < 6)
                {
                    levelDiffInfo.ShowFiveInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else if (_RaderLevel < 11)
                {
                    levelDiffInfo.ShowelevenInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else if (_RaderLevel < 16)
                {
                    // Levels 11 to 15 and 16 or above both open the fifteen attack panel with the
                    // enemy ship list; in the 11 to 15 tier the fifteen background is tinted only
                    // on the pirate path.
                    levelDiffInfo.ShowFifteenAttackInfo();
                    levelDiffPanel.ShowfifteenAttackPanel();
                    if (isPlayerInfo)
                    {
                        // PVP: the carrier and troop list come straight from the server hint, so
                        // this needs the S2CWatchInfo overload.
                        levelDiffPanel.RadarActtrkShipList.Init((int)TroopAim.TYPE_ATTACK, _RaderLevel, _WatchInfo.hint.troopInfo.airCraft, _WatchInfo.hint.troopInfo.typeTroop);
                    }
                    else if (_Piratewatch != null)
                    {
                        // PVE: builds a carrier summary from the pirate tables, keyed by the
                        // pirate id looked up from the entry's num and level, then passes it with
                        // the table's troop list to the same ship list.
                        S2CAirCraftCarrierMini _carrier = new S2CAirCraftCarrierMini();
                        int mPirateId = ExlField_PirateData.GetPirateID(_Piratewatch.PVEInfo.num, _Piratewatch.PVEInfo.level);
                        _carrier.infoId = ExlField_PirateData.GetCVIdByPirateId(mPirateId);
                        _carrier.level = ExlField_PirateData.GetCVLvByPirateId(mPirateId);
                        _carrier.currentHp = ExlField_PirateData.GetCVHp(mPirateId);
                        System.Collections.Generic.List<S2CGridWarShip> _FormationList = ExlField_PirateData.GetCVTroopList(mPirateId);
                        levelDiffPanel.RadarActtrkShipList.Init((int)TroopAim.TYPE_ATTACK, _RaderLevel, _carrier, _FormationList);
                        levelDiffPanel.fifteenCenterBg.color = RedGongji;
                    }
                }
                else
                {
                    // From level 16 up, the red tint is set before the panel is shown, whichever
                    // source is used.
                    levelDiffPanel.fifteenCenterBg.color = RedGongji;
                    levelDiffInfo.ShowFifteenAttackInfo();
                    levelDiffPanel.ShowfifteenAttackPanel();
                    if (isPlayerInfo)
                    {
                        levelDiffPanel.RadarActtrkShipList.Init((int)TroopAim.TYPE_ATTACK, _RaderLevel, _WatchInfo.hint.troopInfo.airCraft, _WatchInfo.hint.troopInfo.typeTroop);
                    }
                    else if (_Piratewatch != null)
                    {
                        S2CAirCraftCarrierMini _carrier = new S2CAirCraftCarrierMini();
                        int mPirateId = ExlField_PirateData.GetPirateID(_Piratewatch.PVEInfo.num, _Piratewatch.PVEInfo.level);
                        _carrier.infoId = ExlField_PirateData.GetCVIdByPirateId(mPirateId);
                        _carrier.level = ExlField_PirateData.GetCVLvByPirateId(mPirateId);
                        _carrier.currentHp = ExlField_PirateData.GetCVHp(mPirateId);
                        System.Collections.Generic.List<S2CGridWarShip> _FormationList = ExlField_PirateData.GetCVTroopList(mPirateId);
                        levelDiffPanel.RadarActtrkShipList.Init((int)TroopAim.TYPE_ATTACK, _RaderLevel, _carrier,_FormationList);
                        levelDiffPanel.fifteenCenterBg.color = RedGongji;
                    }
                   
                }

                break;
            case (int)TileState.TS_REINFORCE:

                levelDiffPanel.SetGreenBgTitleColor();
                levelDiffPanel.fiveCenterBg.color = GreenYuanzhu;
                if (_RaderLevel < 6)
                {
                    levelDiffInfo.ShowFiveInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else if (_RaderLevel < 11)
                {
                    levelDiffInfo.ShowelevenInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else
                {
                    // Reinforcement at level 11 or above shows the resource-support view, with no
                    // ship list.
                    levelDiffPanel.elevenResourceSuppInfoCenterBg.color = GreenYuanzhu;
                    levelDiffInfo.ShowelevenResourceSupppInfo();
                    levelDiffPanel.ShowelevenResourceSuppPanel();
                }
    
                break;
            // This type has only two tiers, so any level of 6 or more shows the eleven view.
            case (int)TroopAim.TYPE_ATTACK_RC:

                levelDiffPanel.fiveCenterBg.color = RedGongji;
                levelDiffPanel.SetRedBgTitleColor();
                if (_RaderLevel < 6)
                {
                    levelDiffInfo.ShowFiveInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else
                {
                    levelDiffInfo.ShowelevenInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                break;


            case (int)TroopAim.TYPE_REINFORCE_RC:
                levelDiffPanel.fiveCenterBg.color = GreenYuanzhu;
                levelDiffPanel.SetGreenBgTitleColor();
                if (_RaderLevel < 6)
                {
                    levelDiffInfo.ShowFiveInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else if (_RaderLevel < 11)
                {
                    levelDiffInfo.ShowelevenInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else
                {
                    levelDiffPanel.elevenResourceSuppInfoCenterBg.color = GreenYuanzhu;
                    // Reads _WatchInfo without a null check, so at level 11 or above this type
                    // needs the S2CWatchInfo overload. The list is initialised as garrison troops.
                    levelDiffPanel.RadarTroopShipList.Init((int)TroopAim.TYPE_ARMY_GARRISON, _RaderLevel, _WatchInfo.hint.troopInfo.airCraft, _WatchInfo.hint.troopInfo.typeTroop);
                    levelDiffInfo.ShowElevenTroopSuppInfo();
                    levelDiffPanel.ShowelelevenTroopSuppPanel();
                }

                break;
            case (int)TileState.TS_PURSUE:
                levelDiffPanel.SetRedBgTitleColor();
                levelDiffPanel.fiveCenterBg.color = RedGongji;
                // Pursuit ignores the tower level and always shows the added trace time in the
                // five panel.
                levelDiffInfo.ShowAddTraceTime();
                levelDiffPanel.ShowfivePanel();
                break;

        }
    }
    
}
