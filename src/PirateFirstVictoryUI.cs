/*
 * Shows the info window for a pirate on a world tile and starts the attack or rally flows from it.
 * InitPirate finds the pirate record from the tile coordinates and picks its WorldBuilding row and
 * pirate-data row. It fills the labels, icon and reward slots, builds the PBRss target in land
 * coordinates and opens a random dialogue line in PirateTipUI. SetDetail uses the row's AttackType
 * to choose between the attack button and the rally button, and SetEnergy keeps haveAttackEnergy
 * in step with the pirate attack energy on every item update. OnRally and OnAttack read Res and
 * PirateLine, so InitPirate has to run before either can act.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class PirateFirstVictoryUI : ComponentBase
{
    public UILabel Title;
    public UILabel PirateName;
    public UILabel PirateDes;
    public UITexture PirateIcon;
    public UILabel PirateLocation;
    public UIButton PirateDetailBtn;
    public UIButton RallyBtn;
    public UILabel RallyBtnLabel;
    public UIButton AttactBtn;
    public UIGrid GetItemParent;
    /// <summary>
    /// Prefab template loaded in Awake; FirstVictoryReward clones it under GetItemParent whenever
    /// the pool has fewer slots than rewards.
    /// </summary>
    private GameObject PirateFirstVictoryRewardItem;
    public UILabel EnergyLabel;
    /// <summary>
    /// Written only by SetEnergy; while false, OnAttack opens the energy window instead of
    /// attacking.
    /// </summary>
    private bool haveAttackEnergy;
    /// <summary>
    /// Pool of reward slot views; it grows when a row has more rewards than slots and is reused by
    /// later calls, never shrunk.
    /// </summary>
    private List<PirateFirstVictoryRewardItem> Rewardlist = new List<PirateFirstVictoryRewardItem>();
    /// <summary>
    /// Each channel is divided by 255 so the value stays in Unity's 0..1 colour range; used for the
    /// energy label when energy is short.
    /// </summary>
    private Color Red = new Color(255f / 255f, 93f / 255f, 93f / 255f, 1f);
    private WorldLandData PirateLandData;
    private ExlRow PirateLine;
    /// <summary>
    /// Attack and rally target; InitPirate builds it with the pirate type and the land-space point,
    /// and OnRally, DoRally and OnAttack all read it.
    /// </summary>
    private PBRss Res;
    private int haveEnergy = 0;
    /// <summary>
    /// Taken from the row's Physique field, and only for AttackType 1 rows; other rows keep
    /// whatever value was set before.
    /// </summary>
    private int costEnergy = 0;
    private int ShowDragObjs = 0;
    private string RnageText;
    private string PiratePhotoPath;
    /// <summary>
    /// Kept so the download callback can tell whether a finished download is still the icon this
    /// window wants.
    /// </summary>
    private string _CurrHeroIcon = string.Empty;

    private int EnergyItemID = 202;//体力物品ID

    void Awake()
    {
        //加载物品
        PirateFirstVictoryRewardItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pirate/PirateFirstVictoryRewardItem");
    }

    void OnEnable()
    {
        // Added here and removed in OnDisable, so a hidden window neither closes on a world move
        // nor refreshes its energy label.
        Singleton<Game>.Instance.MoveInWorld += FinishWindow;//收到移屏消息关闭界面
        Singleton<Game>.Instance.S2CUpdateItemEvent += UpdateItem;//更新体力显示    
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MoveInWorld -= FinishWindow;
        Singleton<Game>.Instance.S2CUpdateItemEvent -= UpdateItem;
    }

    /// <summary>
    /// 获取首通六个物品
    /// </summary>
    void FirstVictoryReward(ExlRow line)
    {
        // Hides every pooled slot first, so slots left from an earlier pirate with more rewards do
        // not stay visible.
        for (int i = 0; i < Rewardlist.Count; i++)
        {
            Rewardlist[i].gameObject.SetActive(false);
        }

        if (line != null)
        {
            string itemIdsText = line.GetRowField(ExlField_PirateData.FixedItem).ToString();
            string itemCountsText = line.GetRowField(ExlField_PirateData.FixedNum).ToString();
            // FixedItem and FixedNum are parallel '|' lists; an item with no count is skipped,
            // e.g. "101|102|103" with "5|2" fills two slots (101 x5, 102 x2). Each entry must
            // parse as an int, or int.Parse throws.
            string[] item = itemIdsText.Split(new char[] { '|' });
            string[] Num = itemCountsText.Split(new char[] { '|' });
            for (int i = 0; i < item.Length; i++)
            {
                if (i < Num.Length)
                {
                    if (i < Rewardlist.Count)
                    {
                        Rewardlist[i].gameObject.SetActive(true);
                        Rewardlist[i].InitGetItem(int.Parse(item[i]), int.Parse(Num[i]));
                    }
                    else
                    {
                        // The new slot is added to the pool before the component check, so pool
                        // positions keep matching reward positions.
                        GameObject go = NGUITools.AddChild(GetItemParent.gameObject, PirateFirstVictoryRewardItem);
                        PirateFirstVictoryRewardItem sp = go.GetComponent<PirateFirstVictoryRewardItem>();
                        Rewardlist.Add(sp);
                        if (sp != null)
                        {
                            sp.InitGetItem(int.Parse(item[i]), int.Parse(Num[i]));
                        }
                    }
                }
            }

            // Lays the grid out again after slots were shown or added.
            GetItemParent.Reposition();
        }
    }

    /// <summary>
    /// 首通对话
    /// </summary>
    void FirstChallengeText(ExlRow line)
    {
        // FirstChallengeID holds '|'-separated translation keys; Random.Range with int bounds
        // excludes the maximum, so three keys give index 0, 1 or 2.
        string ss = line.GetRowField(ExlField_PirateData.FirstChallengeID).ToString();
        string[] currby = ss.Split(new char[] { '|' });
        RnageText = ExlDataMgr.GetTranslation(currby[Random.Range(0, currby.Length)]);
        // Reads PirateName.text, which SetDetail has already filled because InitPirate calls it
        // before either dialogue method.
        OpenPirateDes(PirateName.text, RnageText, _CurrHeroIcon);

    }

    /// <summary>
    /// 首通后对话文本
    /// </summary>
    void GoOnChallengeText(ExlRow line)
    {
        // Same random choice as the first-challenge line, but from the Repetition keys, which are
        // used once the first victory is taken.
        string ss = line.GetRowField(ExlField_PirateData.Repetition).ToString();
        string[] currby = ss.Split(new char[] { '|' });
        RnageText = ExlDataMgr.GetTranslation(currby[Random.Range(0, currby.Length)]);
        OpenPirateDes(PirateName.text, RnageText, _CurrHeroIcon);
    }

    /// <summary>
    /// 打开海盗聊天介绍
    /// </summary>
    void OpenPirateDes(string name, string des, string path)
    {
        ComponentBase obj = null;
        // If the tip window cannot be opened, nothing is shown and no error is raised.
        obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateTipUI");
        if (obj == null)
        {
            return;
        }
        PirateTipUI tipUI = (PirateTipUI)obj;

        tipUI.InitPirateTip(name, des, path);
    }

    public void InitPirate(WorldLandData landdata)
    {
        PriateIsHere.HidePriateISHer();
        PriateFinger.ClosePirateFinger();
        PirateLandData = landdata;
        // Pirate key is "Pirate" + x + "_" + y; with no record the window stays unfilled.
        PirateData piratedata = Game.PirateMgr.GetADictionary("Pirate" + landdata.xIndex + "_" + landdata.yIndex);
        if (piratedata == null)
        {
            return;
        }
        int Level = piratedata.Level;
        int piratenum = piratedata.num;
        //   获取海盗类型的行
        ExlRow line = GetRowData(landdata.Data.landType, Level, piratenum);

        // With no matching WorldBuilding row, the window keeps its previous content and Res is not
        // rebuilt.
        if (line == null)
        {
            return;
        }
        string title = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_WorldBuilding.WorldBuildingName).ToString());

        // The title shows the faction name, looked up through the pirate ID built from num and
        // level.
        Title.text = ExlDataMgr.GetTranslation(ExlField_PirateData.GetPirateFactionByID(ExlField_PirateData.GetPirateID(piratenum, Level)));

        int x = landdata.xIndex;
        int y = landdata.yIndex;

        // View coordinates are used for display; the land coordinates taken below are the ones
        // sent as the target.
        WorldUnit viewUnit = World.TransformUnitToViewUnit(x, y);

        PirateLocation.text = "(" + viewUnit.x + "," + viewUnit.y + ")";
        // The rally button is enabled only while AllianceState is true and gets a grey label
        // otherwise; SetDetail may still hide it entirely.
        if (Game.AlliancesMgr.AllianceState)
        {
            this.RallyBtn.isEnabled = true;
            this.RallyBtnLabel.color = Color.white;
        }
        else
        {
            this.RallyBtn.isEnabled = false;
            this.RallyBtnLabel.color = Color.gray;
        }
        // This row then drives SetDetail, the reward slots, the dialogue choice and the detail
        // window.
        PirateLine = ExlField_PirateData.FindInfoLine(piratenum, Level);
        WorldUnit Point = World.TransformUnitToLand(x, y);
        _CurrHeroIcon = PirateLine.GetRowField(ExlField_PirateData.PirateHead).ToString();
        // If the icon is not local yet, the load gives its immediate result and
        // DownLoadHeroIconCallback loads it again once the download finishes.
        PirateIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconCallback);
        Res = new PBRss();
        Res.type = (int)RssType.Pirate;
        PBPoint pp = new PBPoint();
        pp.x = Point.x;
        pp.y = Point.y;
        Res.point = pp;
        SetDetail(PirateLine);
        //设置首通奖励
        FirstVictoryReward(PirateLine);

        // A true result means the first victory was already taken, so the repeat dialogue is shown
        // instead of the first-challenge one.
        if (Game.PirateFirstBloodMgr.IfGoOnFirstAttack(ExlField_PirateData.GetPirateID(piratenum, Level)))//首通后
        {
            GoOnChallengeText(PirateLine);
        }
        else//首通
        {
            FirstChallengeText(PirateLine);
        }
    }

    private void DownLoadHeroIconCallback(string assetName)
    {
        // Compares names without case, so a download for an icon that has since been replaced does
        // not overwrite the current one.
        if (!string.IsNullOrEmpty(_CurrHeroIcon) &&
            _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            PirateIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconCallback);
        }
    }

    /// <summary>
    /// 行  等级  副本
    /// </summary>
    ExlRow GetRowData(int type, int level, int piratenum)
    {
        // Walks WorldBuilding in table order and counts rows whose type matches and whose min..max
        // range contains the level. It returns the match at zero-based position piratenum; e.g.
        // piratenum 2 skips two matches and returns the third, and it returns null if there are
        // fewer.
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            int mintype = (int)line.GetRowField(ExlField_WorldBuilding.WorldBuildingType);
            int minLevel = (int)line.GetRowField(ExlField_WorldBuilding.WorldBuilding_Min);
            int maxLevel = (int)line.GetRowField(ExlField_WorldBuilding.WorldBuilding_Max);
            if (mintype == type && level <= maxLevel && level >= minLevel)
            {
                if (piratenum == 0)
                {
                    return line;
                }
                else
                {
                    piratenum--;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    public void FinishWindow()
    {
        // Subscribed to MoveInWorld in OnEnable, so moving the world view closes the top window.
        WorldUIMain.Instance.CloseWindowsBase();
    }

    /// <summary>
    /// 详细信息
    /// </summary>
    public void DeTail()
    {
        ComponentBase obj = null;
        // Passes the pirate row that InitPirate stored to the detail window.
        obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateDetailUI");

        ((PirateDetailUI)obj).InitPirateDetailUI(PirateLine);
    }

    /// <summary>
    /// 收藏
    /// </summary>
    public void Collect()
    {
        WorldUIMain.Instance.CloseWindowsBase();
        // Sends the faction title shown in the window, not the building name.
        WorldUIMain.Instance.OnCollect(PirateLandData.xIndex, PirateLandData.yIndex, Title.text);
    }

    /// <summary>
    /// 分享
    /// </summary>
    public void ShareBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase();
        // Shares the same view coordinates the window displays, with icon id 1 and describe text
        // 3966.
        WorldUnit viewUnit = World.TransformUnitToViewUnit(PirateLandData.xIndex, PirateLandData.yIndex);
        int x = viewUnit.x;
        int y = viewUnit.y;
        int Type = (int)WorldUIMain.WorldCollectionType.land;
        int iocnid = 1;
        string describetext = ExlDataMgr.GetText(3966);
        GameSendMsg.C2SShareLand(Type, describetext, iocnid, x, y, "");
    }

    /// <summary>
    /// 点击集结
    /// </summary>
    public void OnRally()
    {
        // Rallying is blocked on a cross-server; the manager pushes its own message.
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        //是否启用
        if (!Singleton<Game>.Instance.RoleData.ContainsKey(124))
        {
            return;
        }
        // With no entry 124, the handler returns silently; with an entry of zero, it pushes
        // message -127029.
        if (Singleton<Game>.Instance.RoleData[124] == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127029);
            return;
        }
        //海盗是否可攻击
        WorldUnit weizi = World.TransformLandToUnit(Res.point.x, Res.point.y);
        if (Game.PirateMgr.GetCountDown(weizi.x, weizi.y) > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127031);
            return;
        }
        // An existing march on this target blocks the rally only when it is a summons in Start or
        // Hurry, or a rally in Start or Passby; other types and states fall through.
        PBMarchInfo currMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(Res.point.x, Res.point.y);
        if (currMarch != null)
        {
            //如果是联盟召唤
            if (currMarch.marchType == (int)MarchType.MarchType_PirateWarSummons)
            {
                if (currMarch.state == (int)MarchState.MarchState_Start ||
                    currMarch.state == (int)MarchState.MarchState_Hurry)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120027);
                    return;
                }
            }
            //如果是联盟集结
            if (currMarch.marchType == (int)MarchType.MarchType_PirateWar)
            {
                if (currMarch.state == (int)MarchState.MarchState_Start ||
                    currMarch.state == (int)MarchState.MarchState_Passby)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127032);
                    return;
                }
            }
        }

        // This check reads ArmTowerMgr energy, not the pirate attack energy. At zero or below it
        // offers to buy item 202, showing its cost with thousands separators, and confirming calls
        // DoBuyEnergyItem.
        if (Game.ArmTowerMgr.GetEnergy() <= 0)
        {
            int needgold = ExlField_Item.GetItemCost(EnergyItemID);
            MessageCase messagecase = new MessageCase();
            messagecase.Show(string.Format(ExlDataMgr.GetText(2000278), GameCoinUtil.ToQianFenHaoString(needgold)), WorldUIMain.Instance.CenterCityUI, DoBuyEnergyItem);
            return;
        }

        DoRally(null);
        return;
    }

    public void DoBuyEnergyItem(object obj)
    {
        int needgold = ExlField_Item.GetItemCost(EnergyItemID);
        PBRoleInfo roleinfo = Singleton<Game>.Instance.ClientRoleInfo;

        //如果钱不够  金币不足
        if (needgold > roleinfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            CloseUIWindow();
            return;
        }
        else
        {
            GameSendMsg.C2SItemBuyAndUse(EnergyItemID);
            DoRally(null);
        }
    }

    void DoRally(object obj)
    {

        // Closes this window before opening the rally window on the same target.
        WorldUIMain.Instance.CloseWindowsBase();

        ComponentBase rallyWindow = null;
        rallyWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldRallyUI");//集结
        ((WorldRallyUI)rallyWindow).Init(Res, false, true);
    }

    /// <summary>
    /// 攻擊
    /// </summary>
    public void OnAttack()
    {
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        // Res is null when InitPirate never got past its early returns, so the handler only closes
        // the window.
        if (Res == null)
        {
            WorldUIMain.Instance.CloseWindowsBase();
            return;
        }

        // Only a rally march in Start, Passby or Hurry blocks a single attack; summons marches do
        // not block it here.
        PBMarchInfo currMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(Res.point.x, Res.point.y);
        if (currMarch != null)
        {
            //如果有联盟集结
            if (currMarch.marchType == (int)MarchType.MarchType_PirateWar)
            {
                if (currMarch.state == (int)MarchState.MarchState_Start ||
                    currMarch.state == (int)MarchState.MarchState_Passby ||
                    currMarch.state == (int)MarchState.MarchState_Hurry)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120028);
                    return;
                }
            }
        }

        if (!haveAttackEnergy)//点击增加能量
        {
            ClickAddEnergy();
            return;
        }
        // Converts the land point back to unit coordinates for OnWorldAttack, and closes this
        // window first.
        WorldUnit currLand = World.TransformLandToUnit(Res.point.x, Res.point.y);
        WorldUIMain.Instance.CloseWindowsBase();
        WorldUIMain.Instance.OnWorldAttack(Res, currLand.x, currLand.y);
    }

    /// <summary>
    /// 增加能量
    /// </summary>
    public void ClickAddEnergy()
    {
        ComponentBase energyWindow = null;
        energyWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateEnergyUI");
    }

    void SetDetail(ExlRow line)
    {
        // AttackType 1 shows the attack button with an energy cost and hides rally. Any other
        // value up to 3, including zero or negative, shows rally with text 2000257, and values
        // above 3 show rally with text 2000258. For example, type 2 shows the rally button
        // labelled 2000257.
        int detailtype = (int)line.GetRowField(ExlField_PirateData.AttackType);
        if (detailtype == 1)
        {
            if (AttactBtn.gameObject.activeSelf == false)
            {
                AttactBtn.gameObject.SetActive(true);
            }

            // Energy is read only for single-attack pirates, so haveAttackEnergy keeps its old
            // value for rally-only pirates.
            costEnergy = (int)line.GetRowField(ExlField_PirateData.Physique);
            SetEnergy();

            if (RallyBtn.gameObject.activeSelf)
            {
                RallyBtn.gameObject.SetActive(false);
            }
        }
        else if (detailtype <= 3)
        {
            if (AttactBtn.gameObject.activeSelf)
            {
                AttactBtn.gameObject.SetActive(false);
            }
            if (RallyBtn.gameObject.activeSelf == false)
            {
                RallyBtn.gameObject.SetActive(true);
            }
            RallyBtnLabel.text = ExlDataMgr.GetText(2000257);

        }
        else
        {
            if (AttactBtn.gameObject.activeSelf)
            {
                AttactBtn.gameObject.SetActive(false);
            }
            if (RallyBtn.gameObject.activeSelf == false)
            {
                RallyBtn.gameObject.SetActive(true);
            }
            RallyBtnLabel.text = ExlDataMgr.GetText(2000258);
        }

        PirateName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PirateData.PirateName).ToString());
        int Quality = (int)line.GetRowField(ExlField_PirateData.PirateQua);
        PirateName.color = Color.white;
        PirateDes.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PirateData.Description).ToString());
    }

    void SetEnergy()
    {
        // Shows have/cost; e.g. 3 energy against a cost of 5 shows "3/5" in red and clears
        // haveAttackEnergy.
        haveEnergy = Game.PirateMgr.AttackEnergy;
        EnergyLabel.text = haveEnergy + "/" + costEnergy;
        if (haveEnergy >= costEnergy)
        {
            EnergyLabel.color = Color.white;
            haveAttackEnergy = true;
        }
        else
        {
            haveAttackEnergy = false;
            EnergyLabel.color = Red;
        }
    }

    void UpdateItem(S2CItemUpdate ays)
    {
        // Runs on any item update, whatever the item, and reads the energy again.
        SetEnergy();
    }
}
