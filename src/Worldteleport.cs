/*
 * Runs a relocation picker on the world map. InitWorldteleport places the panel over a land unit.
 * As Target is dragged, Move snaps a four-tile footprint (land, Leftland, Rightland, Upland) to
 * the land grid. SetColor then tints each tile marker Green or Red after checking bounds,
 * cross-server limits, land type and nearby cities, and any Red tile disables the OK button.
 * MoveTheWorld pans the world when Target drifts more than 0.2 from the viewport centre. The
 * button shows either the owned count of item 34 or its gold price. ClickTeleport checks gold and
 * asks for confirmation, then ConfirmTeleport sends C2STeleport for land and destroys the panel.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
public class Worldteleport : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Static handle, set in Awake to the most recently woken panel.
    /// </summary>
    public static Worldteleport Instance;
    public GameObject Left, Right, Up, Down, MainCity, Target;
    public Button OkBtn;
    public GameObject TransObj;
    public Text TransOwnTitle;
    public Text TransOwnNum;
    public GameObject BuyUseObj;
    public RawImage OKItem;
    public Text BuyUseTitleLab;
    public Text BuyUseItemNum;
    public RawImage OkGold;
    public Canvas _canvas;
    /// <summary>
    /// The Canvas rect whose plane the drag handlers project pointer positions onto.
    /// </summary>
    private RectTransform dragObjRect;

    private Material TeleportMat;
    private Texture TeleportTx2d;
    private bool Canmove;
    private int GoldCost;
    /// <summary>
    /// Land coordinates the panel was opened on. ResetLand rebuilds the footprint from it on every
    /// Move.
    /// </summary>
    WorldUnit unit = new WorldUnit();
    private float PositionX;
    private float PositionY;
    /// <summary>
    /// Move divides pixel offsets by twice these values, so one land step spans 256 pixels on each
    /// axis.
    /// </summary>
    int xdistance = 128;
    int ydistance = 128;
    int MoveX;
    int MoveY;
    /// <summary>
    /// The footprint in land coordinates. land is the tile ConfirmTeleport sends and the Down
    /// marker shows. Left, Right and Up are judged with it.
    /// </summary>
    WorldUnit land = new WorldUnit();
    WorldUnit Upland = new WorldUnit();
    WorldUnit Leftland = new WorldUnit();
    WorldUnit Rightland = new WorldUnit();
    /// <summary>
    /// Set by SetColor2 when a Green tile has land type 2, and it switches the confirmation text in
    /// ClickTeleport2.
    /// </summary>
    bool isinAbyss = false;
    bool HaveItem;
    bool StartMove;
    private string _CurrMainCityResId;

    private ResourceMgr _resMgr;
    /// <summary>
    /// Tints written to each marker material's _Color property.
    /// </summary>
    Color Green = new Color(0f, 192f / 255f, 1f, 210f / 255f);
    Color Red = new Color(1f, 0f, 0f, 151f / 255f);
    Color Yellow = new Color(1f, 163f / 255f, 0f, 1f);
    private float moveworldX, moveworldY;
    private float XX, YY;
    private int Sum, Cut;
    /// <summary>
    /// Pan scale used by MoveTheWorld. For example, a viewport offset of 0.3 contributes 12 before
    /// the grandparent's local position is subtracted.
    /// </summary>
    private float MoveSpeed = 40;
    void Awake()
    {
        Instance = this;

        // Falls back to the first child Canvas. Both drag handlers need dragObjRect for
        // ScreenPointToWorldPointInRectangle.
        if (_canvas == null)
        {
            _canvas = transform.GetComponentInChildren<Canvas>();
        }
        dragObjRect = _canvas.transform as RectTransform;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Set on every drag event so the world camera does not scroll under the drag. OnEndDrag
        // and Close set it back.
        World.Instance.WorldCameraControl.CanTouchMove = false;
        Vector2 pos = eventData.position;
        Vector3 worldpos = new Vector3();
        bool isRect = RectTransformUtility.ScreenPointToWorldPointInRectangle(dragObjRect, pos, eventData.enterEventCamera, out  worldpos);
        if (isRect)
        {
            Target.transform.position = worldpos;
        }
        // Repeated events at the same local position return early, so the footprint, colours and
        // panning are only recomputed when Target actually moved.
        if (Target.transform.localPosition.x == PositionX)
        {
            if (Target.transform.localPosition.y == PositionY)
            {
                return;
            }
        }
        PositionX = Target.transform.localPosition.x;
        PositionY = Target.transform.localPosition.y;
        Move();
        SetColor();
        // Panning runs last and may reposition Target. The next drag event recomputes the
        // footprint from there.
        MoveTheWorld();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        World.Instance.WorldCameraControl.CanTouchMove = true;
    }

    /// <summary>
    /// Does the same projection and footprint update as OnDrag, without panning the world.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        World.Instance.WorldCameraControl.CanTouchMove = false;
        Vector2 pos = eventData.position;
        Vector3 worldpos = new Vector3();
        bool isRect = RectTransformUtility.ScreenPointToWorldPointInRectangle(dragObjRect, pos, eventData.enterEventCamera, out  worldpos);
        if (isRect)
        {
            Target.transform.localPosition = worldpos;
        }
        if (Target.transform.localPosition.x == PositionX)
        {
            if (Target.transform.localPosition.y == PositionY)
            {
                return;
            }
        }
        PositionX = Target.transform.localPosition.x;
        PositionY = Target.transform.localPosition.y;
        Move();
        SetColor();
    }
    public void InitWorldteleport(object obj)
    {
        // obj must be a WorldUnit, or the cast throws.
        unit = (WorldUnit)obj;
        ResetLand();
        WorldUnit _unit = World.TransformLandToPixel(unit.x, unit.y);
        SetTexture(Left, "Textures/WroldLand/BaseLand/SJ-qiancheng");
        SetTexture(Right, "Textures/WroldLand/BaseLand/SJ-qiancheng");
        SetTexture(Up, "Textures/WroldLand/BaseLand/SJ-qiancheng");
        SetTexture(Down, "Textures/WroldLand/BaseLand/SJ-qiancheng");
        int mainLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        // SetMainCity parses this id with int.Parse, so it must be an integer string.
        _CurrMainCityResId = ExlField_WorldBuilding.GetBuildingResByTypeAndLevel(5, mainLevel);
        SetMainCity(MainCity, _CurrMainCityResId);
        MainCity.transform.localScale = new Vector3(27, 27, 27);
        // The panel sits at the unit's pixel position with z -3.
        gameObject.transform.localPosition = new Vector3(_unit.x, _unit.y, -3);
        // Seeds the last-seen position so a first drag event at the same spot returns early.
        PositionX = Target.transform.localPosition.x;
        PositionY = Target.transform.localPosition.y;
        Move();
        SetColor();
        SetOkBtn();
    }

    /// <summary>
    /// Looks up the first inventory entry with item id 34. A count of 0, or no entry at all, shows
    /// the buy panel priced at that item's Cost field. Otherwise the panel shows the owned count.
    /// ClickTeleport later reads BuyUseObj's active state to decide whether gold is needed.
    /// </summary>
    void SetOkBtn()
    {
        int CountOfItems = 0;
        foreach (net_pb.PBItem pb in Game.ItemsMgr.ItemAllList)
        {
            if (pb.item_id == 34)
            {
                CountOfItems = pb.num;
                break;
            }
        }
        if (CountOfItems == 0)
        {
            TransObj.SetActive(false);
            BuyUseObj.SetActive(true);
            ExlRow item = ExlDataMgr.Item.GetRowById(34);
            if (item != null)
            {
                GoldCost = (int)item.GetRowField(ExlField_Item.Cost);
                BuyUseItemNum.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
            }
            BuyUseTitleLab.text = ExlDataMgr.GetText(201);
        }
        else
        {
            TransObj.SetActive(true);
            BuyUseObj.SetActive(false);
            TransOwnNum.text = ExlDataMgr.GetText(1312) + CountOfItems;
            TransOwnTitle.text = ExlDataMgr.GetText(3906);
        }
    }
    /// <summary>
    /// Rebuilds the unshifted footprint from unit. Left and Right are at y-1 and Up at y-2, and the
    /// parity of y picks the x offset. For example, unit (10,6) gives Left (9,5), Right (10,5) and
    /// Up (10,4). Unit (10,7) gives Left (10,6), Right (11,6) and Up (10,5).
    /// </summary>
    void ResetLand()
    {
        land.x = unit.x;
        land.y = unit.y;
        Leftland.x = unit.x;
        Leftland.y = unit.y;
        Rightland.x = unit.x;
        Rightland.y = unit.y;
        Upland.x = unit.x;
        Upland.y = unit.y;
        Leftland.y--;
        Rightland.y--;
        Upland.y -= 2;
        if (land.y % 2 == 0)
        {
            Leftland.x = Leftland.x - 1;
        }
        else
        {
            Rightland.x = Rightland.x + 1;
        }
    }
    public void SetTexture(GameObject obj, string res = "Textures/WroldLand/BaseLand/SJ-qiancheng")
    {
        // TeleportMat is a shared scratch field that SetColor2 also reassigns.
        TeleportMat = obj.GetComponent<MeshRenderer>().material;
        TeleportTx2d = GameAssetCache.LoadTexture(res);
        TeleportMat.mainTexture = TeleportTx2d;
    }
    /// <summary>
    /// Creates the ResourceMgr on the first call. After that it only swaps the resource when resId
    /// parses to a different id.
    /// </summary>
    public void SetMainCity(GameObject obj, string resId)
    {
        if (_resMgr == null)
        {
            _resMgr = ResourceAddMgr.AddRes(obj, int.Parse(resId), 0);
        }
        if (_resMgr != null)
        {
            _resMgr.Active = true;

            if (int.Parse(resId) != _resMgr.ResId)
            {
                _resMgr.SetRes(int.Parse(resId), 0);
            }
        }
    }
    /// <summary>
    /// Pans when Target is more than 0.2 viewport units from the centre. For example, Target at
    /// viewport (0.8, 0.5) gives offset (0.3, 0) at distance 0.3, so x is asked to move 12 minus
    /// the grandparent's local x. Target is then placed at the world point of its old viewport
    /// position, with local z -3.
    /// </summary>
    void MoveTheWorld()
    {
        Vector3 world2ViewPos = World.Instance.WorldCamera.WorldToViewportPoint(Target.transform.position);
        moveworldX = world2ViewPos.x - .5f;
        moveworldY = world2ViewPos.y - .5f;

        if (Mathf.Sqrt((moveworldX) * (moveworldX) + (moveworldY) * (moveworldY)) > 0.2)
        {
            World.Instance.GotoPixelPosition(moveworldX * MoveSpeed - gameObject.transform.parent.parent.localPosition.x, moveworldY * MoveSpeed - gameObject.transform.parent.parent.localPosition.y, false, false, false, false, 0.3f);
            Vector3 viewPos = World.Instance.WorldCamera.ViewportToWorldPoint(world2ViewPos);
            Target.transform.position = viewPos;
            Target.transform.localPosition = new Vector3(Target.transform.localPosition.x, Target.transform.localPosition.y, -3);
        }
    }
    public void Move()
    {
        XX = PositionX / (xdistance * 2);
        YY = PositionY / (ydistance * 2);
        // Rotating the pixel offset onto the staggered grid: XX and YY are steps of 256 pixels.
        // For example, (128,128) gives Sum 1 and Cut 0, so MoveX is 1 and MoveY is 1. (0,256)
        // gives Sum 1 and Cut -1, so MoveX is 0 and MoveY is 2.
        Sum = Mathf.RoundToInt(XX + YY);
        Cut = Mathf.RoundToInt(XX - YY);
        MoveX = Sum + Cut;
        MoveY = Sum - Cut;
        ResetLand();
        // Positive pixel y lowers the land y index. In the (0,256) example, every tile's y drops
        // by 2.
        Upland.y -= MoveY;
        Leftland.y -= MoveY;
        Rightland.y -= MoveY;
        land.y -= MoveY;
        // Integer division truncates toward zero, so 1/2 and -1/2 are both 0. The parity branch
        // below supplies the remaining half step.
        Upland.x += MoveX / 2;
        Leftland.x += MoveX / 2;
        Rightland.x += MoveX / 2;
        land.x += MoveX / 2;

        if (MoveX % 2 != 0)    //当横向移动为奇数时,判断y的奇偶性
        {
            if (MoveX > 0)
            {
                // land.y is read after the y shift. Upland shares land's row parity, and Left and
                // Right have the opposite parity. On an odd rightward step, the tiles on even rows
                // gain 1 in x. On an odd leftward step, the tiles on odd rows lose 1.
                if (land.y % 2 == 0)
                {
                    Upland.x += 1;
                    land.x += 1;
                }
                else
                {
                    Leftland.x += 1;
                    Rightland.x += 1;
                }
            }
            else
            {
                if (land.y % 2 == 0)
                {
                    Leftland.x -= 1;
                    Rightland.x -= 1;
                }
                else
                {
                    land.x -= 1;
                    Upland.x -= 1;
                }
            }
        }
    }

    void SetColor()
    {
        isinAbyss = false;       //目标点是否是深渊
        // The button is re-enabled before each evaluation. Any Red tile then disables it, and a
        // later Green tile does not turn it back on.
        SetOkBtn(true);
        // Choosing the player's current point paints all four markers Red.
        if (land.x == Singleton<Game>.Instance.ClientRoleInfo.point.x && land.y == Singleton<Game>.Instance.ClientRoleInfo.point.y)
        {
            Left.GetComponent<MeshRenderer>().material.SetColor("_Color", Red);
            Right.GetComponent<MeshRenderer>().material.SetColor("_Color", Red);
            Up.GetComponent<MeshRenderer>().material.SetColor("_Color", Red);
            Down.GetComponent<MeshRenderer>().material.SetColor("_Color", Red);
            SetOkBtn(false);
        }
        else
        {
            SetColor2(Left, Leftland);
            SetColor2(Right, Rightland);
            SetColor2(Up, Upland);
            SetColor2(Down, land);
        }

    }

    void SetColor2(GameObject obj, WorldUnit unit)
    {
        // The checks run in order, and the first failure paints Red and returns.
        WorldUnit _unit = World.TransformLandToUnit(unit.x, unit.y);
        TeleportMat = obj.GetComponent<MeshRenderer>().material;

        // Unit coordinates must lie in x 0 to 1024 and y 0 to 2048. For example, x 1025 is Red.
        if (_unit.x >= 1025 || _unit.y >= 2049 || _unit.x < 0 || _unit.y < 0)
        {
            TeleportMat.SetColor("_Color", Red);
            SetOkBtn(false);
            return;
        }
        if (Game.CrossServerMgr.IsCrossServer)
        {
            // In cross-server play the tile must also fall inside the inclusive Xmin–Xmax,
            // Ymin–Ymax box.
            if (_unit.x > Game.CrossServerMgr.Xmax || _unit.y > Game.CrossServerMgr.Ymax || _unit.x < Game.CrossServerMgr.Xmin || _unit.y < Game.CrossServerMgr.Ymin)
            {
                TeleportMat.SetColor("_Color", Red);
                SetOkBtn(false);
                return;
            }
        }
        WorldLandData data = World.Instance.GetWorldLandData(_unit.x, _unit.y, false);
        // type stays 0 when no land data is loaded, so the type tests below do not match such
        // tiles.
        byte type = 0;
        if (data != null && data.Data != null)
        {
            type = World.GetTransformLandType(data.Data.landType);
        }
        if (data != null && data.res == null && data.Data != null && type >= 12 && type <= 25)
        {
            TeleportMat.SetColor("_Color", Red);
            SetOkBtn(false);
            return;
        }
        // Applies to every tile that got past the earlier tests, including tiles with no loaded
        // data.
        if (ContainCity(_unit))
        {
            TeleportMat.SetColor("_Color", Red);
            SetOkBtn(false);
            return;
        }
        // The free-land case: data exists with no resource on it, and the land type is not 11, 3
        // or 4, or is unknown because Data is null.
        if (data != null && data.res == null && (data.Data == null || (type != 11 && type != 3 && type != 4)))
        {
            if (ContainCity(_unit))
            {
                TeleportMat.SetColor("_Color", Red);
                SetOkBtn(false);
                return;
            }

            // Land type 2 is Red while the player holds the OTHER_UNABLEIN boost, and Green
            // otherwise.
            if (data.Data != null && type == 2 && Game.BufferMgr.IsContainsBuff(BoostsEnum.OTHER_UNABLEIN))
            {
                TeleportMat.SetColor("_Color", Red);
                SetOkBtn(false);
                return;
            }

            TeleportMat.SetColor("_Color", Green);
            if (data.Data != null && type == 2)
            {
                isinAbyss = true;//如果目标点是深渊
            }
        }
        else
        {
            // A tile with a resource is allowed only when that resource is type 5 and owned by the
            // player. A tile with no loaded data is allowed when its unit y is above 0. Everything
            // else, including free land of type 11, 3 or 4, is Red.
            if (data != null && data.res != null && data.res.type == 5 && data.res.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                TeleportMat.SetColor("_Color", Green);
            }
            else
            {
                if (data == null && _unit.y > 0)
                {
                    TeleportMat.SetColor("_Color", Green);
                }
                else
                {
                    SetOkBtn(false);
                    TeleportMat.SetColor("_Color", Red);
                }
            }
        }

    }
    /// <summary>
    /// Returns true, meaning blocked, on or outside the interior x 1–1023, y 1–2047, and wherever a
    /// neighbour would fall past the edge, for example y 2047. Otherwise it reads three neighbours:
    /// (x, y+2), plus (x-2, y+1) and (x, y+1) when x and y are both odd and x is at least 2, else
    /// (x, y+1) and (x+2, y+1). For example, (5,7) reads (5,9), (3,8) and (5,8). It returns true
    /// when any neighbour holds a type 5 or 101 resource owned by another role. Missing neighbour
    /// data counts as empty.
    /// </summary>
    private bool ContainCity(WorldUnit unitland)
    {
        bool result = true;
        if (unitland.x <= 0 || unitland.x >= 1024 || unitland.y <= 0 || unitland.y >= 2048)//边界限制
        {
            return result;
        }

        WorldLandData mainland = null;
        WorldLandData rightland = null;
        WorldLandData leftland = null;

        if (unitland.y + 2 < 2049)
        {
            mainland = World.Instance.GetWorldLandData(unitland.x, unitland.y + 2, false);
        }
        else
        {
            mainland = null;
            return result;
        }

        if (unitland.x % 2 == 1 && unitland.y % 2 == 1 && unitland.x - 2 >= 0 && unitland.y + 1 < 2049)//控制机场偶数存在，即奇数行奇数列
        {
            leftland = World.Instance.GetWorldLandData(unitland.x - 2, unitland.y + 1, false);
            rightland = World.Instance.GetWorldLandData(unitland.x, unitland.y + 1, false);
        }
        else if (unitland.x + 2 < 1025 && unitland.y + 1 < 2049)
        {
            leftland = World.Instance.GetWorldLandData(unitland.x, unitland.y + 1, false);
            rightland = World.Instance.GetWorldLandData(unitland.x + 2, unitland.y + 1, false);
        }
        else
        {
            leftland = null;
            rightland = null;
            return result;
        }

        if (mainland != null && mainland.res != null && (mainland.res.type == 5 || mainland.res.type == 101))
        {
            if (mainland.res.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                result = true;
                return result;
            }
        }

        if (leftland != null && leftland.res != null && (leftland.res.type == 5 || leftland.res.type == 101))
        {
            if (leftland.res.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                result = true;
                return result;
            }
        }

        if (rightland != null && rightland.res != null && (rightland.res.type == 5 || rightland.res.type == 101))
        {
            if (rightland.res.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                result = true;
                return result;
            }
        }
        result = false;

        return result;
    }

    /// <summary>
    /// Toggles the Button component and changes the item, gold and title visuals together. Disabled
    /// images turn black and disabled text turns gray.
    /// </summary>
    public void SetOkBtn(bool temp)
    {
        if (temp)
        {
            OkBtn.enabled = true;
            OKItem.color = Color.white;
            BuyUseItemNum.color = Color.white;
            OkGold.color = Color.white;
            BuyUseTitleLab.color = Color.white;
            TransOwnTitle.color = Color.white;
        }
        else
        {
            OkBtn.enabled = false;
            OKItem.color = Color.black;
            BuyUseItemNum.color = Color.gray;
            OkGold.color = Color.black;
            BuyUseTitleLab.color = Color.gray;
            TransOwnTitle.color = Color.gray;
        }
    }

    public void ClickTeleport()
    {
        // On the buy panel, ClickTeleport stops with message -10100 when GoldCost exceeds the
        // player's gold. When RoleData[209] is non-zero it asks to confirm the gold price first,
        // otherwise it continues directly.
        if (BuyUseObj.activeSelf)
        {
            if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
                return;
            }
            if (Singleton<Game>.Instance.RoleData[209]!=0)
            {
               
                MessageCase msg = new MessageCase();
                msg.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, ClickTeleport2);
            }
            else
            {
                ClickTeleport2(null);
            }
        }
        else
        {
            ClickTeleport2(null);
        }
    }

    /// <summary>
    /// Always shows a final confirmation. It uses text 182 when the target was flagged as land type
    /// 2 and text 3907 otherwise, and accepting calls TeleportOK.
    /// </summary>
    public void ClickTeleport2(object obj)
    {
        if (isinAbyss)
        {
            MessageCase msg = new MessageCase();
            msg.Show(ExlDataMgr.GetText(182), WorldUIMain.Instance.CenterCityUI, TeleportOK);
        }
        else
        {
            MessageCase msg = new MessageCase();
            msg.Show(ExlDataMgr.GetText(3907), WorldUIMain.Instance.CenterCityUI, TeleportOK);
        }
    }

    void TeleportOK(object data)
    {
        // Sends land as SetColor last evaluated it and ignores the dialog's data argument.
        ConfirmTeleport(land);
    }

    void ConfirmTeleport(object data)
    {
        // Sends the target together with the unit from getResBackUnit, then closes without waiting
        // for a reply.
        WorldUnit unit = (WorldUnit)data;
        WorldUnit _unitUnit = Game.MyMarchListMgr.getResBackUnit();
        GameSendMsg.C2STeleport(unit.x, unit.y, _unitUnit.x, _unitUnit.y);
        Close();
    }

    public void Close()
    {
        // Touch movement is restored before the panel is destroyed, so closing mid-drag does not
        // leave the map locked.
        World.Instance.WorldCameraControl.CanTouchMove = true;
        if (Instance != null && gameObject != null)
        {
            Destroy(gameObject);
        }
    }

}
