/*
 * Fills a battle-report mail panel from a server mail message. InitMailInfoWar picks win or loss
 * visuals from branch_type, works out the client's side from attackOrdefen, and passes the two
 * teams to MailSelfInfo, MailEnemyInfo, the skill builders and MailRewardList. Those builders draw
 * reward, ship-loss and skill rows from pools that are hidden and reused rather than destroyed.
 * The bottom loss list depends on state the earlier calls leave behind, and a delayed
 * ResetWarMailTatable matches column heights once layout has run. Click handlers use the stored
 * ids and coordinates to jump to the map, delete, share or replay the battle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MailInfoWar : ComponentBase
{
    /// <summary>
    /// Id of the shown mail. ClickDelete2 sends it with the delete request and OnClickShareBtn
    /// sends it with the share request.
    /// </summary>
    public long MailId;

    public UITexture MialTypeTextureBg;
    public UILabel MailTypeLabel;
    public UILabel MailTitleLabel;
    public UILabel MailSubTitleLab;
    public UILabel MailTimeLabel;   //时间时分秒
    public UILabel MailTimeLabel2; //时间年月日
    public UILabel MailResultLabel; //战斗结果
    public UILabel MailResultLabel2; //防守结果
    public UILabel MailResultLabelV; //进攻结果
    public UILabel MailResultLabelV2; //进攻防守结果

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

    //我方主角相关
    public UILabel MyFlagLabel;
    public UISprite MyFlagPic;
    public UILabel MyNameLabel;
    public UILabel MyPointLabel;
    public UILabel MyCVNameLabel;
    public UITexture MyCVHeadIcon;
    public UISprite MyCVPinzhiSpr;
    public UISprite MyFormatinIdSpr;

    public UILabel MyExp;
    public UISlider MyHpSlider;
    public UILabel MyHpLabel;
    public UILabel MyLossTypeLab;
    public UILabel MyLossNullLab;
    public GameObject MyLossParent;
    //我方损失 兵员损失
    public UISprite MyLossBgSprAnchor;
    public UISprite MyLossBgSpr2;
    public GameObject MyLossFlagLab;
    public CVBasicInfoUI MyBasicInfoUI;

    //敌方相关
    public UILabel EnemyFlagLabel;
    public UISprite EnemyFlagPic;
    public UILabel EnemyNameLabel;
    public UILabel EnemyPointLabel;
    public UILabel EnemyCVNameLabel;
    public UITexture EnemyCVHeadIcon;
    public UISprite EnemyCVPinzhiSpr;
    public UISprite EnemyFormatinIdSpr;

    public UILabel EnemyExp;
    public UISlider EnemyHpSlider;
    public UILabel EnemyHpLabel;
    public UILabel EnemyLossTypeLab;
    public UILabel EnemyLossNullLab;
    public GameObject EnemyLossParent;
    //敌方损失 兵员损失
    public UISprite EnemyLossBgSprAnchor;
    public UISprite EnemyLossBgSpr2;
    public GameObject EnemyLossFlagLab;
    public CVBasicInfoUI EnemyBasicInfoUI;
    
    public GameObject BottomLossObj;
    public GameObject BottomLossParent;
    public UILabel BottomLossLab;

    public UIButton PlayBattleBtn;
    public UISprite PlayBattleBtnbg2;
    public UIButton UpSelfBtn;
    public GameObject BottomBtnPanel;
    public GameObject SelfSkillParent;
    public GameObject EnemySkillParent;
    public GameObject NoneMakeSkill_Self;
    public GameObject NoneMakeSkill_Enemy;
    public Transform RoleObj;
    public Transform RoleSkill;

    public GameObject ShowProfileBtn;

    public UILabel LossHomeShipLabel;

    //!!!!!!!!!!!!!!!!战役攻防策略
    public UILabel My_CaptureTerritoryLab;
    public UILabel My_PourOilOnTheFireLab;
    public UILabel Enemy_CaptureTerritoryLab;
    public UILabel Enemy_PourOilOnTheFireLab;
    public GameObject My_CaptureTerritoryFlag;
    public GameObject Enemy_CaptureTerritoryFlag;
    /// <summary>
    /// Set in MailSelfInfo when either campaign boost of the own leader is nonzero, and then used
    /// to switch on My_CaptureTerritoryFlag; isEnemy_CaptureTerritory does the same for the enemy
    /// side.
    /// </summary>
    private bool isMy_CaptureTerritory = false;
    private bool isEnemy_CaptureTerritory = false;
    //!!!!技能显示背景tab线
    public UISprite SkillBgSprAnchor_Self;
    public UISprite SkillBgSprAnchor_Enemy;
    public UISprite SkillBgSprAnchor_Self2;
    public UISprite SkillBgSprAnchor_Enemy2;


    /// <summary>
    /// Taken from fightMail in InitMailInfoWar; which of the two counts as "self" depends on
    /// selfAtkOrDef.
    /// </summary>
    private S2CTeam attackerInfo;

    private S2CTeam defenserInfo;
    
    /// <summary>
    /// Stay null when the mail carries no skill data; SelfMakeSkillInfo and EnemyMakeSkillInfo
    /// treat null the same as an empty list.
    /// </summary>
    private List<S2CMailCVEquipSkill> attackerSkillInfo;

    private List<S2CMailCVEquipSkill> defenserSkillInfo;
    //是否是攻击者
    private int selfAtkOrDef = -1;
    //总邮件信息
    private S2CMaillInfo MailInfo = new S2CMaillInfo();

    /// <summary>
    /// Path of the win/loss background texture, kept so DownLoadBackImgCallback can tell whether a
    /// finished download still matches the current image.
    /// </summary>
    private string _CurrBackImg = string.Empty;
    /// <summary>
    /// Boost entries of each leader, handed to the profile window by OnClickShowProfile; each list
    /// is replaced only when that leader's boosts and boosts.entry are both non-null.
    /// </summary>
    private List<PBIntKeyValue> myBoots = new List<PBIntKeyValue>();
    private List<PBIntKeyValue> enemyBoots = new List<PBIntKeyValue>();
    //是自己的信息
    private S2CTeam curSelfInfo;
    //自己是援助者的信息
    private S2CFightHelper curSelfHelpInfo;
    /// <summary>
    /// Compared with the roleId of incoming avatar replies in s2cGetUploadPhotoDSuccess to decide
    /// which head icon to update.
    /// </summary>
    private long myRoleId = 0;
    private long enemyRoleId = 0;
    /// <summary>
    /// Head texture paths currently shown; the download callbacks compare against them, and the
    /// avatar handler replaces them with the custom avatar value.
    /// </summary>
    private string myHeadpath = string.Empty;
    private string enemyHeadpath = string.Empty;
    

    /// <summary>
    /// Map coordinates of each leader, saved for OnClickMyPoint and OnClickEnemyPoint.
    /// </summary>
    private int MyWorldUnitX = 0;
    private int MyWorldUnitY = 0;
    private int EnemyWorldUnitX = 0;
    private int EnemyWorldUnitY = 0;
    /// <summary>
    /// False when the fight id is -1; this hides the replay button and both HP bars.
    /// </summary>
    private bool isHaveFightId = false;
    /// <summary>
    /// True only for branch types 66, 67, 71 and 72; it turns on the bottom loss list in
    /// InitMailInfoWar.
    /// </summary>
    private bool isRallyOrDef = false;
    private bool isPVEMail = false; //是不是和野怪战斗

    /// <summary>
    /// Merge buffers that MailRewardList clears and refills each time: item rewards keyed by item
    /// id, all other rewards keyed by reward type.
    /// </summary>
    private Dictionary<long, PBReward> tempRewardDic = new Dictionary<long, PBReward>();
    private Dictionary<int, PBReward> tempResourceRewardDic = new Dictionary<int, PBReward>();
    /// <summary>
    /// Pool of reward rows under RewardItemParents; GetRewardList reuses inactive entries before
    /// creating new ones.
    /// </summary>
    List<MailRewardItem> totalRewardList = new List<MailRewardItem>();
    GameObject lostShipPrefab = null;
    /// <summary>
    /// One PBArg3 per ship id: arg1 is the id, arg2 the summed total and arg3 the summed loss over
    /// the leader and all helpers.
    /// </summary>
    private List<PBArg3> myLostShipIdList = new List<PBArg3>();
    private List<PBArg3> enemyLostShipIdList = new List<PBArg3>();
    /// <summary>
    /// Pool of ship-loss rows shared by MyLossParent, EnemyLossParent and BottomLossParent;
    /// GetFreeInfoList moves a reused row under whichever parent asks.
    /// </summary>
    private List<MailInfoSpyOnShipInfoList> totalList = new List<MailInfoSpyOnShipInfoList>();

    /// <summary>
    /// Group and arg of the mail, passed to MailGroupUI when the mail is deleted.
    /// </summary>
    private int curGroupId;
    private long curArgId;
    private int MailMark;
    private int MailChildType;

    private GameObject getItemPerfab;

    private bool isShareMail = false;
    

    private float oldBgHight;
    private UIScrollView panelUIScrollView;

    /// <summary>
    /// Set by MailRewardList: true when the client was found among the helpers of its side, false
    /// when the client is that side's leader.
    /// </summary>
    private bool isRallyOrDefHelper;

    GameObject skillPrefab;
    /// <summary>
    /// Pool of equipment-skill rows shared by both skill columns.
    /// </summary>
    private List<MailInfoOnEquipSkillItem> skillList = new List<MailInfoOnEquipSkillItem>();


    /// <summary>
    /// Loads the three row prefabs once per component. The scroll view is taken from the parent of
    /// MailWarParents and is only assigned when MailWarParents is set; ResetWarMailTatable uses it
    /// under the same check.
    /// </summary>
    void Awake()
    {

        getItemPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarReward", false, true, true, null);
        lostShipPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarShipList", false, true, true, null);
        skillPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Equipment/MailInfoOnEquipSkillItem", false, true, true, null);
        if (MailWarParents != null)
        {
            panelUIScrollView = MailWarParents.transform.parent.GetComponent<UIScrollView>();
        }
    }

    /// <summary>
    /// Subscribes to mail-delete and avatar replies while the panel is enabled; OnDisable removes
    /// the same two handlers so a hidden panel does not react.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
        Game.Instance.OnS2CGetUploadPhotoEvent += s2cGetUploadPhotoDSuccess;
    }

    void OnDisable()
    {
        Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
        Game.Instance.OnS2CGetUploadPhotoEvent -= s2cGetUploadPhotoDSuccess;
    }


    //查看时使用s2c，分享时使用邮件这个类型（这个类型是叠加的）
    public void InitMailInfoWar(S2CMaillInfo ays,bool isShare = false)
    {
        LittleLoading.Close();
        this.isShareMail = isShare;

        // Everything below reads through MailInfo. The fightMail block and its attacker and
        // defender leaders are used without null checks, so the message must carry them.
        MailInfo = ays;

        curGroupId = ays.group;
        curArgId = ays.arg;

        attackerInfo = MailInfo.accessory.fightMail.attacker;
        defenserInfo = MailInfo.accessory.fightMail.defenser;
        attackerSkillInfo = null;
        defenserSkillInfo = null;

        // Each side's skill list is picked up only when every level of the useSkills chain is
        // present; otherwise that side stays null.
        if (MailInfo.accessory.useSkills != null && MailInfo.accessory.useSkills.skillInfo != null)
        {
            if (MailInfo.accessory.useSkills.skillInfo.attackCVEquipSkills != null)
            {
                attackerSkillInfo = MailInfo.accessory.useSkills.skillInfo.attackCVEquipSkills;
            }
            if (MailInfo.accessory.useSkills.skillInfo.defendCVEquipSkills != null)
            {
                defenserSkillInfo = MailInfo.accessory.useSkills.skillInfo.defendCVEquipSkills;
            }
        }

        // A fight id of -1 means there is no recorded fight. The replay button is hidden and the
        // tip label shown, and isHaveFightId later hides both HP bars.
        if (MailInfo.accessory.fightMail.fightId == -1)
        {
            isHaveFightId = false;
            PlayBattleBtn.gameObject.SetActive(false);
            TipsFightLabel.gameObject.SetActive(true);
        }
        else
        {
            isHaveFightId = true;
            PlayBattleBtn.gameObject.SetActive(true);
            TipsFightLabel.gameObject.SetActive(false);
        }

        // A value of 0 makes the client the defender. Any other value, including the default -1,
        // takes the attacker branch below.
        selfAtkOrDef = MailInfo.accessory.fightMail.attackOrdefen;


        MailId = MailInfo.id;
        MailChildType = MailInfo.branch_type;

        // Branch types in this list are shown as wins and those in the next list as losses. A type
        // in neither list leaves the result labels, the upgrade button and _CurrBackImg as they
        // were, which is an empty path on first use.
        if (MailChildType == 11 || MailChildType == 66 || MailChildType == 68 || MailChildType == 71 || MailChildType == 110 || MailChildType == 112 || MailChildType == 114 || MailChildType == 116 || MailChildType == 120 || MailChildType == 128 || MailChildType == 185)
        {
            //赢了
            _CurrBackImg = "Textures/MailInfoImage/" + ExlField_Mail.GetMailInfoImage(11);
            UpSelfBtn.gameObject.SetActive(false);
            TipsFightLabel.text = ExlDataMgr.GetText(1463);
            MailResultLabel.gameObject.SetActive(false);
            MailResultLabel2.gameObject.SetActive(false);
            MailResultLabelV.gameObject.SetActive(true);
            MailResultLabelV2.gameObject.SetActive(true);
            // isMoppingUp only chooses between two result texts; 0 gives the normal one and any
            // other value the sweep one.
            if (MailInfo.accessory.isMoppingUp == 0)
            {
                MailResultLabelV.text = ExlDataMgr.GetText(2000121);
            }
            else
            {
                MailResultLabelV.text = ExlDataMgr.GetText(2000836);
            }
            MailResultLabelV2.text = ExlDataMgr.GetText(2000123);
        }
        else if (MailChildType == 12 || MailChildType == 67 || MailChildType == 69 || MailChildType == 72 || MailChildType == 111 || MailChildType == 113 || MailChildType == 115 || MailChildType == 117 || MailChildType == 121 || MailChildType == 129 || MailChildType == 186)
        {
            //输了
            _CurrBackImg = "Textures/MailInfoImage/" + ExlField_Mail.GetMailInfoImage(12);
            // The upgrade button appears only on a lost report opened directly, never on a shared
            // one.
            if (isShare)
            {
                UpSelfBtn.gameObject.SetActive(false);
            }
            else
            {
                UpSelfBtn.gameObject.SetActive(true);
            }

            TipsFightLabel.text = ExlDataMgr.GetText(1464);
            MailResultLabel.gameObject.SetActive(true);
            MailResultLabel2.gameObject.SetActive(true);
            MailResultLabelV.gameObject.SetActive(false);
            MailResultLabelV2.gameObject.SetActive(false);
            if (MailInfo.accessory.isMoppingUp == 0)
            {
                MailResultLabel.text = ExlDataMgr.GetText(2000122);
            }
            else
            {
                MailResultLabel.text = ExlDataMgr.GetText(2000837);
            }
            MailResultLabel2.text = ExlDataMgr.GetText(2000124);
        }

        // LoadTexture is given DownLoadBackImgCallback, so if the image is not yet local it is
        // loaded again once the download reports the same asset name.
        MialTypeTextureBg.mainTexture = GameAssetCache.LoadTexture(_CurrBackImg, true, true, true, true, true, null, DownLoadBackImgCallback);

        MailTypeLabel.text = ExlDataMgr.GetTranslation(MailInfo.reportType);
        // The title always shows the defender leader's position, for example "(X:120 Y:45)" after
        // the localized prefix, whichever side the client was on.
        MailTitleLabel.text = ExlDataMgr.GetText(1460)+"(X:"+MailInfo.accessory.fightMail.defenser.leader.point.x+" Y:"+MailInfo.accessory.fightMail.defenser.leader.point.y+")";
        // For branch types 185 and 186 the title is replaced by the PVE subsection name looked up
        // from the defender's pirateId.
        if (MailChildType == 186 || MailChildType == 185)
        {
            MailTitleLabel.text = string.Format(ExlDataMgr.GetTranslation("{1514029}"), ExlField_PVESubsection.GetSubsectionName(MailInfo.accessory.fightMail.defenser.leader.pirateId));
        }

        // The mail time is multiplied by 1000 before both formatters use it; the two labels split
        // it into clock time and day/month/year.
        long time = MailInfo.time * 1000;
        MailTimeLabel.text = Game.FormatTime(time, "HH:mm:ss");
        MailTimeLabel2.text = Game.FormatTime(time, "dd/MM/yy");
        MailMark = MailInfo.mark;
        if (MailChildType == 66 || MailChildType == 71 || MailChildType == 67 || MailChildType == 72)
        {
            isRallyOrDef = true;
        }
        else
        {
            isRallyOrDef = false;
        }

        
        if (selfAtkOrDef == 0)
        {
            //我是防守方
            MyFlagLabel.text = ExlDataMgr.GetText(1416);
            EnemyFlagLabel.text = ExlDataMgr.GetText(1415);

            // The outcome of this block is that isPVEMail is true exactly when the opposing
            // leader's roleId is 0. It must be set before MailEnemyInfo runs, because that method
            // branches on it.
            if (attackerInfo.leader.pirateId != 0 || attackerInfo.leader.pirateId != -1)
            {
                if (attackerInfo.leader.roleId == 0)
                {
                    isPVEMail = true;
                }
                else
                {
                    isPVEMail = false;
                }
            }
            else
            {
                isPVEMail = false;
            }

            // MailSelfInfo stores curSelfInfo, which the bottom loss list reads further down, so
            // it has to run before that block.
            MailSelfInfo(defenserInfo);
            MailEnemyInfo(attackerInfo);
            
            // The whole skill block is hidden only when both sides have no skills. Otherwise both
            // builders run, and each shows its own "none" marker for an empty side.
            if ((defenserSkillInfo == null || defenserSkillInfo.Count == 0) && (attackerSkillInfo==null || attackerSkillInfo.Count == 0))
            {
                RoleSkill.gameObject.SetActive(false);
            }
            else
            {
                RoleSkill.gameObject.SetActive(true);
                SelfMakeSkillInfo(defenserSkillInfo);
                EnemyMakeSkillInfo(attackerSkillInfo);
            }
            // The flag sprites mirror the flag texts: in this branch the own side gets the defend
            // sprite and the enemy the attack sprite, and the else branch swaps them.
            MyFlagPic.spriteName = "TY_youjian_shou";
            EnemyFlagPic.spriteName = "TY_youjian_gong";
        }
        else
        {
            MyFlagLabel.text = ExlDataMgr.GetText(1415);
            EnemyFlagLabel.text = ExlDataMgr.GetText(1416);

            // Same rule as the defender branch, checked against the defender leader: isPVEMail
            // follows whether its roleId is 0.
            if (defenserInfo.leader.pirateId != 0 || defenserInfo.leader.pirateId != -1)
            {
                if (defenserInfo.leader.roleId == 0)
                {
                    isPVEMail = true;
                }
                else
                {
                    isPVEMail = false;
                }
            }
            else
            {
                isPVEMail = false;
            }


            MailSelfInfo(attackerInfo);
            MailEnemyInfo(defenserInfo);

            if ((defenserSkillInfo == null || defenserSkillInfo.Count == 0) && (attackerSkillInfo == null || attackerSkillInfo.Count == 0))
            {
                RoleSkill.gameObject.SetActive(false);
            }
            else
            {
                RoleSkill.gameObject.SetActive(true);
                SelfMakeSkillInfo(attackerSkillInfo);
                EnemyMakeSkillInfo(defenserSkillInfo);
            }
            
            MyFlagPic.spriteName = "TY_youjian_gong";
            EnemyFlagPic.spriteName = "TY_youjian_shou";
        }

        // MailRewardList sets isRallyOrDefHelper and curSelfHelpInfo, which the bottom loss block
        // reads, so this call must stay above that block.
        MailRewardList();
        string vsStr = "VS.";
        // In the audit-service build a fixed alternative label replaces "VS.".
        if (Game.Instance.IfInAuditService())
        {
            vsStr = "决战";
        }
        // Player opponents are shown as "VS. (TAG)Name", or "VS. Name" when the alliance tag is
        // empty.
        if (!isPVEMail)
        {
            if (selfAtkOrDef == 0)
            {
                if (attackerInfo.leader.allanceTag != string.Empty)
                {
                    MailSubTitleLab.text = vsStr + " ("+ attackerInfo.leader.allanceTag+")"+attackerInfo.leader.name;
                }
                else
                {
                    MailSubTitleLab.text = vsStr + " " + attackerInfo.leader.name;
                }
              
            }
            else
            {
                if (defenserInfo.leader.allanceTag != string.Empty)
                {
                    MailSubTitleLab.text = vsStr + " (" + defenserInfo.leader.allanceTag + ")" + defenserInfo.leader.name;
                }
                else
                {
                    MailSubTitleLab.text = vsStr + " " + defenserInfo.leader.name;
                }
              
            }
        }
        else
        {
            // && binds tighter than ||, so the PVE table path is taken either when MailGroupUI
            // exists and isPveOpen is set, or when BattleRecordMgr._isPveEnter is set alone.
            if (MailGroupUI.Instance != null && MailGroupUI.Instance.isPveOpen || BattleRecordMgr._isPveEnter)
            {
                int pirateId = defenserInfo.leader.pirateId;
                int cvId = 0;
                int cvlv = 0;
                // The full PVESubsection table is scanned and the last row whose OrderId equals
                // the defender's pirateId wins. If no row matches, or its CV id or level is 0, the
                // subtitle is left unchanged.
                for (int i = 0; i < ExlDataMgr.PVESubsection.GetRowCount(); i++)
                {
                    ExlRow row = ExlDataMgr.PVESubsection.GetRowByIndex(i);
                    int orderId = (int)row.GetRowField(ExlField_PVESubsection.OrderId);
                    if (orderId == pirateId)
                    {
                        cvId = (int)row.GetRowField(ExlField_PVESubsection.CVID);
                        cvlv = (int)row.GetRowField(ExlField_PVESubsection.CV_LV);
                    }
                }

                if (cvId != 0 && cvlv != 0)
                {
                    MailSubTitleLab.text = vsStr + " " + ExlField_CVData.GetName(cvId) + " Lv." + cvlv;
                }
               
            }
            else
            {
                if (selfAtkOrDef == 0)
                {
                    // Outside the PVE panel a monster opponent's subtitle is its pirate faction,
                    // taken from whichever leader is the enemy.
                    MailSubTitleLab.text = vsStr + " " + ExlField_PirateData.GetPirateFactionByID(attackerInfo.leader.pirateId);
                }
                else
                {
                    MailSubTitleLab.text = vsStr + " " + ExlField_PirateData.GetPirateFactionByID(defenserInfo.leader.pirateId);
                }
                
            }
           
        }

        // The profile button needs boost data for both leaders; if either is null it is hidden.
        if (attackerInfo.leader.boosts==null || defenserInfo.leader.boosts == null)
        {
            ShowProfileBtn.SetActive(false);
        }
        else
        {
            ShowProfileBtn.SetActive(true);
        }

        // Shared views hide the bottom button panel, so delete, share and similar actions are
        // unavailable there.
        if (!isShare)
        {
            BottomBtnPanel.SetActive(true);
        }
        else
        {
            BottomBtnPanel.SetActive(false);
        }
     

        // The bottom list of the client's own ship losses is only built for rally or defend-help
        // mails, and it is hidden by default.
        bool isHaveLossCVShip = false;
        BottomLossObj.SetActive(false);
        if (isRallyOrDef)
        {
            // Rows left from a previous fill are hidden first; GetFreeInfoList then reuses them or
            // any other inactive pooled row.
            for (int i = 0; i < BottomLossParent.transform.childCount; i++)
            {
                BottomLossParent.transform.GetChild(i).gameObject.SetActive(false);
            }
            int c = 0;
            // A helper's losses come from its own S2CFightHelper entry, found in MailRewardList. A
            // leader's losses come from curSelfInfo, stored by MailSelfInfo.
            if (isRallyOrDefHelper)
            {
                BottomLossObj.SetActive(true);
                isHaveLossCVShip = false;
                if (curSelfHelpInfo != null)
                {
                    // Each total entry is paired with the first lost entry that has the same ship
                    // id. For example total {5:100} and lost {5:30} give the row (5, 100, 30); an
                    // id with no lost entry gets 0.
                    foreach (PBIntKeyValue kv in curSelfHelpInfo.total)
                    {
                        PBArg3 newp = new PBArg3();
                        newp.arg1 = kv.key;
                        newp.arg2 = kv.value;
                        newp.arg3 = 0;
                        foreach (PBIntKeyValue nkv in curSelfHelpInfo.lost)
                        {
                            if (nkv.key == kv.key)
                            {
                                newp.arg3 = nkv.value;
                                break;
                            }
                        }
                        // Only ships that actually lost something get a row; the counter c keeps
                        // row names unique across both branches.
                        if (newp.arg3 != 0)
                        {
                            isHaveLossCVShip = true;

                            MailInfoSpyOnShipInfoList p = GetFreeInfoList(BottomLossParent);
                            p.gameObject.name = "mylossItem" + c;
                            p.MailWarInit(newp);
                            c++;
                        }
                    }
                    // The "no loss" label shows when no row was added. If curSelfHelpInfo is null
                    // this label keeps its previous state.
                    if (!isHaveLossCVShip)
                    {
                        BottomLossLab.gameObject.SetActive(true);
                    }
                    else
                    {
                        BottomLossLab.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // Same pairing as the helper branch, but using the leader data saved in
                // curSelfInfo by MailSelfInfo.
                BottomLossObj.SetActive(true);
                isHaveLossCVShip = false;
                foreach (PBIntKeyValue kv in curSelfInfo.leader.total)
                {
                    PBArg3 newp = new PBArg3();
                    newp.arg1 = kv.key;
                    newp.arg2 = kv.value;
                    newp.arg3 = 0;
                    foreach (PBIntKeyValue nkv in curSelfInfo.leader.lost)
                    {
                        if (nkv.key == kv.key)
                        {
                            newp.arg3 = nkv.value;
                            break;
                        }
                    }
                    if (newp.arg3 != 0)
                    {
                        isHaveLossCVShip = true;

                        MailInfoSpyOnShipInfoList p = GetFreeInfoList(BottomLossParent);
                        p.gameObject.name = "mylossItem" + c;
                        p.MailWarInit(newp);
                        c++;
                    }
                }
                if (!isHaveLossCVShip)
                {
                    BottomLossLab.gameObject.SetActive(true);
                }
                else
                {
                    BottomLossLab.gameObject.SetActive(false);
                }
            }

            // The table has to be repositioned after rows are activated, otherwise reused rows
            // keep their old positions.
            BottomLossParent.GetComponent<UITable>().Reposition();
        }

        // The label is visible only when the defender leader's isMassacre is set. The client as
        // attacker or as defender gets its own text and colour; any other viewer sees the previous
        // text in white.
        LossHomeShipLabel.color = Color.white;
        LossHomeShipLabel.gameObject.SetActive(ays.accessory.fightMail.defenser.leader.isMassacre);
        if (attackerInfo.leader.roleId == Game.Instance.ClientRoleInfo.role_id)
        {
            LossHomeShipLabel.text = ExlDataMgr.GetText(2000807);
            LossHomeShipLabel.color = new Color(70 / 255f, 113 / 255f, 125 / 255f);

        }
        else
        {
            if (defenserInfo.leader.roleId == Game.Instance.ClientRoleInfo.role_id)
            {
                LossHomeShipLabel.text = ExlDataMgr.GetText(2000806);
                LossHomeShipLabel.color = new Color(194 / 255f, 14 / 255f, 16 / 255f);

            }
        }
        // Invoke calls the method by its string name, so renaming ResetWarMailTatable breaks this
        // silently. The 0.1 second delay lets the sprite sizes it compares update after the rows
        // above were laid out.
        Invoke("ResetWarMailTatable", 0.1f);
    }

    /// <summary>
    /// Download-finished callback for the background. It reloads only when the finished asset
    /// matches the current path, compared case-insensitively, so a download for an image that has
    /// since been replaced is ignored.
    /// </summary>
    private void DownLoadBackImgCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrBackImg) && _CurrBackImg.ToLower() == assetName.ToLower() && MialTypeTextureBg != null)
        {
            MialTypeTextureBg.mainTexture = GameAssetCache.LoadTexture(_CurrBackImg, true, true, true, true, true, null, DownLoadBackImgCallback);
        }
    }

    /// <summary>
    /// Same stale-check as the background callback, applied to the own head icon; it passes itself
    /// again so a later download is handled the same way.
    /// </summary>
    private void DownLoadMyCVHeadIconCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(myHeadpath) && myHeadpath.ToLower() == assetName.ToLower())
        {
            MyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture(myHeadpath, true, true,true,true,true, null, DownLoadMyCVHeadIconCallback);
        }
    }

    private void DownLoadEnemyCVHeadIconCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(enemyHeadpath) && enemyHeadpath.ToLower() == assetName.ToLower())
        {
            EnemyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture(enemyHeadpath, true, true,true,true,true, null, DownLoadEnemyCVHeadIconCallback);
        }
    }
    /// <summary>
    /// Matches the heights of the two loss backgrounds and of the two skill backgrounds, then
    /// repositions the main table and resets the scroll view.
    /// </summary>
    private void ResetWarMailTatable()
    {
        // All anchors are switched on and the fixed-height copies off first, so the comparison
        // reads the anchored sizes.
        MyLossBgSprAnchor.gameObject.SetActive(true);
        EnemyLossBgSprAnchor.gameObject.SetActive(true);
        MyLossBgSpr2.gameObject.SetActive(false);
        EnemyLossBgSpr2.gameObject.SetActive(false);
        // The taller side wins. For example with own 300 and enemy 200, both copies are shown at
        // height 300 and both anchors hidden. With equal heights the anchors stay visible and the
        // copies stay hidden.
        if (MyLossBgSprAnchor.localSize.y > EnemyLossBgSprAnchor.localSize.y)
        {
            MyLossBgSpr2.gameObject.SetActive(true);
            MyLossBgSpr2.height = (int)MyLossBgSprAnchor.localSize.y;
            EnemyLossBgSprAnchor.gameObject.SetActive(false);
            EnemyLossBgSpr2.gameObject.SetActive(true);
            EnemyLossBgSpr2.height = (int)MyLossBgSprAnchor.localSize.y;
            MyLossBgSprAnchor.gameObject.SetActive(false);
        }
        else if (MyLossBgSprAnchor.localSize.y < EnemyLossBgSprAnchor.localSize.y)
        {
            EnemyLossBgSpr2.gameObject.SetActive(true);
            EnemyLossBgSpr2.height = (int)EnemyLossBgSprAnchor.localSize.y;
            MyLossBgSprAnchor.gameObject.SetActive(false);
            MyLossBgSpr2.gameObject.SetActive(true);
            MyLossBgSpr2.height = (int)EnemyLossBgSprAnchor.localSize.y;
            EnemyLossBgSprAnchor.gameObject.SetActive(false);
        }


        SkillBgSprAnchor_Enemy.gameObject.SetActive(true);
        SkillBgSprAnchor_Self.gameObject.SetActive(true);
        SkillBgSprAnchor_Enemy2.gameObject.SetActive(false);
        SkillBgSprAnchor_Self2.gameObject.SetActive(false);
        // Same rule for the skill columns: with own 250 and enemy 180, Self2 and Enemy2 both get
        // height 250 and both anchors are hidden.
        if (SkillBgSprAnchor_Self.localSize.y > SkillBgSprAnchor_Enemy.localSize.y)
        {
            SkillBgSprAnchor_Enemy2.gameObject.SetActive(true);
            SkillBgSprAnchor_Enemy2.height = (int)SkillBgSprAnchor_Self.localSize.y;
            SkillBgSprAnchor_Enemy.gameObject.SetActive(false);
            SkillBgSprAnchor_Self2.gameObject.SetActive(true);
            SkillBgSprAnchor_Self2.height = (int)SkillBgSprAnchor_Self.localSize.y;
            SkillBgSprAnchor_Self.gameObject.SetActive(false);

        }
        else if (SkillBgSprAnchor_Self.localSize.y < SkillBgSprAnchor_Enemy.localSize.y)
        {
            SkillBgSprAnchor_Self2.gameObject.SetActive(true);
            SkillBgSprAnchor_Self2.height = (int)SkillBgSprAnchor_Enemy.localSize.y;
            SkillBgSprAnchor_Self.gameObject.SetActive(false);
            SkillBgSprAnchor_Enemy2.gameObject.SetActive(true);
            SkillBgSprAnchor_Enemy2.height = (int)SkillBgSprAnchor_Enemy.localSize.y;
            SkillBgSprAnchor_Enemy.gameObject.SetActive(false);
        }


        // The table and scroll view are refreshed only when MailWarParents exists, which is also
        // the only case where Awake found panelUIScrollView.
        if (MailWarParents != null)
        {
            MailWarParents.GetComponent<UITable>().Reposition();
            panelUIScrollView.ResetPosition();
            panelUIScrollView.RestrictWithinBounds(true);
            panelUIScrollView.ResetClipping();

        }

        // Moves RoleSkill horizontally to RoleObj's x while keeping its own y and z.
        RoleSkill.localPosition = new Vector3(RoleObj.localPosition.x, RoleSkill.localPosition.y, RoleSkill.localPosition.z);
    }

    //奖励显示
    private void MailRewardList()
    {
        // The resource block is shown only when the mail is opened directly, not when it is
        // shared.
        if (!isShareMail)
        {
            ResSubObj.SetActive(true);
        }
        else
        {
            ResSubObj.SetActive(false);
        }

        // Stays empty when the client is neither the leader nor a helper of its side, or when the
        // matching entry has no rewards.
        List<PBReward> tempRewardList = new List<PBReward>();
        bool isBoost = false;
        // Resetting to "+0" first means a resource with no reward, or a zero reward, ends up shown
        // as white "+0".
        MailResourcesCountNull();
        if (selfAtkOrDef == 0)
        {
            // As leader the client gets the resource block with the leader title and no honour
            // block, and isRallyOrDefHelper is cleared.
            if (defenserInfo.leader.roleId == Game.Instance.ClientRoleInfo.role_id)
            {
                isRallyOrDefHelper = false;
                if (defenserInfo.leader.rewards != null)
                {
                    tempRewardList = defenserInfo.leader.rewards.reward;
                }
                isBoost = defenserInfo.leader.hasAttackPirateRewardMultiple == 1;

                ResSubLabelObj.SetActive(true);
                ResTitleLab.text = ExlDataMgr.GetText(1410);
                HonourSubObj.SetActive(false);
            }
            else
            {
                // The first helper whose roleId equals the client's role id supplies rewards and
                // boost flag. A nonzero loyalty is written into the honour label, which
                // MailResourcesCount can later overwrite with a type 9 reward.
                foreach (S2CFightHelper help in defenserInfo.helper)
                {
                    if (help.roleId == Game.Instance.ClientRoleInfo.role_id)
                    {
                        isRallyOrDefHelper = true;
                        curSelfHelpInfo = help;
                        if (help.rewards != null)
                        {
                            tempRewardList = help.rewards.reward;
                        }
                        isBoost = help.hasAttackPirateRewardMultiple == 1;
                        if (help.loyalty != 0)
                        {
                            ResHonourLab.text = GameCoinUtil.ToQianFenHaoString(help.loyalty);
                        }

                        ResTitleLab.text = ExlDataMgr.GetText(137);
                        break;
                    }
                }

                // As a defending helper the resource numbers are hidden; the honour block shows
                // only when the mail is not shared.
                ResSubLabelObj.SetActive(false);
                if (!isShareMail)
                {
                    HonourSubObj.SetActive(true);
                }

            }
           

        }
        else
        {
            if (attackerInfo.leader.roleId == Game.Instance.ClientRoleInfo.role_id)
            {
                isRallyOrDefHelper = false;
                if (attackerInfo.leader.rewards != null)
                {
                    tempRewardList = attackerInfo.leader.rewards.reward;
                }
                isBoost = attackerInfo.leader.hasAttackPirateRewardMultiple == 1;

                ResSubLabelObj.SetActive(true);
                ResTitleLab.text = ExlDataMgr.GetText(1410);
                HonourSubObj.SetActive(false);
            }
            else
            {
                foreach (S2CFightHelper help in attackerInfo.helper)
                {
                    if (help.roleId == Game.Instance.ClientRoleInfo.role_id)
                    {
                        isRallyOrDefHelper = true;
                        curSelfHelpInfo = help;
                        if (help.rewards != null)
                        {
                            tempRewardList = help.rewards.reward;
                        }
                        isBoost = help.hasAttackPirateRewardMultiple == 1;
                        if (help.loyalty != 0)
                        {
                            ResHonourLab.text = GameCoinUtil.ToQianFenHaoString(help.loyalty);
                        }

                        ResTitleLab.text = ExlDataMgr.GetText(137);
                        break;
                    }
                }
                // An attacking helper in a PVE fight keeps the resource block and hides honour;
                // against players the defend-helper layout is used.
                if (!isPVEMail)
                {
                    ResSubLabelObj.SetActive(false);
                    if (!isShareMail)
                    {
                        HonourSubObj.SetActive(true);
                    }
                    else
                    {
                        HonourSubObj.SetActive(false);

                    }
                }
                else
                {
                    ResSubLabelObj.SetActive(true);
                    HonourSubObj.SetActive(false);
                }
            }
        }

        // The item area shows only if at least one reward has type 7, which is the type treated as
        // an item below.
        GetItemObj.SetActive(false);
        foreach (PBReward reward in tempRewardList)
        {
            if (reward.type == 7)
            {
                GetItemObj.SetActive(true);
                break;
            }
        }


        int rewardIndex = 1;
        BoxCollider bcon = RewardItemParents.GetComponent<BoxCollider>();

        // All pooled reward rows are hidden before refilling so rows from a previous mail do not
        // linger.
        for (int i = 0; i < totalRewardList.Count; i++)
        {
            if (totalRewardList[i] != null)
            {
                if (totalRewardList[i].gameObject.activeSelf)
                {
                    totalRewardList[i].gameObject.SetActive(false);
                }
            }
        }

        //双倍奖励加成
        if (isBoost)
        {
            MailRewardItem item = GetRewardList();
            item.gameObject.name = "bReward00";
            item.SetBoostEffect();
        }

        if (tempRewardDic.Count > 0)
        {
            tempRewardDic.Clear();
        }

        if (tempResourceRewardDic.Count > 0)
        {
            tempResourceRewardDic.Clear();
        }

        // Duplicates are merged into the first entry, and the later entry is zeroed in place
        // inside the message's own list. For example two oil rewards of 100 and 50 leave the first
        // at 150 and the second at 0. Items merge by item id (arg1) and sum their counts (arg2).
        for (int i = 0; i < tempRewardList.Count; i++)
        {
            int type = tempRewardList[i].type;
            if (type != 7)
            {
                if (tempResourceRewardDic.ContainsKey(type))
                {
                    tempResourceRewardDic[type].arg1 += tempRewardList[i].arg1;
                    tempRewardList[i].arg1 = 0;
                }
                else

                {
                    tempResourceRewardDic.Add(tempRewardList[i].type, tempRewardList[i]);
                }
            }
            else
            {
                long key = tempRewardList[i].arg1;
                if (tempRewardDic.ContainsKey(key))
                {
                    tempRewardDic[key].arg2 += tempRewardList[i].arg2;
                    tempRewardList[i].arg2 = 0;
                }
                else

                {
                    tempRewardDic.Add(tempRewardList[i].arg1, tempRewardList[i]);
                }
            }
        }


        // Each merged non-item reward updates its resource label; the type check here repeats the
        // filter already applied while merging.
        foreach (var pairResource in tempResourceRewardDic)
        {
            if (pairResource.Value.type != 7)
            {
                MailResourcesCount(pairResource.Value);
            }
        }
        // Each merged item gets a pooled row. The index is zero-padded to two digits, so the third
        // row is named "bReward03".
        foreach (var pair in tempRewardDic)
        {

            MailRewardItem item = GetRewardList();
            item.gameObject.name = "bReward" + string.Format("{0:d2}", rewardIndex);
            int itemId = (int)pair.Value.arg1;
            item.SetItemID(itemId);
            int itemType = ExlField_Item.GetItemType((int)pair.Value.arg1);
            // For these item types the amount is passed into the name lookup and the row shows a
            // count of 1; for all other items the name gets 0 and the row shows the merged count.
            if (itemType == 101 || itemType == 102 || itemType == 103 || itemType == 104 || itemType == 105 || itemType == 106 || itemType == 108 || itemType == 109 || itemType == 111)
            {
                item.SetName(ExlField_Item.GetItemName((int)pair.Value.arg1, pair.Value.arg2), ExlField_Item.GetItemQua((int)pair.Value.arg1));
                item.SetCount(1);
            }
            else
            {
                item.SetName(ExlField_Item.GetItemName((int)pair.Value.arg1, 0), ExlField_Item.GetItemQua((int)pair.Value.arg1));
                item.SetCount(pair.Value.arg2);
            }

            rewardIndex += 1;
        }
        RewardItemParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Returns the first pooled reward row that is inactive after activating it; if none is free,
    /// it creates one from the prefab under RewardItemParents and adds it to the pool.
    /// </summary>
    private MailRewardItem GetRewardList()
    {
        for (int j = 0; j < totalRewardList.Count; j++)
        {
            if (totalRewardList[j] != null)
            {
                if (totalRewardList[j].gameObject.activeSelf == false)
                {
                    totalRewardList[j].gameObject.SetActive(true);
                    return totalRewardList[j];
                }
            }
        }
        GameObject go = NGUITools.AddChild(RewardItemParents, getItemPerfab);
        MailRewardItem item = go.GetComponent<MailRewardItem>();
        totalRewardList.Add(item);
        return item;
    }

    
    //有关资源奖励信息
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
    /// Maps reward type 9 to honour, 4 to oil, 3 to electricity and 2 to uranium, with arg1 as the
    /// amount. Negative amounts are written as they are, in red; positive ones get a "+" and turn
    /// green. Zero keeps the reset "+0".
    /// </summary>
    private void MailResourcesCount(PBReward reward)
    {
        // Honour is only updated for positive amounts; a negative honour value keeps whatever text
        // was there.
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
                ResOilLab.color = new Color(194 / 255f, 14 / 255f, 16 / 255f);
            }
            else
            {
                if (reward.arg1 > 0)
                {
                    ResOilLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
                    ResOilLab.color = new Color(61 / 255f, 219 / 255f, 41 / 255f);
                }
            }
        }
        else if (reward.type == 3)
        {
            if (reward.arg1 < 0)
            {
                ResElectricLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResElectricLab.color = new Color(194 / 255f, 14 / 255f, 16 / 255f);
            }
            else
            {
                if (reward.arg1 > 0)
                {
                    ResElectricLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
                    ResElectricLab.color = new Color(61 / 255f, 219 / 255f, 41 / 255f);
                }
            }
        }
        else if (reward.type == 2)
        {
            if (reward.arg1 < 0)
            {
                ResUraniumLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResUraniumLab.color = new Color(194 / 255f, 14 / 255f, 16 / 255f);
            }
            else
            {
                if (reward.arg1 > 0)
                {
                    ResUraniumLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
                    ResUraniumLab.color = new Color(61 / 255f, 219 / 255f, 41 / 255f);
                }
            }
        }
    }


    #region 自身信息
    /// <summary>
    /// Fills the own column: position, CV name and quality, head icon, HP, experience, merged ship
    /// losses across leader and helpers, campaign boosts and name.
    /// </summary>
    private void MailSelfInfo(S2CTeam selfInfo)
    {
        // The merged loss list is rebuilt from scratch for each call.
        if (myLostShipIdList.Count > 0)
        {
            myLostShipIdList.Clear();
        }
        // Kept so the bottom loss block in InitMailInfoWar can read the leader's totals and
        // losses.
        curSelfInfo = selfInfo;
        myRoleId = selfInfo.leader.roleId;
        MyWorldUnitX = selfInfo.leader.point.x;
        MyWorldUnitY = selfInfo.leader.point.y;
        // The [u] tags underline the coordinates, for example "(X:120 Y:45)".
        MyPointLabel.text = "[u](X:"+MyWorldUnitX+" Y:"+MyWorldUnitY+")[/u]";
        MyCVNameLabel.text = " " + ExlField_CVData.GetName(selfInfo.leader.airCraftId) + " " + ExlDataMgr.GetText(2000051) + selfInfo.leader.level;

        int myquality = selfInfo.leader.colorQuality;
        MyCVNameLabel.color = Game.DockMgr.GetQualityColor(myquality);
        if (MyBasicInfoUI != null)
        {
            MyBasicInfoUI.SetStarByQualityOld(ExlField_CVData.GetQuality(selfInfo.leader.airCraftId));
        }
        myHeadpath = ExlField_CVData.GetHeadRes(selfInfo.leader.airCraftId);
        // The built-in head is shown first; the avatar request that follows may later replace it
        // through s2cGetUploadPhotoDSuccess.
        MyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture(myHeadpath, true, true, true, true, true, null, DownLoadMyCVHeadIconCallback);
        GameSendMsg.C2SGetUploadPhoto(myRoleId);

        MyCVPinzhiSpr.spriteName = Game.DockMgr.GetqualityIcon(myquality);

        if (selfInfo.leader.boosts != null)
        {
            if (selfInfo.leader.boosts.entry != null)
            {
                myBoots = selfInfo.leader.boosts.entry;
            }
        }

        MyHpLabel.gameObject.SetActive(false);
        MyHpSlider.gameObject.SetActive(false);
        MyExp.gameObject.SetActive(false);
        // Experience is shown whenever it is nonzero, even if there is no fight record.
        if (selfInfo.leader.exp != 0)
        {
            MyExp.gameObject.SetActive(true);
            MyExp.text = ExlDataMgr.GetText(5044) + " +"+ selfInfo.leader.exp;
        }
        if (isHaveFightId)
        {
            MyHpLabel.gameObject.SetActive(true);
            MyHpSlider.gameObject.SetActive(true);
            // The slider is currentHp divided by maxHp, so 750 of 1000 gives 0.75. A maxHp of 0
            // makes this a float division by zero, which yields NaN or infinity rather than an
            // exception.
            int currenthp = selfInfo.leader.maxHp;
            MyHpSlider.value = (selfInfo.leader.currentHp * 1.0f) / (currenthp * 1.0f);
            MyHpLabel.text =GameCoinUtil.ToQianFenHaoString(selfInfo.leader.currentHp) + "/" + GameCoinUtil.ToQianFenHaoString(currenthp);
        }
        // This stays true while no loss row has been added; it decides whether the "no loss" label
        // shows.
        bool isHaveLossCVShip = true;
        MyLossNullLab.gameObject.SetActive(true);
        int rowIndex = 0;
        // Every existing row under the own loss parent is hidden first, so only rows for this mail
        // stay visible.
        for (int i = 0; i < MyLossParent.transform.childCount; i++)
        {
            MyLossParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        MyLossFlagLab.SetActive(true);

  

        // First pass collects each ship id once, in first-seen order, from the leader and then
        // from every helper; CheckContainsIdInMy drops repeats.
        foreach (PBIntKeyValue kv in selfInfo.leader.total)
        {
            PBArg3 newp = new PBArg3();
            newp.arg1 = kv.key;
            newp.arg2 = 0;
            newp.arg3 = 0;
            if (!CheckContainsIdInMy(kv.key))
            {
                myLostShipIdList.Add(newp);
            }
        }

        foreach (S2CFightHelper help in selfInfo.helper)
        {
            foreach (PBIntKeyValue helpkv in help.total)
            {
                PBArg3 helpnewp = new PBArg3();
                helpnewp.arg1 = helpkv.key;
                helpnewp.arg2 = 0;
                helpnewp.arg3 = 0;
                if (!CheckContainsIdInMy(helpkv.key))
                {
                    myLostShipIdList.Add(helpnewp);
                }
            }
        }

        // Second pass sums, for each id, the first matching total and lost entry of the leader and
        // of each helper. For example leader 50 total and 10 lost plus a helper with 20 and 5
        // gives the row (id, 70, 15).
        for (int i = 0; i < myLostShipIdList.Count; i++)
        {
            foreach (PBIntKeyValue kv in selfInfo.leader.total)
            {
                if (kv.key == myLostShipIdList[i].arg1)
                {
                    myLostShipIdList[i].arg2 += kv.value;
                    break;
                }
            }
            foreach (PBIntKeyValue kv in selfInfo.leader.lost)
            {
                if (kv.key == myLostShipIdList[i].arg1)
                {
                    myLostShipIdList[i].arg3 += kv.value;
                    break;
                }
            }

            foreach (S2CFightHelper help in selfInfo.helper)
            {
                foreach (PBIntKeyValue helpkv in help.total)
                {
                    if (helpkv.key == myLostShipIdList[i].arg1)
                    {
                        myLostShipIdList[i].arg2 += helpkv.value;
                        break;
                    }
                }
                foreach (PBIntKeyValue helpkv in help.lost)
                {
                    if (helpkv.key == myLostShipIdList[i].arg1)
                    {
                        myLostShipIdList[i].arg3 += helpkv.value;
                        break;
                    }
                }
            }

            // Only ids with a nonzero summed loss get a row.
            if (myLostShipIdList[i].arg3 != 0)
            {
                isHaveLossCVShip = false;
                MailInfoSpyOnShipInfoList p = GetFreeInfoList(MyLossParent);
                p.gameObject.name = "lossItem" + rowIndex;
                p.MailWarInit(myLostShipIdList[i]);
                rowIndex++;
            }
        }

        //!!!!!!!!!!!!!1战役攻防策略
        isMy_CaptureTerritory = false;
        // A positive encroaching boost is formatted into the text; a negative one is formatted
        // with a suffix added to the number. Zero hides the label.
        if (selfInfo.leader.boostEncroaching>0)
        {
            isMy_CaptureTerritory = true;
            My_CaptureTerritoryLab.gameObject.SetActive(true);
            My_CaptureTerritoryLab.text = string.Format(ExlDataMgr.GetText(2000991), selfInfo.leader.boostEncroaching);
        }
        else if (selfInfo.leader.boostEncroaching < 0)
        {
            isMy_CaptureTerritory = true;
            My_CaptureTerritoryLab.gameObject.SetActive(true);
            My_CaptureTerritoryLab.text = string.Format(ExlDataMgr.GetText(2000991), selfInfo.leader.boostEncroaching + "...zzz");
        }
        else
        {
            My_CaptureTerritoryLab.gameObject.SetActive(false);
        }

        // The oil boost value is divided by 100 before formatting, so 2500 shows as 25 followed by
        // the highlighted percent sign.
        if (selfInfo.leader.boostOilOnTheFire > 0)
        {
            isMy_CaptureTerritory = true;
            My_PourOilOnTheFireLab.gameObject.SetActive(true);
            My_PourOilOnTheFireLab.text = string.Format(ExlDataMgr.GetText(2000992) + "[FFE745]%[-]", selfInfo.leader.boostOilOnTheFire / 100);
        }
        else
        {
            My_PourOilOnTheFireLab.gameObject.SetActive(false);
        }
        if (isMy_CaptureTerritory)
        {
            My_CaptureTerritoryFlag.SetActive(true);
        }


        // The name reads "(TAG)Name" when the alliance tag is not empty.
        if (selfInfo.leader.allanceTag!=string.Empty)
        {
            MyNameLabel.text = "(" + selfInfo.leader.allanceTag+")"+selfInfo.leader.name;
        }
        else
        {
            MyNameLabel.text = selfInfo.leader.name;
        }
     

        if (isHaveLossCVShip)
        {
            MyLossNullLab.gameObject.SetActive(true);
        }
        else
        {
            MyLossNullLab.gameObject.SetActive(false);
        }

        // Rows are sorted by name; names carry the row index as "lossItem0", "lossItem1" and so
        // on.
        MyLossParent.GetComponent<UITable>().sorting = UITable.Sorting.Alphabetic;
        MyLossParent.GetComponent<UITable>().Reposition();
    }
    #endregion


    #region 敌方信息
    /// <summary>
    /// Fills the enemy column the same way as MailSelfInfo, except that monster opponents take
    /// their name, head and quality from configuration tables instead of the leader data.
    /// </summary>
    private void MailEnemyInfo(S2CTeam enemyInfo)
    {
        if (enemyLostShipIdList.Count > 0)
        {
            enemyLostShipIdList.Clear();
        }
        EnemyWorldUnitX = enemyInfo.leader.point.x;
        EnemyWorldUnitY = enemyInfo.leader.point.y;
        EnemyPointLabel.text = "[u](X:"+ enemyInfo.leader.point.x + " Y:" + enemyInfo.leader.point.y + ")[/u]";
        int enemyquality = 0;
        // Only player opponents set enemyRoleId and request a custom avatar.
        if (!isPVEMail)
        {
            enemyRoleId = enemyInfo.leader.roleId;
            if (enemyInfo.leader.allanceTag != string.Empty)
            {
                EnemyNameLabel.text = "(" + enemyInfo.leader.allanceTag+")"+enemyInfo.leader.name;
            }
            else
            {
                EnemyNameLabel.text =  enemyInfo.leader.name;
            }
         
            // Player names use a fixed light colour; monster names below are white.
            EnemyNameLabel.color = new Color(137 / 255f, 254 / 255f, 242 / 255f);

            EnemyCVNameLabel.text = ExlField_CVData.GetName(enemyInfo.leader.airCraftId) + " " + ExlDataMgr.GetText(2000051) + enemyInfo.leader.level;

            enemyquality = enemyInfo.leader.colorQuality;
            EnemyCVNameLabel.color = Game.DockMgr.GetQualityColor(enemyquality);
            if (EnemyBasicInfoUI != null)
            {
                EnemyBasicInfoUI.SetStarByQualityOld(ExlField_CVData.GetQuality(enemyInfo.leader.airCraftId));
            }
            enemyHeadpath = ExlField_CVData.GetHeadRes(enemyInfo.leader.airCraftId);
            EnemyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture(enemyHeadpath, true, true, true, true, true, null, DownLoadEnemyCVHeadIconCallback);
            GameSendMsg.C2SGetUploadPhoto(enemyInfo.leader.roleId);
        }
        else
        {
            // Same && / || grouping as in InitMailInfoWar: _isPveEnter alone is enough to use the
            // PVE subsection table.
            if (MailGroupUI.Instance != null && MailGroupUI.Instance.isPveOpen || BattleRecordMgr._isPveEnter)
            {
                int pirateId = enemyInfo.leader.pirateId;
                int cvId = 0;
                int cvlv = 0;
                // Full table scan keyed by the enemy pirateId; the last matching row supplies CV
                // id, level, head picture and quality.
                for (int i = 0; i < ExlDataMgr.PVESubsection.GetRowCount(); i++)
                {
                    ExlRow row = ExlDataMgr.PVESubsection.GetRowByIndex(i);
                    int orderId = (int)row.GetRowField(ExlField_PVESubsection.OrderId);
                    if (orderId == pirateId)
                    {
                        cvId = (int)row.GetRowField(ExlField_PVESubsection.CVID);
                        cvlv = (int)row.GetRowField(ExlField_PVESubsection.CV_LV);
                        enemyHeadpath = row.GetRowField(ExlField_PVESubsection.EnemyPicture).ToString();
                        enemyquality = (int)row.GetRowField(ExlField_PVESubsection.CV_Quality);

                    }
                }

                // If no row matched, or it had a zero CV id or level, the enemy name, head and
                // point label are left untouched.
                if (cvId != 0 && cvlv != 0)
                {
                    EnemyNameLabel.text = ExlField_CVData.GetName(cvId);
                    EnemyNameLabel.color = Color.white;
                    EnemyCVNameLabel.text = ExlField_CVData.GetName(cvId) + " Lv." + cvlv;
                    EnemyCVNameLabel.color = Game.DockMgr.GetQualityColor(enemyquality);
                    if (EnemyBasicInfoUI != null)
                    {
                        EnemyBasicInfoUI.SetStarByQualityOld(0);
                    }
                    EnemyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture(enemyHeadpath, true, true, true, true, true, null, DownLoadEnemyCVHeadIconCallback);
                    // PVE enemies have no map position worth showing, so the point label is
                    // hidden.
                    EnemyPointLabel.gameObject.SetActive(false);
                }

            }
            else
            {
                //玩家PVE情况
                EnemyNameLabel.text = ExlField_PirateData.GetPirateNameByID(enemyInfo.leader.pirateId);
                EnemyNameLabel.color = Color.white;
                // Outside the PVE panel a monster's CV, level and head come from pirate data, and
                // quality comes from the CV itself.
                int cvId = ExlField_PirateData.GetCVIdByPirateId(enemyInfo.leader.pirateId);

                EnemyCVNameLabel.text = ExlField_CVData.GetName(cvId) + " " + ExlDataMgr.GetText(2000051) + ExlField_PirateData.GetCVLvByPirateId(enemyInfo.leader.pirateId);
                enemyquality = ExlField_CVData.GetQuality(cvId);

                EnemyCVNameLabel.color = Game.DockMgr.GetQualityColor(enemyquality);
                if (EnemyBasicInfoUI != null)
                {
                    EnemyBasicInfoUI.SetStarByQualityOld(0);
                }
                enemyHeadpath = ExlField_PirateData.GetPirateHeadIconByID(enemyInfo.leader.pirateId);
                EnemyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture(enemyHeadpath, true, true, true, true, true, null, DownLoadEnemyCVHeadIconCallback);

            }

        }
        // Quality stays 0 when a PVE lookup found nothing, and the quality icon is chosen from
        // that value.
        EnemyCVPinzhiSpr.spriteName = Game.DockMgr.GetqualityIcon(enemyquality);
        if (enemyInfo.leader.boosts != null)
        {
            if (enemyInfo.leader.boosts.entry != null)
            {
                enemyBoots = enemyInfo.leader.boosts.entry;
            }
        }

        EnemyHpLabel.gameObject.SetActive(false);
        EnemyExp.gameObject.SetActive(false);
        EnemyHpSlider.gameObject.SetActive(false);
        // Unlike the own side, enemy experience is shown only when a fight record exists.
        if (isHaveFightId)
        {
            EnemyHpLabel.gameObject.SetActive(true);
            EnemyHpSlider.gameObject.SetActive(true);
            if (enemyInfo.leader.exp != 0)
            {
                EnemyExp.gameObject.SetActive(true);
                EnemyExp.text = ExlDataMgr.GetText(5044)+" +" + enemyInfo.leader.exp;
            }
            if (!isPVEMail)
            {
                int currenthp = enemyInfo.leader.maxHp;
                EnemyHpSlider.value = (enemyInfo.leader.currentHp * 1.0f) /( currenthp * 1.0f);
                EnemyHpLabel.text =GameCoinUtil.ToQianFenHaoString(enemyInfo.leader.currentHp) + "/" + GameCoinUtil.ToQianFenHaoString(currenthp);
            }
            else
            {
                int pveHp = enemyInfo.leader.maxHp;
                EnemyHpSlider.value = (enemyInfo.leader.currentHp * 1.0f) / ( pveHp * 1.0f);
                EnemyHpLabel.text = GameCoinUtil.ToQianFenHaoString(enemyInfo.leader.currentHp) + "/" + GameCoinUtil.ToQianFenHaoString(pveHp);

            }
        }


        bool isHaveLossCVShip = true;
        EnemyLossNullLab.gameObject.SetActive(true);
        int rowIndex = 0;
        for (int i = 0; i < EnemyLossParent.transform.childCount; i++)
        {
            EnemyLossParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        EnemyLossFlagLab.SetActive(true);

        // Same two-pass merge as the own side, deduplicated with CheckContainsIdInEnemy.
        foreach (PBIntKeyValue kv in enemyInfo.leader.total)
        {
            PBArg3 newp = new PBArg3();
            newp.arg1 = kv.key;
            newp.arg2 = 0;
            newp.arg3 = 0;
            if (!CheckContainsIdInEnemy(kv.key))
            {
                enemyLostShipIdList.Add(newp);
            }
        }

        foreach (S2CFightHelper help in enemyInfo.helper)
        {
            foreach (PBIntKeyValue helpkv in help.total)
            {
                PBArg3 helpnewp = new PBArg3();
                helpnewp.arg1 = helpkv.key;
                helpnewp.arg2 = 0;
                helpnewp.arg3 = 0;
                if (!CheckContainsIdInEnemy(helpkv.key))
                {
                    enemyLostShipIdList.Add(helpnewp);
                }
            }
        }
        for (int i = 0; i < enemyLostShipIdList.Count; i++)
        {
            foreach (PBIntKeyValue kv in enemyInfo.leader.total)
            {
                if (kv.key == enemyLostShipIdList[i].arg1)
                {
                    enemyLostShipIdList[i].arg2 += kv.value;
                    break;
                }
            }

            foreach (PBIntKeyValue kv in enemyInfo.leader.lost)
            {
                if (kv.key == enemyLostShipIdList[i].arg1)
                {
                    enemyLostShipIdList[i].arg3 += kv.value;
                    break;
                }
            }

            foreach (S2CFightHelper help in enemyInfo.helper)
            {
                foreach (PBIntKeyValue helpkv in help.total)
                {
                    if (helpkv.key == enemyLostShipIdList[i].arg1)
                    {
                        enemyLostShipIdList[i].arg2 += helpkv.value;
                        break;
                    }
                }

                foreach (PBIntKeyValue helpkv in help.lost)
                {
                    if (helpkv.key == enemyLostShipIdList[i].arg1)
                    {
                        enemyLostShipIdList[i].arg3 += helpkv.value;
                        break;
                    }
                }

            }
            // Only ids with a nonzero summed loss get a row.
            if (enemyLostShipIdList[i].arg3!=0)
            {
                isHaveLossCVShip = false;

                MailInfoSpyOnShipInfoList p = GetFreeInfoList(EnemyLossParent);
                p.gameObject.name = "lossItem" + rowIndex;
                p.MailWarInit(enemyLostShipIdList[i]);
                rowIndex++;
            }

        }


        // The enemy's negative encroaching boost shows a fixed red text instead of the number.
        isEnemy_CaptureTerritory = false;
        if (enemyInfo.leader.boostEncroaching > 0)
        {
            isEnemy_CaptureTerritory = true;
            Enemy_CaptureTerritoryLab.gameObject.SetActive(true);
            Enemy_CaptureTerritoryLab.text = string.Format(ExlDataMgr.GetText(2000991), enemyInfo.leader.boostEncroaching);
        }
        else if (enemyInfo.leader.boostEncroaching < 0)
        {
            isEnemy_CaptureTerritory = true;
            Enemy_CaptureTerritoryLab.gameObject.SetActive(true);
            Enemy_CaptureTerritoryLab.text = "[FF5353]" + ExlDataMgr.GetText(2001351) + "[-]";
        }
        else
        {
            Enemy_CaptureTerritoryLab.gameObject.SetActive(false);
        }

        // The enemy oil boost is divided by 100 like the own one, so 2500 shows as 25.
        if (enemyInfo.leader.boostOilOnTheFire > 0)
        {
            isEnemy_CaptureTerritory = true;
            Enemy_PourOilOnTheFireLab.gameObject.SetActive(true);
            Enemy_PourOilOnTheFireLab.text = string.Format(ExlDataMgr.GetText(2000992) + "[FFE745]%[-]", enemyInfo.leader.boostOilOnTheFire / 100);
        }
        else
        {
            Enemy_PourOilOnTheFireLab.gameObject.SetActive(false);
        }
        if (isEnemy_CaptureTerritory)
        {
            Enemy_CaptureTerritoryFlag.SetActive(true);
        }

        if (isHaveLossCVShip)
        {
            EnemyLossNullLab.gameObject.SetActive(true);
        }
        else
        {
            EnemyLossNullLab.gameObject.SetActive(false);
        }

        // Rows are sorted by name before repositioning, matching the own column.
        EnemyLossParent.GetComponent<UITable>().sorting = UITable.Sorting.Alphabetic;
        EnemyLossParent.GetComponent<UITable>().Reposition();
    }
    #endregion

    /// <summary>
    /// Reuses the first inactive pooled loss row, moving it under the requested parent before
    /// activating it. Because callers hide their own parent's rows first, those rows become
    /// available here; if none is free a new row is created under the parent and pooled.
    /// </summary>
    private MailInfoSpyOnShipInfoList GetFreeInfoList(GameObject parent)
    {
        for (int j = 0; j < totalList.Count; j++)
        {
            if (totalList[j] != null)
            {
                if (totalList[j].gameObject.activeSelf == false)
                {
                    totalList[j].transform.parent = parent.transform;
                    totalList[j].gameObject.SetActive(true);
                    return totalList[j];
                }
            }
        }
        GameObject go = NGUITools.AddChild(parent, lostShipPrefab);
        MailInfoSpyOnShipInfoList item = go.GetComponent<MailInfoSpyOnShipInfoList>();
        totalList.Add(item);
        return item;
    }
    /// <summary>
    /// Linear scan of the merged list by ship id; with n ids the merge does about n squared checks,
    /// which is fine for short lists.
    /// </summary>
    private bool CheckContainsIdInMy(int id)
    {
        if (myLostShipIdList != null)
        {
            for (int i = 0; i < myLostShipIdList.Count; i++)
            {
                if (myLostShipIdList[i].arg1 == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan as CheckContainsIdInMy, over the enemy list.
    /// </summary>
    private bool CheckContainsIdInEnemy(int id)
    {
        if (enemyLostShipIdList != null)
        {
            for (int i = 0; i < enemyLostShipIdList.Count; i++)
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
    /// Ids of 0 or less hide the formation sprite. Ids 1 to 5 choose a matching sprite without
    /// re-activating it, and larger ids change nothing.
    /// </summary>
    private void SetMyBianDui(int bianduiId)
    {
        if (bianduiId <= 0)
        {
            MyFormatinIdSpr.gameObject.SetActive(false);
            return;
        }

        if (bianduiId == 1)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_1";
        }
        else if (bianduiId == 2)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_2";
        }
        else if (bianduiId == 3)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_3";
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
    /// Same mapping as SetMyBianDui, applied to the enemy formation sprite.
    /// </summary>
    private void SetEnemyBianDui(int bianduiId)
    {
        if (bianduiId <= 0)
        {
            EnemyFormatinIdSpr.gameObject.SetActive(false);
            return;
        }
        if (bianduiId == 1)
        {
            EnemyFormatinIdSpr.spriteName = "TY-biandui_1";
        }
        else if (bianduiId == 2)
        {
            EnemyFormatinIdSpr.spriteName = "TY-biandui_2";
        }
        else if (bianduiId == 3)
        {
            EnemyFormatinIdSpr.spriteName = "TY-biandui_3";
        }
        else if (bianduiId == 4)
        {
            EnemyFormatinIdSpr.spriteName = "TY-biandui_4";
        }
        else if (bianduiId == 5)
        {
            EnemyFormatinIdSpr.spriteName = "TY-biandui_5";
        }
    }
    /// <summary>
    /// For branch types 120, 121, 128 and 129 the jump is allowed only when cross-server or joined
    /// to the league match, and otherwise shows message -127063. For all other types it is the
    /// reverse: cross-server shows the message, league membership shows an error tip, and only the
    /// normal state jumps.
    /// </summary>
    public void OnClickMyPoint()
    {
        if (MailChildType == 120 || MailChildType == 128 || MailChildType == 121 || MailChildType == 129)
        {
            if (Game.CrossServerMgr.IsCrossServer)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
                List<int> paramList = new List<int>();
                paramList.Add(1);
                paramList.Add(0);

                WorldUIMain.Instance.OnSceneChange(paramList, true);
                // The jump closes all panels, changes scene with the parameters 1 and 0, converts
                // the stored view coordinates to a world unit and centres the map on it.
                WorldUnit centerUnit1 = World.TransformViewUnitToUnit(MyWorldUnitX, MyWorldUnitY);
                WorldUIMain.Instance.GotoPositionByUnit(centerUnit1.x, centerUnit1.y);
            }
            else
            {
                if (Game.LeagueMatchMgr.GetJoinState())
                {
                    WorldUIMain.Instance.CloseAllUIPanel();
                    List<int> paramList = new List<int>();
                    paramList.Add(1);
                    paramList.Add(0);

                    WorldUIMain.Instance.OnSceneChange(paramList, true);
                    WorldUnit centerUnit1 = World.TransformViewUnitToUnit(MyWorldUnitX, MyWorldUnitY);
                    WorldUIMain.Instance.GotoPositionByUnit(centerUnit1.x, centerUnit1.y);
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127063, false, new object[0]);

                }
            }
        }
        else
        {
            if (Game.CrossServerMgr.IsCrossServer)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127063, false, new object[0]);
            }
            else
            {
                if (Game.LeagueMatchMgr.GetJoinState())
                {
                    Game.LeagueMatchMgr.ErrorTip(1, null);
                }
                else
                {
                    WorldUIMain.Instance.CloseAllUIPanel();
                    List<int> paramList = new List<int>();
                    paramList.Add(1);
                    paramList.Add(0);

                    WorldUIMain.Instance.OnSceneChange(paramList, true);
                    WorldUnit centerUnit = World.TransformViewUnitToUnit(MyWorldUnitX, MyWorldUnitY);
                    WorldUIMain.Instance.GotoPositionByUnit(centerUnit.x, centerUnit.y);

                }
            }
        }
    }

    /// <summary>
    /// Same rules as OnClickMyPoint, using the enemy leader's stored coordinates.
    /// </summary>
    public void OnClickEnemyPoint()
    {
        if (MailChildType == 120 || MailChildType == 128 || MailChildType == 121 || MailChildType == 129)
        {
            if (Game.CrossServerMgr.IsCrossServer)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
                List<int> paramList = new List<int>();
                paramList.Add(1);
                paramList.Add(0);

                WorldUIMain.Instance.OnSceneChange(paramList, true);
                WorldUnit centerUnit1 = World.TransformViewUnitToUnit(EnemyWorldUnitX, EnemyWorldUnitY);
                WorldUIMain.Instance.GotoPositionByUnit(centerUnit1.x, centerUnit1.y);
            }
            else
            {
                if (Game.LeagueMatchMgr.GetJoinState())
                {
                    WorldUIMain.Instance.CloseAllUIPanel();
                    List<int> paramList = new List<int>();
                    paramList.Add(1);
                    paramList.Add(0);

                    WorldUIMain.Instance.OnSceneChange(paramList, true);
                    WorldUnit centerUnit1 = World.TransformViewUnitToUnit(EnemyWorldUnitX, EnemyWorldUnitY);
                    WorldUIMain.Instance.GotoPositionByUnit(centerUnit1.x, centerUnit1.y);
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127063, false, new object[0]);

                }
            }
        }
        else
        {

            if (Game.CrossServerMgr.IsCrossServer)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127063, false, new object[0]);
            }
            else
            {
                if (Game.LeagueMatchMgr.GetJoinState())
                {
                    Game.LeagueMatchMgr.ErrorTip(1, null);
                }
                else
                {
                    WorldUIMain.Instance.CloseAllUIPanel();
                    List<int> paramList = new List<int>();
                    paramList.Add(1);
                    paramList.Add(0);

                    WorldUIMain.Instance.OnSceneChange(paramList, true);
                    WorldUnit centerUnit = World.TransformViewUnitToUnit(EnemyWorldUnitX, EnemyWorldUnitY);
                    WorldUIMain.Instance.GotoPositionByUnit(centerUnit.x, centerUnit.y);

                }
            }
        }
    }


    /// <summary>
    /// Asks for confirmation first; ClickDelete2 runs only if the dialog invokes its callback.
    /// </summary>
    public void OnClickDeleteMailBtn()
    {
        MessageCase Mcase = new MessageCase();
        Mcase.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null);

    }


    /// <summary>
    /// The group UI is updated before the request is sent, then a loading indicator covers the
    /// wait. S2CMailDeleteOnceSuccess closes it when the reply arrives.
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

    /// <summary>
    /// Runs for any mail-delete reply while the panel is enabled; it does not compare the ids in
    /// ays with MailId before closing the panel.
    /// </summary>
    private void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
        LittleLoading.Close();

        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }

    //获取去相应玩家头像信息成功回调刷新头像
    private void s2cGetUploadPhotoDSuccess(S2CRoleAvatar info)
    {
        // The enemy is checked first, so if both role ids were equal only the enemy icon would
        // change. The old path is handed to SetImage before the stored path is replaced by the
        // custom avatar.
        if (enemyRoleId == info.roleId)
        {
            Game.HeadImageDownAndLoadMgr.SetImage(EnemyCVHeadIcon, enemyHeadpath, info.avatarCustom, null);
            enemyHeadpath = info.avatarCustom;
        }
        else
        {
            if (myRoleId == info.roleId)
            {
                Game.HeadImageDownAndLoadMgr.SetImage(MyCVHeadIcon, myHeadpath, info.avatarCustom, null);
                myHeadpath = info.avatarCustom;
            }
        }
    }

    /// <summary>
    /// League match membership blocks sharing with an error tip, and so does not being in an
    /// alliance (message -11217); only after both checks is the share request sent.
    /// </summary>
    public void OnClickShareBtn()
    {
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            Game.LeagueMatchMgr.ErrorTip(1, null);
            return;
        }
        if (!Game.AlliancesMgr.AllianceState)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11217, false, new object[0]);
            return;
        }
        else
        {
            GameSendMsg.MailShare(MailId);
        }

    }

    public void OnClickShowProfile()
    {
        // Passes both leaders' boost lists to the profile window, if the window opened.
        ComponentBase data = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Mail/MailInfoWarProfileUI", 0);
        if (data != null)
        {
            ((MailInfoWarProfileUI)data).Init(myBoots, enemyBoots);
        }
    }

    /// <summary>
    /// Instantiates the power-up UI under the centre city UI each time it is clicked.
    /// </summary>
    public void OnclickUpButton()
    {
         GameObject prefab = ((object)GameAssetCache.LoadPrefab("Prefabs/PowerUp/PowerUpUI", false, true, true, null)) as GameObject;
         GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
    }

    private void ClickBattleDetailBtn()
    {

        // Opens the battle detail window and stops if it could not be opened.
        ComponentBase data = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Mail/MailInfoWarDetalis", 0, 0);
        if (data == null)
        {
            return;
        }

        MailInfoWarDetalis warDataInfo = data.gameObject.GetComponent<MailInfoWarDetalis>();
    }

    /// <summary>
    /// Marks the replay as coming from the PVE mail view when that panel is open, and sets
    /// IsClickPlayerMove, which ClosePanel reads later.
    /// </summary>
    public void ClickPlayBattleBtn()
    {
        if (MailGroupUI.Instance != null)
        {
            if (MailGroupUI.Instance.isPveOpen)
            {
                BattleRecordMgr._isPveEnter = true;
            }

        }
        Game.MailMgr.IsClickPlayerMove = true;
        // A shared mail with a nonzero attacker roleId fetches the fight script using the four-id
        // derived from that role. Otherwise the fight is requested by id alone. Both paths
        // register the mail with BattleRecordMgr.
        long enemylordid = MailInfo.accessory.fightMail.attacker.leader.roleId;
        if (isShareMail && enemylordid != 0)
        {
            int rolefourdid = IdTools.GetRoleFourId(enemylordid);
            GameSendMsg.C2SFightScriptNew(rolefourdid, MailInfo.accessory.fightMail.fightId);


            BattleRecordMgr.SetWonderMail(MailInfo, isShareMail);
        }
        else
        {
            GameSendMsg.C2SShowFight(MailInfo.accessory.fightMail.fightId);
            BattleRecordMgr.SetWonderMail(MailInfo, isShareMail);
        }

    }


    /// <summary>
    /// Builds the own skill column from equipment item ids; items with no skill id (0) are skipped.
    /// </summary>
    private void SelfMakeSkillInfo(List<S2CMailCVEquipSkill> skillInfoList)
    {
        //清除
        for (int i = 1; i < SelfSkillParent.transform.childCount; i++)
        {
            // The loop starts at index 1, so the first child of the skill parent is never hidden
            // here.
            SelfSkillParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        // With no skills the "none" marker is shown, and both tables are still repositioned so the
        // layout closes the gap.
        if (skillInfoList == null || skillInfoList.Count == 0)
        {
            NoneMakeSkill_Self.SetActive(true);
            SelfSkillParent.GetComponent<UITable>().Reposition();
            MailWarParents.GetComponent<UITable>().Reposition();
            return;
        }

        NoneMakeSkill_Self.SetActive(false);
        int rowIndex = 0;
        for (int i = 0; i < skillInfoList.Count; i++)
        {
            int itemId = skillInfoList[i].itemId;
            int skillId = ExlField_CVEquipment.GetSkillidById(itemId);
            if (skillId == 0)
            {
                continue;
            }
            MailInfoOnEquipSkillItem p = GetFreeSkillInfoList(SelfSkillParent);
            // Rows are named by their index among the skills actually shown, not by their position
            // in the input list.
            p.gameObject.name = "lossItem" + rowIndex;
            p.InitSkill(skillId);
            rowIndex++;
        }
        SelfSkillParent.GetComponent<UITable>().Reposition();
        MailWarParents.GetComponent<UITable>().Reposition();
        
    }

    /// <summary>
    /// Same as SelfMakeSkillInfo for the enemy column; here the "none" marker is hidden before the
    /// check instead of after it.
    /// </summary>
    private void EnemyMakeSkillInfo(List<S2CMailCVEquipSkill> skillInfoList)
    {
        NoneMakeSkill_Enemy.SetActive(false);
        for (int i = 1; i < EnemySkillParent.transform.childCount; i++)
        {
            EnemySkillParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (skillInfoList == null || skillInfoList.Count == 0)
        {
            NoneMakeSkill_Enemy.SetActive(true);
            EnemySkillParent.GetComponent<UITable>().Reposition();
            MailWarParents.GetComponent<UITable>().Reposition();
            return;
        }

        int rowIndex = 0;
        for (int i = 0; i < skillInfoList.Count; i++)
        {
            int itemId = skillInfoList[i].itemId;
            int skillId = ExlField_CVEquipment.GetSkillidById(itemId);
            if (skillId == 0)
            {
                continue;
            }
            MailInfoOnEquipSkillItem p = GetFreeSkillInfoList(EnemySkillParent);
            p.gameObject.name = "lossItem" + rowIndex;
            p.InitSkill(skillId);
            rowIndex++;
        }
        EnemySkillParent.GetComponent<UITable>().Reposition();
        MailWarParents.GetComponent<UITable>().Reposition();
    }


    /// <summary>
    /// Same pooling as GetFreeInfoList, for skill rows: the first inactive row is moved under the
    /// parent and activated, otherwise a new one is created from skillPrefab.
    /// </summary>
    private MailInfoOnEquipSkillItem GetFreeSkillInfoList(GameObject parent)
    {
        for (int j = 0; j < skillList.Count; j++)
        {
            if (skillList[j] != null)
            {
                if (skillList[j].gameObject.activeSelf == false)
                {
                    skillList[j].transform.parent = parent.transform;
                    skillList[j].gameObject.SetActive(true);
                    return skillList[j];
                }
            }
        }
        GameObject go = NGUITools.AddChild(parent, skillPrefab);
        MailInfoOnEquipSkillItem item = go.GetComponent<MailInfoOnEquipSkillItem>();
        skillList.Add(item);
        return item;
    }


    /// <summary>
    /// 关闭当前界面
    /// </summary>
    public void ClosePanel()
    {
        // After closing, a shared mail reached through the replay click reopens the chat room and
        // calls ClickAlliance on it; it gives up if the chat room cannot be opened.
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        if (isShareMail && Game.MailMgr.IsClickPlayerMove)//如果是点击玩家界面过来
        {
            ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoom", 0);
           
            if (componentBase == null)
            {
                return;
            }

            ChatRoom chatRoom = (ChatRoom)componentBase;
            chatRoom.ClickAlliance();
        }
    }

   
}
