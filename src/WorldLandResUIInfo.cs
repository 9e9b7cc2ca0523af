/*
 * Shows a popup for a resource land tile. Init stores the WorldLandData and passes its PBRss to
 * InitRes. InitRes classifies the occupier with GetType, looks up the WorldBuilding table row for
 * the resource type, fills the labels and icon, and shows and places the buttons for that case.
 * After Start, InitRes also runs on every S2CLandResChangeEvt, but once a tile is loaded it only
 * accepts updates for that same point. Once a second, Update recomputes collection progress and
 * the remaining quantity from march data. Button handlers forward myData to WorldUIMain, and a
 * MoveInWorld event closes the window.
 */
using UnityEngine;

public class WorldLandResUIInfo : ComponentBase
{
    public GameObject AttackBtn;
    public GameObject OccupyBtn;
    public GameObject ScoutBtn;
    public GameObject ProfileBtn;
    public GameObject InfoBtn;
    public GameObject GoHomeBtn;

    public UIProgressBar bar;
    public UILabel barLabel;
    public UISprite Icon;

    /// <summary>
    /// The width constants are the x positions of the left and right button columns, and the heigth
    /// constants are y rows. Two-button layouts (types 0 and 1) use the middle row heigth2, and
    /// four-button layouts (types 2 and 3) use heigth1 over heigth3.
    /// </summary>
    private const int width1 = -100;
    private const int width2 = 100;
    private const int heigth1 = -98;
    private const int heigth2 = -122;
    private const int heigth3 = -146;

    public UILabel Level;
    public UILabel Quantity;
    public UILabel Owner;
    public UILabel Info;
    public UILabel Note;

    public UILabel PositionLabel;

    /// <summary>
    /// Set by Init. Update reads myData.res without checking myData, so Init has to run before the
    /// first Update.
    /// </summary>
    WorldLandData myData;

    net_pb.PBMarchInfo marchInfo;

    /// <summary>
    /// Copied from the last accepted PBRss and passed on by OnScout.
    /// </summary>
    int level;
    // 0 没占领人
    // 1 占领的是自己  
    // 2 占领是土地的盟友
    // 3 占领的不是盟友
    int type;
    /// <summary>
    /// The last PBRss accepted by InitRes. Its point filters later change events, and OnInformation
    /// and OnCollect read its type and level.
    /// </summary>
    net_pb.PBRss res;

    /// <summary>
    /// Seconds until Update refreshes again. It starts at 0, so the first Update refreshes at once,
    /// and then the labels change at most once a second.
    /// </summary>
    float refreshCountTime = 0.0f;

    void OnEnable()
    {
        // Subscribed only while enabled, so moving in the world closes this window only while it
        // is visible.
        Singleton<Game>.Instance.MoveInWorld += FinishWindow;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MoveInWorld -= FinishWindow;
    }

