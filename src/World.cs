/*
 * Server land and march messages arrive through Game events that World hooks up only while
 * enabled. OnLandReses stores each building on a cell-keyed land cache and then hands the same
 * message's marches to OnMarches, which keeps one WorldMarchMgr per march id until
 * PlayOverMarchMgr drops it. The view is a single pixel point: the Goto methods set it and shift
 * ColliderObj, and DisplayWorld turns it back into a land point to ask the server for the area
 * around it. A click records the land in data and opens one shared info circle, drawn like other
 * map objects from a per-prefab pool.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The world map of the main scene. Coordinates:
///  land  (server PBPoint): staggered rows; row y, column x;
///  unit  (map cells, 1025 x 2049): y = land row, x = 2 * land x + (row odd ? 1 : 0), so x and y have the same parity;
///  pixel: unit x * 128, unit y * 64 (a cell is a 256 x 128 diamond);
///  view  (what the player reads and types): the diamond axes, x = (ux + uy) / 2, y = (uy - ux) / 2 + 512.
/// It keeps the lands and marches the server sends (S2CWorldLandReses, S2CWorldMarches, land updates), the open
/// land info, and moves the view by moving ColliderObj (the map's drag collider) opposite to the viewed pixel.
/// </summary>
public class World : MonoBehaviour
{
    /// <summary>
    /// Set by Awake and cleared by OnDestroy only while it still points to this object, so
    /// destroying an older World never wipes a newer one.
    /// </summary>
    public static World Instance;

    /// <summary>
    /// Unit x steps by two between neighbours in a row, so these are half the diamond's size: unit
    /// (7,5) sits at pixel (896,320).
    /// </summary>
    public const int UnitPixelX = 128;
    public const int UnitPixelY = 64;
    /// <summary>
    /// Shared by the view conversion in both directions and by the mini-map pixel, so all three
    /// change together.
    /// </summary>
    public const int ViewOffset = 512;

    /// <summary>The wonder's cell, the centre of the map.</summary>
    public static WorldUnit QijiPositionUnit = new WorldUnit(WorldMarchMgr.XX, WorldMarchMgr.YY);

    public Camera WorldCamera;
    public CityCameraControl WorldCameraControl;
    public GameObject ColliderObj;
    public GameObject WorldLandParent;
    public GameObject WorldNameParent;
    public GameObject WorldNameParentUI;
    public GameObject WorldResInfoUIParent;
    public GameObject WorldEffectParent;
    /// <summary>
    /// The value "0", like an empty string, means no sound, and PlaySound then returns before
    /// loading anything.
    /// </summary>
    public string MarchSound = "0";
    public string MarchBackSound = "0";
    /// <summary>
    /// ScaleBigger and ScaleSmaller step by 1.25 from the camera's current size, and every size is
    /// clamped into MinCameraSize to MaxCameraSize.
    /// </summary>
    public float DefaultCameraSize = 5f;
    public float GuideCameraSize = 4f;
    public float MinCameraSize = 3f;
    public float MaxCameraSize = 8f;

    /// <summary>The land whose info is open.</summary>
    public WorldLandData data;
    public S2CWonderDefendInfo defendInfo;
    public long defendTargetTime;
    /// <summary>
    /// Filled from the king id event; GetWorldColor paints this role yellow.
    /// </summary>
    public long KingRoleId;
    /// <summary>
    /// Read from Game once in Awake and sent with every area request from DisplayWorld.
    /// </summary>
    public int ServerId;

    /// <summary>
    /// Keyed by Key(unit x, unit y); filled by lookups with load true and by server land updates,
    /// and emptied only by ReSetWorldLand.
    /// </summary>
    private Dictionary<int, WorldLandData> lands = new Dictionary<int, WorldLandData>();
    /// <summary>
    /// This map and marchMgrs are both keyed by march id and kept in step: OnMarches adds to both
    /// and PlayOverMarchMgr removes from both.
    /// </summary>
    private Dictionary<int, PBMarchInfo> marches = new Dictionary<int, PBMarchInfo>();
    private Dictionary<int, WorldMarchMgr> marchMgrs = new Dictionary<int, WorldMarchMgr>();
    /// <summary>
    /// The viewed map pixel; it stays (0,0) until a Goto method runs, and the current cell is
    /// recomputed from it on every query.
    /// </summary>
    private Vector2 viewPixel;
    private WorldResInfo resInfoUI;
    private WorldMiralceUI miracleUI;
    /// <summary>
    /// Prefab path to every copy made from it; an inactive copy counts as free for reuse.
    /// </summary>
    private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        Instance = this;
        ServerId = Singleton<Game>.Instance.CurrentServerId;
    }

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled world drops server updates and
        // re-enabling never adds a second handler.
        Singleton<Game>.Instance.S2CWorldLandResDataEvt += OnLandReses;
        Singleton<Game>.Instance.S2CWorldMarchDataEvt += OnMarches;
        Singleton<Game>.Instance.S2CWorldKingIDEvt += OnKingID;
        Singleton<Game>.Instance.S2CLandResChangeEvt += SetLandRes;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CWorldLandResDataEvt -= OnLandReses;
        Singleton<Game>.Instance.S2CWorldMarchDataEvt -= OnMarches;
        Singleton<Game>.Instance.S2CWorldKingIDEvt -= OnKingID;
        Singleton<Game>.Instance.S2CLandResChangeEvt -= SetLandRes;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    // ---------------------------------------------------------------- coordinates

    public static WorldUnit TransformLandToUnit(int x, int y)
    {
        // Odd rows shift one unit right: land (3,5) gives unit (7,5), while land (3,4) gives unit
        // (6,4).
        return new WorldUnit(2 * x + (y & 1), y);
    }

    public static WorldUnit TransformUnitToLand(int x, int y)
    {
        // Integer division undoes the shift: unit (7,5) gives land ((7-1)/2, 5) = (3,5); x is
        // expected to share y's parity.
        return new WorldUnit((x - (y & 1)) / 2, y);
    }

    public static WorldUnit TransformUnitToPixel(int x, int y)
    {
        return new WorldUnit(x * UnitPixelX, y * UnitPixelY);
    }

    public static WorldUnit TransformLandToPixel(int x, int y)
    {
        WorldUnit unit = TransformLandToUnit(x, y);
        return TransformUnitToPixel(unit.x, unit.y);
    }

    /// <summary>The cell whose diamond holds the pixel.</summary>
    public static WorldUnit TransfromPixelToUnit(float x, float y)
    {
        // in diamond axes every cell is a unit square: a = ux + uy, b = uy - ux, both even at a cell centre
        float fx = x / UnitPixelX, fy = y / UnitPixelY;
        // Pixel (900,330) gives fx 7.03 and fy 5.16, so a = 2*round(6.09) = 12 and b =
        // 2*round(-0.94) = -2; rounding each diamond axis to an even value picks the nearest cell
        // centre.
        int a = 2 * Mathf.RoundToInt((fx + fy) / 2f);
        int b = 2 * Mathf.RoundToInt((fy - fx) / 2f);
        // a and b are both even, so both halves are exact, and the result's x and y share parity;
        // the example above gives ((12+2)/2, (12-2)/2) = (7,5).
        return new WorldUnit((a - b) / 2, (a + b) / 2);
    }

    public static WorldUnit TransformPixelToLand(int x, int y)
    {
        WorldUnit unit = TransfromPixelToUnit(x, y);
        return TransformUnitToLand(unit.x, unit.y);
    }

    public static WorldUnit TransformUnitToViewUnit(int x, int y)
    {
        // Unit (7,5) becomes view (6, -1 + 512) = (6,511); because x and y share parity, both
        // halves are exact.
        WorldUnit view = new WorldUnit((x + y) / 2, (y - x) / 2 + ViewOffset);
        // The view values are also stored in ViewUnitx and ViewUnity, so the returned unit carries
        // them under both names.
        view.ViewUnitx = view.x;
        view.ViewUnity = view.y;
        return view;
    }

    public static WorldUnit TransformViewUnitToUnit(int x, int y)
    {
        // Inverse of the view conversion: view (6,511) gives (6-511+512, 6+511-512) = (7,5).
        return new WorldUnit(x - y + ViewOffset, x + y - ViewOffset);
    }

    public static WorldUnit TransformLandToViewUnit(int x, int y)
    {
        WorldUnit unit = TransformLandToUnit(x, y);
        return TransformUnitToViewUnit(unit.x, unit.y);
    }

    /// <summary>Pixel of the cell on the mini map, where the map's pixel range is scaled down 128 times.</summary>
    public static WorldUnit TransformUnitToPixelLittle(int x, int y)
    {
        WorldUnit pixel = TransformUnitToPixel(x, y);
        // Integer division: unit (7,5) has pixel (896,320) and becomes (7-512, 2-512) =
        // (-505,-510).
        return new WorldUnit(pixel.x / 128 - ViewOffset, pixel.y / 128 - ViewOffset);
    }

    /// <summary>Straight-line distance between two points of the same system (cells, or pixels for a march line).</summary>
    public static int GetDistance(int x1, int y1, int x2, int y2)
    {
        // Euclidean length truncated to an int, so points (1,1) apart are at distance 1 and points
        // (3,4) apart at distance 5.
        float dx = x1 - x2, dy = y1 - y2;
        return (int)Mathf.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>A cross-server map draws the decoration and pirate lands as plain sea (type 1).</summary>
    public static byte GetTransformLandType(byte landType)
    {
        // The null checks make this usable before the cross-server manager exists; in that case
        // the type comes back unchanged.
        if (Game.CrossServerMgr != null && Game.CrossServerMgr.IsCrossServer && WorldLandObj.DetailLandForCrossServer(landType))
        {
            return 1;
        }
        return landType;
    }

    /// <summary>The wonder's state is shown live only while the wonder war runs.</summary>
    public static bool IsUpdateMiracle()
    {
        // Any missing manager or wonder data counts as not running.
        return Game.MiracleMgr != null && Game.MiracleMgr.MriacleWorld != null && Game.MiracleMgr.MriacleWorld.state == (int)PBWonderStateType.WST_RUNNING;
    }

    // ---------------------------------------------------------------- lands

    private static int Key(int x, int y)
    {
        // Unit (7,5) gives 7*4096+5 = 28677; keys stay distinct only while y is below 4096.
        return x * 4096 + y;
    }

    /// <summary>The land at the cell; with load false only a land already known (loaded or sent by the server).</summary>
    public WorldLandData GetWorldLandData(int x, int y, bool load = true)
    {
        // Out-of-range cells give null even with load true, so nothing is cached for them.
        if (x < 0 || y < 0 || x >= WorldLandDataLoad.worldLandUnitWidthTotalCount || y >= WorldLandDataLoad.worldLandUnitHeightTotalCount)
        {
            return null;
        }
        WorldLandData land;
        if (lands.TryGetValue(Key(x, y), out land))
        {
            return land;
        }
        if (!load)
        {
            return null;
        }
        // A cell never seen before is built from the local map data and cached, so later calls
        // return the same object.
        return NewLand(x, y);
    }

    private WorldLandData NewLand(int x, int y)
    {
        WorldLandData land = new WorldLandData();
        // Local map data only; the server's building, if there is one, is attached later as res.
        land.Data = Singleton<WorldLandDataLoad>.Instance.LoadLandData(x, y);
        land.xIndex = (short)x;
        land.yIndex = (short)y;
        // Overwrites any entry at the key, which is why both callers check the cache first.
        lands[Key(x, y)] = land;
        return land;
    }

    private void OnLandReses(S2CRsses reses)
    {
        // Lands are updated first, then the same message's marches.
        foreach (PBRss rss in reses.rsses)
        {
            SetLandRes(rss);
        }
        OnMarches(reses);
    }

    private void SetLandRes(PBRss rss)
    {
        if (rss == null || rss.point == null)
        {
            return;
        }
        // Server points are land coordinates, while the cache is keyed by unit coordinates.
        WorldUnit unit = TransformLandToUnit(rss.point.x, rss.point.y);
        WorldLandData land;
        if (!lands.TryGetValue(Key(unit.x, unit.y), out land))
        {
            // A land never looked up is created here so that its building is not dropped.
            land = NewLand(unit.x, unit.y);
        }
        // Replaces any earlier building on the land.
        land.res = rss;
    }

    public void RemoveBuildLandData(PBPoint point, bool self)
    {
        if (point == null)
        {
            return;
        }
        WorldUnit unit = TransformLandToUnit(point.x, point.y);
        WorldLandData land;
        if (lands.TryGetValue(Key(unit.x, unit.y), out land))
        {
            // Only the building is cleared; the land stays cached with its map data.
            land.res = null;
            if (data == land)
            {
                // Otherwise the open circle would still show the removed building.
                CloseLandInfoCircle();
            }
        }
    }

    /// <summary>The state of the land's building; 0 where nothing stands.</summary>
    public int GetPBRssState(PBPoint point)
    {
        WorldUnit unit = TransformLandToUnit(point.x, point.y);
        // With load false, asking about an unknown land creates nothing and answers 0.
        WorldLandData land = GetWorldLandData(unit.x, unit.y, false);
        return land != null && land.res != null ? land.res.state : 0;
    }

    /// <summary>When the land's state ends (server time, ms): its targetTime is counted in seconds from curTime.</summary>
    public long GetTargetTimeForPBRss(PBRss rss)
    {
        // curTime 1000000 and targetTime 30 give 1000000 + 30000 = 1030000.
        return rss.curTime + rss.targetTime * 1000L;
    }

    public bool IsMyWorldLandInSenLin(int x, int y)
    {
        WorldUnit unit = TransformLandToUnit(x, y);
        // With load true, a land not yet cached is created from map data before the check.
        WorldLandData land = GetWorldLandData(unit.x, unit.y);
        // The cross-server mapping runs first, so a land drawn as plain sea (1) never counts as
        // type 3.
        return land != null && land.Data != null && GetTransformLandType(land.Data.landType) == 3;
    }

    /// <summary>Hides the info of the other lands that a city covers (the three cells above it).</summary>
    public void DetailOtherLands(WorldUnit citypos)
    {
        // City unit (10,20) hides (9,19), (11,19) and (10,18).
        WorldUnit[] others = { new WorldUnit(citypos.x - 1, citypos.y - 1), new WorldUnit(citypos.x + 1, citypos.y - 1), new WorldUnit(citypos.x, citypos.y - 2) };
        foreach (WorldUnit u in others)
        {
            // With load false, only lands already cached and drawn are hidden.
            WorldLandData land = GetWorldLandData(u.x, u.y, false);
            if (land != null && land.worldLandObj != null)
            {
                land.worldLandObj.gameObject.SetActive(false);
            }
        }
    }

    public void ReSetWorldLand()
    {
        // Closing first clears data, which would otherwise keep pointing at a land dropped by the
        // Clear.
        CloseLandInfoCircle();
        lands.Clear();
        // The view stays where it is; the cache refills from the server's answer and from later
        // lookups.
        DisplayWorld();
    }

    /// <summary>Asks the server for the lands and marches around the viewed cell.</summary>
    public void DisplayWorld()
    {
        // The viewed pixel is snapped to a cell and then turned into the server's land point.
        WorldUnit land = TransformUnitToLand(GetCurrentUnitX(), GetCurrentUnitY());
        GameSendMsg.GetWorldBuildLandData(land.x, land.y, 8, 16, ServerId);
    }

    public void SetSendToGetRes()
    {
        DisplayWorld();
    }

    public void RefreshLockLandForRange()
    {
        foreach (WorldLandData land in lands.Values)
        {
            // Only lands that already have a map object are refreshed.
            if (land.worldLandObj != null)
            {
                land.worldLandObj.RefreshLockLand();
            }
        }
    }

    // ---------------------------------------------------------------- marches

    private void OnMarches(S2CRsses reses)
    {
        foreach (PBMarchInfo march in reses.marches)
        {
            // A repeated march id replaces the cached info, and its existing manager is reused
            // rather than created again.
            marches[march.marchId] = march;
            WorldMarchMgr mgr;
            if (!marchMgrs.TryGetValue(march.marchId, out mgr))
            {
                mgr = new WorldMarchMgr();
                marchMgrs[march.marchId] = mgr;
            }
            mgr.myMarch = march;
            mgr.marchType = march.marchType;
            mgr.marchState = march.state;
            // Without both parents nothing is drawn, but the march is still cached and its manager
            // updated.
            if (WorldLandParent != null && WorldEffectParent != null)
            {
                mgr.WorldMarchExecute(WorldEffectParent, WorldLandParent, march);
            }
        }
    }

    public PBMarchInfo GetCachedMarchByID(int marchId)
    {
        PBMarchInfo march;
        return marches.TryGetValue(marchId, out march) ? march : null;
    }

    /// <summary>A march whose target is the land; state 0 takes any state.</summary>
    public PBMarchInfo GetCachedMarchByIndex(int x, int y, int state)
    {
        foreach (PBMarchInfo march in marches.Values)
        {
            // Dictionary order is unspecified, so when several marches share a target, which one
            // comes back is not fixed.
            if (march.target != null && march.target.x == x && march.target.y == y && (state == 0 || march.state == state))
            {
                return march;
            }
        }
        return null;
    }

    public WorldMarchMgr GetWorldMarchMgr(int marchId)
    {
        WorldMarchMgr mgr;
        return marchMgrs.TryGetValue(marchId, out mgr) ? mgr : null;
    }

    public WorldMarchMgr GetWorldMarchMgrByRallyID(int rallyId)
    {
        foreach (WorldMarchMgr mgr in marchMgrs.Values)
        {
            if (mgr.myMarch != null && mgr.myMarch.rallyId == rallyId)
            {
                return mgr;
            }
        }
        return null;
    }

    /// <summary>A march item whose move has ended: its manager stops and is forgotten.</summary>
    public void PlayOverMarchMgr(WorldMarchItem item)
    {
        // -1 marks no match, so a negative march id is never removed.
        int done = -1;
        foreach (KeyValuePair<int, WorldMarchMgr> pair in marchMgrs)
        {
            if (pair.Value.myMarch != null && item.myMarch != null && pair.Value.myMarch.marchId == item.myMarch.marchId)
            {
                done = pair.Key;
                pair.Value.WolrdMarchStop();
            }
        }
        // Removal waits until after the loop because changing a Dictionary while enumerating it
        // throws.
        if (done >= 0)
        {
            marchMgrs.Remove(done);
            // Both maps are keyed by march id, so both drop the same entry.
            marches.Remove(done);
        }
    }

    public Color GetWorldMarchLineColor(long roleId, bool isRally, bool isAttackMe, bool visable)
    {
        // Own marches are green, marches attacking the player red and all others white; a march
        // that is not visible keeps its colour at 30% alpha.
        Color c = roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id ? Color.green : (isAttackMe ? Color.red : Color.white);
        c.a = visable ? 1f : 0.3f;
        return c;
    }

    public Color GetWorldColor(long roleId)
    {
        if (roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            return Color.green;
        }
        // The roleId > 0 test keeps a king id still at its default 0 from colouring role 0 yellow.
        return roleId > 0 && roleId == KingRoleId ? Color.yellow : Color.white;
    }

    private void OnKingID(long kingId)
    {
        KingRoleId = kingId;
    }

    public void PlayMarchSound(WorldMarchEnum type)
    {
        PlaySound(MarchSound);
    }

    public void PlayMarchBackSound()
    {
        PlaySound(MarchBackSound);
    }

    private void PlaySound(string sound)
    {
        // Both sound fields default to "0", so marches stay silent until a sound name is set.
        if (string.IsNullOrEmpty(sound) || sound == "0" || BackSoundMgr.Instance == null)
        {
            return;
        }
        AudioClip clip = GameAssetCache.LoadAudioClip(sound, ExlField_FunctionSound.GetSoundLanguage(sound));
        if (clip != null)
        {
            // PlayOneShot lets several march sounds overlap on the one source.
            BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
        }
    }

    // ---------------------------------------------------------------- view

    public int GetCurrentUnitX()
    {
        // Each call snaps viewPixel again; X and Y use the same conversion, so together they name
        // one cell.
        return TransfromPixelToUnit(viewPixel.x, viewPixel.y).x;
    }

    public int GetCurrentUnitY()
    {
        return TransfromPixelToUnit(viewPixel.x, viewPixel.y).y;
    }

    public void GotoPixelPosition(float x, float y, bool showEffect = false, bool blink = false, bool load = false, bool tween = false, float time = 0.3f)
    {
        // viewPixel is set before DisplayWorld runs, because that request reads the current cell
        // from it.
        viewPixel = new Vector2(x, y);
        if (ColliderObj != null)
        {
            Vector3 p = ColliderObj.transform.localPosition;
            // The collider moves opposite to the target: viewing pixel (896,320) puts it at
            // (-896,-320), keeping its z.
            ColliderObj.transform.localPosition = new Vector3(-x, -y, p.z);
        }
        if (load)
        {
            DisplayWorld();
        }
    }

    public void GotoPositionByUnit(int x, int y, bool showEffect = false, bool blink = false, float time = 0.3f)
    {
        WorldUnit pixel = TransformUnitToPixel(x, y);
        // Moving by cell always asks the server for the area around the new view.
        GotoPixelPosition(pixel.x, pixel.y, showEffect, blink, true, false, time);
    }

    public void GotoPositionByLand(int x, int y)
    {
        WorldUnit unit = TransformLandToUnit(x, y);
        GotoPositionByUnit(unit.x, unit.y);
    }

    public void GotoMyPosition()
    {
        PBPoint point = Singleton<Game>.Instance.ClientRoleInfo.point;
        // Without a city point the view does not move.
        if (point != null)
        {
            GotoPositionByLand(point.x, point.y);
        }
    }

    public void OnGotoQiji()
    {
        GotoPositionByUnit(QijiPositionUnit.x, QijiPositionUnit.y);
    }

    /// <summary>The distance mark shows while the view is away from the own city.</summary>
    public bool ifShowDis()
    {
        PBPoint point = Singleton<Game>.Instance.ClientRoleInfo.point;
        if (point == null)
        {
            return false;
        }
        WorldUnit my = TransformLandToUnit(point.x, point.y);
        // Any other cell is at least distance 1 after truncation, so this is true whenever the
        // view is off the city's own cell.
        return GetDistance(my.x, my.y, GetCurrentUnitX(), GetCurrentUnitY()) > 0;
    }

    public void ShowEffectWhenMoveEnd(WorldUnit unit, bool blink)
    {
        // Moves and reloads first, then makes the target land blink.
        GotoPositionByUnit(unit.x, unit.y, true, blink);
        if (blink)
        {
            WorldLandObj.SetBlink(unit.x, unit.y);
        }
    }

    public void ScaleBigger()
    {
        // A smaller orthographic size zooms in: 5 becomes 4 here, while ScaleSmaller turns 5 into
        // 6.25; with the default limits both clamp to 3 to 8.
        SetCameraOrthographicSize(WorldCamera != null ? WorldCamera.orthographicSize / 1.25f : DefaultCameraSize);
    }

    public void ScaleSmaller()
    {
        SetCameraOrthographicSize(WorldCamera != null ? WorldCamera.orthographicSize * 1.25f : DefaultCameraSize);
    }

    public void SetCameraSize()
    {
        SetCameraOrthographicSize(DefaultCameraSize);
    }

    public void SetCameraSizeForGuide()
    {
        SetCameraOrthographicSize(GuideCameraSize);
    }

    private void SetCameraOrthographicSize(float size)
    {
        if (WorldCamera != null)
        {
            // Without a camera, every size request does nothing.
            WorldCamera.orthographicSize = Mathf.Clamp(size, MinCameraSize, MaxCameraSize);
        }
    }

    // ---------------------------------------------------------------- land info

    public void OnClick(WorldLandData land)
    {
        data = land;
        if (land != null && land.res != null && land.res.point != null)
        {
            // Only a land whose building has a point asks the server for details; the circle opens
            // at once with what is cached.
            GameSendMsg.GetWorldBuildLandInfo(land.res.point.x, land.res.point.y);
        }
        // A null land still opens the circle, with no land and no building.
        AddWorldRseInfoObj(land, land != null ? land.res : null, null, true);
    }

    public void ClickSeaLand(WorldLandData land)
    {
        OnClick(land);
    }

    public bool IsResInfoUIOpen
    {
        // Counts as open only while the pooled object is active.
        get { return resInfoUI != null && resInfoUI.gameObject.activeSelf; }
    }

    public bool IsMiracleUIOpen
    {
        get { return miracleUI != null && miracleUI.gameObject.activeSelf; }
    }

    public WorldResInfo GetWorldResInfoUI()
    {
        return resInfoUI;
    }

    /// <summary>Opens the info circle of a land (or of a wonder, when wonderInfo is given) over the cell x, y.</summary>
    public void AddWorldRseInfoObj(WorldLandData land, PBRss res, S2CWonderInfo wonderInfo, bool show, int x = -1, int y = -1)
    {
        data = land;
        if (resInfoUI == null)
        {
            // Taken from the pool once, then reused for every land.
            GameObject go = GetPooled("Prefabs/World/WorldResInfo", WorldResInfoUIParent);
            resInfoUI = go != null ? go.GetComponent<WorldResInfo>() : null;
        }
        if (resInfoUI == null)
        {
            // A missing prefab leaves nothing to show, but data still names the land.
            return;
        }
        // Shown or hidden before it is filled, so a hidden circle is still initialised.
        resInfoUI.gameObject.SetActive(show);
        // Wonder info takes priority over the land's building.
        if (wonderInfo != null)
        {
            resInfoUI.InitWonder(wonderInfo);
        }
        else
        {
            resInfoUI.InitResInfo(land, res);
        }
        // The -1 defaults keep the circle where it was; x and y are unit coordinates, so unit
        // (7,5) places it at (896,320).
        if (x >= 0 && y >= 0)
        {
            WorldUnit pixel = TransformUnitToPixel(x, y);
            WorldResInfoUISetPos(new Vector3(pixel.x, pixel.y, 0f));
        }
    }

    public void WorldResInfoUISetPos(Vector3 pos)
    {
        if (resInfoUI != null)
        {
            resInfoUI.transform.localPosition = pos;
        }
    }

    public void WorldMiralaceUISetPos(Vector3 pos)
    {
        if (miracleUI == null)
        {
            // Created from the pool on first use and kept after that; every call shows it.
            GameObject go = GetPooled("Prefabs/World/WorldMiralceUI", WorldResInfoUIParent);
            miracleUI = go != null ? go.GetComponent<WorldMiralceUI>() : null;
        }
        if (miracleUI != null)
        {
            miracleUI.gameObject.SetActive(true);
            miracleUI.transform.localPosition = pos;
        }
    }

    public void SetWorldRseInfoObjBtn(bool enable)
    {
        if (resInfoUI != null)
        {
            // Inactive children are included, so buttons that are hidden now are switched too.
            foreach (BoxCollider box in resInfoUI.GetComponentsInChildren<BoxCollider>(true))
            {
                box.enabled = enable;
            }
        }
    }

    public void CloseLandInfoCircle()
    {
        // Clears the open land and hides the circle; the wonder UI is left as it is.
        data = null;
        NullLandSetFalse();
    }

    public void NullLandSetFalse()
    {
        if (resInfoUI != null)
        {
            resInfoUI.gameObject.SetActive(false);
        }
    }

    public void NullMiracleUISetFlaset()
    {
        if (miracleUI != null)
        {
            miracleUI.gameObject.SetActive(false);
        }
    }

    public void NullMinMiracleUISetFalse()
    {
        List<GameObject> list;
        // Hides every pooled copy of that prefab, and does nothing if none was ever made.
        if (pools.TryGetValue("Prefabs/World/WorldMinMiracleUI", out list))
        {
            foreach (GameObject go in list)
            {
                go.SetActive(false);
            }
        }
    }

    public void ShowFreeRepairFinger()
    {
        // The finger is shown under the info-circle parent, and no reference to it is kept here.
        GetPooled("Prefabs/Guide/GuideFinger", WorldResInfoUIParent);
    }

    // ---------------------------------------------------------------- pooled map objects

    /// <summary>A free (inactive) copy of the prefab under the parent, else a new one; null when the prefab is missing.</summary>
    private GameObject GetPooled(string path, GameObject parent)
    {
        List<GameObject> list;
        // Each prefab path has its own list; copies under different parents share it, and a reused
        // copy keeps the parent it was made under.
        if (!pools.TryGetValue(path, out list))
        {
            list = new List<GameObject>();
            pools[path] = list;
        }
        foreach (GameObject go in list)
        {
            // A destroyed copy compares equal to null in Unity and is passed over; the chosen copy
            // is activated before it is returned, so it is no longer free.
            if (go != null && !go.activeSelf)
            {
                go.SetActive(true);
                return go;
            }
        }
        GameObject prefab = GameAssetCache.LoadPrefab(path, false, true, true) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        // A new copy goes under the given parent, or under this object when none is set, and joins
        // the pool.
        GameObject obj = NGUITools.AddChild(parent != null ? parent : gameObject, prefab);
        list.Add(obj);
        return obj;
    }

    private T GetPooled<T>(string path, GameObject parent) where T : Component
    {
        GameObject go = GetPooled(path, parent);
        // Null when either the prefab or the component is missing.
        return go != null ? go.GetComponent<T>() : null;
    }

    public WorldLandName GetCacheWorldLandName()
    {
        return GetPooled<WorldLandName>("Prefabs/World/WorldLandName", WorldNameParent);
    }

    public GameObject GetCacheWorldCountryFlag()
    {
        return GetPooled("Prefabs/World/WorldCountryFlag", WorldNameParent);
    }

    public GameObject GetCacheWorldAllianceFlag()
    {
        return GetPooled("Prefabs/World/WorldAllianceFlag", WorldNameParent);
    }

    public LockLandPrefab GetLockLand()
    {
        return GetPooled<LockLandPrefab>("Prefabs/World/LockLand", WorldLandParent);
    }

    public WorldCrossServerScoreAndRank GetCatchScoreAndRank()
    {
        return GetPooled<WorldCrossServerScoreAndRank>("Prefabs/World/WorldCrossServerScoreAndRank", WorldNameParent);
    }

    public WorldBossCollider GetCatchWorldBossCollider()
    {
        return GetPooled<WorldBossCollider>("Prefabs/World/WorldBossCollider", WorldLandParent);
    }

    public GameObject AddLine()
    {
        return GetPooled("Prefabs/World/WorldMarchLine", WorldEffectParent);
    }

    public WorldMarchItem AddMarchAnimation(string res)
    {
        return GetPooled<WorldMarchItem>(res, WorldEffectParent);
    }

    public void AddMarchInfoObj(GameObject item, PBMarchInfo march, int type)
    {
        // If the circle is showing, the pool hands out another copy, and resInfoUI follows that
        // copy from then on.
        WorldResInfo info = GetPooled<WorldResInfo>("Prefabs/World/WorldResInfo", WorldResInfoUIParent);
        if (info != null)
        {
            resInfoUI = info;
            info.SetMarchInfo(march);
            info.transform.localPosition = item.transform.localPosition;
        }
    }

    public void AddPVEAttackInfo(GameObject item, S2CPirate pirate, int type)
    {
        // The same pooled circle swap as AddMarchInfoObj, placed on the attack item.
        WorldResInfo info = GetPooled<WorldResInfo>("Prefabs/World/WorldResInfo", WorldResInfoUIParent);
        if (info != null)
        {
            resInfoUI = info;
            info.transform.localPosition = item.transform.localPosition;
        }
    }
}
