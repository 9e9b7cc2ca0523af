/*
 * Controls one ship cell in the shipyard list. InitWarShipList reads a static ship row, creates
 * the rotating 3D model, parses the weapon ids and calls InitS2CBarrackListInfo, which marks the
 * ship unlocked and shows its count if Game.BarrackMgr.BarrackInfo contains it. While enabled,
 * queue events turn a "making" state on or off that freezes the model's rotation, and unlock
 * events recompute this ship's and the next rank's lock flags. Move tweens the cell between fixed
 * positions. State is reported to a ShipFactoryUI when one was supplied. InitWarShipList must run
 * before any queue or unlock event reaches the cell, because those handlers use the model it
 * creates.
 */
using UnityEngine;
using net_pb;

public class ShipFactoryList : MonoBehaviour
{
    #region 变量

    public UITexture WarshipHeadIcon;
    public UILabel WarshipNum;

    public GameObject ModelPanel;
    public TweenPosition Tp;

    /// <summary>
    /// Move tween endpoints: 640 units either side of centre, all at depth -200.
    /// </summary>
    private Vector3 Left = new Vector3(-640, 0, -200);
    private Vector3 Center = new Vector3(0, 0, -200);
    private Vector3 Right = new Vector3(640, 0, -200);

    /// <summary>
    /// Filled from the ship row; warShipType (1, 2 or 3) picks which build queue this cell reacts
    /// to.
    /// </summary>
    public int warShipId = 0;
    public int warShipType = 0;
    private int warShipRank = 0;
    /// <summary>
    /// Id of the next-rank ship of the same type; 0 or -1 means there is none.
    /// </summary>
    private int nextWarShipId = 0;
    public int curShipUnlockId = 0;

    private string shipDetail;

    /// <summary>
    /// Barrack entry for this ship, set only once the ship is found in BarrackInfo; null while
    /// locked.
    /// </summary>
    private S2CTroopInfo thisInfo = null;

    /// <summary>
    /// Set to true only when this ship or the next-rank ship appears in BarrackInfo.
    /// </summary>
    private bool thisIsUnLock = false;
    private bool nextIsUnLock = false;

    //舰船需求资源
    private int NeedStone = 0;
    private int NeedWood = 0;
    private int NeedOre = 0;
    private int NeedFood = 0;
    private int NeedSilver = 0;

    public GameObject AllWeaponsParent;
    public GameObject[] Weapons;
    /// <summary>
    /// Number of comma-separated weapon ids in the ship row; ids beyond those set keep their
    /// earlier values, -1 at start.
    /// </summary>
    private int weaponCount;
    private int weaponId1 = -1;
    private int weaponId2 = -1;
    private int weaponId3 = -1;

    private int TroopType = 0;
    private int Own = 0;
    private int Upkeep = 0;

    private string trooptypeName = string.Empty;
    private ExlRow _shipline = null;
    private ExlRow nextline = null;

    private ShipFactoryUI shipFactoryUI;

    private Camera camera;

    private int LastPositionX = 0;
    private int CurrentPositionX = 0;

    private float scale;

    private float CountDown;
    private bool StartCountDown = false;


    private string _ShipName = string.Empty;
    private string _ShipDes = string.Empty;

    /// <summary>
    /// 记录当前舰船头像pic（不使用pic的SacleName值，其下的孩子可能会变化）
    /// </summary>
    private string _CurrWarshipHeadIcon = string.Empty;
    /// <summary>
    /// 是否正在造船中中
    /// </summary>
    private bool _isMaking=false;

    private GameObject _shipShowModel;
    private ShipShowModel show;



    #endregion