    public void FinishWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(1);
    }

    //------------------------------------------------------------------------------
    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so change events still reach InitRes while
        // the object is disabled.
        Singleton<Game>.Instance.S2CLandResChangeEvt += InitRes;
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CLandResChangeEvt -= InitRes;
    }

    /// <summary>
    /// Only state 2 counts as occupied; any other state yields 0 whatever roleId holds. The
    /// own-role check comes before the alliance check.
    /// </summary>
    int GetType(net_pb.PBRss rss)
    {
        int type = 0;

        if (rss.state == 2)
        {
            // 占领的是自己
            if (rss.roleId == Game.Instance.ClientRoleInfo.role_id)
            {
                type = 1;
            }
            // 占领的是土地的盟友
            else if (Game.AlliancesMgr.isInMyAlliance(rss.roleId) == true)
            {
                type = 2;
            }
            // 占领的不是盟友
            else
            {
                type = 3;
            }
        }
        return type;
    }

    /// <summary>
    /// Scans the WorldBuilding table and returns the first row whose WorldBuildingType equals type,
    /// or null if none matches. Callers use the row directly, so every resource type shown needs a
    /// matching row.
    /// </summary>
    ExlRow GetRowData(int type)
    {
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); ++i)
        {
            ExlRow row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);

            int dataType = (int)row.GetRowField(ExlField_WorldBuilding.WorldBuildingType);
            if (dataType == type)
            {
                return row;
            }
        }
        return null;
    }

    void Update()
    {
        // Nothing happens until a tile is loaded, and only occupied tiles (state 2) get live
        // updates.
        if (myData.res == null) return;

        // 如果不是可操作的土地
        if (myData.res.state != 2) return;

        // The own collection march at this tile is looked up on every frame, even between
        // refreshes.
        net_pb.PBMarchInfo marchInfo = Game.MyMarchListMgr.GetBattleMarchByIndex(myData.res.point.x, myData.res.point.y, EM_MarchType.Colection);

        if (refreshCountTime > 0.0f)
            refreshCountTime -= RealTime.deltaTime;
        else
        {
            refreshCountTime = 1.0f;
            if (type == 1)
            {
                if (marchInfo != null)
                {
                    // A march that collects nothing shows a full bar with the text 0/0.
                    if (marchInfo.getCount == 0)
                    {
                        barLabel.text = "0/0";
                        bar.value = 1.0f;
                    }
                    else if (marchInfo.curTime <= marchInfo.targetTime)
                    {
                        // Collected so far, assuming a linear rate: getCount 1000, targetTime 100
                        // and curTime 25 give 250, shown as 250/1,000-style text. Once curTime
                        // passes targetTime, neither the bar nor the quantity changes any more.
                        float count = (marchInfo.getCount / marchInfo.targetTime) * marchInfo.curTime;
                        count = Mathf.Floor(count);
                        barLabel.text = GameCoinUtil.ToQianFenHaoString((long)count) + "/" + GameCoinUtil.ToQianFenHaoString((long)marchInfo.getCount);
                        bar.value = marchInfo.curTime / marchInfo.targetTime;

                        // Remaining stock is leftCount minus the share already collected, clamped
                        // at 0 and rounded up. For example, leftCount 5000 at a quarter of a 1000
                        // march gives 4750.
                        float leftCount = myData.res.leftCount - bar.value * marchInfo.getCount;
                        if (leftCount < 0)
                            leftCount = 0;
                        leftCount = Mathf.Ceil(leftCount);
                        if (leftCount < 0)
                            leftCount = 0;
                        Quantity.text = GameCoinUtil.ToQianFenHaoString((long)leftCount);
                    }
                }
            }
            else
            {
                if (type != 0)
                {
                    // For tiles held by others, the world's cached march at the point is used
                    // instead of the own march list. Only the quantity label changes, because
                    // InitRes keeps the bar hidden for these types.
                    marchInfo = World.Instance.GetCachedMarchByIndex(myData.res.point.x, myData.res.point.y, EM_MarchType.Colection);
                    if (marchInfo != null)
                    {
                        if (marchInfo.getCount != 0 && marchInfo.curTime <= marchInfo.targetTime)
                        {
                            float leftCount = myData.res.leftCount - (marchInfo.curTime / marchInfo.targetTime) * marchInfo.getCount;
                            if (leftCount < 0)
                                leftCount = 0;
                            leftCount = Mathf.Ceil(leftCount);
                            if (leftCount < 0)
                                leftCount = 0;
                            Quantity.text = GameCoinUtil.ToQianFenHaoString((long)leftCount);
                        }
                    }
                }
            }
        }
    }

    // 土地信息改变，刷新UI
    void InitRes(net_pb.PBRss res)
    {
        // The first call accepts any point. After that, a null PBRss or one for another point is
        // ignored, because the event is shared by all tiles.
        if (this.res != null)
        {
            if (res == null ||
                (this.res.point.x != res.point.x || this.res.point.y != res.point.y))
                return;
        }

        level = res.level;
        this.res = res;
        // type is stored so Update can pick its branch without calling GetType again.
        type = GetType(res);

        ExlRow row = GetRowData(res.type);

        if (PositionLabel != null)
        {
            // Land coordinates are converted to world units and then to the view units the player
            // sees.
            var worldPos = World.TransformLandToUnit(res.point.x, res.point.y);
            var viewPos = World.TransformUnitToViewUnit(worldPos.x, worldPos.y);
            PositionLabel.text = ExlDataMgr.GetText(1055) + " X:" + viewPos.x + "     Y:" + viewPos.y;
        }

        string name = row.GetRowField(ExlField_WorldBuilding.WorldBuildingName).ToString();
        Level.text = "Lv " + res.level + " " + name;
        // Each known resource type has its own sprite; an unknown type clears the icon.
        switch (res.type)
        {
            case ResourceType_pb.Food:
                Icon.spriteName = "TY-liangshi";
                break;
            case ResourceType_pb.Wood:
                Icon.spriteName = "TY-mutou";
                break;
            case ResourceType_pb.Stone:
                Icon.spriteName = "TY-shitou";
                break;
            case ResourceType_pb.Iron:
                Icon.spriteName = "TY-tiekuang";
                break;
            case ResourceType_pb.Silver:
                Icon.spriteName = "TY-yinbi";
                break;
            case ResourceType_pb.Gold:
                Icon.spriteName = "ANicom-jinbi";
                break;
            default:
                Icon.spriteName = string.Empty;
                break;
        }

        // The initial quantity is rounded down, and Update later replaces it with its rounded-up
        // estimate.
        Quantity.text = GameCoinUtil.ToQianFenHaoString((long)Mathf.Floor(res.leftCount));

        int tip = (int)row.GetRowField(ExlField_WorldBuilding.Tip);
        Note.text = ExlDataMgr.GetText(tip);

        // 各按钮隐藏
        if (AttackBtn.activeSelf) AttackBtn.SetActive(false);
        // Together with the line above, all buttons and the bar are hidden before the layout for
        // the current type is applied. This way a refresh after the owner changes leaves nothing
        // from the previous layout visible.
        if (OccupyBtn.activeSelf) OccupyBtn.SetActive(false);
        if (ScoutBtn.activeSelf) ScoutBtn.SetActive(false);
        if (ProfileBtn.activeSelf) ProfileBtn.SetActive(false);
        if (InfoBtn.activeSelf) InfoBtn.SetActive(false);
        if (GoHomeBtn.activeSelf) GoHomeBtn.SetActive(false);
        if (bar.gameObject.activeSelf) bar.gameObject.SetActive(false);

        // 0 没占领人--》信息，占领
        if (type == 0)
        {
            Owner.text = ExlDataMgr.GetText(1060);

            // Unoccupied tile: Info on the left and Occupy on the right, both in the middle row.
            InfoBtn.SetActive(true);
            InfoBtn.transform.localPosition = new Vector3(width1, heigth2, 0);

            OccupyBtn.SetActive(true);
            OccupyBtn.transform.localPosition = new Vector3(width2, heigth2, 0);

        }
        // 1 占领的是自己--》信息，回城
        else if (type == 1)
        {
            Owner.text = res.roleName;

            // info
            InfoBtn.SetActive(true);
            InfoBtn.transform.localPosition = new Vector3(width1, heigth2, 0);

            // go home
            GoHomeBtn.SetActive(true);
            GoHomeBtn.transform.localPosition = new Vector3(width2, heigth2, 0);

            // The bar appears only when the player has a collection march at this tile. It starts
            // at 0 of getCount, and Update advances it.
            net_pb.PBMarchInfo marchInfo = Game.MyMarchListMgr.GetBattleMarchByIndex(myData.res.point.x, myData.res.point.y, EM_MarchType.Colection);
            if (marchInfo != null)
            {
                bar.gameObject.SetActive(true);
                bar.value = 0;
                barLabel.text = "0/" + GameCoinUtil.ToQianFenHaoString((long)marchInfo.getCount);
            }
        }
        // 2 占领是土地的盟友--》个人信息，侦查，信息，攻击
        else if (type == 2)
        {
            Owner.text = res.roleName;
            // 个人信息
            ProfileBtn.SetActive(true);
            ProfileBtn.transform.localPosition = new Vector3(width1, heigth1, 0);

            // 逊察
            ScoutBtn.SetActive(true);
            ScoutBtn.transform.localPosition = new Vector3(width2, heigth1, 0);
            // For alliance members, Scout and Attack are shown in the same places as for type 3
            // but are disabled.
            ScoutBtn.GetComponent<UIButton>().isEnabled = false;

            // 信息
            InfoBtn.SetActive(true);
            InfoBtn.transform.localPosition = new Vector3(width1, heigth3, 0);

            // 攻击
            AttackBtn.SetActive(true);
            AttackBtn.transform.localPosition = new Vector3(width2, heigth3, 0);
            AttackBtn.GetComponent<UIButton>().isEnabled = false;

        }
        // 3 占领的不是盟友--》个人信息，侦查，信息，攻击
        else if (type == 3)
        {
            // Other players: same four-button layout as type 2, with every button left enabled.
            Owner.text = res.roleName;
            // 个人信息
            ProfileBtn.SetActive(true);
            ProfileBtn.transform.localPosition = new Vector3(width1, heigth1, 0);

            // 逊察
            ScoutBtn.SetActive(true);
            ScoutBtn.transform.localPosition = new Vector3(width2, heigth1, 0);

            // 信息
            InfoBtn.SetActive(true);
            InfoBtn.transform.localPosition = new Vector3(width1, heigth3, 0);

            // 攻击
            AttackBtn.SetActive(true);
            AttackBtn.transform.localPosition = new Vector3(width2, heigth3, 0);
        }
    }

    //------------------------------------------------------------------------------
    public void Init(WorldLandData data)
    {
        // myData has to be assigned before InitRes, because the type-1 branch reads myData.res.
        myData = data;
        InitRes(data.res);
    }

    //------------------------------------------------------------------------------
    void OnGoHome()
    {
        // Recalls the march stationed at this tile. An id of -1 means there is none, so nothing is
        // sent and the window stays open.
        if (myData == null || myData.res == null) return;

        int marchId = Game.MyMarchListMgr.GetBattleMarchIdByIndex(myData.res.point.x, myData.res.point.y);
        if (marchId == -1) return;

        GameSendMsg.C2SMarchGoHome(marchId);
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    //------------------------------------------------------------------------------
    void OnOccupy()
    {
        // The window closes right after WorldUIMain starts the occupy flow with the tile data.
        WorldUIMain.Instance.OnOccupy(myData);
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    //------------------------------------------------------------------------------
    void OnAttack()
    {
        // Unlike most handlers, attack leaves this window open.
        WorldUIMain.Instance.OnWorldAttack(myData.res, myData.xIndex, myData.yIndex); 
    }

    void OnProfile()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
        WorldUIMain.Instance.OnProfile(myData.res.roleId, myData.res.userId, null);
    }

    //------------------------------------------------------------------------------
    void OnScout()
    {
        // Scouts using the tile indices and the level from the last accepted PBRss.
        WorldUIMain.Instance.OnWorldScout(myData.xIndex, myData.yIndex, false, level);
    }

    void OnInformation()
    {
        // Reads the info text id from the table row for the stored resource type. It opens
        // RescouseInfoUI and stops quietly if the opened window is not that type.
        ExlRow row = GetRowData(res.type);
        int textid = (int)row.GetRowField(ExlField_WorldBuilding.Info);

        string Info = ExlDataMgr.GetText(textid);
        var infoUi = WorldUIMain.Instance.OpenUIWindowBase(string.Format("Prefabs/CommonPrefab/RescouseInfoUI"), 0) as RescouseInfoUI;
        if (infoUi == null) return;
        infoUi.InitRescouse(res.type, res.level, Info);
    }
	
	void OnCollect()
    {
		// The window closes first. The collect target's name is then built from text 159, the
		// level and the building name.
		WorldUIMain.Instance.CloseUIWindow(0);
		
        ExlRow row = GetRowData(res.type);
        string name = ExlDataMgr.GetText(159) + myData.res.level + " " + row.GetRowField(ExlField_WorldBuilding.WorldBuildingName).ToString();
        WorldUIMain.Instance.OnCollect(myData.xIndex, myData.yIndex, name);
    }
}
