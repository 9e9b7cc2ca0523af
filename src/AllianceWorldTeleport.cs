/*
 * Lets the player drag a placement marker across the world map and, on confirm, sends an alliance
 * boss summon message for the land cell under it. InitWorldteleport anchors the panel on an origin
 * cell. On each drag step, Move turns the marker's local offset into a target cell, SetColor and
 * SetColor2 tint the Down footprint, and MoveTheWorld scrolls the map when the marker nears the
 * screen edge. SetBossInfo must run before confirming, so that TeleportOK has a monster id. It
 * also shows the boss model under BossParent and then re-initialises that object's
 * RenderQueueModifier.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class AllianceWorldTeleport : ComponentBase, IBeginDragHandler,IEndDragHandler,IDragHandler {

    /// <summary>
    /// Set in Awake, so it holds the most recently awakened panel.
    /// </summary>
    public static AllianceWorldTeleport Instance;

    public GameObject BossParent;
    public GameObject Down;
    public GameObject Target;
    public Button OkBtn;
    public Text BuyUseTitleLab;

    private Material TeleportMat;
    private Texture TeleportTx2d;
    public Canvas _canvas;
    private RectTransform dragObjRect;

    /// <summary>
    /// Origin cell passed to InitWorldteleport. Move always offsets from this cell, never from the
    /// previous target.
    /// </summary>
    private WorldUnit unit = new WorldUnit();
    /// <summary>
    /// Move divides the marker offset by twice these values, 256 with the defaults, before rounding
    /// to cells.
    /// </summary>
    private int xdistance = 128;
    private int ydistance = 128;
    /// <summary>
    /// Target cell under the marker. Each Move rebuilds it, and TeleportOK sends it.
    /// </summary>
    private WorldUnit land = new WorldUnit();
    /// <summary>
    /// Footprint tints written to the material's _Color by SetColor and SetColor2.
    /// </summary>
    private Color Green = new Color(0.0f / 255.0f, 193.0f / 255.0f, 255.0f / 255.0f, 210.0f / 255.0f);
    private Color Red = new Color(255 / 255.0f, 0 / 255.0f, 0 / 255.0f, 151 / 255.0f);
    private Color Yellow = new Color(255 / 255.0f, 163 / 255.0f, 0 / 255.0f, 255 / 255.0f);
    private Color LeagueGreen = new Color(0 / 255.0f, 255 / 255.0f, 12 / 255.0f, 210 / 255.0f);
    private int GoldCost = 0;

    /// <summary>
    /// Last marker local position handled. Drag events that leave it unchanged skip recomputation.
    /// </summary>
    private float PositionX = 0;
    private float PositionY = 0;

    private int MoveX = 21;
    private int MoveY = 8;

    /// <summary>
    /// Set only when SetColor2 tints an abyss cell Green. SetColor clears it before each check.
    /// </summary>
    private bool isinAbyss = false;
    private bool HaveItem = false;
    private bool StartMove = false;
    private RenderQueueModifier _renderModifier;
    #region 移动世界

    /// <summary>
    /// Factor from viewport offset to scroll distance in MoveTheWorld.
    /// </summary>
    private float MoveSpeed = 40;
    private float moveworldX;
    private float moveworldY;

    #endregion

    /// <summary>
    /// Caches the render queue helper on BossParent and the canvas whose rect drag points are
    /// projected into. Falls back to the first child canvas when none is assigned.
    /// </summary>
    void Awake()
    {
        Instance = this;
        _renderModifier = BossParent.GetComponent<RenderQueueModifier>();
        if (_canvas == null)
        {
            _canvas = transform.GetComponentInChildren<Canvas>();
        }
        dragObjRect = _canvas.transform as RectTransform;
    }
    /// <summary>
    /// Scratch values written by Move: XX and YY are the scaled offsets, and Sum and Cut are their
    /// rounded sum and difference.
    /// </summary>
    private float XX = 0;
    private float YY = 0;
    private int Sum = 0;
    private int Cut = 0;


    /// <summary>
    /// Blocks camera panning while dragging and projects the pointer onto the canvas plane. If the
    /// projection hits, the marker moves there. OnEndDrag re-enables panning.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        World.Instance.WorldCameraControl.CanTouchMove = false;
        Vector2 uiWorldPosition = eventData.position;
        Vector3 uiPos = new Vector3();

        bool isRect = RectTransformUtility.ScreenPointToWorldPointInRectangle(dragObjRect, uiWorldPosition, eventData.enterEventCamera, out uiPos);
        if (isRect)
        {
            Target.transform.position = uiPos;
        }
        // Exact float comparison, so work is skipped only when the local position is unchanged.
        if (Target.transform.localPosition.x == PositionX && Target.transform.localPosition.y == PositionY)
            return;
        PositionX = Target.transform.localPosition.x;
        PositionY = Target.transform.localPosition.y;
        Move();
        SetColor();
        // Runs after the tint, so any marker repositioning done here is picked up by the next drag
        // event's comparison.
        MoveTheWorld();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        World.Instance.WorldCameraControl.CanTouchMove = true;
    }
    /// <summary>
    /// SetColor sets both flags before SetColor2. SetOkBtn clears isFree for any code but 3, and
    /// isTeleport for any code but 1 or 3.
    /// </summary>
    private bool isFree = false;
    private bool isTeleport = false;
    /// <summary>
    /// Same projection as OnDrag, but writes the hit to localPosition and does not scroll the
    /// world.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        World.Instance.WorldCameraControl.CanTouchMove = false;
        Vector2 uiWorldPosition = eventData.position;
        Vector3 uiPos = new Vector3();

        bool isRect = RectTransformUtility.ScreenPointToWorldPointInRectangle(dragObjRect, uiWorldPosition, eventData.enterEventCamera, out uiPos);
        if (isRect)
        {
            Target.transform.localPosition = uiPos;
        }
        if (Target.transform.localPosition.x == PositionX && Target.transform.localPosition.y == PositionY)
            return;
        PositionX = Target.transform.localPosition.x;
        PositionY = Target.transform.localPosition.y;
        Move();
        SetColor();
    }

    /// <summary>
    /// Expects a WorldUnit; the cast throws for any other type. Places the panel at the cell's
    /// pixel position at z -3 and resets the marker to the panel centre. With a zero offset, Move
    /// gives land equal to the origin cell before the first tint.
    /// </summary>
    public void InitWorldteleport(object obj)
    {
        unit = (WorldUnit)obj;
        ResetLand();
        WorldUnit mWorldPortUnit = World.TransformLandToPixel(unit.x, unit.y);
        SetTexture(Down, "Textures/WroldLand/BaseLand/SJ-qiancheng");
        int cvbaseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);

        gameObject.transform.localPosition = new Vector3(mWorldPortUnit.x, mWorldPortUnit.y, -3);

        Target.transform.localPosition = Vector3.zero;
        PositionX = Target.transform.localPosition.x;
        PositionY = Target.transform.localPosition.y;
        Move();
        SetColor();
    }

    private void ResetLand() {
        land.x = unit.x;
        land.y = unit.y;
    }

    /// <summary>
    /// Reading .material gives this renderer its own material instance, so the texture change stays
    /// on this object.
    /// </summary>
    public void SetTexture(GameObject obj, string res = "Textures/WroldLand/BaseLand/SJ-qiancheng")
    {
        TeleportMat = obj.GetComponent<MeshRenderer>().material;
        TeleportTx2d = GameAssetCache.LoadTexture(res);
        TeleportMat.mainTexture = TeleportTx2d;
    }

    /// <summary>
    /// Measures the marker's offset from the viewport centre. Beyond a radius of 0.2 it scrolls by
    /// that offset times MoveSpeed, relative to the grandparent's local position: viewport (0.8,
    /// 0.5) gives offset 0.3 and a 12 unit shift. It then puts the marker back at the same viewport
    /// point, at z -3.
    /// </summary>
    private void MoveTheWorld()
    {
        Vector3 viwPortPos = World.Instance.WorldCamera.WorldToViewportPoint(Target.transform.position);

        moveworldX = viwPortPos.x - 0.5f;
        moveworldY = viwPortPos.y - 0.5f;
        if (Mathf.Sqrt(moveworldX * moveworldX + moveworldY * moveworldY) > 0.2)
        {
            World.Instance.GotoPixelPosition(moveworldX * MoveSpeed - this.gameObject.transform.parent.parent.localPosition.x, moveworldY * MoveSpeed - this.gameObject.transform.parent.parent.localPosition.y,false,false,false,false,0.3f);
            Vector3 temp = World.Instance.WorldCamera.ViewportToWorldPoint(viwPortPos);
            Target.transform.position = temp;
            Target.transform.localPosition = new Vector3(Target.transform.localPosition.x, Target.transform.localPosition.y, -3);
        }
    }

    /// <summary>
    /// Worked example: PositionX 300 and PositionY 100 give XX 1.171875 and YY 0.390625, so Sum is
    /// 2 and Cut is 1. MoveX is then 3 and MoveY is 1, and land becomes (unit.x + 1, unit.y - 1)
    /// because MoveX / 2 is integer division.
    /// </summary>
    public void Move()
    {
        XX = PositionX / (xdistance * 2);
        YY = PositionY / (ydistance * 2);
        Sum = Mathf.RoundToInt(XX + YY);
        Cut = Mathf.RoundToInt(XX - YY);
        MoveX = Sum + Cut;
        MoveY = Sum - Cut;
        ResetLand();
        land.y = land.y - MoveY;
        land.x = land.x + MoveX / 2;
        GameDebug.Log("MoveX" + MoveX + ", moveY :" + MoveY + " land.x : " + land.x + ",   land.y :" + land.y);
    }
    /// <summary>
    /// The player's own current point is always tinted Red with no further checks. Any other cell
    /// sets isFree and isTeleport and goes through SetColor2.
    /// </summary>
    private void SetColor()
    {
        isinAbyss = false;
        if (land.x == Singleton<Game>.Instance.ClientRoleInfo.point.x && land.y == Singleton<Game>.Instance.ClientRoleInfo.point.y)
        {
            Down.GetComponent<MeshRenderer>().material.SetColor("_Color", Red);
        }
        else
        {
            isFree = true;
            isTeleport = true;
            SetColor2(Down, land);
        }
    }
    /// <summary>
    /// Checks run in a fixed order and the first failure returns: map bounds, cross-server area,
    /// league area (Yellow), desert land, neighbouring cities, then the free-cell, own-city and
    /// no-data cases. The unit parameter hides the field, so the league checks below receive the
    /// target cell.
    /// </summary>
    private void SetColor2(GameObject obj,WorldUnit unit)
    {
        WorldUnit worldlandunit = World.TransformLandToUnit(unit.x, unit.y);
        TeleportMat = obj.GetComponent<MeshRenderer>().material;
        // Unit coordinates must lie within 0..1024 for x and 0..2048 for y.
        if (worldlandunit.x >= 1025 || worldlandunit.y >= 2049 || worldlandunit.x < 0 || worldlandunit.y < 0)
        {
            TeleportMat.SetColor("_Color", Red);
            return;
        }
        if (Game.CrossServerMgr.IsCrossServer)
        {
            if (worldlandunit.x > Game.CrossServerMgr.Xmax||worldlandunit.y >Game.CrossServerMgr.Ymax || worldlandunit.x <Game.CrossServerMgr.Xmin || worldlandunit.y <Game.CrossServerMgr.Ymin)
            {
                TeleportMat.SetColor("_Color", Red);
                return;
            }
        }
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            if (worldlandunit.x > Game.LeagueMatchMgr.MaxPoint.Unitx || worldlandunit.y > Game.LeagueMatchMgr.MaxPoint.Unity || worldlandunit.x < Game.LeagueMatchMgr.MinPoint.Unitx || worldlandunit.y < Game.LeagueMatchMgr.MinPoint.Unity)
            {
                TeleportMat.SetColor("_Color", Yellow);
                return;
            }
        }
        // temp holds the transformed land type. While a league match is joined, types matched by
        // DetailLandForLeague count as type 1.
        WorldLandData wdata = World.Instance.GetWorldLandData(worldlandunit.x, worldlandunit.y);
        byte temp = 0;
        if (wdata != null && wdata.Data != null)
        {
            temp = World.GetTransformLandType(wdata.Data.landType);
            if (Game.LeagueMatchMgr.GetJoinState() && WorldLandObj.DetailLandForLeague(temp))
            {
                temp = 1;
            }
        }
        // Desert types from LANDTYPE_DESERT_GRASS through LANDTYPE_DESERT_DARK are rejected when
        // the cell holds no object.
        if (wdata != null && wdata.res == null && wdata.Data != null && temp >= (int)MapLandType.LANDTYPE_DESERT_GRASS &&
            temp <= (int)MapLandType.LANDTYPE_DESERT_DARK)
        {
            TeleportMat.SetColor("_Color", Red);
            return;
        }
        if (ContainCity(worldlandunit))
        {
            TeleportMat.SetColor("_Color", Red);
            return;
        }
        // Free cell: no object, and either no land data or a type other than water, mountain and
        // LANDTYPE_NATURAL_LOPPER.
        if (wdata != null && wdata.res == null &&
            (wdata.Data == null || (temp != (int) MapLandType.LANDTYPE_WATER && 
                    temp != (int) MapLandType.LANDTYPE_MOUNTAIN && temp != (int) MapLandType.LANDTYPE_NATURAL_LOPPER)))
        {
            if (ContainCity(worldlandunit))
            {
                TeleportMat.SetColor("_Color", Red);
                return;
            }
            if (wdata.Data != null && temp == (int)MapLandType.LANDTYPE_NATURAL_ABYSS)
            {
                // Abyss land is refused while the OTHER_UNABLEIN buff is active.
                if (Game.BufferMgr.IsContainsBuff(BoostsEnum.OTHER_UNABLEIN))
                {
                    TeleportMat.SetColor("_Color", Red);
                    return;
                }
            }
            // Inside the league transfer area the tint is LeagueGreen, and the button code follows
            // the league state: 3 when free transfer applies, 1 when transfer is possible,
            // otherwise 2.
            if (Game.LeagueMatchMgr.GetJoinState() && Game.LeagueMatchMgr.GetTransferContain(unit))
            {
                TeleportMat.SetColor("_Color", LeagueGreen);
                if (isFree && Game.LeagueMatchMgr.GetFreeTransfer(land) && Game.LeagueMatchMgr.CanTransfer())
                {
                    SetOkBtn(3);
                }
                else if (Game.LeagueMatchMgr.CanTransfer())
                {
                    SetOkBtn(1);
                }
                else
                {
                    SetOkBtn(2);
                }
                return;
            }
            SetOkBtn(1);
            TeleportMat.SetColor("_Color", Green);
            if (wdata.Data != null && temp == (int)MapLandType.LANDTYPE_NATURAL_ABYSS)
            {
                isinAbyss = true;
            }
        }
        else if (wdata != null && wdata.res != null && wdata.res.type == (int)MapObjType.CITY && wdata.res.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            // Reached for a cell holding the player's own city. It gets the same league handling;
            // otherwise it is tinted Green without touching the button.
            if (Game.LeagueMatchMgr.GetJoinState() && Game.LeagueMatchMgr.GetTransferContain(unit))
            {
                TeleportMat.SetColor("_Color", LeagueGreen);
                if (isFree && Game.LeagueMatchMgr.GetFreeTransfer(land) && Game.LeagueMatchMgr.CanTransfer())
                {
                    SetOkBtn(3);
                }
                else if (Game.LeagueMatchMgr.CanTransfer())
                {
                    SetOkBtn(1);
                }
                else
                {
                    SetOkBtn(2);
                }
                return;
            }
            TeleportMat.SetColor("_Color", Green);
        }
        else if (wdata == null && worldlandunit.y > 0)
        {
            // Reached when no land data exists and y is above 0. It is handled like the own-city
            // case.
            if (Game.LeagueMatchMgr.GetJoinState() && Game.LeagueMatchMgr.GetTransferContain(unit))
            {
                TeleportMat.SetColor("_Color", LeagueGreen);
                if (isFree && Game.LeagueMatchMgr.GetFreeTransfer(land) && Game.LeagueMatchMgr.CanTransfer())
                {
                    SetOkBtn(3);
                }
                else if (Game.LeagueMatchMgr.CanTransfer())
                {
                    SetOkBtn(1);
                }
                else
                {
                    SetOkBtn(2);
                }
                return;
            }
            TeleportMat.SetColor("_Color", Green);
        }
        else
        {

            // Every remaining case greys the label and tints Red.
            SetOkBtn(2);
            TeleportMat.SetColor("_Color", Red);
        }
        // isFree lasts for a single evaluation.
        isFree = false;
    }

    /// <summary>
    /// Returns true when the cell lies on or past the map edge. It also returns true when any of
    /// three neighbours holds a city, an alliance boss part, or a type in
    /// TYPE_special_FIRST..TYPE_special_150 other than TYPE_SHIJIAN_1 and ROBOT_MASTER, owned by
    /// another role. R is two steps up in y; L and M depend on whether both x and y are odd.
    /// </summary>
    private bool ContainCity(WorldUnit unitland)
    {
        bool Isred = true;
        if (unitland.x <= 0 || unitland.x >= 1024 || unitland.y <= 0 || unitland.y >= 2048)
        {
            return Isred;
        }
        WorldLandData R = null;
        WorldLandData L = null;
        WorldLandData M = null;
        if (unitland.y + 2 < 2049)
        {
            R = World.Instance.GetWorldLandData(unitland.x, unitland.y + 2);
        }
        else
        {
            R = null;
            return Isred;
        }
        // For (5, 7), L and M are (3, 8) and (5, 8). For (4, 7) they are (4, 8) and (6, 8).
        if (unitland.x % 2 == 1 && unitland.y % 2 == 1 && unitland.x - 2 >= 0 && unitland.y + 1 < 2049)
        {
            L = World.Instance.GetWorldLandData(unitland.x - 2, unitland.y + 1);
            M = World.Instance.GetWorldLandData(unitland.x, unitland.y + 1);
        }
        else if (unitland.x + 2 < 1025 && unitland.y + 1 < 2049)
        {
            L = World.Instance.GetWorldLandData(unitland.x, unitland.y + 1);
            M = World.Instance.GetWorldLandData(unitland.x + 2, unitland.y + 1);
        }
        else
        {
            L = null;
            M = null;
            return Isred;
        }
        if(R != null && R.res != null)
        {
            if (R.res.type == (int)MapObjType.CITY ||
                R.res.type == (int)MapObjType.TYPE_ALLIANCE_SUMMONBOSS_PART ||
                   (R.res.type >= (int)MapObjType.TYPE_special_FIRST && R.res.type <= (int)MapObjType.TYPE_special_150 && R.res.type != (int)MapObjType.TYPE_SHIJIAN_1 && R.res.type != (int)MapObjType.ROBOT_MASTER))
            {
                if (R.res.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    Isred = true;
                    return Isred;
                }
            }
        }
        if (L != null && L.res != null)
        {
            if (L.res.type == (int)MapObjType.CITY ||
                L.res.type == (int)MapObjType.TYPE_ALLIANCE_SUMMONBOSS_PART ||
                   (L.res.type >= (int)MapObjType.TYPE_special_FIRST && L.res.type <= (int)MapObjType.TYPE_special_150 && L.res.type != (int)MapObjType.TYPE_SHIJIAN_1 && L.res.type != (int)MapObjType.ROBOT_MASTER))
            {
                if (L.res.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    Isred = true;
                    return Isred;
                }
            }
        }
        if (M != null && M.res != null)
        {
            if (M.res.type == (int)MapObjType.CITY ||
                M.res.type == (int)MapObjType.TYPE_ALLIANCE_SUMMONBOSS_PART ||
                   (M.res.type >= (int)MapObjType.TYPE_special_FIRST && M.res.type <= (int)MapObjType.TYPE_special_150 && M.res.type != (int)MapObjType.TYPE_SHIJIAN_1 && M.res.type != (int)MapObjType.ROBOT_MASTER))
            {
                if (M.res.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    Isred = true;
                    return Isred;
                }
            }
        }

        Isred = false;
        return Isred;
    }

    /// <summary>
    /// Code 3 keeps isFree; codes 1 and 3 keep isTeleport. The label turns white for 1 only while
    /// isTeleport is still set, gray for 2 and white for 3, and is left unchanged otherwise.
    /// </summary>
    public void SetOkBtn(byte temp)
    {
        if (temp != 3)
        {
            isFree = false;
        }

        if (temp != 1 && temp != 3)
        {
            isTeleport = false;
        }
        if (temp == 1 && isTeleport)
        {
            if (BuyUseTitleLab != null)
                BuyUseTitleLab.color = Color.white;
        }
        else if (temp == 2)
        {
            if (BuyUseTitleLab != null)
                BuyUseTitleLab.color = Color.gray;
        }
        else if (temp == 3)
        {
            if (BuyUseTitleLab != null)
                BuyUseTitleLab.color = Color.white;
        }
    }

    public void ClickTeleport()
    {
        this.TeleportOK(null);
    }
    /// <summary>
    /// Resolves the boss part and boss ids from the monster id stored by SetBossInfo. It sends them
    /// with the alliance id and the last computed target cell, then destroys the panel.
    /// </summary>
    void TeleportOK(object data)
    {
        int bossPartId = AllianceBossMgr.GetBossPartIdForBossMonsterId(_monsterId);
        int bossId = AllianceBossMgr.GetBossIdForBossPartId(bossPartId);
        GameSendMsg.C2SAllianceBossSummon(Game.AlliancesMgr.AllianceInfo.id, bossId, bossPartId, land.x, land.y);
        Close();
    }

    public void Close()
    {
        GameObject.Destroy(gameObject);
    }

    private int _monsterId = 0;
    /// <summary>
    /// Boss model instances keyed by prefab path, so a boss shown before is re-shown instead of
    /// reloaded.
    /// </summary>
    private Dictionary<string, GameObject> BossDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// Reads the prefab path, material path, position, rotation and Zoom scale for the monster from
    /// its table row, and hands them to SetChild.
    /// </summary>
    public void SetBossInfo(int monsterId)
    {
        _monsterId = monsterId;
        ExlRow row = ExlDataMgr.AllianceBossMonster.GetRowById(monsterId);
        string path = row.GetRowField(ExlField_AllianceBossMonster.BossResources).ToString();
        string materialpath = row.GetRowField(ExlField_AllianceBossMonster.MeshRendererRes).ToString();
        Vector3 pos;
        ExlDataExtension.GetRowFieldVector3(row, ExlField_AllianceBossMonster.XY_1, out pos);
        Vector3 rotation;
        ExlDataExtension.GetRowFieldVector3(row,ExlField_AllianceBossMonster.Rotation, out rotation);
        float scale;
        ExlDataExtension.GetRowFieldFloat(row,ExlField_AllianceBossMonster.Zoom, out scale);
        SetChild(path, materialpath, pos, rotation, scale);
    }
    GameObject TempBoss;
    /// <summary>
    /// Hides the previously shown boss, then re-shows the cached instance for path or instantiates
    /// the prefab under BossParent. A new instance gets the table scale and a fixed position and
    /// rotation, and every non-null material slot is replaced by the material at materialpath.
    /// Initial runs afterwards so RenderQueueModifier collects the new model's renderers.
    /// </summary>
    void SetChild(string path,string materialpath, Vector3 pos, Vector3 rotation, float scale)
    {
        if (TempBoss != null && TempBoss.activeSelf)
            TempBoss.SetActive(false);
        if (BossDic.ContainsKey(path))
        {
            BossDic[path].SetActive(true);
            TempBoss = BossDic[path];
        }
        else
        {
            GameObject child = GameAssetCache.LoadPrefab(path) as GameObject;
            if (child != null)
            {
                TempBoss = NGUITools.AddChild(BossParent, child);

                TempBoss.transform.localScale = new Vector3(scale, scale, scale);
                TempBoss.transform.localPosition = new Vector3(0, -10, 0);
                TempBoss.transform.localRotation = Quaternion.Euler(new Vector3(90, -180, 0));
                BossDic.Add(path, TempBoss);
                // modify material
                SkinnedMeshRenderer meshrender = GetComponentInChild<SkinnedMeshRenderer>(TempBoss);
                if (meshrender != null)
                {
                    bool isSetted = false;
                    // Slots whose source material is null stay null in ms. The array is assigned
                    // only if at least one load succeeded.
                    Material[] ms = new Material[meshrender.materials.Length];
                    for (int i = 0; i < meshrender.materials.Length; i++)
                    {
                        if (meshrender.materials[i] != null)
                        {
                            string materialName = meshrender.materials[i].name;
                            String[] strArr = materialName.Split(' ');
                            if (strArr.Length > 0) materialName = strArr[0];
                            Material mat = GameAssetCache.LoadMaterial(materialpath);
                            if (mat != null)
                            {
                                ms[i] = mat;
                                isSetted = true;
                            }
                        }
                    }
                    if (isSetted)
                    {
                        meshrender.materials = ms;
                    }
                }
            }
        }

        if (_renderModifier != null)
        {
            _renderModifier.Initial();
        }
    }
}
