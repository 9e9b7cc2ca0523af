/*
 * Drives the look and the tap handling of one cell on the world map. SetTexture(WorldLandData)
 * first strips every overlay the cell may carry (name label, flags, water and land effects,
 * bubble, head, lock, boss collider, shake). It then picks one branch by resource type or land
 * type and rebuilds the visuals from WorldBuilding and WorldLand table rows. The string overload
 * of SetTexture keeps its arguments in the _Curr* fields so LoadTextureCallback can replay it when
 * an asset finishes loading. OnClick routes taps to World.Instance, pirate windows or one-time
 * explanation panels gated by PlayerPrefs keys, while Update and LateUpdate keep labels, bubbles
 * and info panels following the cell's transform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

//世界地图对象图片显示
public class WorldLandObj : ComponentBase
{
    public bool isDisplay = false;

    /// <summary>
    /// Cache of deep-sea textures keyed by resource id, filled only by SetDeepSeaTexture; the
    /// texture named TY_wenhaodi is never stored, so it is looked up again on every later call.
    /// </summary>
    private Dictionary<string, Texture> LandTextures = new Dictionary<string, Texture>();
    /// <summary>
    /// Shared starting value for the deep-sea child position; Vector3 is a struct and
    /// SetDeepSeaTexture overwrites x, y and z of its copy, so this static itself is never changed
    /// there.
    /// </summary>
    public static Vector3 FlashV3 = new Vector3(0, 0.01f, 0);
    private WorldLandData worldLandData;         //保存数据
    private WorldLandName landName;             //名字

    private WorldBossCollider WorldBossBox;
    public WorldLandAnimation LandAnim;

    public GameObject WorldCityLand;
    public GameObject WorldQijiLand;

    /// <summary>
    /// Static, so one wall object serves every cell; ShowQijiWall creates it the first time and
    /// later calls only reactivate it.
    /// </summary>
    public static GameObject WorldQiji;

    public GameObjectShake ShakeObj;
    public GameObjectShake ShadowShakeObj;

    public WorldLandObjBecameVisible ObjBecameVisible;

    private WorldShadow ShadowObj;
    private CrossServerWing crosserverwing;
    private WorldCrossServerScoreAndRank ScroreAndRank;
    private LockLandPrefab LockObj;

    /// <summary>
    /// Mirrors the ifShow flag of the most recent string SetTexture call.
    /// </summary>
    private bool IfShow;
    public ResourceMgr ResMgr
    {
        get
        {
            return _resMgr;
        }
    }
    private ResourceMgr _resMgr;
    public Texture Tx2d
    {
        get
        {
            return tx2d;
        }
    }
    private Texture tx2d;
    /// <summary>
    /// (-1,-1,-1) marks "not yet captured"; the first SetTexture stores the prefab rotation here
    /// and every rebuild restores it before a branch applies its own rotation.
    /// </summary>
    Vector3 _InitRotate = new Vector3(-1, -1, -1);
    Vector3 _CurrRotate = Vector3.zero;
    public bool isMyCity;
    public GameObject DeepSeaChild;
    private GameObject WonderBubbleObj;
    public WonderBubble bubble;

    private WorldWaterEffect WaterEffect;
    private GameObject LandEffect;

    /// <summary>
    /// Remembers whether the current content wants to shake, so landObjBecameVisible can resume
    /// shaking after the cell comes back into view.
    /// </summary>
    private bool _IsShake = false;
    private bool _IsShadowShake;

    private Vector3 tempVec = Vector3.zero;
    /// <summary>
    /// Copied from build.Data.landType in SetTexture; DetailLandType may replace it with 1 in
    /// cross-server mode, and later branches test this copy, not the raw value.
    /// </summary>
    private short LandType = 0;
    private short WaterType = 0;
    /// <summary>
    /// Holds the last resource with type 101 passed through SetTexture; UpdateDefenceValue and the
    /// head check in the type 101 branch read it.
    /// </summary>
    private PBRss _MinMiracle;

    /// <summary>
    /// One-shot flag set elsewhere; ShowFreeBtnForCvpFunc clears it the first time OpenCircle runs
    /// after it was set.
    /// </summary>
    public static bool ShowFreeBtnForCvp = false;

    private void Awake()
    {
        // DeepSeaChild must be assigned before Awake. Reading .material gives this renderer its
        // own material instance, so the texture and alpha written in SetDeepSeaTexture affect only
        // this cell.
        DeepSeaMat = DeepSeaChild.GetComponent<MeshRenderer>().material;
    }

    /// <summary>
    /// Runs only in cross-server mode and only from SetTexture, after LandType and WaterType were
    /// copied from the data, so the override below wins for the rest of that rebuild.
    /// </summary>
    private void DetailLandType(WorldLandData build)
    {
        // 跨服检测
        if (Game.CrossServerMgr.IsCrossServer && build != null && build.Data != null)
        {
            // Example: a cell with raw land type 11 in cross-server mode is drawn as plain land
            // type 1 with water type 1.
            if (DetailLandForCrossServer(build.Data.landType))
            {
                LandType = 1;
                WaterType = 1;
            }
        }
    }

    // 跨服
    public static bool DetailLandForCrossServer(byte landtype)
    {
        // True for exactly land types 2, 3, 4 and 11; any other value, such as 5, gives false.
        if (landtype == 2
            ||
            landtype == 3
            ||
            landtype == 4
            ||
            landtype == 11
            )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 联盟战检测
    /// </summary>
    /// <param name="landtype"></param>
    /// <returns></returns>
    public static bool DetailLandForLeague(byte landtype)
    {
        // True when the type is neither 3 nor 5, is below 199 and lies outside 12..25. Examples:
        // 11 gives true, 12 and 25 give false, 26 gives true, 199 gives false.
        if (landtype != 3 && landtype != 5 && landtype < 199)
        {
            if (landtype < 12 || landtype > 25)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Plays the tap sound, then tries a chain of cases in order; each matched case does its work
    /// and returns. Cases that fall through end in AddWorldRseInfoObj or the sea handling, and
    /// finally destroy any open teleport windows.
    /// </summary>
    public void OnClick()
    {
        PlayClickSound();
        if (worldLandData != null)
        {
            if (worldLandData.Data != null)
            {
                byte t = worldLandData.Data.landType;
                
                // The mapping runs before the tests below, so these compare the mapped type, while
                // the checks near the end of the method compare the raw landType.
                t = World.GetTransformLandType(t);
                // Mapped types 12..25 only notify World and close the null-land marker; nothing
                // else in this method runs for them.
                if (t >= 12 && t <= 25)
                {
                    World.Instance.OnClick(worldLandData);
                    World.Instance.NullLandSetFalse();
                    return;
                } 
                else
                if (t == 11)
                {
                    // Mapped type 11: the camera pans to the cell first, then the cooldown decides
                    // between a message and a window.
                    World.Instance.NullLandSetFalse();
                    World.Instance.GotoPositionByUnit(worldLandData.xIndex, worldLandData.yIndex, true, false, 0.3f);
                    int Countdown =
                        Game.PirateMgr.GetCountDown(worldLandData.xIndex, worldLandData.yIndex);
                    // A positive countdown shows message -127011 with the remaining time and opens
                    // no window.
                    if (Countdown > 0)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-127011, false,
                            Countdown.ToSmartTimeFormatString());
                    }
                    else
                    {
                        // The record key joins the indices, e.g. cell (10, 20) looks up
                        // "Pirate10_20"; the same key format is used in PlayBlinkEffect and
                        // SetTexture.
                        PirateData level = Game.PirateMgr.GetADictionary(
                        "Pirate" + worldLandData.xIndex + "_" + worldLandData.yIndex);
                        int PirateID = ExlField_PirateData.GetPirateID(level.num, level.Level);
                        int type = ExlField_PirateData.GetPirateType(PirateID);
                        // Pirate types 4 and 5 show the explanation panel the first time, passing
                        // OpenWindowsBase as the callback; other types open the window at once.
                        if (type == 4 || type == 5)
                        {
                         
                            // The key is written right after the panel opens, so the panel appears
                            // once per PlayerPrefs store, not once per tap.
                            string fir = PlayerPrefs.GetString("PetOrPartonSaint");
                            if (string.IsNullOrEmpty(fir))
                            {
                                //第一次打开，类型是 牧师或者宠物
                                WorldFirstExplainPanel ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldFirstExplainPanel", 0) as WorldFirstExplainPanel;
                                ui.Refresh(t, OpenWindowsBase);
                                PlayerPrefs.SetString("PetOrPartonSaint", "PetOrPartonSaint");
                            }
                            else
                            {
                                OpenWindowsBase();
                            }

                        }
                        else
                        {
                            OpenWindowsBase();
                        }
                    }
                    return;
                }
                else if (t == 4)
                {
                    // Mapped type 4 uses its own "BigWonder" key; later taps skip the panel and
                    // call ShwoBigWonder directly.
                    string fir = PlayerPrefs.GetString("BigWonder");
                    if (string.IsNullOrEmpty(fir))
                    {
                        //第一次打开，类型是 大奇迹
                        WorldFirstExplainPanel ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldFirstExplainPanel", 0) as WorldFirstExplainPanel;
                        ui.Refresh(t, ShwoBigWonder);
                        PlayerPrefs.SetString("BigWonder", "BigWonder");
                    }
                    else
                    {
                        ShwoBigWonder();
                    }
                    return;
                }
                else if (t == 3)
                {

                    // Eight fixed cell coordinates; the same list is repeated in the res-null
                    // check below, so a change to one list needs the same change in the other.
                    if (
                        (worldLandData.xIndex == 511 && worldLandData.yIndex == 1024+1) ||
                            (worldLandData.xIndex == 511 && worldLandData.yIndex == 1024+2)
                            ||

                            (worldLandData.xIndex == 511 && worldLandData.yIndex == 1024 + 0)
                            ||
                             (worldLandData.xIndex == 513 && worldLandData.yIndex == 1024-1)
                            ||
                             (worldLandData.xIndex == 513 && worldLandData.yIndex == 1024 + 0)
                            ||
                          (worldLandData.xIndex == 513 && worldLandData.yIndex == 1024 + 2)
                            ||
                          (worldLandData.xIndex == 513 && worldLandData.yIndex == 1024 + 3)
                            ||
                        (worldLandData.xIndex == 515 && worldLandData.yIndex == 1024 + 1)

                        )
                    {
                      
                        // Opens a ten-second loading indicator (the TimeSpan converts back to 10f)
                        // and sends the wonder info request before World handles the tap.
                        LittleLoading.Open((float)TimeSpan.FromSeconds(10).TotalSeconds);
                        GameSendMsg.C2SShowWonderInfo();

                        World.Instance.OnClick(worldLandData);
                        World.Instance.CloseLandInfoCircle();

                        return;
                    }

                }
            }
            // Reached when no earlier case returned; only cells without a resource whose
            // coordinates are in the fixed list act here.
            if (worldLandData.res == null && worldLandData.Data != null)
            {
                if (
                    (worldLandData.xIndex == 511 && worldLandData.yIndex == 1024+1) ||
                            (worldLandData.xIndex == 511 && worldLandData.yIndex == 1024+2)
                            ||
                            (worldLandData.xIndex == 511 && worldLandData.yIndex == 1024 + 0)
                            ||
                             (worldLandData.xIndex == 513 && worldLandData.yIndex == 1024 - 1)
                            ||
                             (worldLandData.xIndex == 513 && worldLandData.yIndex == 1024 + 0)
                            ||
                          (worldLandData.xIndex == 513 && worldLandData.yIndex == 1024 + 2)
                            ||
                          (worldLandData.xIndex == 513 && worldLandData.yIndex == 1024 + 3)
                            ||
                        (worldLandData.xIndex == 515 && worldLandData.yIndex == 1024+1)

                    )
                {
                    byte t = worldLandData.Data.landType;
                    t = World.GetTransformLandType(t);
                    if (t == 3)
                    {
                        // Outside the league match the wonder info is requested; while joined, the
                        // info panel is opened for the fixed cell (513, 1025) rather than for the
                        // tapped cell.
                        if (!Game.LeagueMatchMgr.GetJoinState())
                        {
                            LittleLoading.Open((float) TimeSpan.FromSeconds(10).TotalSeconds);
                            GameSendMsg.C2SShowWonderInfo();
                        }
                        else
                        {
                            World.Instance.AddWorldRseInfoObj(worldLandData, worldLandData.res, null, true, 513, 1024+1);
                        }
                        World.Instance.OnClick(worldLandData);
                        World.Instance.CloseLandInfoCircle();
                        return;
                    }
                    else
                    {
                        // Other mapped types at these coordinates act only while joined to the
                        // league match; otherwise control continues below.
                        if (Game.LeagueMatchMgr.GetJoinState())
                        {
                            World.Instance.AddWorldRseInfoObj(worldLandData, worldLandData.res, null, true, 513, 1024 + 1);
                            World.Instance.CloseLandInfoCircle();
                            World.Instance.OnClick(worldLandData);
                            return;
                        }
                    }

                }
            }
            if (worldLandData.res != null)
            {
                // Resource type 5 in state 20 shows message -127057 and stops; no info panel
                // opens.
                if (worldLandData.res.type == 5 && worldLandData.res.state == 20)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127057, false);
                    return;
                } 
                else
                if (worldLandData.res.type == 4)
                {
                    LittleLoading.Open((float)TimeSpan.FromSeconds(10).TotalSeconds);
                    GameSendMsg.C2SShowWonderInfo();
                    World.Instance.OnClick(worldLandData);
                    World.Instance.CloseLandInfoCircle();
                    return;
                }
            }
            else if(worldLandData.worldLandObj != null)
            {
             
                // Raw land type 2 calls OnClickDeapSea on the object the data points at and then
                // continues to AddWorldRseInfoObj below.
                if (worldLandData.Data != null && worldLandData.Data.landType == 2)
                {
                    worldLandData.worldLandObj.OnClickDeapSea();

                }
                else if (worldLandData.Data != null && worldLandData.Data.landType == 3)
                {
                    // Raw land type 3 only plays the sea highlight and returns, so neither the
                    // info panel nor the teleport cleanup runs.
                    ClickSeaLandEffect();
                    return;
                }
                else
                {
                    ClickSeaLandEffect();
                }
               
            }
        }
        else
        {
            // With no data at all the sea highlight plays, then World receives the null data in
            // both calls just below.
            ClickSeaLandEffect();
        }
        // Second stage: what opens once no early case returned. Resource types 101, 102 and 105
        // each have their own first-time key; any other resource or a resource-less cell opens the
        // info panel directly.
        if (worldLandData == null)
        {
            World.Instance.OnClick(worldLandData);
            World.Instance.ClickSeaLand(worldLandData);
        }
        else if (worldLandData.res != null)
        {
            if (worldLandData.res.type == 101)
            {
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("SmallWonder")))
                {
                    //第一次打开，类型是 小奇迹
                    WorldFirstExplainPanel ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldFirstExplainPanel", 0) as WorldFirstExplainPanel;
                    ui.Refresh(101, AddWorldRseInfoObj);
                    PlayerPrefs.SetString("SmallWonder", "SmallWonder");
                }
                else
                {
                    AddWorldRseInfoObj();
                }
            }
            else if (worldLandData.res.type == 102)
            {
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("WorldBoss")))
                {
                    //第一次打开，类型是 世界Boss
                    WorldFirstExplainPanel ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldFirstExplainPanel", 0) as WorldFirstExplainPanel;
                    ui.Refresh(102, AddWorldRseInfoObj);
                    PlayerPrefs.SetString("WorldBoss", "WorldBoss");
                }
                else
                {
                    AddWorldRseInfoObj();
                }
            }
            else if (worldLandData.res.type == 105)
            {
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("LegionBoss")))
                {
                    //第一次打开，类型是 联盟世界的Boss
                    WorldFirstExplainPanel ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldFirstExplainPanel", 0) as WorldFirstExplainPanel;
                    ui.Refresh(105, AddWorldRseInfoObj);
                    PlayerPrefs.SetString("LegionBoss", "LegionBoss");
                }
                else
                {
                    AddWorldRseInfoObj();
                }
            }
            else
            {
                AddWorldRseInfoObj();
            }
           
        }
        else
        {
            
            AddWorldRseInfoObj();
        }
        
        // Only paths that reach the end of OnClick close the teleport windows; every early return
        // above leaves them open.
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
        }
        if (AllianceWorldTeleport.Instance != null)
        {
            Destroy(AllianceWorldTeleport.Instance.gameObject);
        }
    }

    /// <summary>
    /// Callback for the one-time panel and the direct path for mapped type 4; same steps as the
    /// resource type 4 case in OnClick.
    /// </summary>
    private void ShwoBigWonder()
    {
        LittleLoading.Open((float)TimeSpan.FromSeconds(10).TotalSeconds);
        GameSendMsg.C2SShowWonderInfo();
        World.Instance.OnClick(worldLandData);
        World.Instance.CloseLandInfoCircle();
    }
    //第一次打开城市的面板
    private void OpenWindowsBase()
    {

        // Chooses the first-victory window when PirateFirstBloodMgr reports a first attack on this
        // cell, else the regular pirate window; a null window ends the call, and each cast expects
        // that window's component type.
        ComponentBase Obj=null;
        if (Game.PirateFirstBloodMgr.IfFirstAttack(worldLandData))
        {
            Obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateFirstVictoryUI", 0);
            if (Obj == null)
                return;

            PirateFirstVictoryUI FirstVictoryUI = (PirateFirstVictoryUI)Obj;
            FirstVictoryUI.InitPirate(worldLandData);
        }
        else
        {
            Obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateUI", 0);
            if (Obj == null)
                return;

            PirateUI ui = (PirateUI)Obj;
            ui.InitPirate(worldLandData);
        }

    }
    /// <summary>
    /// Used both directly and as the explanation-panel callback; it passes the cell's own indices,
    /// unlike the fixed (513, 1025) used in OnClick.
    /// </summary>
    private void AddWorldRseInfoObj()
    {
        World.Instance.OnClick(worldLandData);
        World.Instance.AddWorldRseInfoObj(worldLandData, worldLandData.res, null, true, worldLandData.xIndex, worldLandData.yIndex);
    }
    /// <summary>
    /// The highlight is created once per cell as a sibling under the parent and reused. Each tap
    /// re-places it at this cell's x with fixed y -14, z -0.01 and scale 100, and restarts the
    /// water texture at fast speed.
    /// </summary>
    private void ClickSeaLandEffect()
    {
        if (SeaLandEffect == null)
        {
            GameObject EffectGameObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/WorldLandAddtive", false, true);

            SeaLandEffect = NGUITools.AddChild(transform.parent.gameObject, EffectGameObj);
        }
        SeaLandEffect.transform.localPosition = 
            new Vector3(transform.localPosition.x, -14, -0.01f);
        SeaLandEffect.transform.localScale = new Vector3(100, 100, 1);
        SeaLandEffect.transform.localEulerAngles = new Vector3(0, 0, 0);
        SeaLandEffect.GetComponent<WorldLightEffect>().InitTx(
            GameAssetCache.LoadTexture("Textures/WroldLand/BaseLand/water"), false, WorldLightEffectSpeed.FAST, true);
    }
    /// <summary>
    /// Lazily created by ClickSeaLandEffect and kept for later taps.
    /// </summary>
    GameObject SeaLandEffect;
    // 点击深海
    public void OnClickDeapSea()
    {
    }

    private GameObject WonderEffect;

    /// <summary>
    /// Static, so the count is shared by all cells; OpenCircle raises it for resource-less cells
    /// and a reset to -1,-1 puts it back to 0.
    /// </summary>
    public static int BlinkIndex = 0;

    private GameObject BlinkObj;
    /// <summary>
    /// Static coordinates of the last blink request; -1,-1 means no blink is pending and also
    /// resets BlinkIndex.
    /// </summary>
    public static int BlinkX;
    public static int BlinkY;
    /// <summary>
    /// Same as SetBlink, plus closing World's null-land marker.
    /// </summary>
    public void SetBlinkEffect(int x = -1, int y = -1)
    {
        GameDebug.Log("设为闪光 " + x + " " + y);
        BlinkX = x;
        BlinkY = y;
        if (x == -1 && y == -1)
        { 
            BlinkIndex = 0;
           
        }
        World.Instance.NullLandSetFalse();
    }
    public static void SetBlink(int x = -1, int y = -1)
    {
        GameDebug.Log("设为闪光 " + x + " " + y);
        BlinkX = x;
        BlinkY = y;
        if (x == -1 && y == -1)
        {
            BlinkIndex = 0;
            
        }

    }
    // 地块的点击音效
    public void PlayClickSound()
    {
        // A null data gives no sound at all.
        if (worldLandData == null)
        {
            return;
        }

        // The sound name comes from the building table by resource type and level, else from the
        // land table by mapped land type, else from land type 1 when the data has neither resource
        // nor land data.
        string click_sound = string.Empty;
        if (worldLandData.res != null)
        {
            click_sound = ExlField_WorldBuilding.GetClickSound(worldLandData.res.type, worldLandData.res.level);
        }
        else if (worldLandData != null && worldLandData.Data != null)
        {
            byte t = worldLandData.Data.landType;
            t = World.GetTransformLandType(t);
            click_sound = ExlField_WorldLand.GetClickSound(t);
        }
        else
        {
            // 默认空地的点击声音
            click_sound = ExlField_WorldLand.GetClickSound(1);
        }
        // "0" in the table means this cell plays no sound.
        if (click_sound != "0")
        {
          
            // The clip is loaded for the language the sound table names for it; a missing clip is
            // skipped quietly.
            AudioClip clip = GameAssetCache.LoadAudioClip(click_sound, ExlField_FunctionSound.GetSoundLanguage(click_sound));
            if (clip != null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
            }

        }
    }
    /// <summary>
    /// Highlights the cell, then opens its info circle through OpenCircle.
    /// </summary>
    public void PlayBlinkEffect()
    {
        GameDebug.Log("播放闪光 ");
        // A pirate cell whose rally count is above 1 skips the blink effect and goes straight to
        // OpenCircle.
        if (worldLandData.Data != null && LandType == 11
            && Game.PirateMgr.GetADictionary("Pirate" + worldLandData.Data.xIndex + "_" + worldLandData.Data.yIndex) != null)
        {
            int level = Game.PirateMgr.GetADictionary("Pirate" + worldLandData.Data.xIndex + "_" + worldLandData.Data.yIndex).Level;
            int pirateNum = Game.PirateMgr.GetADictionary("Pirate" + worldLandData.Data.xIndex + "_" + worldLandData.Data.yIndex).num;
            if (ExlField_PirateData.GetRallyCountByID(ExlField_PirateData.GetPirateID(pirateNum, level)) > 1)
            {
                OpenCircle();
                return;
            }
        }

        // Nothing is instantiated unless a resource manager exists, yet OpenCircle still runs at
        // the end.
        GameObject EffectGameObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/WorldLandAddtive", false, true);

        if (_resMgr != null && _resMgr.gameObject != null)
        {
            if (worldLandData.Data != null && LandType == 11)
            {
                _resMgr.Active = true;
                BlinkObj = NGUITools.AddChild(transform.parent.gameObject, EffectGameObj);

                if (worldLandData != null)
                {
                    // Pirate cells shift by row parity: yIndex 4 places the effect at y -1, yIndex
                    // 5 at y +1.
                    if (worldLandData.yIndex % 2 == 0)
                    {
                        BlinkObj.transform.localPosition = new Vector3(0, -1, 0);
                    }
                    else
                    {
                        BlinkObj.transform.localPosition = new Vector3(0, 1, 0);
                    }
                }

                BlinkObj.transform.localScale = new Vector3(100, 100, 1);
                BlinkObj.GetComponent<WorldLightEffect>().InitTx(
                    GameAssetCache.LoadTexture("Textures/WroldLand/BaseLand/water"), true, WorldLightEffectSpeed.BLINK, false);
            }
            else
            {
                // Other cells get a larger effect (scale 150 instead of 100) raised to y 0.1.
                BlinkObj = NGUITools.AddChild(transform.parent.gameObject, EffectGameObj);
                BlinkObj.transform.localPosition = new Vector3(0, 0.1f, 0);
                BlinkObj.transform.localScale = new Vector3(150, 150, 1);
                BlinkObj.GetComponent<WorldLightEffect>().InitTx(
                    GameAssetCache.LoadTexture("Textures/WroldLand/BaseLand/water"), true, WorldLightEffectSpeed.BLINK, false);
            }
        }
        // BlinkObj keeps only the latest instance; SetTexture destroys it on the next rebuild.
        OpenCircle();
    }
    /// <summary>
    /// Tells World about the tap, resets blink state and opens the info panel except for type 4.
    /// </summary>
    private void OpenCircle()
    {
        World.Instance.OnClick(worldLandData);
        if (worldLandData.Data != null && LandType == 11)
        {
            SetBlinkEffect(-1, -1);
            return;
        }

        if (worldLandData.res != null)
        {
            SetBlinkEffect(-1, -1);

        }
        else
        {
            // Resource-less cells need two calls before the reset: 0 becomes 1 on the first call,
            // 1 becomes 2 on the second and the reset sets it back to 0.
            BlinkIndex++;
            if (BlinkIndex >= 2)
            {
                SetBlinkEffect(-1, -1);
            }
        }

        // Either clause opens the panel: a cell with land data of type 1 and a resource of type 4
        // still opens it because the first clause holds.
        if ((worldLandData.Data != null && LandType != 4) ||
            (worldLandData.res != null && worldLandData.res.type != 4))

        {
            World.Instance.AddWorldRseInfoObj(worldLandData, worldLandData.res, null, false, 0, 0);
        }
        // Pirate cells returned earlier, so only non-pirate cells reach this one-shot call.
        ShowFreeBtnForCvpFunc();
    }

    /// <summary>
    /// 显示自由天兵数目的功能特有代码
    /// </summary>
    private void ShowFreeBtnForCvpFunc()
    {
        // The flag is cleared before the finger is shown, so only one OpenCircle call after it was
        // set shows the finger.
        if (ShowFreeBtnForCvp == false)
        {
            return;
        }
        else
        {
            ShowFreeBtnForCvp = false;
            World.Instance.ShowFreeRepairFinger();
        }
    }

    /// <summary>
    /// Creates the overlay at most once while it exists. It copies this object's position, scale
    /// and rotation with z -0.001 so it draws just in front, and plays the overlay texture at slow
    /// speed.
    /// </summary>
    public void SetWonderTextureEffect()
    {
        if (WonderEffect != null)
        {
            return;
        }

        GameObject EffectGameObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/WorldLandAddtive", false, true);

        WonderEffect = NGUITools.AddChild(transform.parent.gameObject, EffectGameObj);
        WonderEffect.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -0.001f);
        WonderEffect.transform.localScale = gameObject.transform.localScale;
        WonderEffect.transform.localRotation = gameObject.transform.localRotation;
        Texture tt = GameAssetCache.LoadTexture("Textures/WroldLand/WonderTx/qijidiejia");


        WonderEffect.GetComponent<WorldLightEffect>().InitTx(tt, false, WorldLightEffectSpeed.SLOW, false);
    }
    /// <summary>
    /// The field is not cleared, but a destroyed Unity object compares equal to null, so the next
    /// SetWonderTextureEffect creates a new overlay.
    /// </summary>
    public void DestoryWonderEffect()
    {
        Destroy(WonderEffect);
    }
    /// <summary>
    /// Subscribes to language changes so names are rebuilt; OnDestroy removes the same handler, and
    /// the two must stay paired.
    /// </summary>
    private void Start()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt += RefrushName;
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= RefrushName;
    }

    /// <summary>
    /// Last defend info received for this cell; ShowWonderBubble adopts World's copy only while
    /// this is still null.
    /// </summary>
    private S2CWonderDefendInfo defendInfo;
    /// <summary>
    /// Stores the info even when no bubble exists, so a bubble shown later starts with it.
    /// </summary>
    public void UpdateDefenceValue(S2CWonderDefendInfo ays)
    {
        defendInfo = ays;
        UpdateMinQijiDefenceValue(_MinMiracle, defendInfo);
    }

    /// <summary>
    /// When the cell becomes visible, water plays and shaking resumes only where _IsShake or
    /// _IsShadowShake say the content wants it. When hidden, all of them stop and those flags stay
    /// as they were, so the next visible call can restart them.
    /// </summary>
    private void landObjBecameVisible(bool visible)
    {
        if (visible)
        {
            if (WaterEffect != null)
            {
                WaterEffect.Play();
            }
            if (ShakeObj != null && ShakeObj.IsShake == false && _IsShake == true)
            {
                ShakeObj.IsShake = true;
            }
            if (ShadowShakeObj != null && ShadowShakeObj.IsShake == false && _IsShadowShake == true)
            {
                ShadowShakeObj.IsShake = true;
            }
        }
        else
        {
            if (WaterEffect != null)
            {
                WaterEffect.Stop();
            }
            if (ShakeObj != null && ShakeObj.IsShake == true)
            {
                ShakeObj.IsShake = false;
            }
            if (ShadowShakeObj != null && ShadowShakeObj.IsShake == true)
            {
                ShadowShakeObj.IsShake = false;
            }
        }
    }

    /// <summary>
    /// Clears the data link and drops the name label and boss collider; textures and other overlays
    /// stay until the next SetTexture.
    /// </summary>
    public void Reset()
    {
        worldLandData = null;
        PriateIsHere.JudgeSetFalse(gameObject);
        UnDisplayName();
        UnShowWorldBossBox();
    }
    /// <summary>
    /// Only stores the data; nothing is redrawn until SetTexture runs.
    /// </summary>
    public void Setdata(WorldLandData Data)
    {
        worldLandData = Data;
    }
    /// <summary>
    /// Forwards the frame tick to the data; bubble labels are refreshed only while both the bubble
    /// object and its component exist.
    /// </summary>
    void Update()
    {
        if (worldLandData != null)
        {
            worldLandData.Update();
        }

        if (WonderBubbleObj != null && bubble != null)
        {
            UpdateMinQiJiLogic();
            bubble.JudgeUpdateCDLabel();
        }
    }

    /// <summary>
    /// Runs after all Update calls of the frame, so labels and panels follow the cell's final
    /// position for that frame.
    /// </summary>
    void LateUpdate()
    {
        UpdateLandName();
        UpdateQijiUI();

        // The head sits 50 units above the cell; the bubble uses the cell position unchanged.
        if (isHeadUpdate && wonderHead != null)
        {
            Vector3 pos = gameObject.transform.position;
            wonderHead.setPos(new Vector3(pos.x, pos.y + 50, pos.z));
        }
        if (isBubbleUpdate && bubble != null)
        {
            Vector3 pos = gameObject.transform.position;
            bubble.setPos(new Vector3(pos.x, pos.y, pos.z));
        }
        // 标记更新
        if (tempVec != gameObject.transform.position)
        {
            // The info panels are moved only on frames where the cell moved, since tempVec holds
            // the last position seen.
            if (World.Instance != null)
            {
                if (World.Instance.GetWorldResInfoUI() != null)
                {
                }
                // The resource info panel is raised 50 units for resource type 5; the miracle
                // panel is moved with the same offset here.
                if (World.Instance.IsResInfoUIOpen && World.Instance.data != null && worldLandData != null
                    && World.Instance.data.xIndex == worldLandData.xIndex
                    && World.Instance.data.yIndex == worldLandData.yIndex)
                {
                    float offsetY = 0;
                    if (worldLandData.res != null)
                    {
                        if (worldLandData.res.type == 5)
                        {
                            offsetY = 50;
                        }
                        else
                        {
                            offsetY = 0;
                        }

                    }
                    Vector3 pos = gameObject.transform.position;
                    World.Instance.WorldResInfoUISetPos(new Vector3(pos.x, pos.y + offsetY, pos.z));
                    World.Instance.WorldMiralaceUISetPos(new Vector3(pos.x, pos.y + offsetY, pos.z));
                }

                // When the miracle panel is open as well, this second placement wins, and it
                // raises by 50 for resource type 4 instead.
                if (World.Instance.IsMiracleUIOpen && World.Instance.data != null && worldLandData != null
                    && World.Instance.data.xIndex == worldLandData.xIndex
                    && World.Instance.data.yIndex == worldLandData.yIndex)
                {
                    float offsetY = 0;
                    if (worldLandData.res != null)
                    {
                        if (worldLandData.res.type == 4)
                        {
                            offsetY = 50;
                        }
                        else
                        {
                            offsetY = 0;
                        }

                    }
                    Vector3 pos = gameObject.transform.position;
                    World.Instance.WorldMiralaceUISetPos(new Vector3(pos.x, pos.y + offsetY, pos.z));
                }
            }

            // Stored after the checks; tempVec starts at zero, so the first frame away from the
            // origin counts as a move.
            tempVec = gameObject.transform.position;
        }
    }

    /// <summary>
    /// The label sits 50 units below the cell, except for resource type 5, whose label is placed at
    /// the cell position itself.
    /// </summary>
    private void UpdateLandName()
    {
        if (landName != null)
        {
            float offsetY = 50;
            Vector3 pos = gameObject.transform.position;
            if (worldLandData != null && worldLandData.res != null &&
                      worldLandData.res.type == 5)
            {
                offsetY = 0;
            }
            landName.setPos(new Vector3(pos.x, pos.y - offsetY, pos.z));
        }
    }

    /// <summary>
    /// Only cells whose last rebuild took the type 4 branch move the shared wall UI; each such cell
    /// writes its own position to it every frame.
    /// </summary>
    private void UpdateQijiUI()
    {
        if (isUpdateQiji == false)
        {
            return;
        }

        if (_worldQiji != null)
        {
            _worldQiji.setPos(gameObject.transform.position);
        }
    }

    /// <summary>
    /// Set by the resource type 4 branch of SetTexture and cleared at the start of every rebuild.
    /// </summary>
    bool isUpdateQiji = false;

    /// <summary>
    /// Component of the static WorldQiji object, cached per cell by ShowQijiWall.
    /// </summary>
    WorldQiJi _worldQiji;

    /// <summary>
    /// Ownership marker created from the LoadRes prefab under World's land parent, placed at z -80.
    /// </summary>
    GameObject owenerTx;
    LoadRes loadres;
    GameObject flagObj;
    GameObject AllianceFlagObj;

    /// <summary>
    /// Below the CVBase level read from config arg 94 the ownership marker is removed; at or above
    /// it the marker is created if missing and filled.
    /// </summary>
    public void SetLandEffect()
    {
        // The same threshold test appears twice in SetTexture, so all three must agree.
        if (Game.CityMgr.BuildLevel(
            BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(94).ToString()))
        {
            DestroyOwnerTx();

        }
        else
        {
            if (owenerTx == null)
            {
                // Placed at the parent's local x and y, since the marker lives under a different
                // parent than this object.
                GameObject ownertx = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/LoadRes", false, true);
                owenerTx = NGUITools.AddChild(World.Instance.WorldLandParent, ownertx);
                owenerTx.transform.localPosition = new Vector3(gameObject.transform.parent.localPosition.x, gameObject.transform.parent.localPosition.y, -80);
            }
            if (owenerTx != null)
            {
                if (loadres == null)
                    loadres = owenerTx.GetComponent<LoadRes>();

                Texture texture = null;
                if (worldLandData.res != null)
                {
                    // For type 4 one of three marker textures is chosen: own role id first, then
                    // own alliance, otherwise the third; the resource loader gets code 0.
                    if (worldLandData.res.type == 4)
                    {
                        if (worldLandData.res.roleId != 0 && worldLandData.res.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                        {
                            texture = GameAssetCache.LoadTexture("SJ-biaojilan");
                        }
                        else if (worldLandData.res.allianceId != 0 && Game.AlliancesMgr.AllianceInfo.id == worldLandData.res.allianceId)
                        {
                            texture = GameAssetCache.LoadTexture("SJ-biaojilv");
                        }
                        else
                        {
                            texture = GameAssetCache.LoadTexture("SJ-biaojihong");
                        }
                        if (loadres != null)
                        {
                            loadres.InitResLoad(0);
                        }
                    }
                    else
                    {
                        // Other types pass code 1 for the player's own resource, 2 for an alliance
                        // member's, 3 for anyone else.
                        if (worldLandData.res.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                        {
                            if (loadres != null)
                                loadres.InitResLoad(1, worldLandData);
                        }
                        else if (Game.AlliancesMgr.isInMyAlliance(worldLandData.res.roleId))
                        {
                            if (loadres != null)
                                loadres.InitResLoad(2, worldLandData);
                        }
                        else
                        {
                            if (loadres != null)
                                loadres.InitResLoad(3, worldLandData);
                        }
                    }
                }
            }

            // Type 4 also gets the overlay from SetWonderTextureEffect.
            if (worldLandData.res != null && worldLandData.res.type == 4)
            {
                SetWonderTextureEffect();
            }
        }
    }

    /// <summary>
    /// Nulling the reference lets the next SetLandEffect call create a fresh marker.
    /// </summary>
    public void DestroyOwnerTx()
    {
        if (owenerTx != null)
        {
            GameObject.Destroy(owenerTx);
            owenerTx = null;
        }
    }

    /// <summary>
    /// False hides the effect and ends the call. An existing effect is re-initialised only when it
    /// was inactive; an already active one keeps its old settings, which is why SetTexture always
    /// hides it before a branch shows it again.
    /// </summary>
    private void SetWaterEffect(bool visable, float scale = -1, int worldbuildType = 0, int buildLevel = 0,string position = "",string rotation = "")
    {
        if (visable == false)
        {
            if (WaterEffect != null && WaterEffect.gameObject.activeSelf == true)
            {
                WaterEffect.gameObject.SetActive(false);
            }
            return;
        }
        // Building type 5 lifts the effect to local y 105; every other type sits at the origin.
        if (WaterEffect != null)
        {
            if (WaterEffect.gameObject.activeSelf == false)
            {
                WaterEffect.gameObject.SetActive(true);
                WaterEffect.Init(scale,worldbuildType, buildLevel, position, rotation);
                if (worldbuildType == 5)
                {
                    WaterEffect.transform.localPosition = new Vector3(0, 105, 0);
                }
                else
                {
                    WaterEffect.transform.localPosition = new Vector3(0, 0, 0);
                }
            }
            return;
        }
        // First use creates the effect under the parent with this object's scale; a failed load
        // leaves WaterEffect null and the Init below is skipped.
        GameObject EffectGameObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/WorldWaterEffect", false, true);
        if (EffectGameObj != null)
        {
            GameObject effect = NGUITools.AddChild(gameObject.transform.parent.gameObject, EffectGameObj);
            WaterEffect = effect.GetComponent<WorldWaterEffect>();
            WaterEffect.gameObject.transform.localScale = gameObject.transform.localScale;
        }
        if (WaterEffect != null)
        {
            WaterEffect.Init(scale,worldbuildType, buildLevel, position, rotation);
            if (worldbuildType == 5)
            {
                WaterEffect.transform.localPosition = new Vector3(0, 105, 0);
            }
            else
            {
                WaterEffect.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
    }
    /// <summary>
    /// Takes a pooled flag from World, places it by city level band and changes its texture only
    /// when the country code differs from the last one applied.
    /// </summary>
    private void SetCountryFlag(int buildLevel,string countryCode)
    {
        if (flagObj == null)
        {
            // The flag comes from World's cache; UnShowCountryFlag hides it and drops the
            // reference instead of destroying it.
            flagObj = World.Instance.GetCacheWorldCountryFlag();
        }
        if (flagObj!=null)
        {
            if (flagObj.gameObject.activeSelf == false)
            {
                flagObj.gameObject.SetActive(true);
            }
            // Bands: 1-7, 8-12, 13-16, 17-20 and above 21. Level 5 takes the first offset (-29,
            // +154); levels 21 and 0 match no band and keep the previous position.
            if (buildLevel >= 1 && buildLevel <= 7)
            {
                flagObj.transform.localPosition = new Vector3(transform.parent.localPosition.x - 29, transform.parent.localPosition.y + 154, -63);
            }
            if (buildLevel > 7 && buildLevel <= 12)
            {
                flagObj.transform.localPosition = new Vector3(transform.parent.localPosition.x - 12, transform.parent.localPosition.y + 113, -63);
            }
            else if (buildLevel > 12 && buildLevel <= 16)
            {
                flagObj.transform.localPosition = new Vector3(transform.parent.localPosition.x - 35, transform.parent.localPosition.y + 132, -63);
            }
            else if (buildLevel > 16 && buildLevel <= 20)
            {
                flagObj.transform.localPosition = new Vector3(transform.parent.localPosition.x - 51, transform.parent.localPosition.y + 133, -63);
            }else if (buildLevel > 21)
            {
                flagObj.transform.localPosition = new Vector3(transform.parent.localPosition.x - 72, transform.parent.localPosition.y + 183, -63);
            }
            flagObj.transform.localEulerAngles = new Vector3(8, 115, -17);

            // An empty code always reloads the default flag "0" and records the empty code; a
            // non-empty code equal to lastCountryCode skips the reload.
            if (string.IsNullOrEmpty(countryCode))
            {
                refreshTexture("0");
                lastCountryCode = countryCode;
            }
            else
            {
                if (!countryCode.Equals(lastCountryCode))
                {
                    refreshTexture(countryCode);
                    lastCountryCode = countryCode;
                }
            }
        }
    }

    /// <summary>
    /// Places the pooled alliance flag at +16, +10 and z -305 from the parent and always reapplies
    /// the symbol, unlike the country flag.
    /// </summary>
    private void SetAllianceFlag(string newCountryCode)
    {
        if (AllianceFlagObj == null)
        {
            AllianceFlagObj = World.Instance.GetCacheWorldAllianceFlag();
        }
        if (AllianceFlagObj != null)
        {
            if (AllianceFlagObj.gameObject.activeSelf == false)
            {
                AllianceFlagObj.gameObject.SetActive(true);
            }

            AllianceFlagObj.transform.localPosition = new Vector3(transform.parent.localPosition.x + 16, transform.parent.localPosition.y + 10, -305);
        }

        refreshAllianceFlag(newCountryCode);
    }

    /// <summary>
    /// Cleared by UnShowCountryFlag, so the first SetCountryFlag after a rebuild always reloads the
    /// texture.
    /// </summary>
    private string lastCountryCode = string.Empty;

    /// <summary>
    /// Puts the flag texture on every non-null material of the flag's skinned mesh; "0" or empty
    /// selects the default row of the flag table.
    /// </summary>
    private void refreshTexture(string countryFlag)

    {

        if (flagObj == null)
        {
            return;
        }

        // Does nothing if the flag object has no SkinnedMeshRenderer in its children.
        SkinnedMeshRenderer skin = GetComponentInChild<SkinnedMeshRenderer>(flagObj);
        if (skin != null)
        {
            Material[] mats = new Material[skin.materials.Length];
            for (int i = 0; i < skin.materials.Length; i++)
            {
                if (skin.materials[i] != null)
                {
                    if (string.IsNullOrEmpty(countryFlag) || countryFlag.Equals("0"))
                    {
                        _CurrGuoQi = ExlField_Flag.GetRes("0");
                    }
                    else
                    {
                        _CurrGuoQi = ExlField_Flag.GetRes(countryFlag);
                    }
                    // _CurrGuoQi keeps the asset name; if nothing is returned now,
                    // LoadTextureCallback matches that name when the load completes and runs this
                    // method again.
                    Texture tx = GameAssetCache.LoadTexture(_CurrGuoQi, true, true, true, true, false, null, LoadTextureCallback);
                    if (tx != null)
                    {
                        skin.materials[i].mainTexture = tx;
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Builds the icon path from the symbol; e.g. "AllianceSymbol3" becomes
    /// "Textures/AllianceIcon/AllianceSymbol3", and an empty or "0" symbol uses AllianceSymbol0.
    /// </summary>
    private void refreshAllianceFlag(string countryFlag)
    {

        if (AllianceFlagObj == null)
        {
            return;
        }

        SkinnedMeshRenderer skin = GetComponentInChild<SkinnedMeshRenderer>(AllianceFlagObj);
        if (skin != null)
        {
            Material[] mats = new Material[skin.materials.Length];
            for (int i = 0; i < skin.materials.Length; i++)
            {
                if (skin.materials[i] != null)
                {
                    if (string.IsNullOrEmpty(countryFlag) || countryFlag.Equals("0"))
                    {
                        // The full path is kept in _CurrAllianceFlag so LoadTextureCallback can
                        // strip the folder prefix and call this method again.
                        _CurrAllianceFlag = string.Format("{0}{1}", "Textures/AllianceIcon/", "AllianceSymbol0");
                    }else
                    {
                        _CurrAllianceFlag = string.Format("{0}{1}", "Textures/AllianceIcon/", countryFlag);
                    }
                    Texture tx = GameAssetCache.LoadTexture(_CurrAllianceFlag, true, true, true, true, false, null, LoadTextureCallback);
                    if (tx != null)
                    {
                        skin.materials[i].mainTexture = tx;
                    }
                }

            }
        }
    }


    // 隐藏国旗
    private void UnShowCountryFlag()
    {
        // Both flags are pooled by World, so they are hidden and released, not destroyed.
        lastCountryCode = string.Empty;
        if (flagObj != null)
        {
            if (flagObj.gameObject.activeSelf == true)
            {
                flagObj.gameObject.SetActive(false);
            }
            flagObj = null;
        }
        if (AllianceFlagObj != null)
        {
            if (AllianceFlagObj.gameObject.activeSelf == true)
            {
                AllianceFlagObj.gameObject.SetActive(false);
            }
            AllianceFlagObj = null;
        }
    }

    /// <summary>
    /// Lets LateUpdate move the bubble; set by ShowWonderBubble and cleared by HideWonderBubble.
    /// </summary>
    private bool isBubbleUpdate = false;

    /// <summary>
    /// The bubble is created once under World's info UI parent and re-initialised with the resource
    /// on each call.
    /// </summary>
    private void ShowWonderBubble(PBRss res)
    {
        if (WonderBubbleObj == null)
        {
            GameObject wonderBubblePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/WorldQiJi/WonderBubble", false, true);
            WonderBubbleObj = NGUITools.AddChild(World.Instance.WorldResInfoUIParent, wonderBubblePrefab);
        }
        if (WonderBubbleObj != null)
        {
            bubble = WonderBubbleObj.GetComponent<WonderBubble>();
            bubble.InitWonderBubble(res, this);
            isBubbleUpdate = true;
        }

        // With no local defend info, World's copy is adopted only when its point converts to the
        // same WorldLandData object this cell holds.
        if (defendInfo == null && World.Instance.defendInfo != null && World.Instance.defendInfo.point != null)
        {
            WorldUnit checkUnit = World.TransformLandToUnit(
                World.Instance.defendInfo.point.x,
                World.Instance.defendInfo.point.y
            );

            WorldLandData data = World.Instance.GetWorldLandData(checkUnit.x, checkUnit.y, false);
            if (data == worldLandData)
            {
                defendInfo = World.Instance.defendInfo;
            }
        }
        UpdateMinQijiDefenceValue(res, defendInfo);
    }

    /// <summary>
    /// Zeros are sent when there is no defend info or the resource belongs to no alliance. isStart
    /// is true only for state 6, so state 6 with allianceId 0 still shows zeros with isStart true.
    /// </summary>
    private void UpdateMinQijiDefenceValue(PBRss pbRss, S2CWonderDefendInfo defendInfo)
    {
        if (bubble == null)
        {
            return;
        }

        bool isStart = false;
        if (pbRss != null)
        {
            isStart = (pbRss.state == 6);
        }
        if (defendInfo == null)
        {
            bubble.UpdateDefenceValue(0, 0, 0, 0, 0, 0, isStart);
        }
        else
        {
            if (pbRss != null && pbRss.allianceId == 0)
            {
                bubble.UpdateDefenceValue(0, 0, 0, 0, 0, 0, isStart);
            }
            else
            {
                PBPoint point = defendInfo.point;
                bubble.UpdateDefenceValue(
                    defendInfo.defendValue,
                    defendInfo.maxDefendValue,
                    defendInfo.occupyState,
                    defendInfo.curTime,
                    defendInfo.targetTime,
                    defendInfo.addDefend, isStart);
            }
        }
    }

    /// <summary>
    /// The flag is cleared first so LateUpdate stops touching the bubble before it is destroyed.
    /// </summary>
    private void HideWonderBubble()
    {
        isBubbleUpdate = false;

        if (bubble != null)
        {
            bubble = null;
        }

        if (WonderBubbleObj != null)
        {
            Destroy(WonderBubbleObj);
            WonderBubbleObj = null;
        }
    }

    /// <summary>
    /// Head shown over type 4 and 101 resources; LateUpdate keeps it 50 units above the cell while
    /// isHeadUpdate is set.
    /// </summary>
    private GameObject WonderHeadObj;
    private WonderHead wonderHead;
    private bool isHeadUpdate = false;

    /// <summary>
    /// The start offset is set only when the object is created: 300 for type 4, 180 for type 101.
    /// Init runs on every call with the owner's role id and avatar data.
    /// </summary>
    private void ShowWonderHead(PBRss res)
    {
        if (WonderHeadObj == null)
        {
           
            GameObject wonderHeadPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/WorldQiJi/WonderHead", false, true);
            WonderHeadObj = NGUITools.AddChild(World.Instance.WorldResInfoUIParent, wonderHeadPrefab);
            if (res.type == 4)
            {
                WonderHeadObj.transform.localPosition = new Vector3(0, 300, 0);
            }
            else if (res.type == 101)
            {
              
                WonderHeadObj.transform.localPosition = new Vector3(0, 180, 0);
            }
        }
        if (WonderHeadObj != null)
        {
            wonderHead = WonderHeadObj.GetComponent<WonderHead>();
            wonderHead.Init(res.roleId, res.avatar, res.avatarCustom);
            isHeadUpdate = true;
        }
    }

    /// <summary>
    /// Public so the head can be removed without a full rebuild; SetTexture also calls it during
    /// teardown.
    /// </summary>
    public void HideWonderHead()
    {
        isHeadUpdate = false;

        if (wonderHead != null)
        {
            wonderHead = null;
        }

        if (WonderHeadObj != null)
        {
            Destroy(WonderHeadObj);
            WonderHeadObj = null;
        }
    }

    /// <summary>
    /// The wing is only deactivated and its reference kept, so the type 5 branch of SetTexture can
    /// reactivate and reuse it.
    /// </summary>
    private void Removecrosserverwing()
    {
        if (crosserverwing != null && crosserverwing.gameObject.activeSelf == true)
        {
            crosserverwing.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The pooled panel is deactivated and released only when it was active; an inactive one keeps
    /// its reference.
    /// </summary>
    private void RemoveScroreAndRank()
    {
        if (ScroreAndRank != null && ScroreAndRank.gameObject.activeSelf == true)
        {
            ScroreAndRank.gameObject.SetActive(false);
            ScroreAndRank = null;
        }
    }

    /// <summary>
    /// Hides the effect for false, empty, "-1" or "0"; a hidden effect stays attached and is
    /// reactivated by the next call that names a loadable prefab.
    /// </summary>
    private void SetLandEffect(bool visable, string EffectRes = "", float scale = 0, float EffectX = 0, float EffectY = 0,int Layer = 0)
    {
        if (visable == false || string.IsNullOrEmpty(EffectRes) || EffectRes == "-1" || EffectRes == "0")
        {
            if (LandEffect != null)
            {
                LandEffect.SetActive(false);
            }
            return;
        }

        // A prefab that fails to load removes the current effect at once.
        GameObject EffectGameObj = (GameObject)GameAssetCache.LoadPrefab(EffectRes, false, true);
        if (EffectGameObj == null)
        {
            if (LandEffect != null)
            {
                DestroyImmediate(LandEffect);
                LandEffect = null;
            }
            return;
        }
        if (LandEffect != null)
        {
            // The current effect is kept when its name equals the prefab name plus "(Clone)"; a
            // different prefab replaces it. DestroyImmediate removes the old one before the new
            // child is added.
            if (LandEffect.name != EffectGameObj.name + "(Clone)")
            {
                DestroyImmediate(LandEffect);
                LandEffect = null;
                LandEffect = NGUITools.AddChild(gameObject.transform.parent.gameObject, EffectGameObj);
            }
        }
        else
        {
            LandEffect = NGUITools.AddChild(gameObject.transform.parent.gameObject, EffectGameObj);
        }
        LandEffect.SetActive(true);
        LandEffect.transform.localPosition = new Vector3(EffectX, EffectY, -0.001f);
        // Layer 0 leaves the render order alone; any other value is written to a UISortBehavior,
        // which is added when missing.
        if(Layer != 0)
        {
            UISortBehavior sort = LandEffect.GetComponent<UISortBehavior>();
            if(sort == null)
            {
                sort = LandEffect.AddComponent<UISortBehavior>();
            }
            sort.RenderQueue = Layer;
        }

        
        // Particle effects scale through ParticleScaler; others get the same scale on all three
        // axes.
        ParticleScaler para = LandEffect.GetComponent<ParticleScaler>();
        if (para != null)
        {
            para._ParticleScale = scale;
        }
        else
        {
            LandEffect.transform.localScale = new Vector3(scale, scale, scale);
        }
    }
    /// <summary>
    /// Base point for the deep-sea overlay. With base (1000, 500) and the parent at (960, 520),
    /// SetDeepSeaTexture places the child at (40, -20).
    /// </summary>
    public void SetBasePosition(float x, float y)
    {
        baseX = x;
        baseY = y;
    }
    float baseX = 0f;
    float baseY = 0f;
    public void ToSetBaseTexture(WorldLandData build)
    {
    }
    private void DisBaseTexture()
    {
        if (_resMgr != null)
        {
            _resMgr.Active = false;
        }
        if (WorldCityLand != null)
        {
           
            WorldCityLand.SetActive(false);
        }
    }
        
    /// <summary>
    /// Instance material taken in Awake.
    /// </summary>
    Material DeepSeaMat;
    /// <summary>
    /// Applies to land types 41..52 and 2. Every WorldLand row with that type is applied in table
    /// order, so when several rows match, the last one decides the texture.
    /// </summary>
    public void ToSetDeepSeaTexture(WorldLandData build)
    {
        if (build.Data != null)
        {
            if ((LandType >= 41 && LandType <= 52) || LandType == 2)
            {
                for(int i = 0; i< ExlDataMgr.WorldLand.GetRowCount(); i++)
                {
                    int type = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.LandType).ToString());
                    
                    if (type == LandType)
                    {
                        string res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                        int x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                        int y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());
                        // Type 2 is drawn with the stronger alpha path in SetDeepSeaTexture.
                        if(LandType == 2)
                        {
                            SetDeepSeaTexture(res, WaterType, x, y,true);

                        }
                        else
                        {
                            SetDeepSeaTexture(res, WaterType, x, y);

                        }
                    }
                }
            }
        }
    }
    Texture DeepSeaTx2d;
    /// <summary>
    /// An empty resId does nothing; the child keeps whatever state it had.
    /// </summary>
    private void SetDeepSeaTexture(string resId, short watertype = 1, int x = -1, int y = -1, bool isAbyss = false)
    {
        if (!string.IsNullOrEmpty(resId))
        {
            if (!DeepSeaChild.activeSelf)
            {
                DeepSeaChild.SetActive(true);
            }
            DeepSeaTx2d = null;


            // A cached texture is reused; otherwise the sprite name for the resource id is loaded
            // and cached unless it is the TY_wenhaodi texture.
            if (LandTextures.ContainsKey(resId))
            {
                DeepSeaTx2d = LandTextures[resId];
            }
            else
            {
                string icon = ExlField_ResourcesDetail.GetSpriteNameByResId(resId);
                DeepSeaTx2d = GameAssetCache.LoadTexture(icon, true, true, true, true, true);
                if (DeepSeaTx2d != null && DeepSeaTx2d.name != "TY_wenhaodi")
                {
                    LandTextures.Add(resId, DeepSeaTx2d);
                }
            }
            

            if (DeepSeaTx2d != null)
            {
                DeepSeaMat.mainTexture = DeepSeaTx2d;
                Vector3 BasePos = Vector3.zero;
                BasePos.x = baseX;
                BasePos.y = baseY;
                // Position is the base point minus the parent's local position, keeping the z the
                // child already had.
                Vector3 currPos = WorldLandObj.FlashV3;
                currPos.x = BasePos.x - transform.parent.localPosition.x;
                currPos.y = BasePos.y - transform.parent.localPosition.y;
                currPos.z = DeepSeaChild.transform.localPosition.z;
                DeepSeaChild.transform.localPosition = currPos;
                // Each texture pixel becomes five units: a 256 by 128 texture gives a scale of
                // 1280 by 640.
                DeepSeaChild.transform.localScale = new Vector3(DeepSeaTx2d.width * 10 * 0.5f,
               DeepSeaTx2d.height * 10 * 0.5f, 1);
                // Alpha is 80/255 for type 2 and 30/255 for the other deep-sea types.
                if (isAbyss)
                {
                    DeepSeaMat.color = new Color(1, 1, 1, 80/255f);
                    
                }
                else
                {
                    DeepSeaMat.color = new Color(1, 1, 1, 30/255f);
                }
            }
            else
            {
                DeepSeaChild.SetActive(false);
            }
        }
    }
    private void DisDeepSeaTexture()
    {
        if (DeepSeaChild.activeSelf)
        {
            DeepSeaChild.SetActive(false);
        }
    }

    /// <summary>
    /// City land under building type 5 is pushed to z -5 with a random scale of 18 to 23; other
    /// types sit at z 0 with 12 to 18. The size changes on every rebuild.
    /// </summary>
    private void SetCityLandTexture(string resId, int buildType = 0)
    {
        if (!string.IsNullOrEmpty(resId))
        {

            if (buildType == 5)
            {


                WorldCityLand.transform.localPosition = new Vector3(0, 0, -5);
                float Dimensions = UnityEngine.Random.Range(-2f, 3f);
                WorldCityLand.transform.localScale = new Vector3(20 + Dimensions, 20 + Dimensions, 1);
            }
            else
            {
                WorldCityLand.transform.localPosition = new Vector3(0, 0, 0);
                float Dimensions = UnityEngine.Random.Range(-3f,3f);
                WorldCityLand.transform.localScale = new Vector3(15+ Dimensions, 15+ Dimensions, 1);
            }
            if (!WorldCityLand.activeSelf)
            {
                WorldCityLand.SetActive(true);
            }
        }
        else
        {
            WorldCityLand.SetActive(false);
        }
    }

    private void DisCityLandTexture()
    {
        if (DeepSeaChild.activeSelf)
        {
            DeepSeaChild.SetActive(false);
        }
    }

    /// <summary>
    /// Shown for any non-empty resId; empty hides it when the object is assigned.
    /// </summary>
    private void SetQijiLandTexture(string resId, int buildType = 0)
    {
        if (!string.IsNullOrEmpty(resId))
        {
            if (!WorldQijiLand.activeSelf)
            {
                WorldQijiLand.SetActive(true);
            }
        }
        else
        {
            if (WorldQijiLand != null)
            {
                WorldQijiLand.SetActive(false);
            }
        }
    }

    private void DisQijiLandTexture()
    {
        if (WorldQijiLand != null)
        {
            WorldQijiLand.SetActive(false);

        }
    }

    void UpdateMinQiJiLogic()
    {
        if (bubble != null)
        {
            bubble.JudgeUpdateQiPaoLabel();
        }
    }

    // 处理新前端数据
    private float InTime;
    /// <summary>
    /// These fields keep the arguments of the last string SetTexture call so LoadTextureCallback
    /// can replay that call after an asset load completes.
    /// </summary>
    public string _CurrRes = string.Empty;
    int _CurrX = 0;
    int _CurrY = 0;

    bool _CurrIsWonder = false;
    bool _CurrIsCity = false;
    bool _CurrIfShow = false;

    float _CurrScale = 1;
    float _CurrLandScale = 1;
    bool _CurrRallyPirate = false;
    bool  _CurrHaveSkin= false;
    int _CurrSkinId = 0;
    private string _CurrGuoQi = string.Empty;
    private string _CurrAllianceFlag = string.Empty;
    /// <summary>
    /// Records the call, then drives the resource manager: created on the first call, switched only
    /// when the numeric id changes.
    /// </summary>
    private void SetTexture(
        string resId,
        int x = -1,
        int y = -1,
        bool isWonder = false,
        bool ifShow = true,
        bool isCity = false,
        float scale = 1,
        float landScale = 1,
        bool RallyPirate = false,
        bool havaSkin = false,
        int skinId = 0
        )
    {
        _CurrRes = resId;
        _CurrX = x;
        _CurrY = y;
        _CurrIsWonder = isWonder;
        _CurrIfShow = ifShow;
        _CurrIsCity = isCity;
        _CurrScale = scale;
        _CurrLandScale = landScale;
        _CurrRallyPirate = RallyPirate;
        _CurrHaveSkin = havaSkin;
        _CurrSkinId = skinId;
        // A type 101 resource is kept in _MinMiracle for the defend value and head checks.
        if (worldLandData != null && worldLandData.res != null)
        {
            if (worldLandData.res.type == 101)
            {
                _MinMiracle = worldLandData.res;
            }
        }

        // ifShow is applied first; the no-skin path below then activates the manager again
        // whenever it runs.
        IfShow = ifShow;
        if (_resMgr!=null)
        {
            _resMgr.Active = ifShow;
        }
        if (!string.IsNullOrEmpty(resId))
        {
            // The player's own city with a current ship skin other than 999 leaves the manager
            // untouched; a resource with a skin and no such own-skin case also skips the block.
            if (Game.CVMgr.CurShipSkinInfo != null && Game.CVMgr.CurShipSkinInfo.currSkinInfo != null &&
                Game.CVMgr.CurShipSkinInfo.currSkinInfo.skinId != 999 && isMyCity == true)
            {

            } else if (havaSkin == false)
            {
                int ResId = 0;
                // TryParse leaves 0 for a non-numeric id, e.g. "abc" requests resource 0.
                int.TryParse(resId, out ResId);
                // 三种判断，如果资源变了，则重新加载，如果资源被隐藏了，则从池子里取出来
               
                if (_resMgr == null)
                {
                     _resMgr = ResourceAddMgr.AddRes(gameObject,ResId, 0, 1);
                }
                if (_resMgr != null)
                {
                    _resMgr.Active = true;

                    // Same id means the resource is already showing, so only its activation
                    // changes.
                    if (ResId != _resMgr.ResId)
                    {
                        // 资源变化
                        _resMgr.SetRes(ResId, 0, 1, EResourceState.E_Normal);
                    }
                }
            }
            if (_resMgr == null)
            {
                return;
            }
        }
    }
    /// <summary>
    /// Receives finished loads; the name is compared case-insensitively with each recorded asset,
    /// and one name may trigger more than one reapply.
    /// </summary>
    public void LoadTextureCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        // Replays the last SetTexture with exactly the recorded arguments.
        if (_CurrRes.ToLower() == assetName.ToLower())
        {
            SetTexture(_CurrRes, _CurrX, _CurrY, _CurrIsWonder, _CurrIfShow, _CurrIsCity, _CurrScale, _CurrLandScale, _CurrRallyPirate, _CurrHaveSkin, _CurrSkinId);
        }
        if (_CurrGuoQi.ToLower() == assetName.ToLower())
        {
            refreshTexture(lastCountryCode);
        }
        if (_CurrAllianceFlag.ToLower() == assetName.ToLower())
        {
            // Strips the 22-character "Textures/AllianceIcon/" prefix so refreshAllianceFlag gets
            // back the bare symbol, e.g. "AllianceSymbol0".
            refreshAllianceFlag(_CurrAllianceFlag.Substring("Textures/AllianceIcon/".Length));
        }
    }
    

    // 以下为旧前端逻辑处理
    public void HideForTeleport()
    {
        // Hides the cell's overlays while a teleport runs; the wing is kept for reuse and the
        // score panel is released.
        HideTexture();

        UnDisplayName();
        UnShowWorldBossBox();


        RemoveScroreAndRank();
        Removecrosserverwing();
    }


    // 隐藏地块贴图
    public void HideTexture()
    {
    }

    /// <summary>
    /// 显示地块贴图
    /// </summary>
    public void ShowTexture()
    {
    }
 


    #region 部队

    /// <summary>
    /// The label is pooled by World, so it is only deactivated and the reference dropped.
    /// </summary>
    private void UnDisplayName()
    {
        if (landName != null)
        {
            landName.gameObject.SetActive(false);
            landName = null;
        }
    }
    /// <summary>
    /// The collider is reset and released to World's pool rather than destroyed.
    /// </summary>
    private void UnShowWorldBossBox()
    {
        if (WorldBossBox != null)
        {
            WorldBossBox.ResetWorldBossCollider();
            WorldBossBox = null;
        }
    }

    /// <summary>
    /// The pooled collider is placed at the parent's position with z 20.
    /// </summary>
    private void ShowWorldBossBox(PBRss res)
    {
        if (WorldBossBox == null)
        {

            WorldBossBox = World.Instance.GetCatchWorldBossCollider();
        }
        if (WorldBossBox != null)
        {
            WorldBossBox.InitWorldBossCollider(res);
            WorldBossBox.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, 20f);
        }
    }
    /// <summary>
    /// Fills the pooled name label by resource type; the first InitLand argument selects the label
    /// style.
    /// </summary>
    private void DisplayName(PBRss res)
    {

        if (landName == null)
        {

            landName = World.Instance.GetCacheWorldLandName();
        }
        if (landName != null)
        {
            // Styles: 1 for player-owned types below 199 other than 7-10, 100-102 and 105; 4 for
            // 100; 5 for 101 and for 200-300; 6 for 102; 7 for 105; 3 for everything else,
            // including 7-10, 199 and 301 up.
            if (landName.gameObject.activeSelf == false)
            {
                landName.gameObject.SetActive(true);
            }
            // 去掉判断，资源城市，联盟建筑都一样处理
            if (res.type != 7 
                && res.type != 8 
                && res.type != 9
                && res.type != 10
                && res.type != 100
                && res.type != 101
                && res.type != 102
                && res.type != 105
                && res.type < 199)
            {
                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, -60);
                string TempName = string.Empty;
                // A tag "AB" becomes the prefix "(AB)"; an empty tag adds nothing.
                string allianceTag = !string.IsNullOrEmpty(res.allianceTag) ? "(" + res.allianceTag + ")" : string.Empty;
                // The player's own entry shows text 2000244 instead of the role name while the
                // name was never changed.
                if (Singleton<Game>.Instance.ClientRoleInfo.role_id == res.roleId && Singleton<Game>.Instance.ClientRoleInfo.change_name_count == 0)
                {

                    TempName = allianceTag + ExlDataMgr.GetText(2000244);
                }
                else
                {
                    TempName = allianceTag + res.roleName;
                }
                // In cross-server mode the origin server text is appended to the name.
                if (Game.CrossServerMgr.IsCrossServer && res != null)
                {
                    string Fromserver = WorldLandName.GetFromServer(res.roleId);
                    TempName += Fromserver;
                }

                landName.InitLand(1, res.roleId, TempName, res.title,
                    0,
                    false,
                    string.Empty,
                    null);
                landName.InitLandLv(res.level.ToString());
            }
            else if (res.type == 100)
            {

                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, -60);
                // The alliance label reads "(tag)name" and carries the alliance id, not a role id.
                string TempAllianceName = "(" + res.allianceTag + ")" + res.allianceName;

                landName.InitLand(4, res.allianceId, TempAllianceName, res.title,
                    0,
                    false,
                    "",
                    null);
                landName.InitLandLv(res.level.ToString());

            }
            else if (res.type == 101)
            {

                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, -60);
                string TempString = string.Empty;

                // With a tag, the building name is followed by "(tag)" and the role name; without
                // one, only the building name shows.
                if (!string.IsNullOrEmpty(res.allianceTag))
                {
                    TempString = ExlField_WorldBuilding.GetBuildingNameById(res.wonderId) + "(" + res.allianceTag + ")" + res.roleName;
                }
                else
                {
                    TempString = ExlField_WorldBuilding.GetBuildingNameById(res.wonderId);
                }
                landName.InitLand(5, res.allianceId, TempString, res.title,
                    0,
                    false,
                    "",
                    null);
                landName.InitLandLv(res.level.ToString());
            }
            else if (res.type == 102)
            {
                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, -60);

                // The boss name goes from wonderId through the boss table to the building row; the
                // same chain is used in the type 102 branch of SetTexture.
                int gdId = Game.WorldBossMgr.GetGDId(res.wonderId);

                int BossId = ExlField_WorldBoss.GetBossIDById(gdId);

                int buildingid = ExlField_WorldBuilding.GetIDByBossID(BossId);

                string TempString = ExlField_WorldBuilding.GetBuildingNameById(buildingid);

                landName.InitLand(6, res.allianceId, TempString, res.title,
                    0,
                    false,
                    string.Empty,
                    null);
            }
            else if (res.type == 105)
            {
                // This label is placed 50 units lower and at z -666.
                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y - 50, -666);
                int _BossId = AllianceBossMgr.GetBossIdForBossPartId(res.wonderId);
                string TempLegionBossName = ExlField_AllianceBoss.GetAllianceBossName(_BossId);

                landName.InitLand(7, res.allianceId, TempLegionBossName, res.title,
                   0,
                   false,
                   string.Empty,
                   null);
            }
            else if (res.type > 199 && res.type < 301)
            {
                // The label sits half the texture height below the cell, raised 70; with height
                // 400 that is y -130, and type 200 is moved again to +195, i.e. y -5.
                landName.gameObject.transform.localPosition = new Vector3(
                    transform.parent.localPosition.x,
                    transform.parent.localPosition.y - tx2d.height / 2 + 70, -310);
                string buildingName = ExlDataMgr.GetTranslation(
                    ExlField_BuildingDistribution.GetBuildingRow(
                        res.type, res.point).GetRowField(
                        ExlField_BuildingDistribution.BuildingName).ToString());
                landName.InitLand(5, res.allianceId, buildingName, res.title,
                    0,
                    false,
                    string.Empty,
                    res);

                // 追加高度调整
                if (res.type == 200)
                {
                    landName.gameObject.transform.localPosition = new Vector3(
                        transform.parent.localPosition.x,
                        transform.parent.localPosition.y - tx2d.height / 2 + 195, -310);
                }
            }
            else
            {
                // Fallback style 3 uses the building name from the resource type.
                landName.gameObject.transform.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, -60);
                string Name = ExlField_WorldBuilding.GetBuildingNameByType(res.type);

                landName.InitLand(3, res.roleId, Name, res.title,
                    0,
                    false,
                    "",
                    res);
                landName.InitLandLv(res.level.ToString());
            }
        }
    }
    //海盗信息呢//判断是不是英雄或者海盗
    private void DisplayPirateName(int level, int num, bool Fire, string tt = "")
    {
        // Pirate labels use style 2 with the pirate id from num and level; Fire selects the
        // burning look.
        if (landName == null)
        {
            landName = World.Instance.GetCacheWorldLandName();
        }
        if (landName != null)
        {
            if (landName.gameObject.activeSelf == false)
            {
                landName.gameObject.SetActive(true);
            }
            landName.InitLand(2, 0, string.Empty, 0, ExlField_PirateData.GetPirateID(num, level), Fire, tt, null);
            landName.InitLandLv(level.ToString());
           
        }
    }
    /// <summary>
    /// Language change handler: rebuilds the whole cell so every label is redrawn in the new
    /// language.
    /// </summary>
    private void RefrushName()
    {
        if (worldLandData != null)
        {
            SetTexture(worldLandData);
        }
    }
    /// <summary>
    /// Full rebuild of the cell: strip everything, then draw one branch chosen by resource type,
    /// pirate land, grouped land types, deep-sea types or base land.
    /// </summary>
    public void SetTexture(WorldLandData build)
    {
        if (build != null && build.Data != null)
        {
            // A null data or null land data keeps the type values of the previous rebuild.
            LandType = build.Data.landType;
            WaterType = build.Data.waterType;
        }
        DetailLandType(build);
        // Restoring the captured rotation first keeps branch-specific rotations from building on
        // each other.
        if (_InitRotate.x == -1 && _InitRotate.y == -1 && _InitRotate.z == -1)
        {
            _InitRotate = this.transform.localEulerAngles;
        }
        this.transform.localEulerAngles = _InitRotate;
        // Passing "0" stops the shake and shadow and resets them, so only branches that supply an
        // asset shake again.
        Shake("0");
        Shadow("0");
        // Removes the effect from PlayBlinkEffect.
        if (BlinkObj != null)
        {
            Destroy(BlinkObj);
        }
        string res = string.Empty;

        // The data is stored before teardown so helpers such as ShowLockObj read the new cell.
        worldLandData = build;
        // Every overlay is hidden or released here, so each branch below starts from a blank cell.
        DisBaseTexture();
        DisDeepSeaTexture();
        DisCityLandTexture();
        DisQijiLandTexture();
        UnDisplayName();
        UnShowWorldBossBox();
        LandAnim.gameObject.SetActive(false);

        SetWaterEffect(false);
        SetLandEffect(false);


        UnShowCountryFlag();
        HideWonderBubble();
        HideWonderHead();
        
        Removecrosserverwing();
        RemoveScroreAndRank();
        RemoveLockObj();


        // Only the resource type 4 branch sets this again.
        isUpdateQiji = false;

        // The object name shows land type and land coordinates, e.g. type 5 at (12, 34) gives
        // "land:5pos : 12#34"; cells without land data use type 1.
        WorldUnit unit = World.TransformUnitToLand(build.xIndex, build.yIndex);
        if (build.Data != null)
        {
            gameObject.name = "land:" + LandType  + "pos : " + unit.x + "#" + unit.y;
        }
        else
        {
            gameObject.name =  "land:1" + "pos : " + unit.x + "#" + unit.y;
        }

        //建筑贴图唯一性标识
        isMyCity = false;

        // The lock overlay is decided before the branches, from the cross-server bounds alone.
        ShowLockObj();
        // The loop scans every WorldBuilding row. The land effect and the type-specific work run
        // only on rows whose type matches res.type. Most matching
        // branches end with break; type 4, and type 5 outside its level range, keep scanning.
        if (build.res != null && build.res.type != -1)
        {
            // Every numeric column is parsed with int.Parse or float.Parse, so a non-numeric cell
            // in any scanned row throws.
            for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
            {
                int type = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WorldBuildingType).ToString());
                res = ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.Res).ToString();
                int x = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.X).ToString());
                int y = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.Y).ToString());

                string effectRes = ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectRes).ToString();
                float effectScale = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectScale).ToString());
                float EffectX = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectX).ToString());
                float EffectY = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectY).ToString());
                int EffectLayer = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.EffectLayer).ToString());


                float waterScale = float.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WaterScale).ToString());
                string WaterPosition = ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WaterPosition).ToString();
                string Waterotation = ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WaterRotation).ToString();

                // Only rows matching res.type apply; among them, && binds tighter than ||, so this
                // reads as (res is not 7/8/9/10) OR (the CVBase level has reached config arg 94).
                if (build.res != null && build.res.type == type && (build.res.type != 7 && build.res.type != 8 && build.res.type != 9 && build.res.type != 10 || Game.CityMgr.BuildLevel(
                      BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(94).ToString())))
                {
                    SetLandEffect(true, effectRes, effectScale, EffectX, EffectY, EffectLayer);
                }
                // Rows of other types only read their columns; the branch below runs only for a
                // row whose type matches.
                if (build.res.type == type)
                {

                    //国旗
                    if (build.res.type == 5)
                    {

                        // isMyCity lets the string SetTexture keep the own-skin resource
                        // untouched.
                        if (build.res.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                        {

                            isMyCity = true;

                        }
                        // Type 5 rows cover level ranges: with rows for 1-7 and 8-12, a level 9
                        // city skips the first row and breaks out after the second.
                        int minCityLevel = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WorldBuilding_Min).ToString());
                        int maxCityLevel = int.Parse(ExlDataMgr.WorldBuilding.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldBuilding.WorldBuilding_Max).ToString());
                        if (build.res.level >= minCityLevel && build.res.level <= maxCityLevel)
                        {
                            bool haveSkin = false;
                            if(build.res.skinId > 0)
                            {
                                haveSkin = true;
                            }
                            // A positive skinId marks the resource as skinned, which keeps
                            // SetTexture from swapping the resource manager.
                            SetTexture(res, x, y, false, true, true, 1.0f, 1, false, havaSkin: haveSkin,skinId: build.res.skinId);
                            // Fixed city ground resource; type 5 selects the larger ground scale.
                            SetCityLandTexture("817", build.res.type);
                            DisplayName(build.res);
                            transform.localEulerAngles = new Vector3(90, 180, 0);


                            // Neighbouring cells are updated from the city's unit position.
                            WorldUnit citypos = World.TransformLandToUnit(build.res.point.x, build.res.point.y);
                            
                            World.Instance.DetailOtherLands(citypos);
                            // The level is passed so the water effect can size itself to the city.
                            SetWaterEffect(true, waterScale,build.res.type, build.res.level, WaterPosition, Waterotation);
                            SetCountryFlag(build.res.level, build.res.countryFlag);

                            // The rank and score decorations are placed by texture height, so
                            // nothing is added while tx2d is null.
                            if (tx2d != null)
                            {
                                int height = tx2d.height;
                                if (!Game.CrossServerMgr.IsCrossServer)
                                {
                                    // leftCount and wonderId are read as tier and rank here:
                                    // leftCount 4 with wonderId 57 shows "T4-57".
                                    int cross = (int)build.res.leftCount;
                                    int rank = build.res.wonderId;

                                    // Outside cross-server mode, the panel appears only from tier
                                    // 3 up, and the wing only for rank 100 or better.
                                    if (cross >= 3)
                                    {
                                        if (rank <= 100)
                                        {
                                            if (crosserverwing == null)
                                            {
                                                GameObject crosserverwingprefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CrossServer/CrossServerWing", false, true);
                                                GameObject Temp = NGUITools.AddChild(gameObject.transform.parent.gameObject, crosserverwingprefab);
                                                crosserverwing = Temp.GetComponent<CrossServerWing>();
                                                crosserverwing.SetRank(rank, height);
                                            }
                                            else
                                            {
                                                if (crosserverwing.gameObject.activeSelf == false)
                                                {
                                                    crosserverwing.gameObject.SetActive(true);
                                                }
                                                crosserverwing.transform.localPosition = Vector3.zero;
                                                crosserverwing.SetRank(rank, height);
                                            }
                                        }

                                        // The panel comes from World's pool the first time, then
                                        // is reactivated and refilled on later rebuilds.
                                        if (ScroreAndRank == null)
                                        {
                                            ScroreAndRank = World.Instance.GetCatchScoreAndRank();
                                            ScroreAndRank.transform.localPosition = gameObject.transform.parent.localPosition;

                                            ScroreAndRank.InitRank("T" + cross + "-" + rank);
                                            ScroreAndRank.InitScroe(string.Empty);
                                            ScroreAndRank.InitScoreHeight(height);
                                        }
                                        else
                                        {
                                            if (ScroreAndRank.gameObject.activeSelf == false)
                                            {
                                                ScroreAndRank.gameObject.SetActive(true);

                                            }
                                            ScroreAndRank.transform.localPosition = gameObject.transform.parent.localPosition;

                                            ScroreAndRank.InitRank("T" + cross + "-" + rank);
                                            ScroreAndRank.InitScroe(string.Empty);
                                            ScroreAndRank.InitScoreHeight(height);
                                        }

                                    }
                                }
                                else
                                {
                                    // In cross-server mode the panel shows no rank and uses
                                    // leftCount as the score.
                                    if (ScroreAndRank == null)
                                    {
                                        ScroreAndRank = World.Instance.GetCatchScoreAndRank();
                                        ScroreAndRank.transform.localPosition = gameObject.transform.parent.localPosition;

                                        ScroreAndRank.InitRank(string.Empty);
                                        ScroreAndRank.InitScroe(build.res.leftCount.ToString());
                                        ScroreAndRank.InitScoreHeight(height);
                                    }
                                    else
                                    {
                                        if (ScroreAndRank.gameObject.activeSelf == false)
                                        {
                                            ScroreAndRank.gameObject.SetActive(true);
                                        }
                                        ScroreAndRank.transform.localPosition = gameObject.transform.parent.localPosition;

                                        ScroreAndRank.InitRank(string.Empty);
                                        ScroreAndRank.InitScroe(build.res.leftCount.ToString());
                                        ScroreAndRank.InitScoreHeight(height);
                                    }
                                }
                            }


                            // Only a city in its level range stops the scan; an out-of-range type
                            // 5 row keeps scanning.
                            break;
                        }
                    }
                    else if (build.res.type == 4)
                    {
                        
                        // Type 4 has no break, so later type 4 rows can still set the land effect.
                        // The head uses this cell's own state.
                        ShowQijiWall();
                        // Marked as a wonder texture; no break follows, so the scan continues over
                        // later rows.
                        SetTexture(res, x, y, true, true);
                        // --如果客户端缓存没有头像，但是定时器中缓存有头像，更新UI

                        if (!string.IsNullOrEmpty(build.res.avatar) && build.res.state != 3)
                        {
                            // The head needs an avatar and a state other than 3.
                            ShowWonderHead(build.res);
                        }

                        // Lets LateUpdate move the shared wall UI to this cell.
                        isUpdateQiji = true;
                    }
                    else if (build.res.type == 100)
                    {
                        SetTexture(res, x, y);
                        DisplayName(build.res);
                        transform.localEulerAngles = new Vector3(90, 180, 0);
                       
                        SetWaterEffect(true, waterScale, build.res.type, 0, WaterPosition, Waterotation);
                        // The alliance flag uses the symbol, not a country code.
                        SetAllianceFlag(build.res.allianceSymbol);
                        break;
                    }
                    else if (build.res.type == 101)
                    {
                        // Position and shake data come from the row for wonderId, not from the
                        // scanned row; with no such row the scan continues.
                        ExlRow row = ExlDataMgr.WorldBuilding.GetRowById(build.res.wonderId);
                        if (row != null)
                        {
                            res = row.GetRowField(ExlField_WorldBuilding.Res).ToString();
                            x = (int)row.GetRowField(ExlField_WorldBuilding.X);
                            y = (int)row.GetRowField(ExlField_WorldBuilding.Y);
                            // Shake and shadow use assets named in the row; a "0" entry leaves
                            // them stopped.
                            Shake(row.GetRowField(ExlField_WorldBuilding.ShakeAsset).ToString());
                            Shadow(row.GetRowField(ExlField_WorldBuilding.ShadowShakeAsset).ToString(),
                                row.GetRowField(ExlField_WorldBuilding.ShadowRes).ToString(),
                                (float)row.GetRowField(ExlField_WorldBuilding.ShadowScale));
                            waterScale = (float)row.GetRowField(ExlField_WorldBuilding.WaterScale);
                            // Must run before the check below, because it is what stores this
                            // resource in _MinMiracle.
                            SetTexture(res, x, y);
                            DisplayName(build.res);
                            transform.localEulerAngles = new Vector3(90, 180, 0);

                            SetWaterEffect(true, waterScale, build.res.type, 0, WaterPosition, Waterotation);
                            ShowWonderBubble(build.res);

                            if (!string.IsNullOrEmpty(build.res.avatar) && _MinMiracle != null && _MinMiracle.state != 3)
                            {
                                ShowWonderHead(build.res);
                            }
                            break;
                        }

                    }
                    else if (build.res.type == 102)
                    {
                        // wonderId is turned into a building row through the world boss table;
                        // without that row nothing is drawn and the scan continues.
                        int gdId = Game.WorldBossMgr.GetGDId(build.res.wonderId);

                        int BossId = ExlField_WorldBoss.GetBossIDById(gdId);

                        int buildingid = ExlField_WorldBuilding.GetIDByBossID(BossId);

                        ExlRow row = ExlDataMgr.WorldBuilding.GetRowById(buildingid);
                        string PirateScale = string.Empty;
                        string PirateRotation = string.Empty;
                        float SacleFloat = 1.5f;

                        if (row != null)
                        {
                       
                            res = row.GetRowField(ExlField_WorldBuilding.Res).ToString();
                            x = (int)row.GetRowField(ExlField_WorldBuilding.X);
                            y = (int)row.GetRowField(ExlField_WorldBuilding.Y);
                            waterScale = (float)row.GetRowField(ExlField_WorldBuilding.WaterScale);
                            PirateScale = row.GetRowField(ExlField_WorldBuilding.PirateScale).ToString();
                            PirateRotation = row.GetRowField(ExlField_WorldBuilding.PirateRotation).ToString();
                            SacleFloat = (float)row.GetRowField(ExlField_WorldBuilding.Scale);
                            ShowWorldBossBox(build.res);

                            // ifShow false hides the static resource so only the animated model
                            // shows; the RallyPirate flag is recorded for replay.
                            SetTexture(res, x, y, false, false, false, 1.0f, 1, true);

                            // The animation takes the same resource with scale and rotation from
                            // the building row.
                            LandAnim.InitLoadAnimation(res, PirateScale, PirateRotation, SacleFloat, true);
                            LandAnim.gameObject.SetActive(true);

                            DisplayName(build.res);
                            
                            transform.localEulerAngles = new Vector3(90, 180, 0);

                            SetWaterEffect(true, waterScale, build.res.type, 0, WaterPosition, Waterotation);
                            break;

                        }
                    }
                    else if (build.res.type == 105)
                    {

                        // The model comes from the alliance boss monster row for skinId, placement
                        // from the building row; both rows must exist or the scan continues.
                        int BossId = AllianceBossMgr.GetBossIdForBossPartId(build.res.wonderId);

                        int buildingid = ExlField_WorldBuilding.GetIDByBossID(BossId);

                        ExlRow LegionBossRow =
                            ExlDataMgr.WorldBuilding.GetRowById(buildingid);

                        ExlRow MonSteRow = ExlDataMgr.AllianceBossMonster.GetRowById(build.res.skinId);
                        string PirateScale = string.Empty;
                        string PirateRotation = string.Empty;
                        float SacleFloat = 1.5f;

                        if (LegionBossRow != null && MonSteRow != null)
                        {
                            res = MonSteRow.GetRowField(ExlField_AllianceBossMonster.BossResources).ToString();
                            x = (int)LegionBossRow.GetRowField(ExlField_WorldBuilding.X);
                            y = (int)LegionBossRow.GetRowField(ExlField_WorldBuilding.Y);
                            waterScale = (float)LegionBossRow.GetRowField(ExlField_WorldBuilding.WaterScale);
                            PirateScale = LegionBossRow.GetRowField(ExlField_WorldBuilding.PirateScale).ToString();
                            PirateRotation = LegionBossRow.GetRowField(ExlField_WorldBuilding.PirateRotation).ToString();

                            SacleFloat = ExlDataExtension.GetRowFieldFloat(MonSteRow, ExlField_AllianceBossMonster.Scale);
                            
                            ShowWorldBossBox(build.res);

                            SetTexture(res, x, y, false, false, false, 1.0f, 1, true);

                            LandAnim.InitLoadAnimation(res, PirateScale, PirateRotation, SacleFloat, true);
                            LandAnim.gameObject.SetActive(true);


                            ToSetDeepSeaTexture(build);
                            ToSetBaseTexture(build);
                            DisplayName(build.res);

                            transform.localEulerAngles = new Vector3(90, 180, 0);

                            // The water effect gets no type, position or rotation here, unlike the
                            // other boss branch.
                            SetWaterEffect(true, waterScale, 0, 0, string.Empty, string.Empty);

                            break;
                        }

                       
                    }
                    else
                    {
                        // The fallback covers any other matching type and always breaks, so only
                        // the first such row is used.
                        if (build.res.type == 6)
                        {
                            UnDisplayName();
                            SetTexture(res, x, y);
                            // Type 6 has no name label and uses water scale 5 with type code 999.
                            SetWaterEffect(true, 5, 999, 0, WaterPosition, Waterotation);
                        }
                        else if (Game.CityMgr.BuildLevel(
                          BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(94).ToString()))
                        {
                            // Below the config arg 94 threshold a fixed resource replaces the
                            // row's own, with no water.
                            res = "829";
                            SetTexture(res);
                            transform.localEulerAngles = new Vector3(90, 180, 0);
                            SetWaterEffect(false);
                        }
                        else
                        {
                            // At or above the threshold the row's texture, label, water and the
                            // fixed ground resource with type 0 are drawn.
                            SetTexture(res, x, y, false, true);
                            DisplayName(build.res);
                            transform.localEulerAngles = new Vector3(90, 180, 0);
                            SetWaterEffect(true, waterScale, build.res.type, 0, WaterPosition, Waterotation);
                            SetCityLandTexture("817", 0);
                        }
                        break;
                    }
                }
            }
        }
        else if (build != null && build.Data != null && LandType == 11)
        {
            // Pirate land. Level and index come from the in-memory record or the PlayerPrefs JSON
            // when they belong to the current stronghold level and day; otherwise new values are
            // rolled and saved.
            int PirateX = -1;
            int PirateY = -1;
            UnDisplayName();
            int level = 0;
            int index = 0;
            bool nowFire = false;
            if (worldLandData != null)
            {
                // While the cooldown runs, the burning effect is shown and the stored record is
                // saved again.
                int cd = Game.PirateMgr.GetCountDown(worldLandData.xIndex, worldLandData.yIndex);

                if (cd > 0)
                {
                    worldLandData.SetPirateEffect(cd);
                    nowFire = true;
                    if (Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + "_" + build.yIndex) != null)
                    {
                        level = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + "_" + build.yIndex).Level;
                        index = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + "_" + build.yIndex).num;
                        Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, level, index, true);
                    }
                    else
                    {
                        // Without a memory record, the saved JSON under the same "Pirate{x}_{y}"
                        // key fills level and num.
                        string pirateInfo = PlayerPrefs.GetString("Pirate" + build.xIndex + "_" + build.yIndex);
                        if (!string.IsNullOrEmpty(pirateInfo))
                        {
                            Hashtable value = (Hashtable)NGUIJson.jsonDecode(pirateInfo);
                            level = Int32.Parse(value["level"].ToString());
                            index = Int32.Parse(value["num"].ToString());
                            Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, level, index, true);
                            GameDebug.Log("从新缓存一下");
                        }
                    }
                       
                }
                else
                {
                    // Without a cooldown, the manager checks the cooldown for the land coordinates
                    // and may send a message.
                    Game.PirateMgr.ContainPirateCDAndSendMessage(unit.x, unit.y);

                }


            }
            if (Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + "_" + build.yIndex) != null)
            {
                int strongholdLevel = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + "_" + build.yIndex).StrongholdLevel;
                int OpenDay = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + "_" + build.yIndex).DayTime;
                // A record from another stronghold level or day is replaced by a new roll.
                if (strongholdLevel == Game.PirateMgr.StrongHoldLevelForPirate && OpenDay == Game.PirateMgr.GetDay())
                {
                    level = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + "_" + build.yIndex).Level;
                    index = Game.PirateMgr.GetADictionary("Pirate" + build.xIndex + "_" + build.yIndex).num;
                }
                else
                {
                    level = GetPirateLevel(Game.PirateMgr.Min, Game.PirateMgr.Max);
                    index = GetPirateNum(level);
                    Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, level, index, true);
                }
              
            }
            else
            {
                
                // The stored JSON may hold level, num, StrongholdLevel and DayTime; a record
                // missing the last two is treated as stale.
                string pirateInfo = PlayerPrefs.GetString("Pirate" + build.xIndex + "_" + build.yIndex);
                if (string.IsNullOrEmpty(pirateInfo))
                {
                    level = GetPirateLevel(Game.PirateMgr.Min, Game.PirateMgr.Max);
                    index = GetPirateNum(level);
                    Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, level, index, true);
                }
                else
                {
                    Hashtable value = (Hashtable)NGUIJson.jsonDecode(pirateInfo);
                    //是否为当天的数据
                    if (value.ContainsKey("StrongholdLevel") && value.ContainsKey("DayTime"))
                    {
                        int valueStrongholdLevel = Int32.Parse(value["StrongholdLevel"].ToString());
                        int valueOpenDay = Int32.Parse(value["DayTime"].ToString());
                        if (valueStrongholdLevel == Game.PirateMgr.StrongHoldLevelForPirate && valueOpenDay == Game.PirateMgr.GetDay())
                        {
                            level = Int32.Parse(value["level"].ToString());
                            // A stored level of 0 also causes a new roll.
                            if (level == 0)
                            {
                                level =
                                    GetPirateLevel(Game.PirateMgr.Min, Game.PirateMgr.Max);
                                index = GetPirateNum(level);
                                Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, level, index, true);
                            }
                            else
                            {
                                index = Int32.Parse(value["num"].ToString());
                                // A stored num at or above PirateKinds falls back to 0: with three
                                // kinds, a stored 5 becomes 0.
                                if (index >= Game.PirateMgr.PirateKinds)
                                {
                                    //大于 随机最小
                                    index = 0;
                                }
                                Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, level, index, true);
                            }
                        }
                        else
                        {
                            
                            //次日重新计算 保存
                            level = GetPirateLevel(Game.PirateMgr.Min, Game.PirateMgr.Max);
                            index = GetPirateNum(level);
                            Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, level, index, true);
                        }
                    }
                    else
                    {
                        //计算保存
                        level = GetPirateLevel(Game.PirateMgr.Min, Game.PirateMgr.Max);
                        index = GetPirateNum(level);
                        Game.PirateMgr.SavePirateInfo(build.xIndex, build.yIndex, level, index, true);

                    }

                }
            }

            // The same bound applies to the record values taken above.
            if (index >= Game.PirateMgr.PirateKinds)
            {
                //大于 随机最小
                index = 0;
            }

            // Level 0 at this point is drawn as level 5.
            if (level == 0)
            {
                level = 5;
            }
            // The building row is picked by level and index; with no row, the pirate draws nothing
            // more.
            ExlRow Pirates = ExlField_WorldBuilding.GetPirateLine(level, index);
            string PirateScale = "0";
            string PirateRotation = "0";
            if (Pirates != null)
            {

                res = Pirates.GetRowField(ExlField_WorldBuilding.Res).ToString();
                PirateScale = Pirates.GetRowField(ExlField_WorldBuilding.PirateScale).ToString();
                PirateRotation = Pirates.GetRowField(ExlField_WorldBuilding.PirateRotation).ToString();
                Shake(Pirates.GetRowField(ExlField_WorldBuilding.ShakeAsset).ToString());

                PirateX = int.Parse(Pirates.GetRowField(ExlField_WorldBuilding.X).ToString());
                PirateY = int.Parse(Pirates.GetRowField(ExlField_WorldBuilding.Y).ToString());
                float waterScale = float.Parse(Pirates.GetRowField(ExlField_WorldBuilding.WaterScale).ToString());
                string WaterPosition = Pirates.GetRowField(ExlField_WorldBuilding.WaterPosition).ToString();
                string Waterotation = Pirates.GetRowField(ExlField_WorldBuilding.WaterRotation).ToString();

                string effectRes = Pirates.GetRowField(ExlField_WorldBuilding.EffectRes).ToString();
                float effectScale = float.Parse(Pirates.GetRowField(ExlField_WorldBuilding.EffectScale).ToString());
                float EffectX = float.Parse(Pirates.GetRowField(ExlField_WorldBuilding.EffectX).ToString());
                float EffectY = float.Parse(Pirates.GetRowField(ExlField_WorldBuilding.EffectY).ToString());
                int EffectLayer = int.Parse(Pirates.GetRowField(ExlField_WorldBuilding.EffectLayer).ToString());



                // Rally pirates use an animated model unless the game runs under the audit
                // service; other pirates use the static texture.
                if (ExlField_PirateData.IsRallyPirate(level, index)
                    && !Singleton<Game>.Instance.IfInAuditService()
                    )
                {
                    // ifShow false hides the static resource behind the animation.
                    SetTexture(res, PirateX, PirateY, false, false, false, 1.0f, 1, true);

                    // The first argument is false, so the water effect is hidden whatever the
                    // other values are.
                    SetWaterEffect(false, 5, build.res == null ? 999 : build.res.type, 0, WaterPosition, Waterotation);

                    LandAnim.InitLoadAnimation(res, PirateScale, PirateRotation, 0, false);
                    LandAnim.gameObject.SetActive(true);
                    
                    transform.localEulerAngles = new Vector3(90, 180, 0);
                }
                else
                {
                    // Static pirates face rotation (90, 0, 0) instead of the (90, 180, 0) used
                    // elsewhere.
                    SetTexture(res, PirateX, PirateY, false, true);
                    transform.localEulerAngles = new Vector3(90, 0, 0);
                    SetWaterEffect(true, waterScale, build.res == null ? 11 : build.res.type, 0, WaterPosition, Waterotation);
                    SetLandEffect(true, effectRes, effectScale, EffectX, EffectY, EffectLayer);
                }
                // nowFire is true only when the cooldown was running.
                DisplayPirateName(level, index, nowFire);
            }
        }
        else if (build != null && build.Data != null && LandType
            >= 12 && LandType <= 25)
        {
            // Land types 12..25 draw only at the anchor cell: unit (16, 32) draws, (17, 32) does
            // not. Every matching row is applied, so the last one in the table decides.
            if (unit.x % 8 == 0 && unit.y % 16 == 0)
            {
                for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
                {
                    int type = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.LandType).ToString());
                    if (type == LandType)
                    {
                        res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                        int x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                        int y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());

                        float waterScale = float.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.WaterScale).ToString());
                        string WaterPosition = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.WaterPosition).ToString();
                        string Waterotation = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.WaterRotation).ToString();
                        float landScale = float.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.LandScale).ToString());


                        SetTexture(res, x, y, false, true, false, waterScale,landScale);
                        SetWaterEffect(true, waterScale, LandType, 0, WaterPosition, Waterotation);

                    }
                }
            }
        }
        else if (build.Data != null && build.Data != null && (LandType >= 41 && LandType <= 52))
        {
            // Deep-sea types draw through SetDeepSeaTexture for each matching row and show no
            // name.
            for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
            {
                int type = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.LandType).ToString());
                if (type == LandType)
                {
                    res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                    int x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                    int y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());

                    SetDeepSeaTexture(res,WaterType,-1,-1);
                    
                }
                
            }
            UnDisplayName();
        }
        else
        {
            // Base land is picked by the water type id; a cell without land data takes the first
            // row, since the test accepts any row then.
            for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
            {
                int id = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.ID).ToString());
                float waterScale = float.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.WaterScale).ToString());
                if (build.Data == null || (build.Data != null && id == WaterType))
                {
                    res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                    int x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                    int y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());

                    // Types other than 1-4 draw their texture, with water unless the scale is 0 or
                    // -1; type 4 shows the wall, type 2 the Qiji land, and types 1 and 3 only set
                    // the rotation.
                    if (build.Data != null && LandType != 1 && LandType != 2 && LandType != 3 && LandType != 4)
                    {
                        SetTexture(res, x, y);
                        if (waterScale == 0 || waterScale== -1)
                        {
                            SetWaterEffect(false);
                        }
                        else
                        {
                            SetWaterEffect(true, waterScale, LandType);
                        }
                    }
                    else if (build.Data != null && LandType == 4)
                    {
                        ShowQijiWall();
                    }
                    else if (build.Data != null && LandType == 2)
                    {
                        SetQijiLandTexture(res);
                    }
                    int rotate = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Rotation).ToString());
                    // Rotation 1 flips the tile 180 degrees about z.
                    if (rotate == 1)
                    {
                        transform.localEulerAngles = new Vector3(90, 180, 180);
                    }
                    else
                    {
                        transform.localEulerAngles = new Vector3(90, 180, 0);
                    }

                    UnDisplayName();
                    break;
                }
            }
        }
    }
   
  
    /// <summary>
    /// The lock is pooled by World; it is hidden and released, not destroyed.
    /// </summary>
    private void RemoveLockObj()
    {
        if (LockObj != null)
        {
            if (LockObj.gameObject.activeSelf)
            {
                LockObj.gameObject.SetActive(false);
            }
            LockObj = null;
        }
    }
    /// <summary>
    /// Puts the lock overlay on again after the cross-server range changed.
    /// </summary>
    public void RefreshLockLand()
    {
        RemoveLockObj();
        ShowLockObj();
    }

    private void ShowLockObj()
    {
        // Locks only in cross-server mode, and only for cells outside Xmin..Xmax by Ymin..Ymax;
        // the bounds themselves count as inside.
        if (Game.CrossServerMgr.IsCrossServer && worldLandData != null)
        {
            if (worldLandData.Data != null)
            {
                int x = worldLandData.Data.xIndex;
                int y = worldLandData.Data.yIndex;

                if (x < Game.CrossServerMgr.Xmin || x > Game.CrossServerMgr.Xmax || y < Game.CrossServerMgr.Ymin || y > Game.CrossServerMgr.Ymax)
                {
                    CreatLockLand();
                }

            }
            else
            {
                // Without land data, the unit is derived from the parent's pixel position.
                WorldUnit unit = World.TransfromPixelToUnit(this.gameObject.transform.parent.localPosition.x, this.gameObject.transform.parent.localPosition.y);
                int x = unit.x;
                int y = unit.y;

                if (x < Game.CrossServerMgr.Xmin || x > Game.CrossServerMgr.Xmax || y < Game.CrossServerMgr.Ymin || y > Game.CrossServerMgr.Ymax)
                {
                    CreatLockLand();
                }

            }
        }
    }
    /// <summary>
    /// Reuses the held lock or takes one from World's pool, then places it at the parent's
    /// position.
    /// </summary>
    private void CreatLockLand()
    {
        if (LockObj != null)
        {
            if (LockObj.gameObject.activeSelf == false)
            {
                LockObj.gameObject.SetActive(true);
            }
            LockObj.transform.localPosition = this.gameObject.transform.parent.localPosition;
        }
        else
        {
            LockObj = World.Instance.GetLockLand();
            LockObj.transform.localPosition = this.gameObject.transform.parent.localPosition;
        }
    }

    /// <summary>
    /// Cross-server mode shows no wall. The static object is created once for all cells under
    /// World's info UI parent; each cell caches its component.
    /// </summary>
    private void ShowQijiWall()
    {
        if (Game.CrossServerMgr.IsCrossServer)
        {
            return;
        }

        if (WorldQiji != null)
        {
            WorldQiji.SetActive(true);
        }
        else
        {
            GameObject wonderQijiUI = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/WorldQiJi/WorldQiJi", false, true);
            WorldQiji = NGUITools.AddChild(World.Instance.WorldResInfoUIParent, wonderQijiUI);
        }

        if (WorldQiji != null && _worldQiji == null)
        {
            _worldQiji = WorldQiji.GetComponent<WorldQiJi>();
        }
    }

    public void PlayBossAnimation(AnimationEnum state)
    {

        // Any pending transmit data is dropped here, so SetWorldBossTransmitOverData has to be
        // called after this method for WorldBossTransmitOver to use it.
        TempWorldBossdate = null;
        if (worldLandData != null)
        {
            if (worldLandData.res != null)
            {
                // Type 105 reads animation, effect and material from the alliance boss tables by
                // skinId; other types go through the world boss id chain.
                if (worldLandData.res.type == 105)
                {
                    int BossMonsterId = worldLandData.res.skinId;
                    string MaterialString = ExlField_AllianceBossMonster.GetMeshRendererRes(BossMonsterId);
                    string AnimeRes = ExlField_AllianceBossAction.GetBossAnimation(BossMonsterId, state);
                    string bossEffect = ExlField_AllianceBossAction.GetBossEffect(BossMonsterId, state);
                    string alterDispear = ExlField_AllianceBossAction.GetAlterDispear(BossMonsterId, state);
                    int ChangeMaterial = 0;
                    // The material change value is read only for Crit and is 0 for every other
                    // state.
                    if (state == AnimationEnum.Crit)
                    {
                        ChangeMaterial = ExlField_AllianceBossAction.GetChangeMaterialWhenCrit(BossMonsterId);
                    }
                    if (LandAnim != null)
                    {
                        LandAnim.PlayBossAnimation(this, state, AnimeRes, bossEffect, alterDispear, ChangeMaterial, MaterialString);
                    }
                }
                else
                {
                    int BossMonsterId = Game.WorldBossMgr.GetGDId(worldLandData.res.wonderId);
                    string MaterialString = ExlField_WorldBoss.GetWorldBossMaterial(BossMonsterId);
                    int BosId = ExlField_WorldBoss.GetBossIDById(BossMonsterId);
                    string bossAnim = ExlField_BossAction.GetBossAnimation(BosId, state);
                    string bossEffect = ExlField_BossAction.GetBossEffect(BosId, state);
                    string alterDispear = ExlField_BossAction.GetAlterDispear(BosId, state);
                    int changMaterial = 0;
                    if (state == AnimationEnum.Crit)
                    {
                        changMaterial = ExlField_BossAction.GetChangeMaterialWhenCrit(BosId);
                    }
                    if (LandAnim != null)
                    {
                        LandAnim.PlayBossAnimation(this, state, bossAnim, bossEffect, alterDispear, changMaterial, MaterialString);
                    }
                }


            }
        }
    }
    WorldLandData TempWorldBossdate;
    /// <summary>
    /// Keeps the data that WorldBossTransmitOver redraws.
    /// </summary>
    public void SetWorldBossTransmitOverData(WorldLandData data)
    {
        TempWorldBossdate = data;
    }
    public void PlayBossIdleAnimation()
    {
        PlayBossAnimation(AnimationEnum.Idle);
    }

    /// <summary>
    /// Without pending data, only this cell's land effect is removed. With it, that data's effect
    /// is removed and its own land object is rebuilt, or this one when it has none.
    /// </summary>
    public void WorldBossTransmitOver()
    {
        if (TempWorldBossdate != null)
        {

            TempWorldBossdate.RemoveLandEffect();
        }
        else
        {
            if (worldLandData != null)
            {
                worldLandData.RemoveLandEffect();
            }
            return;
        }

        if (TempWorldBossdate != null && TempWorldBossdate.worldLandObj != null)
        {
            TempWorldBossdate.worldLandObj.SetTexture(TempWorldBossdate);

        }
        else
        {
            if (TempWorldBossdate != null)
            {

                SetTexture(TempWorldBossdate);
            }
        }
    }

    // 震动
    private void Shake(string shakeAsset)
    {

        // Empty or "0" stops the shake and resets it.
        if (string.IsNullOrEmpty(shakeAsset) || shakeAsset == "0")
        {
            if (ShakeObj == null)
            {
                return;
            }
            ShakeObj.IsShake = false;
            ShakeObj.SetInitData();
            _IsShake = false;
            return;
        }
        // The wish to shake is recorded even when no ShakeObj exists, so landObjBecameVisible
        // reads the same flag either way.
        _IsShake = true;
        if (ShakeObj == null)
        {
            return;
        }
        ShakeObj.Shake_bw(shakeAsset);
    }

    //震动
    private void Shadow(string shakeAsset,string res = "0",float scale = 0)
    {
        // Empty or "0" hides the shadow and stops its shake.
        if (string.IsNullOrEmpty(shakeAsset)||shakeAsset == "0")
        {
            if (ShadowShakeObj == null)
            {
                return;
            }
            if(ShadowObj != null)
            {
                ShadowObj.gameObject.SetActive(false);
            } 
           
            ShadowShakeObj.IsShake = false;
            ShadowShakeObj.SetInitData();
            _IsShadowShake = false;

            return;
        }
        // The shadow is created once as a child; res and scale are used only here, so later calls
        // keep the first shadow's settings.
        if (ShadowShakeObj == null)
        {
            GameObject Obj = GameAssetCache.LoadPrefab("Prefabs/World/WorldShadow", false, true) as  GameObject;
            if (Obj != null)
            {
                GameObject TempObj = NGUITools.AddChild(this.gameObject, Obj);
                ShadowObj = TempObj.GetComponent<WorldShadow>();
                if (ShadowObj != null)
                {
                    ShadowObj.InitWorldShadow(res, scale);
                    ShadowShakeObj = ShadowObj.ShakeObj;
                }
            }
        }
        if(ShadowObj != null)
        {
            ShadowObj.gameObject.SetActive(true);
        }
        
        if (ShadowShakeObj != null)
        {
            _IsShadowShake = true;
            ShadowShakeObj.Shake_bw(shakeAsset);
        }
    }
    /// <summary>
    /// True for (519, 1025), or inside x 507..518 by y 1019..1031 on the diagonals x+y of 1531,
    /// 1532, 1543, 1544 or y-x of 506, 507, 518, 519.
    /// </summary>
    private bool isGreatWall(int unitx, int unity)
    {
        
        if (unitx == 519 && unity == 1024 + 1)
        {
            return true;
        }
        if (unitx < 507 || unitx > 518 || unity < 1019 || unity > 1031)
        {
            return false;
        }
        // Example: (510, 1022) sums to 1532 and gives true; (512, 1024) sums to 1536 with
        // difference 512 and gives false.
        if ((unitx + unity == 1532) || (unitx + unity == 1531) || (unitx + unity == 1544) || (unitx + unity == 1543) || (unity - unitx == +518) || (unity - unitx == 506) || (unity - unitx == 519) || (unity - unitx == 507))
        {
            return true;
        }
        return false;
        
    }
    /// <summary>
    /// Light redraw: hides only the base and deep-sea parts and draws the base row for the stored
    /// WaterType. It does not reread types from build, so the values of the last SetTexture apply,
    /// and nothing is drawn without land data.
    /// </summary>
    public void LoadBaseWorldLandRes(WorldLandData build)
    {
        string res = string.Empty;

        worldLandData = build;
        DisBaseTexture();
        DisDeepSeaTexture();
        for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
        {
            int id = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.ID).ToString());
            if (build.Data != null && id == WaterType)
            {
                res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                int x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                int y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());

                SetTexture(res, x, y);

                int rotate = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Rotation).ToString());
                if (rotate == 1)
                {
                    transform.localEulerAngles = new Vector3(90, 180, 180);
                }
                else
                {
                    transform.localEulerAngles = new Vector3(90, 180, 0);
                }

                UnDisplayName();
                break;
            }
        }
    }
    private WorldLandObjStruct GetBaseLandStruct(int type)
    {
        WorldLandObjStruct build = null;

        // The scan does not stop at the first hit, so the last matching row wins; no match returns
        // null.
        for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
        {
            int id = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.ID).ToString());
            if (id == type)
            {
                build = new WorldLandObjStruct();
                build.res = ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Res).ToString();
                build.x = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.X).ToString());
                build.y = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Y).ToString());
                build.ro = int.Parse(ExlDataMgr.WorldLand.GetFieldByRowIndexAndFieldIndex(i, ExlField_WorldLand.Rotation).ToString());
            }
        }
        return build;
    }

    /// <summary>
    /// Weighted pick among levels min, min+1 and so on, capped at max. The weights are the
    /// comma-separated counts from the random table.
    /// </summary>
    public static int GetPirateLevel(int min, int max, bool WorldAttackData = false)
    {
        int level = 0;

        if (WorldAttackData == true)
        {
            level = ExlField_PirateRnd.GetAttackLevel();
        }
        else
        {
            string LevelPro = ExlField_PirateRnd.GetPro();
            string[] buildCount = LevelPro.Split(',');
            int totalCount = 0;
            for (int j = 0; j < buildCount.Length; j++)
            {
                totalCount += int.Parse(buildCount[j]);
            }
            // Example: weights "5,3,2" give a total of 10; a draw of 6 leaves 1 after the first
            // weight, then -2, so min+1 is returned.
            int RandValue = (int)(UnityEngine.Random.value * totalCount);
            for (int k = 0; k < buildCount.Length; k++)
            {
                RandValue -= int.Parse(buildCount[k]);
                // If Random.value is exactly 1, no weight brings the draw below zero and the final
                // cap runs with min advanced by the entry count.
                if (RandValue < 0)
                {
                    if (min < max)
                    {
                        return min;
                    }
                    else
                    {
                        return max;
                    }

                }
                // min advances once per weight passed, so weight k stands for min+k.
                min++;
            }
        }

        // Returns min when it is below max, otherwise max.
        if (min < max)
        {
            return min;
        }
        else
        {
            return max;
        }

    }

    /// <summary>
    /// Counts the pirate rows at this level and returns a random index from 0 to count-1; with no
    /// rows it returns 0.
    /// </summary>
    public static int GetPirateNum(int level)
    {
        int sum = 0;
        ExlRow row = null;

        for (int i = 0; i < ExlDataMgr.PirateData.GetRowCount(); i++)
        {
            row = ExlDataMgr.PirateData.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(ExlField_PirateData.Pirate_LV) == level)
            {
                sum++;
            }
        }

        return (int)(UnityEngine.Random.value * sum);
        
    }

    #endregion


    #region 联盟战

    /// <summary>
    /// Dispatches league buildings by type; 201 draws nothing and unknown types log an error. A
    /// missing distribution row stops at once.
    /// </summary>
    private void RefreshLeagueMiracleWorldLand(WorldLandData build, PBRss res)
    {
        ExlRow rowdata = ExlField_BuildingDistribution.GetBuildingRow(res.type, res.point);

        if (rowdata == null)
        {
            return;
        }

        string iconStr = rowdata.GetRowField(ExlField_BuildingDistribution.BuildingIcon).ToString();

        if (res.type == 200)
        {
            ShowLeagueMiracleBig(build, res, iconStr);
        }
        else if (res.type == 201)
        {

        }
        else if (res.type == 202)
        {
            ShowLeagueMiracleSmall(build, res, iconStr);
        }
        else if (res.type == 203)
        {
            ShowLeagueMiracleBuildingDefault(build, res, iconStr);
        }
        else if (res.type == 204)
        {
            ShowLeagueMiracleBuildingDefault(build, res, iconStr);
        }
        else if (res.type == 205)
        {
            ShowLeagueMiracleBuildingDefault(build, res, iconStr);
        }
        else if (res.type == 206)
        {
            ShowLeagueMiracleBuildingDefault(build, res, iconStr);
        }
        else if (res.type == 300)
        {
            ShowLeagueResourcePoint(build, res, iconStr);
        }
        else
        {
            GameDebug.LogError("==没有找到的新地块类型==" + res.type, 1);
        }
    }

    /// <summary>
    /// Shared by types 203 to 206: icon texture, deep-sea and base, name, water with scale -1 and
    /// the bubble.
    /// </summary>
    private void ShowLeagueMiracleBuildingDefault(
        WorldLandData build, PBRss res, string iconStr)
    {
        SetTexture(iconStr, -1, -1); 

        ToSetDeepSeaTexture(build);
        ToSetBaseTexture(build);
        DisplayName(build.res);

        this.transform.localEulerAngles = new Vector3(90, 180, 0);
        SetWaterEffect(true, -1, 0, 0, string.Empty, string.Empty);

        ShowWonderBubble(build.res);
    }

    /// <summary>
    /// Draws the large league building with the wall UI, placed from the distribution row for
    /// wonderId.
    /// </summary>
    private void ShowLeagueMiracleBig(
        WorldLandData build,PBRss res, string iconStr)
    {
        ToSetDeepSeaTexture(build);
        WorldUnit citypos = World.TransformLandToUnit(build.res.point.x, build.res.point.y);

        ShowQijiWall();

        // 查看数据
        ExlRow data = ExlDataMgr.BuildingDistribution.GetRowById(res.wonderId);
        if (data != null)
        {
            int x = int.Parse(data.GetRowField(ExlField_BuildingDistribution.X).ToString());
            int y = int.Parse(data.GetRowField(ExlField_BuildingDistribution.Y).ToString());

            SetTexture(iconStr, x, y);
        }
        else
        {
            // Without a row, the icon is marked as a wonder texture with no coordinates.
            SetTexture(iconStr, -1, -1, true);
        }

        SetLeagueColor(res);
        DisplayName(build.res);
    }

    /// <summary>
    /// Small league building: same placement rule as the large one, with water and a bubble instead
    /// of the wall.
    /// </summary>
    private void ShowLeagueMiracleSmall(
        WorldLandData build, PBRss res, string iconStr)
    {
        WorldUnit citypos = World.TransformLandToUnit(build.res.point.x, build.res.point.y);

        // 从表格中读取到数据
        ExlRow row = ExlDataMgr.BuildingDistribution.GetRowById(res.wonderId);
        if (row != null)
        {
            int x = int.Parse(row.GetRowField(ExlField_BuildingDistribution.X).ToString());
            int y = int.Parse(row.GetRowField(ExlField_BuildingDistribution.Y).ToString());

            SetTexture(iconStr, x, y);
        }
        else
        {
            SetTexture(iconStr, -1, -1);
        }

        ToSetDeepSeaTexture(build);
        DisplayName(build.res);

        this.transform.localEulerAngles = new Vector3(90, 180, 0);
        SetWaterEffect(true, -1, 0, 0, string.Empty, string.Empty);

        ShowWonderBubble(build.res);
        SetLeagueColor(res);
    }

    /// <summary>
    /// Resource point: deep-sea and base first, then the icon placed from the distribution row,
    /// with a fixed water scale of 0.25.
    /// </summary>
    private void ShowLeagueResourcePoint(
        WorldLandData build, PBRss res, string iconStr)
    {
        WorldUnit citypos = World.TransformLandToUnit(build.res.point.x, build.res.point.y);
        ToSetDeepSeaTexture(build);
        ToSetBaseTexture(build);

        ExlRow data = ExlDataMgr.BuildingDistribution.GetRowById(res.wonderId);
        if (data != null)
        {
            int x = int.Parse(
                data.GetRowField(ExlField_BuildingDistribution.X).ToString()
                );
            int y = int.Parse(
                data.GetRowField(ExlField_BuildingDistribution.Y).ToString()
                );

            SetTexture(iconStr, x, y);
        }
        else
        {
            SetTexture(iconStr, -1, -1);
        }

        this.transform.localEulerAngles = new Vector3(90, 180, 0);
        SetWaterEffect(true, 0.25f, 0, 0, string.Empty, string.Empty);

        SetLeagueColor(res);
        DisplayName(build.res);
    }

    private void SetLeagueColor(PBRss res)
    {
    }

    Material mat = null;
    public void SetMainTxColor(Color c)
    {
        mat.SetColor("_Color", c);
    }
    #endregion



}
