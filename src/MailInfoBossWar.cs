/*
 * Fills a mail detail panel for a boss-battle report from an S2CMaillInfo and handles the panel's
 * buttons. InitMailInfoWar is the entry point: it stores the mail and decides whether a replay
 * exists. It writes the header texts and, when selfAtkOrDef is 1, calls MailSelfInfo and then
 * MailAllianceBossInfo or MailBossInfo; MailRewardList always runs after that. ResetWarMailTatable
 * then runs 0.1 seconds later to re-lay out the tables and level the two loss backgrounds. Reward
 * widgets and ship-loss rows are pooled in totalRewardList and totalList: they are deactivated
 * before each rebuild and reactivated on demand. The enable/disable pair keeps a subscription to
 * the mail-delete success event, which closes the panel after the delete request sent from the
 * confirmation dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using net_pb;

/// <summary>
/// Most public UI references are dereferenced without checks; MailWarParents is the only one tested
/// for null.
/// </summary>
public class MailInfoBossWar : ComponentBase
{
    /// <summary>
    /// Id of the shown mail, copied from MailInfo.id; the delete and share requests use it.
    /// </summary>
    public long MailId;
    public UILabel MailTypeLabel;
    public UILabel MailTitleLabel;
    public UILabel MailSubTitleLab;
    public UILabel MailTimeLabel;
    public UILabel MailTimeLabel2;
    public UILabel MailResultLabelV;
    public UILabel MailResultLabelV2;
    
    public GameObject MailWarParents;
    public UILabel TipsFightLabel;
    
    public GameObject ResSubObj;
    public GameObject ResSubLabelObj;
    public UILabel ResTitleLab;
    public GameObject HonourSubObj;
    public UILabel ResOilLab;
    public UILabel ResElectricLab;
    public UILabel ResUraniumLab;
    public UILabel ResHonourLab;

    public GameObject GetItemObj;
    public GameObject RewardItemParents;

    public UILabel MyFlagLabel;
    public UILabel MyNameLabel;
    public UILabel MyPointLabel;
    public UILabel MyCVNameLabel;
    public UITexture MyCVHeadIcon;
    public UISprite MyCVPinzhiSpr;
    public CVBasicInfoUI basicInfoUI;
    public UISprite MyFormatinIdSpr;

    public UILabel MyExp;
    public UISlider MyHpSlider;
    public UILabel MyHpLabel;
    public UILabel MyLossTypeLab;
    public UILabel MyLossNullLab;
    public GameObject MyLossParent;
    public UISprite MyLossBgSprAnchor;
    public UISprite MyLossBgSpr2;
    public GameObject MyLossFlagLab;

    public UILabel EnemyNameLabel;
    public GameObject EnemyBossHeadParent;
    public UISlider EnemyHpSlider;
    public UILabel EnemyHpTitleLab;
    public UILabel EnemyHpLabel;
    public UILabel EnemyHpLostLab;
    public UISprite EnemyLossBgSprAnchor;
    public UISprite EnemyLossBgSpr2;
    public GameObject EnemyLossFlagLab;

    public UIButton PlayBattleBtn;
    public UISprite PlayBattleBtnbg2;

    public GameObject BottomBtnPanel;

    public GameObject ShowProfileBtn;

    void Awake()
    {
        // Both prefabs are loaded once here and instantiated later by the pools in GetRewardList
        // and GetFreeInfoList.
        getItemPerfab = GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarReward") as GameObject;
        lostShipPrefab = GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarShipList") as GameObject;
        if (MailWarParents != null)
        {
            // The scroll view comes from the parent of MailWarParents; when MailWarParents is
            // unset it stays null, and ResetWarMailTatable guards it with the same check.
            panelUIScrollView = MailWarParents.transform.parent.GetComponent<UIScrollView>();
        }
    }

    private void OnEnable()
    {
        // The handler is attached only while the panel is enabled, and OnDisable removes it, so
        // the Game singleton holds no handler for a disabled panel.
        Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

    public void InitMailInfoWar(S2CMaillInfo ays, bool isShare=false)
    {
        LittleLoading.Close();
        isShareMail = isShare;
        MailInfo = ays;
        curGroupId = ays.group;
        curArgId = ays.arg;

        attackerInfo = MailInfo.accessory.fightMail.attacker;
        // In this class, branch types 171 and 172 route to the alliance-boss tables. The replay
        // button is hidden, but isHaveFightId is still set, so MailSelfInfo shows the HP bar.
        if (MailInfo.branch_type == 171 || MailInfo.branch_type == 172)
        {
            PlayBattleBtn.gameObject.SetActive(false);
            isHaveFightId = true;
        }
        else
        {
            if(MailInfo.branch_type == 105 || MailInfo.branch_type == 103 || MailInfo.branch_type == 104)
            {
                PlayBattleBtn.gameObject.SetActive(false);
            }
            // For the other types, the replay button and the HP bar follow fightId: -1 means there
            // is no fight record, so both stay hidden.
            if (MailInfo.accessory.fightMail.fightId != -1)
            {
                isHaveFightId = true;
                PlayBattleBtn.gameObject.SetActive(true);
            }
            else
            {
                isHaveFightId = false;
                PlayBattleBtn.gameObject.SetActive(false);
            }
        }
        
        // Only the value 1 leads to the flag text, self section and boss section being filled
        // below; any other value leaves those widgets as they were.
        selfAtkOrDef = MailInfo.accessory.fightMail.attackOrdefen;

        MailId = MailInfo.id;
        MailChildType = MailInfo.branch_type;

       MailResultLabelV.gameObject.SetActive(true);
        MailResultLabelV2.gameObject.SetActive(true);
        
        MailResultLabelV.text = ExlDataMgr.GetText(2000121);
        MailResultLabelV2.text = ExlDataMgr.GetText(2000123);
        
        MailTypeLabel.text = ExlDataMgr.GetTranslation(MailInfo.reportType);
        
        WorldUnit attackerWorldUnit = World.TransformLandToUnit(MailInfo.accessory.fightMail.attacker.leader.point.x, MailInfo.accessory.fightMail.attacker.leader.point.y);

        // Example: a leader point that converts to unit (12, 34) gives text 1460 followed by
        // "(X:12 Y:34)".
        MailTitleLabel.text = ExlDataMgr.GetText(1460) + "(X:" + attackerWorldUnit.x + " Y:" + attackerWorldUnit.y + ")";

        // The first param is used only when the list has at least two entries; otherwise "0" is
        // parsed and the subtitle uses the name looked up for id 0.
        string firstParam = MailInfo.@params.Count > 1 ? MailInfo.@params[0] : "0";
        string nameParam = string.Empty;
        if (MailChildType == 171 || MailChildType == 172)
        {
            
            nameParam = ExlField_AllianceBoss.GetAllianceBossName(int.Parse(firstParam));
            TipsFightLabel.text = ExlDataMgr.GetText(2001409);
        }
        else
        {
            nameParam = ExlField_WorldBoss.GetWorldBossName(int.Parse(firstParam));
            TipsFightLabel.text = ExlDataMgr.GetText(2000380);
        }
        
        MailSubTitleLab.text = "VS. " + nameParam;
        
        // The mail's time field is scaled by 1000 before Game.FormatTime, which gets the same
        // value twice to build the time-of-day line and the day/month/year line.
        long valueTime = MailInfo.time * 1000;
        MailTimeLabel.text = Game.FormatTime(valueTime,"HH:mm:ss");
        MailTimeLabel2.text = Game.FormatTime(valueTime,"dd/MM/yy");
        MailMark = MailInfo.mark;

        if(selfAtkOrDef == 1)
        {
             MyFlagLabel.text = ExlDataMgr.GetText(1415);
        }
        
        // MailSelfInfo must run after isHaveFightId is set above, because it reads that flag to
        // decide whether the HP bar is shown.
        if(selfAtkOrDef == 1)
        {
            MailSelfInfo(attackerInfo);
            if (MailChildType == 171 || MailChildType == 172)
            {
                MailAllianceBossInfo(MailInfo.@params);
            }
            else
            {
                MailBossInfo(MailInfo.@params);
            }
        }

        // Runs for every mail; it resets the resource labels itself before applying the rewards.
        MailRewardList();

        // The profile button appears only when the leader has a boosts object, the same data
        // MailSelfInfo copies into myBoots for OnClickShowProfile.
        if (attackerInfo.leader.boosts == null)
        {
            ShowProfileBtn.SetActive(false);
        }
        else
        {
            ShowProfileBtn.SetActive(true);
        }

        if (!isShare)
        {
            BottomBtnPanel.SetActive(true);
        }
        else
        {
            BottomBtnPanel.SetActive(false);
        }
        // The layout refresh runs 0.1 seconds after the widgets were filled. Invoke finds the
        // method by its name string, so renaming ResetWarMailTatable breaks this call without a
        // compile error.
        Invoke("ResetWarMailTatable", 0.1f);
    }

    private void ResetWarMailTatable()
    {
        if (MailWarParents != null)
        {
            // Repositions the table, then resets the scroll position, clamps it into bounds and
            // resets clipping, in that order.
            MailWarParents.GetComponent<UITable>().Reposition();
            panelUIScrollView.ResetPosition();
            panelUIScrollView.RestrictWithinBounds(true);
            panelUIScrollView.ResetClipping();
        }

        // Both anchors are activated before their sizes are read. The taller anchor height goes to
        // both second sprites: with my anchor at 240 and the enemy's at 180, both second sprites
        // get height 240. With equal heights, both second sprites stay hidden.
        MyLossBgSprAnchor.gameObject.SetActive(true);
        EnemyLossBgSprAnchor.gameObject.SetActive(true);
        MyLossBgSpr2.gameObject.SetActive(false);
        EnemyLossBgSpr2.gameObject.SetActive(false);
        if (MyLossBgSprAnchor.localSize.y > EnemyLossBgSprAnchor.localSize.y)
        {
            MyLossBgSpr2.gameObject.SetActive(true);
            MyLossBgSpr2.height = (int)MyLossBgSprAnchor.localSize.y;

            EnemyLossBgSpr2.gameObject.SetActive(true);
            EnemyLossBgSpr2.height = (int)MyLossBgSprAnchor.localSize.y;
        }
        else if(MyLossBgSprAnchor.localSize.y < EnemyLossBgSprAnchor.localSize.y)
        {
            EnemyLossBgSpr2.gameObject.SetActive(true);
            EnemyLossBgSpr2.height = (int)EnemyLossBgSprAnchor.localSize.y;

            MyLossBgSpr2.gameObject.SetActive(true);
            MyLossBgSpr2.height = (int)EnemyLossBgSprAnchor.localSize.y;
        }
    }

    /// <summary>
    /// Replaced by each InitMailInfoWar call; the empty instance only stands until then.
    /// </summary>
    private S2CMaillInfo MailInfo = new S2CMaillInfo();
    /// <summary>
    /// Stays -1 until InitMailInfoWar copies it from fightMail.attackOrdefen.
    /// </summary>
    private int selfAtkOrDef = -1;
    private S2CTeam attackerInfo;
    private S2CTeam curSelfInfo;
    private S2CFightHelper curSelfHelpInfo;
    
    private int MyWorldUnitX;
    private int MyWorldUnitY;

    private int EnemyWorldUnitX;
    private int EnemyWorldUnitY;

    private bool isHaveFightId = false;
    private bool isRallyOrDef = false;
    private bool isPVEMail = false;

    private GameObject lostShipPrefab;
    /// <summary>
    /// Boost entries of the leader, filled in MailSelfInfo and passed to the profile window
    /// together with enemyBoots.
    /// </summary>
    private List<PBIntKeyValue> myBoots = new List<PBIntKeyValue>();
    private List<PBIntKeyValue> enemyBoots = new List<PBIntKeyValue>();

    #region 索踪报告
    /// <summary>
    /// Pool of reward widgets under RewardItemParents; an entry counts as free when its GameObject
    /// is inactive.
    /// </summary>
    private List<MailRewardItem> totalRewardList = new List<MailRewardItem>();
    /// <summary>
    /// One entry per ship id, built by MailSelfInfo: arg1 is the id, arg2 the summed total and arg3
    /// the summed loss.
    /// </summary>
    private List<PBArg3> myLostShipIdList = new List<PBArg3>();
    private List<PBArg3> enemyLostShipIdList = new List<PBArg3>();
    /// <summary>
    /// Pool of loss rows shared by GetFreeInfoList; rows are moved to the requested parent on
    /// reuse.
    /// </summary>
    private List<MailInfoSpyOnShipInfoList> totalList = new List<MailInfoSpyOnShipInfoList>();
    #endregion
    /// <summary>
    /// curGroupId and curArgId come from the mail and are passed to MailGroupUI.DeleteClickAfter on
    /// delete.
    /// </summary>
    private int curGroupId = 0;
    private long curArgId = 0;
    private int MailMark = 0;
    private int MailChildType = 0;
    private GameObject getItemPerfab;
    private bool isShareMail = false;
    private float oldBgHight = 0.0f;
    private UIScrollView panelUIScrollView;
    private bool isRallyOrDefHelper = false;

    /// <summary>
    /// Works out whether the local role led the fight or helped in it, then fills the resource
    /// labels and item widgets from the mail's accessory reward list.
    /// </summary>
    private void MailRewardList()
    {
        List<PBReward> mailRewardList = new List<PBReward>();
        MailResourcesCountNull();

        if (selfAtkOrDef == 1)
        {
            // If the leader is not the local role, the first helper with the local role id wins.
            // When no helper matches, the title and isRallyOrDefHelper keep their earlier values.
            if (attackerInfo.leader.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                isRallyOrDefHelper = false;
                if (attackerInfo.leader.rewards != null)
                {
                    mailRewardList = attackerInfo.leader.rewards.reward;
                }
                ResTitleLab.text = ExlDataMgr.GetText(1410);
            }
            else
            {
                foreach (S2CFightHelper fighter in attackerInfo.helper)
                {
                    if (fighter.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        isRallyOrDefHelper = true;
                        curSelfHelpInfo = fighter;
                        if (fighter.rewards != null)
                        {
                            mailRewardList = fighter.rewards.reward;
                        }

                        // A helper's nonzero loyalty is written to the honour label without a plus
                        // sign; a type 9 reward handled later overwrites it.
                        if (fighter.loyalty != 0)
                        {
                            ResHonourLab.text = GameCoinUtil.ToQianFenHaoString(fighter.loyalty);
                        }
                        ResTitleLab.text = ExlDataMgr.GetText(1468);
                        break;
                    }
                }
            }
        }

        GetItemObj.SetActive(false);
        // With no reward list, the method returns with the labels reset and the item header
        // hidden, and the reward table is not repositioned.
        if (MailInfo.accessory.rewards.rewards == null)
        {
            return;
        }
        // The item header appears only if some reward has type 7; those are the rewards turned
        // into item widgets below.
        foreach (PBReward reward in MailInfo.accessory.rewards.rewards)
        {
            if (reward.type == 7)
            {
                GetItemObj.SetActive(true);
                break;
            }
        }

        int count = 1;
        BoxCollider rewardCollider = RewardItemParents.GetComponent<BoxCollider>();
        // Every child of RewardItemParents is hidden first, so GetRewardList hands out pooled
        // widgets from the start and surplus ones stay hidden.
        for (int i = 0; i < RewardItemParents.transform.childCount; ++i)
        {
            RewardItemParents.transform.GetChild(i).gameObject.SetActive(false);
        }
        foreach (PBReward reward in MailInfo.accessory.rewards.rewards)
        {
            // Rewards of any type other than 7 go to the resource labels instead of becoming
            // widgets.
            if (reward.type != 7)
            {
                MailResourcesCount(reward);
                continue;
            }

            MailRewardItem mri = GetRewardList();
            // Widgets are numbered from 01 in reward order, so the second item becomes
            // "bReward02".
            mri.gameObject.name = "bReward" + string.Format("{0:d2}", count);

            int rewardId = (int)reward.arg1;

            mri.SetItemID(rewardId);

            int itemType = ExlField_Item.GetItemType((int)reward.arg1);
            // For the listed item types, arg2 goes into the name lookup and the count is fixed at
            // 1; for other types, arg2 is the shown count. Example: arg2 of 3 on a type 101 item
            // shows count 1, and on a type 107 item shows count 3.
            if (itemType == 101 || itemType == 102 || itemType == 103 || itemType == 104 || itemType == 105 || itemType == 106 || itemType == 108 || itemType == 109||itemType==111)
            {
                mri.SetName(ExlField_Item.GetItemName((int)reward.arg1, reward.arg2), ExlField_Item.GetItemQua((int)reward.arg1));
                mri.SetCount(1);
            }
            else
            {
                mri.SetName(ExlField_Item.GetItemName((int)reward.arg1, 0), ExlField_Item.GetItemQua((int)reward.arg1));
                mri.SetCount(reward.arg2);
            }
            count++;

        }

        RewardItemParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Returns the first inactive pooled widget after activating it. Only when none is free does it
    /// instantiate the reward prefab under RewardItemParents and add it to the pool; destroyed
    /// entries compare as null and are skipped.
    /// </summary>
    MailRewardItem GetRewardList()
    {
        for (int i = 0; i < totalRewardList.Count; i++)
        {
            if (totalRewardList[i] != null && totalRewardList[i].gameObject.activeSelf == false)
            {
                totalRewardList[i].gameObject.SetActive(true);
                return totalRewardList[i];
            }
        }

        GameObject go = NGUITools.AddChild(RewardItemParents, getItemPerfab);
        MailRewardItem mri = go.GetComponent<MailRewardItem>();
        totalRewardList.Add(mri);

        return mri;
    }

    /// <summary>
    /// Sets all four resource labels to "+0" in white so values from an earlier mail do not remain.
    /// </summary>
    private void MailResourcesCountNull()
    {
        ResHonourLab.text = "+0";
        ResHonourLab.color = Color.white;
        ResOilLab.text = "+0";
        ResOilLab.color = Color.white;
        ResUraniumLab.text = "+0";
        ResUraniumLab.color = Color.white;
        ResElectricLab.text = "+0";
        ResElectricLab.color = Color.white;
    }

    /// <summary>
    /// Maps reward types to labels: 9 is honour, 4 oil, 3 electric and 2 uranium, and other types
    /// are ignored. Honour shows gains only. The other three show negatives without a plus in one
    /// colour and positives with a plus in another, and zero keeps the reset "+0".
    /// </summary>
    private void MailResourcesCount(PBReward reward)
    {
        if (reward.type == 9)
        {
            if (reward.arg1 > 0)
            {
                ResHonourLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            }
        }
        else if (reward.type == 4)
        {
            if (reward.arg1 < 0)
            {
                ResOilLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResOilLab.color = new Color(194.0f / 255.0f, 14.0f / 255.0f, 16.0f / 255.0f);
            }
            else if (reward.arg1 > 0)
            {
                ResOilLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResOilLab.color = new Color(61.0f / 255.0f, 219.0f / 255.0f, 41.0f / 255.0f);
            }
        }
        else if (reward.type == 3)
        {
            if (reward.arg1 < 0)
            {
                ResElectricLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResElectricLab.color = new Color(194.0f / 255.0f, 14.0f / 255.0f, 16.0f / 255.0f);
            }
            else if (reward.arg1 > 0)
            {
                ResElectricLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResElectricLab.color = new Color(61.0f / 255.0f, 219.0f / 255.0f, 41.0f / 255.0f);
            }
        }
        else if (reward.type == 2)
        {
            if (reward.arg1 < 0)
            {
                ResUraniumLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResUraniumLab.color = new Color(194.0f / 255.0f, 14.0f / 255.0f, 16.0f / 255.0f);
            }
            else if (reward.arg1 > 0)
            {
                ResUraniumLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResUraniumLab.color = new Color(61.0f / 255.0f, 219.0f / 255.0f, 41.0f / 255.0f);
            }
        }
    }
    /// <summary>
    /// Fills the player's side: name, point, carrier head and quality, boosts, exp, HP, and a loss
    /// list merged over the leader and every helper.
    /// </summary>
    private void MailSelfInfo(S2CTeam selfInfo)
    {
        // Clearing on each call keeps ships from an earlier mail out of the merged totals.
        if (myLostShipIdList.Count > 0)
        {
            myLostShipIdList.Clear();
        }
	    curSelfInfo = selfInfo;
        if (selfInfo.leader.allanceTag != string.Empty)
        {
            // A non-empty alliance tag is put in parentheses before the name: tag ABC and name Foo
            // give "(ABC)Foo".
            MyNameLabel.text = "(" + selfInfo.leader.allanceTag + ")" + selfInfo.leader.name;
        }
        else
        {
            MyNameLabel.text = selfInfo.leader.name;
        }

        // The raw leader point is kept for OnClickMyPoint, which converts it with
        // TransformViewUnitToUnit when clicked.
        MyWorldUnitX = selfInfo.leader.point.x;
        MyWorldUnitY = selfInfo.leader.point.y;
        MyPointLabel.text = "[u](X:" + MyWorldUnitX + " Y:" + MyWorldUnitY + ")[/u]";
        MyCVNameLabel.text = " " + ExlField_CVData.GetName(selfInfo.leader.airCraftId) + " " + ExlDataMgr.GetText(2000051) + selfInfo.leader.level;

        int myQuality = selfInfo.leader.colorQuality;

        MyCVNameLabel.color = Game.DockMgr.GetQualityColor(myQuality);

        string CVResPath = ExlField_CVData.GetHeadRes(selfInfo.leader.airCraftId);
        MyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture(CVResPath);
        MyCVPinzhiSpr.spriteName = Game.DockMgr.GetqualityIcon(myQuality);

        basicInfoUI.SetStarByQualityOld(ExlField_CVData.GetQuality(selfInfo.leader.airCraftId));

        // myBoots is replaced only when both boosts and entry exist; otherwise it keeps its
        // earlier list.
        if (selfInfo.leader.boosts != null)
        {
			if (selfInfo.leader.boosts.entry != null)
			{
				myBoots = selfInfo.leader.boosts.entry;
			}
		}

        // Exp and HP widgets are hidden first and reopened only when needed: exp when it is
        // nonzero, HP when isHaveFightId is set.
        MyHpLabel.gameObject.SetActive(false);
        MyHpSlider.gameObject.SetActive(false);
        MyExp.gameObject.SetActive(false);
        if (selfInfo.leader.exp != 0)
        {
            MyExp.gameObject.SetActive(true);
            MyExp.text = "Exp: +" + selfInfo.leader.exp;
        }
        if (isHaveFightId)
        {
            MyHpLabel.gameObject.SetActive(true);
            MyHpSlider.gameObject.SetActive(true);
            int maxhp = selfInfo.leader.maxHp;
            // The fill is current over max: 750 of 1000 gives 0.75.
            MyHpSlider.value = selfInfo.leader.currentHp * 1.0f / (maxhp * 1.0f);
            MyHpLabel.text = GameCoinUtil.ToQianFenHaoString(selfInfo.leader.currentHp) + "/" + GameCoinUtil.ToQianFenHaoString(maxhp);
        }

        bool isNull = true;
        MyLossNullLab.gameObject.SetActive(true);

        int lossIndex = 0;
        // All loss rows are hidden before the rebuild; GetFreeInfoList reactivates them as needed.
        for (int i = 0, max = MyLossParent.transform.childCount; i < max; ++i)
        {
            MyLossParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        MyLossFlagLab.SetActive(true);

        // First pass: collect each distinct ship id from the leader's and helpers' total lists, in
        // order of first appearance, with zero counts.
        foreach (PBIntKeyValue shipItemtotal in selfInfo.leader.total)
        {
            PBArg3 ShipItem = new PBArg3();
            ShipItem.arg1 = shipItemtotal.key;
            ShipItem.arg2 = 0;
            ShipItem.arg3 = 0;
            if (!CheckContainsIdInMy(shipItemtotal.key))
            {
                myLostShipIdList.Add(ShipItem);
            }
        }
        foreach (S2CFightHelper helper in selfInfo.helper)
        {
            foreach (PBIntKeyValue shipItemtotal in helper.total)
            {
                PBArg3 ShipItem = new PBArg3();
                ShipItem.arg1 = shipItemtotal.key;
                ShipItem.arg2 = 0;
                ShipItem.arg3 = 0;
                if (!CheckContainsIdInMy(shipItemtotal.key))
                {
                    myLostShipIdList.Add(ShipItem);
                }
            }
        }
        // Second pass: sum per id, where only the first entry with that key in each list counts
        // because of the breaks. Example: leader total {5:10}, lost {5:3}; helper total {5:4,
        // 8:2}, lost {5:1}. Id 5 gets total 14 and loss 4 and a row; id 8 gets total 2 and loss 0
        // and no row.
        for (int i = 0; i < myLostShipIdList.Count; ++i)
        {
            foreach (PBIntKeyValue shipItemtotal in selfInfo.leader.total)
            {
                if (shipItemtotal.key == myLostShipIdList[i].arg1)
                {
                    myLostShipIdList[i].arg2 += shipItemtotal.value;
                    break;
                }
            }
            foreach (PBIntKeyValue shipItem in selfInfo.leader.lost)
            {
                if (shipItem.key == myLostShipIdList[i].arg1)
                {
                    myLostShipIdList[i].arg3 += shipItem.value;
                    break;
                }
            }
            foreach (S2CFightHelper helper in selfInfo.helper)
            {
                foreach (PBIntKeyValue shipItemtotal in helper.total)
                {
                    if (shipItemtotal.key == myLostShipIdList[i].arg1)
                    {
                        myLostShipIdList[i].arg2 += shipItemtotal.value;
                        break;
                    }
                }

                foreach (PBIntKeyValue shipItem in helper.lost)
                {
                    if (shipItem.key == myLostShipIdList[i].arg1)
                    {
                        myLostShipIdList[i].arg3 += shipItem.value;
                        break;
                    }
                }
            }
            if (myLostShipIdList[i].arg3 != 0)
            {
                isNull = false;
                MailInfoSpyOnShipInfoList msoosil = GetFreeInfoList(MyLossParent);
                msoosil.gameObject.name = "lossItem" + lossIndex;
                msoosil.MailWarInit(myLostShipIdList[i]);
                lossIndex++;
            }
        }
        MyLossParent.GetComponent<UITable>().Reposition();
        // The empty-loss label stays visible only when no id had a nonzero loss.
        if(isNull)
        {
            MyLossNullLab.gameObject.SetActive(true);
        }
        else
        {
            MyLossNullLab.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Boss head instance created by SetChild; it is replaced on each successful load.
    /// </summary>
    GameObject TempBoss = null;
    /// <summary>
    /// Params are strings: [0] boss id, [1] remaining HP, [2] HP lost in this fight. Missing
    /// entries parse as 0, and a negative remaining HP is clamped to 0.
    /// </summary>
    private void MailBossInfo(List<string> args)
    {
        int bossId = int.Parse(args.Count > 0 ? args[0] : "0");
        EnemyNameLabel.text = ExlField_WorldBoss.GetWorldBossName(bossId);
        int restHp = int.Parse(args.Count > 1 ? args[1] : "0");
        if (restHp <= 0)
        {
            restHp = 0;
        }
        int nowLostHp = int.Parse(args.Count > 2 ? args[2] : "0");

        ExlRow BossInfo = ExlDataMgr.WorldBoss.GetRowById(bossId);
        int hpMax = 0;
        if (BossInfo != null)
        {
            // Max HP comes from the BossHP table through the row's BossID field, and the head uses
            // the row's resource, rotation, zoom and parent rotation. Without a row, hpMax stays 0
            // and no model is loaded.
            hpMax = ExlField_BossHP.GetBossAllHP((int)BossInfo.GetRowField(ExlField_WorldBoss.BossID));

            SetChild(BossInfo, BossInfo.GetRowField(ExlField_WorldBoss.BossResources).ToString(), BossInfo.GetRowField(ExlField_WorldBoss.Rotation).ToString(), (float)BossInfo.GetRowField(ExlField_WorldBoss.Zoom), BossInfo.GetRowField(ExlField_WorldBoss.ParentRotation).ToString());
        }

        // Example: restHp 300, nowLostHp 100 and hpMax 1200 give slider 0.25 and title text
        // 2000379 plus "25.00%". The lost label shows "400" and then "-100" in red through the
        // NGUI colour tag, and the HP label shows 300 over 1200.
        float value = restHp * 1.0f / (hpMax * 1.0f);
        EnemyHpSlider.value = value;
        EnemyHpLostLab.text = GameCoinUtil.ToQianFenHaoString(restHp + nowLostHp) + "[FF0000]-" + GameCoinUtil.ToQianFenHaoString(nowLostHp);
        EnemyHpTitleLab.text = ExlDataMgr.GetText(2000379) + (value * 100).ToString("F2") + "%";
        EnemyHpLabel.text = GameCoinUtil.ToQianFenHaoString(restHp) + "/" + GameCoinUtil.ToQianFenHaoString(hpMax);
    }

    /// <summary>
    /// Params: [0] current HP, [1] part id, [2] boss id, [3] part HP max, [4] HP lost; missing
    /// entries parse as 0. The enemy name comes from the part, not from the boss row.
    /// </summary>
    private void MailAllianceBossInfo(List<string> args)
    {
        int nowHp = int.Parse(args.Count > 0 ? args[0] : "0");
        int nowPart = int.Parse(args.Count > 1 ? args[1] : "0");
        int bossId = int.Parse(args.Count > 2 ? args[2] : "0");
        EnemyNameLabel.text = ExlField_AllianceBossPart.GetPartName(nowPart);
        int partHpMax = int.Parse(args.Count > 3 ? args[3] : "0");
        int nowLostHp = int.Parse(args.Count > 4 ? args[4] : "0"); 
       
        ExlRow BossInfo = ExlDataMgr.AllianceBossMonster.GetRowById(bossId);
        // The bar shows progress over the whole part. Example: allhpMax 1000 and partHpMax 400
        // give historyHp 600, slider 0.6, "60.00%" and HP 600 over 1000. With nowLostHp 50, the
        // lost label reads "650" then a red "-50".
        int allhpMax = ExlField_AllianceBossPart.GetPartMonsterSumHP(nowPart);
        int historyHp = allhpMax - partHpMax;
        if (BossInfo != null)
        {
            
            // The head scale here is fixed at 15 rather than read from the row.
            SetChild(BossInfo, BossInfo.GetRowField(ExlField_AllianceBossMonster.BossResources).ToString(), BossInfo.GetRowField(ExlField_AllianceBossMonster.Rotation).ToString(), 15f, BossInfo.GetRowField(ExlField_AllianceBossMonster.ParentRotation).ToString());
        }
        
        float value = historyHp * 1.0f / (allhpMax * 1.0f);
        EnemyHpSlider.value = value;
        EnemyHpLostLab.text = GameCoinUtil.ToQianFenHaoString(allhpMax - partHpMax + nowLostHp) + "[FF0000]-" + GameCoinUtil.ToQianFenHaoString(nowLostHp);
        EnemyHpTitleLab.text = ExlDataMgr.GetText(2000379) + (value * 100).ToString("F2") + "%";
        EnemyHpLabel.text = GameCoinUtil.ToQianFenHaoString(historyHp) + "/" + GameCoinUtil.ToQianFenHaoString(allhpMax);
    }

    /// <summary>
    /// Loads the head prefab at path and, only if it loads, clears earlier heads and adds the new
    /// one under EnemyBossHeadParent. Rotation strings have the form "x,y,z"; any other part count
    /// sets the angles to zero.
    /// </summary>
    void SetChild(ExlRow line,string path, string rotation, float scale, string parentscale)
    {
        GameObject TempPrefab = GameAssetCache.LoadPrefab(path) as GameObject;
        if (TempPrefab != null)
        {
            NGUITools.ClearChildren(EnemyBossHeadParent.transform, false);
            TempBoss = NGUITools.AddChild(EnemyBossHeadParent, TempPrefab);
            TempBoss.transform.localScale = new Vector3(scale, scale, scale);

            string[] rots = rotation.Split(',');
            string[] ParentScale = parentscale.Split(',');
            if (rots.Length == 3)
            {
                TempBoss.transform.localEulerAngles = new Vector3(float.Parse(rots[0]), float.Parse(rots[1]), float.Parse(rots[2]));
            }
            else
            {
                TempBoss.transform.localEulerAngles = Vector3.zero;
            }
            if (ParentScale.Length == 3)
            {
                TempBoss.transform.parent.localEulerAngles = new Vector3(float.Parse(ParentScale[0]), float.Parse(ParentScale[1]), float.Parse(ParentScale[2]));
                // The parent scale is reset to one only when the parent rotation string has three
                // parts.
                TempBoss.transform.parent.localScale = Vector3.one;
            }
            else
            {
                TempBoss.transform.parent.localEulerAngles = Vector3.zero;
            }

            SkinnedMeshRenderer mesh = this.GetComponentInChild<SkinnedMeshRenderer>(TempBoss);

            if (mesh != null)
            {
                // The material folder is read from the row's MeshRendererRes field through
                // ExlField_WorldBoss for both boss kinds.
                string fullPathName = line.GetRowField(ExlField_WorldBoss.MeshRendererRes).ToString();
                bool have = false;
                // Reading mesh.materials makes Unity create instance copies named with an "
                // (Instance)" suffix, so each name is cut at the first space. Example: "Boss_Body
                // (Instance)" is looked up as folder + "/Boss_Body_ui".
                Material[] curMats = new Material[mesh.materials.Length];
                for (int i = 0; i < mesh.materials.Length; i++)
                {
                    curMats[i] = mesh.materials[i];
                    if (mesh.materials[i] != null)
                    {
                        string mName = mesh.materials[i].name;
                        string[] nameStrs = mName.Split(' ');
                        if (nameStrs.Length > 0)
                        {
                            mName = nameStrs[0];
                        }
                        Material newM = Resources.Load(fullPathName + "/" + mName + "_ui") as Material;
                        if (newM != null)
                        {
                            curMats[i] = newM;
                            have = true;
                        }
                    }
                }
                // The materials are only swapped if at least one "_ui" variant loaded. Slots
                // without a variant keep their own material.
                if (have)
                {
                    mesh.materials = curMats;
                }
            }

            // The component is added on first use and reused afterwards; it is pointed at the
            // enemy name label and then initialised.
            RenderQueueModifier rm = NGUITools.AddMissingComponent<RenderQueueModifier>(EnemyBossHeadParent);
            rm.m_target = EnemyNameLabel;
            rm.Initial();
        }
    }


    /// <summary>
    /// Works like GetRewardList, but a reused row is moved under the requested parent before
    /// activation, so one pool can serve more than one parent.
    /// </summary>
    private MailInfoSpyOnShipInfoList GetFreeInfoList(GameObject parent)
    {
        for (int i = 0; i < totalList.Count; i++)
        {
            if (totalList[i] != null && totalList[i].gameObject.activeSelf == false)
            {
                totalList[i].transform.parent = parent.transform;
                totalList[i].gameObject.SetActive(true);
                return totalList[i];
            }
        }
        GameObject go = NGUITools.AddChild(parent, lostShipPrefab);
        MailInfoSpyOnShipInfoList cs = go.GetComponent<MailInfoSpyOnShipInfoList>();
        totalList.Add(cs);
        return cs;
    }

    /// <summary>
    /// Linear search over the ids collected so far; it is called once per total entry, so the cost
    /// grows with ids times entries.
    /// </summary>
    private bool CheckContainsIdInMy(int id)
    {
        if (myLostShipIdList != null)
        {
            for (int i = 0; i < myLostShipIdList.Count; ++i)
            {
                if (myLostShipIdList[i].arg1 == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool CheckContainsIdInEnemy(int id)
    {
        if (enemyLostShipIdList != null)
        {
            for (int i = 0; i < enemyLostShipIdList.Count; ++i)
            {
                if (enemyLostShipIdList[i].arg1 == id)
                {
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Maps formation ids 1 to 5 to sprite names; zero or below hides the sprite, and ids above 5
    /// leave it unchanged. It never reactivates a sprite hidden earlier.
    /// </summary>
    private void SetMyBianDui(int bianduiId)
    {
        if (bianduiId <= 0)
        {
            MyFormatinIdSpr.gameObject.SetActive(false);
        }
        else if (bianduiId == 1)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_1";
        }
        else if (bianduiId == 2)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_2";
        }
        else if (bianduiId == 3)
        {
            MyFormatinIdSpr.spriteName ="TY-biandui_3"; 
        }
        else if (bianduiId == 4)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_4";
        }
        else if (bianduiId == 5)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_5";
        }
    }

    /// <summary>
    /// Closes all panels, changes scene with the list [1, 0], then centres on the player's stored
    /// point after TransformViewUnitToUnit.
    /// </summary>
    public void OnClickMyPoint()
    {
        WorldUIMain.Instance.CloseAllUIPanel();

        List<int> param = new List<int>();
        param.Add(1);
        param.Add(0);
        WorldUIMain.Instance.OnSceneChange(param, true);

        WorldUnit outWorldUnit = World.TransformViewUnitToUnit(MyWorldUnitX, MyWorldUnitY);
		WorldUIMain.Instance.GotoPositionByUnit(outWorldUnit.x, outWorldUnit.y);
    }

    /// <summary>
    /// Same flow as OnClickMyPoint, using the enemy point fields.
    /// </summary>
    public void OnClickEnemyPoint()
    {
        WorldUIMain.Instance.CloseAllUIPanel();

        List<int> param = new List<int>();
        param.Add(1);
        param.Add(0);
        WorldUIMain.Instance.OnSceneChange(param, true);

        WorldUnit outWorldUnit = World.TransformViewUnitToUnit(EnemyWorldUnitX, EnemyWorldUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(outWorldUnit.x, outWorldUnit.y);
    }


    //删除报告按钮事件
    public void OnClickDeleteMailBtn()
    {
        // Shows confirmation text 1466 under CenterCityUI; ClickDelete2 runs only if the dialog
        // calls it back.
        MessageCase mc = new MessageCase();
        mc.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2);

    }
    /// <summary>
    /// Notifies the group list first, opens a loading indicator with 10f, then sends the delete.
    /// The panel closes only when the success event reaches S2CMailDeleteOnceSuccess.
    /// </summary>
    void ClickDelete2(object obj)
    {
        if (MailGroupUI.Instance != null)
        {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }
        LittleLoading.Open(10f);
        Game.MailMgr.MailOnceDelete(MailId);
        
    }

    void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
		LittleLoading.Close();
        // Closes the topmost panel without the closing effect.
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }

    public void OnClickShareBtn()
    {
        // Sharing needs AllianceState; without it, message -11217 is pushed and no request is
        // sent.
        if(!Game.AlliancesMgr.AllianceState)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11217);
            return;
        }
        GameSendMsg.MailShare(MailId);
    }

    public void OnClickShowProfile()
    {
        // If the window does not open, nothing happens; otherwise the cast assumes the base is a
        // MailInfoWarProfileUI.
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Mail/MailInfoWarProfileUI");
        if (cb != null)
        {
            ((MailInfoWarProfileUI)cb).Init(myBoots, enemyBoots);
        }
    }

    public void OnclickUpButton()
    {
        // Each click loads the PowerUpUI prefab and adds one more instance under CenterCityUI.
        GameObject tempPrefab = GameAssetCache.LoadPrefab("Prefabs/PowerUp/PowerUpUI") as GameObject;
        GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, tempPrefab);
    }

    #region
    /// <summary>
    /// Opens the details window and returns early when it cannot be opened.
    /// </summary>
    private void ClickBattleDetailBtn()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Mail/MailInfoWarDetalis");
        if (cb == null)
        {
            return;
        }

        MailInfoWarDetalis mi = cb.GetComponent<MailInfoWarDetalis>();
    }
    #endregion

    public void ClickPlayBattleBtn()
    {
        // Requests the replay by fightId, then records the mail with BattleRecordMgr, passing
        // false.
        GameSendMsg.C2SShowFight(MailInfo.accessory.fightMail.fightId);
        //战斗记录
        BattleRecordMgr.SetWonderMail(MailInfo, false);
    }
}