    /// <summary>
    /// Subscriptions are paired with OnDisable. MoveOver toggles the object off and on, which
    /// re-runs both.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.UnlockOK += UnlockOk;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.UnlockOK -= UnlockOk;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
    }

    /// <summary>
    /// Any finished queue type clears the making state, not just this ship's queue.
    /// </summary>
    void OnQueueTimeFinish(QueueTimeType qInfo)
    {
        //当框时间到时，就打开可以造船的特效
        SetMakingEffect(false);
    }

    //为有工作列队的舰船添加建造联系
    public void SetMakingEffectActive()
    {
        // Replays every pending queue entry through QueueTimeUpdate; each matching entry
        // overwrites the effect, so the last matching one decides the final state.
        foreach (net_pb.PBQueueTimeInfo qif in Game.QueTimeMgr.QueueTimeList)
        {
            QueueTimeUpdate(qif);
        }
    }

    //当兵种的锁定状态发生改变时执行
    private void RefreshLockState()
    {
        // Only an unlocked ship looks for a pending build; a locked one is forced out of the
        // making state.
        if (this.thisIsUnLock == true)
        {
            SetMakingEffectActive();
        }
        else 
        {
            SetMakingEffect(false);
        }
    }

    void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        // Type 1 reacts to QUEUE_BBSHIP, 2 to QUEUE_CCSHIP and 3 to QUEUE_DDSHIP. Only when the
        // first arg is "2" does the effect change: on if the second arg equals this ship's id, for
        // example "12" for warShipId 12, and off otherwise. Other entries leave the state
        // unchanged.
        if (warShipType == 1 && qInfo.type == (int)QueueTimeType.QUEUE_BBSHIP)
        {
            if (qInfo.args.values[0] != null && qInfo.args.values[0] == "2")
            {
                if (qInfo.args.values[1] != null && qInfo.args.values[1] == warShipId.ToString())
                {
                    SetMakingEffect(true);
                }
                else 
                {
                    SetMakingEffect(false);
                }
            }
        }
        else if (warShipType == 2 && qInfo.type == (int)QueueTimeType.QUEUE_CCSHIP)
        {
            if (qInfo.args.values[0] != null && qInfo.args.values[0] == "2")
            {
                if (qInfo.args.values[1] != null && qInfo.args.values[1] == warShipId.ToString())
                {
                    SetMakingEffect(true);
                }
                else
                {
                    SetMakingEffect(false);
                }
            }
        }
        else if (warShipType == 3 && qInfo.type == (int)QueueTimeType.QUEUE_DDSHIP)
        {
            if (qInfo.args.values[0] != null && qInfo.args.values[0] == "2")
            {
                if (qInfo.args.values[1] != null && qInfo.args.values[1] == warShipId.ToString())
                {
                    SetMakingEffect(true);
                }
                else
                {
                    SetMakingEffect(false);
                }
            }
        }
    }

    /// <summary>
    /// While making, the model cannot be rotated and is snapped to a fixed angle; turning it off
    /// only re-enables rotation. Requires show to exist.
    /// </summary>
    void SetMakingEffect(bool value)
    {
        _isMaking = value;
        show.SetCanRotation(!value);
        if(_isMaking)
            show.SetRotation(new Vector3(-18.0f,-26f,9f));
    }

    /// <summary>
    /// Handles an unlock by Unlock table id. Weapon particles tied to the unlocked requirement are
    /// cleared on every cell. After that, only rows with UnlockType "1" in this ship's UnlockGroup
    /// go further. The next-rank flag is refreshed if the unlocked ship is the next rank, and the
    /// full refresh runs only when it is this ship.
    /// </summary>
    void UnlockOk(int id)
    {
        if (id <= 0)
        {
            return;
        }

        // Set before the table lookup, so the UI is flagged for refresh even when the id is not in
        // the Unlock table.
        if (shipFactoryUI != null)
        {
            shipFactoryUI.shipRefresh = true;
        }
        ExlRow line1 = ExlDataMgr.Unlock.GetRowById(id);
        if (line1 == null)
        {
            return;
        }
        //将与已解锁武器相关的特效全部销毁
        for (int i = 0; i < Weapons.Length; i++)
        {


            // Compared as strings, so the two fields must format identically to match.
            if (line1.GetRowField(ExlField_Unlock.Necessary3ID).ToString()
                == Weapons[i].GetComponent<WarshipWeapon>().getNeedID().ToString())
            {
                NGUITools.DestroyChildren(Weapons[i].GetComponent<WarshipWeapon>().WeaponParticleParent.transform);
            }
        }

        if (line1.GetRowField(ExlField_Unlock.UnlockType).ToString() != "1")
            return;
        if (line1.GetRowField(ExlField_Unlock.UnlockGroup).ToString() != warShipType.ToString())
            return;
        int SorWID = int.Parse(line1.GetRowField(ExlField_Unlock.SorWID).ToString());

        if (nextWarShipId > 0 && nextWarShipId == SorWID)
        {
           this.nextIsUnLock =  JudgeIsUnLock(this.nextWarShipId);
        }

        if (SorWID != warShipId)
            return;

        nextIsUnLock = false;
        foreach (S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
        {
            if (info.id == warShipId)
            {
                thisInfo = info;
                thisIsUnLock = true;
                this.WarshipNum.gameObject.SetActive(true);
                // Shows a placeholder count of 0; InitS2CBarrackListInfo below replaces it with
                // the real total.
                this.WarshipNum.text = "0";
                this.WarshipHeadIcon.color = Color.white;
                break;
            }
        }

        SetWeaponValue(_shipline);
        this.InitS2CBarrackListInfo();
        //重新取得next联系
        nextIsUnLock = false;
        if (nextWarShipId > 0)
        {
            nextIsUnLock = JudgeIsUnLock(nextWarShipId);
        }
        //刷新ShipfactoryUI的显示
        if (shipFactoryUI != null)
        {
            shipFactoryUI.SetInfoShow(_shipline,thisInfo,thisIsUnLock,nextIsUnLock);
        }
        //刷新当前的SetMaking效果
        RefreshLockState();
    }

    /// <summary>
    /// States: 1 slides Left→Center, 4 Right→Center, 2 Center→Right, 3 Center→Left; 101 and 102
    /// stay at Center or Right. Arriving moves end in MoveOver and leaving moves in MoveOverOther.
    /// Any other state replays the previous endpoints. The callbacks are found by name on this
    /// object, so renaming them breaks the tween end.
    /// </summary>
    public void Move(int state)
    {
        if (Tp == null) return;
        switch (state)
        {
            case 1:
                Tp.from = Left;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 2:
                Tp.from = Center;
                Tp.to = Right;
                Tp.callWhenFinished = "MoveOverOther";
                break;
            case 3:
                Tp.from = Center;
                Tp.to = Left;
                Tp.callWhenFinished = "MoveOverOther";
                break;
            case 4:
                Tp.from = Right;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 101:
                Tp.from = Center;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 102:
                Tp.from = Right;
                Tp.to = Right;
                Tp.callWhenFinished = "MoveOver";
                break;
        }
        // BackPanel stays open for the whole tween and is closed by whichever callback ends it.
        BackPanel.Open();
        Tp.eventReceiver = gameObject;
        Tp.ResetToBeginning();
        Tp.PlayForward();
    }

    /// <summary>
    /// Deactivating then reactivating runs OnDisable and OnEnable, which refreshes the event
    /// subscriptions.
    /// </summary>
    private void MoveOver()
    {
        BackPanel.Close();
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

    }
    private void MoveOverOther()
    {
        BackPanel.Close();
        if (gameObject.activeSelf)
            gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Resets the cell for a new ship row: it starts locked, with a black icon and a hidden count,
    /// then InitS2CBarrackListInfo unlocks it if the player owns it. shipFactory may be null, which
    /// disables all ShipFactoryUI callbacks.
    /// </summary>
    public void InitWarShipList(ExlRow line, ShipFactoryUI shipFactory = null)
    {
        _shipline = line;
        shipFactoryUI = shipFactory;

        warShipId = (int)line.GetRowField(ExlField_Ship.ShipId);
        _ShipName = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipName).ToString());
        _ShipDes = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipDetail).ToString());
        warShipType = (int)line.GetRowField(ExlField_Ship.ShipType);
        warShipRank = (int)line.GetRowField(ExlField_Ship.ShipRank);
        nextWarShipId = ExlField_Ship.GetShipNextLvId(this.warShipRank, this.warShipType);
        curShipUnlockId = int.Parse(line.GetRowField(ExlField_Ship.NeedSkill).ToString());
        // The next row is loaded only when a real next id exists; otherwise nextline keeps its
        // earlier value.
        if (nextWarShipId != -1 && nextWarShipId != 0)
        {
            nextline = ExlDataMgr.Ship.GetRowById(nextWarShipId);
        }

        setShipShowModel(line.GetRowField(ExlField_Ship.Res).ToString());

        WarshipHeadIcon.color = Color.black;
        thisIsUnLock = false;
        nextIsUnLock = false;
        ///舰船数量初始值不显示
        this.WarshipNum.gameObject.SetActive(false);
        trooptypeName = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipTypeName).ToString());
        shipDetail = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipDetail).ToString());
        SetWeaponValue(line);
        this.InitS2CBarrackListInfo();
        //刷新显示特效
        RefreshLockState();

    }
    void DownLoadAssetCallback(string assetName)
    {
        GameDebug.Log("===============ShipFactoryUI.DownLoadAssetCallback : " + assetName);
        if (string.IsNullOrEmpty(assetName))
            return;
        if (_CurrWarshipHeadIcon.ToLower() == assetName.ToLower())
        {
        }
    }

    /// <summary>
    /// Loads the model prefab and creates the ShipShowModel child once per cell; later calls only
    /// re-init it with the new resource id.
    /// </summary>
    private void setShipShowModel(string resId)
    {
        if (_shipShowModel == null)
            _shipShowModel = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Model/Ship/ShipShowModel", false, true);
        if (show == null)
        {
            GameObject obj = NGUITools.AddChild(ModelPanel, _shipShowModel);
            show = obj.GetComponent<ShipShowModel>();
        }
        if (show != null)
        {
            show.Init(resId,1);
        }
    }

    /// <summary>
    /// 初始化战舰武器信息
    /// </summary>
    /// <param name="line"></param>
    public void SetWeaponValue(ExlRow line)
    {
        // Parses up to three ids. A list of more than three assigns none, and a non-numeric entry
        // makes int.Parse throw. All slots are hidden afterwards until InitS2CBarrackListInfo
        // shows them.
        string[] weaponstr = line.GetRowField(ExlField_Ship.ShipWeaponID).ToString().Split(',');
        weaponCount = weaponstr.Length;

        if (weaponCount == 1)
        {
            weaponId1 = int.Parse(weaponstr[0]);
        }
        if (weaponCount == 2)
        {
            weaponId1 = int.Parse(weaponstr[0]);
            weaponId2 = int.Parse(weaponstr[1]);
        }
        if (weaponCount == 3)
        {
            weaponId1 = int.Parse(weaponstr[0]);
            weaponId2 = int.Parse(weaponstr[1]);
            weaponId3 = int.Parse(weaponstr[2]);
        }

        SetWeaponActive(false);
    }

    /// <summary>
    /// Scans BarrackInfo. A match for this ship unlocks the cell and shows count + prepared +
    /// in-formation ships, while Own holds only the barrack count. Weapons are shown only at rank 4
    /// or above: two weapons use slots 1 and 2, three use 0–2, and one shows none. This method sets
    /// nextIsUnLock true but never back to false.
    /// </summary>
    public void InitS2CBarrackListInfo()
    {
        foreach (S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
        {
            if (info.id == warShipId)
            {
                thisInfo = info;
                thisIsUnLock = true;
                this.WarshipHeadIcon.color = Color.white;
                this.WarshipNum.gameObject.SetActive(true);
                this.WarshipNum.text = GameCoinUtil.ToQianFenHaoString(info.count + (long)Game.DockMgr.GetAllPrepare(this.warShipId) + Game.DockMgr.GetAllWarShipFormationByID(warShipId,false));
                Own = info.count;
                if (warShipRank >= 4)
                {
                    SetWeaponActive(false);
                    if (weaponCount == 2)
                    {
                        SetWeapon(weaponId1, 1);
                        SetWeapon(weaponId2, 2);
                    }
                    if (weaponCount == 3)
                    {
                        SetWeapon(weaponId1, 0);
                        SetWeapon(weaponId2, 1);
                        SetWeapon(weaponId3, 2);
                    }
                }

            }
            if (nextWarShipId != -1 && nextWarShipId != 0)
            {
                if (info.id == nextWarShipId)
                {
                    nextIsUnLock = true;
                }
            } 
        }
    }

    /// <summary>
        /// 判断舰船是否解锁 传入舰船的ID
        /// 遍历解锁舰船的list
        /// </summary>
    public static bool JudgeIsUnLock(int shipId)
    {
        //先遍历解锁列表
        foreach (S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
        {
            if (info.id == shipId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Assumes the Weapons array holds at least three slots.
    /// </summary>
    private void SetWeaponActive(bool isActive)
    {
        Weapons[0].gameObject.SetActive(isActive);
        Weapons[1].gameObject.SetActive(isActive);
        Weapons[2].gameObject.SetActive(isActive);
    }

    /// <summary>
    /// The slot is activated even if the weapon id has no table row; only its contents are skipped.
    /// </summary>
    public void SetWeapon(int weaponId, int index)
    {
        Weapons[index].SetActive(true);
        ExlRow line = ExlDataMgr.ShipWeapon.GetRowById(weaponId);
        if (line != null)
        {

            WarshipWeapon warshipWeapon = Weapons[index].GetComponent<WarshipWeapon>();
            warshipWeapon.InitWeapon(line, _shipline);
        }
    }

    public void GetInfo()
    {
        if (shipFactoryUI != null)
        {
            shipFactoryUI.SetInfoShow(_shipline, thisInfo, thisIsUnLock, nextIsUnLock);
        }
    }

    /// <summary>
    /// Passes the ship's type when unlocked and 0 when locked. Needs shipFactoryUI set, because
    /// there is no null check here.
    /// </summary>
    public void SetBgColor()
    {
        if (thisIsUnLock == true)
        {
            int type = int.Parse(_shipline.GetRowField(ExlField_Ship.ShipType).ToString());
            shipFactoryUI.SetBgColor(type);
        }
        else
        {
            shipFactoryUI.SetBgColor(0);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Press shows the name and description and release hides them; both do nothing without a
    /// ShipFactoryUI.
    /// </summary>
    public void OnClickShipDown()
    {
        ShowDes(_ShipName, _ShipDes);
    }

    public void OnClickShipUp()
    {
        HideDes();
    }

    void ShowDes(string shipname, string des)
    {
        if (shipFactoryUI != null)
        {
            shipFactoryUI.SetDesPanel(true, shipname, des);
        }
    }

    void HideDes()
    {
        if (shipFactoryUI != null)
        {
            shipFactoryUI.SetDesPanel(false,string.Empty,string.Empty);
        }
    }
}
