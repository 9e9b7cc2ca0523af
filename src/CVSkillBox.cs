/*
 * Draws one skill tile in a CV's talent panel and sends the upgrade request for it. The owner
 * calls InitRefresh after parenting the tile, giving the lock state, and every tile also receives
 * CVSkillUpdateEvent through Refresh. Both paths end in InitRefreshLater. It reads the CV's skill
 * points and the skill's table row, then draws either the locked view with prerequisite levels or
 * the unlocked view with the current and next values, or the max view. The isClick flag separates
 * plain redraws from this tile's own level-up, and only the latter plays the upgrade animation.
 * OnClickUpdateBtn sends the upgrade request; the server's update event then redraws the tiles.
 */
using UnityEngine;

/// <summary>
/// CV技能天赋
/// </summary>
public class CVSkillBox : ComponentBase
{
    public UITexture SkillIcon;                 //技能图标
    public UISprite SkillQualityBg1;            //技能品质
    public UITexture SkillQualityBg2;           //技能品质
    public UILabel SkillNameLabel;              //技能名字
    public UILabel SkillDetailLabel;            //技能具体描述

    public GameObject TxAnimationObj;           //升级动画
    //可升级属性
    public GameObject UnlockPanel;              //解锁部件
    public UILabel NextSkillDetail;             //下一级数值
    public UIButton UnLockOKBtn;                //解锁按钮
    public UILabel UnLockOKBtnLabel;            //解锁按钮文本

    //锁定属性
    public GameObject LockPanel;                //锁定部件
    public UILabel NeedSkillTitle;              //需要技能提示
    public UILabel NeedSkill;                   //需要技能

    //满级属性
    public UILabel SkillMaxDesLab;              //满级属性描述
    public GameObject MaxLvPanel;               //满级属性

    private int curSkillId;                     //当前技能Id
    /// <summary>
    /// Copied from the CV's data in InitRefreshLater; OnClickUpdateBtn uses it to refuse upgrades
    /// when it is zero or less.
    /// </summary>
    private int curSkillPointNum;               //当前天赋点
    /// <summary>
    /// Set only when the prerequisite list has exactly three entries.
    /// </summary>
    private bool isMultiLink;                   //是否是多前置技能
    private int curCVProduceId;                 //当前CV的produceId
    /// <summary>
    /// Reset on every draw; it becomes true only in the unlocked view at max level, and it blocks
    /// OnClickUpdateBtn.
    /// </summary>
    private bool isMax;                         //是否已满级
    /// <summary>
    /// Row cached for GetSkillAtt; it is replaced only when a row is found, so an unknown skill id
    /// leaves the previous row.
    /// </summary>
    private ExlRow _line;
    /// <summary>
    /// True for draws from InitRefresh or for redraws caused by another tile's update, which hide
    /// the upgrade animation; false only when the event matches this tile.
    /// </summary>
    private bool isClick;

    /// <summary>
    /// Set only by InitRefresh; Refresh keeps the last state passed, so a tile drawn as LOCK stays
    /// locked on later events until InitRefresh runs again.
    /// </summary>
    private SKILLSTATE tempState = SKILLSTATE.LOCK;  //技能状态

    void OnEnable()
    {
        Singleton<Game>.Instance.CVSkillUpdateEvent += new Game.OnCVSkillUpdate(Refresh);
        // The upgrade animation is hidden on enable, disable and start, so it never shows stale.
        TxAnimationObj.SetActive(false);
    }

    void OnDisable()
    {
        TxAnimationObj.SetActive(false);
        Singleton<Game>.Instance.CVSkillUpdateEvent -= new Game.OnCVSkillUpdate(Refresh);
    }

    void Start()
    {
        TxAnimationObj.SetActive(false);
    }

    //需要setParent之后刷新
    public void InitRefresh(int cvproduceId, int skillId, int skilllv, SKILLSTATE state)
    {
        tempState = state;
        // The first draw is not a level-up, so no animation.
        isClick = true;
        InitRefreshLater(cvproduceId, skillId, skilllv);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh(int cvproduceId, int skillId, int skilllv)
    {
        // Every tile gets every update event, so events for other skills or other CVs land here
        // too.
        if (skillId != curSkillId || cvproduceId != curCVProduceId)
        {
            // Another tile's skill changed: redraw this tile with its own skill and level.
            isClick = true;
            // A redraw is still needed because skill points changed, and the unlock button's
            // enabled state depends on them.
            InitRefreshLater(curCVProduceId, curSkillId, Game.CVMgr.GetSkillLv(curCVProduceId, curSkillId));
            return;
        }
        // The event is for this tile, so below max level the upgrade animation plays.
        isClick = false;
        InitRefreshLater(cvproduceId, skillId, skilllv);
    }

    public void InitRefreshLater(int cvproduceId, int skillId, int skilllv)
    {
        curCVProduceId = cvproduceId;
        // The last CV with a matching produceId wins; if none matches, curSkillPointNum keeps its
        // earlier value.
        foreach (net_pb.S2CAirCraftCarrier data in Game.CVMgr.CVInfoList)
        {
            if (data.produceId == curCVProduceId)
            {
                curSkillPointNum = data.skillPoint;
            }
        }
        curSkillId = skillId;
        isMax = false;
        ExlRow line = ExlDataMgr.CVSkillType.GetRowById(skillId);
        if (line == null)
        {
            // An unknown skill returns with ids and skill points updated but all panels and labels
            // left as before.
            return;
        }
        _line = line;

        // int.Parse throws FormatException if a field's text is not an integer.
        int skillMaxLv = int.Parse(line.GetRowField(ExlField_CVSkillType.SkillMaxLv).ToString());    //最高等级
        int bonusId = int.Parse(line.GetRowField(ExlField_CVSkillType.BonusId).ToString());          //属性id
        SkillIcon.mainTexture = GameAssetCache.LoadTexture(line.GetRowField(ExlField_CVSkillType.Res).ToString());   //技能图标
        int quality = int.Parse(line.GetRowField(ExlField_CVSkillType.SkillQuality).ToString());      //品质
        setSkillQua(quality);
        TxAnimationObj.SetActive(false);
        if (tempState == SKILLSTATE.LOCK)
        {
            LockPanel.SetActive(false);
            UnlockPanel.SetActive(false);
            MaxLvPanel.SetActive(false);
            setLockUnlock(false);

            int newInfoId = Game.CVMgr.GetCVInfoId(curCVProduceId);
            int linkId = 0;
            int linkId1 = 0;
            int linkId2 = 0;
            int linkId3 = 0;
            // LinkSkillId is comma-separated: "101" gives one prerequisite, "101,102,103" gives
            // three; any other count leaves every linkId at 0 and isMultiLink at its previous
            // value.
            string[] LinkArry = ExlField_CVSkill.GetSkillLine(newInfoId, skillId).GetRowField(ExlField_CVSkill.LinkSkillId).ToString().Split(',');

            if (LinkArry.Length == 1)
            {
                isMultiLink = false;
                linkId = int.Parse(LinkArry[0]);
            }
            else if (LinkArry.Length == 3)
            {
                isMultiLink = true;
                linkId1 = int.Parse(LinkArry[0]);
                linkId2 = int.Parse(LinkArry[1]);
                linkId3 = int.Parse(LinkArry[2]);
            }
            SkillDetailLabel.gameObject.SetActive(false);
            // A single entry of -1 shows the unlock panel with "[lv/max]" and the next value
            // instead of requirements; in the three-entry case linkId stays 0, so this branch is
            // not taken.
            if (linkId == -1)
            {
                SkillNameLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVSkillType.SkillName).ToString()) +
                    "  [" + skilllv + "/" + skillMaxLv + "]";
                UnlockPanel.SetActive(true);
                NextSkillDetail.gameObject.SetActive(true);
                NextSkillDetail.text = GetSkillAtt(bonusId, skilllv, true);   
                NextSkillDetail.color = new Color(255f/255f, 192f/255f, 0f);
            }
            else
            {
                SkillNameLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVSkillType.SkillName).ToString());

                int boostType = (int)line.GetRowField(ExlField_CVSkillType.BonusId);
                string boostName = ExlField_RoleBoosts.GetBoostsName(boostType);
                int valType = ExlField_RoleBoosts.GetValueType(boostType);
                string value = string.Empty;
                // Type 0 shows a plain number and type 1 a percentage; any other type leaves value
                // empty, giving just "name+".
                if (valType == 0)
                {
                    value = GetSkillMaxValID(skillId, 0);
                }
                else if (valType == 1)
                {
                    value = GetSkillMaxValID(skillId, 1);
                }
                SkillMaxDesLab.text = boostName + "+" + value;

                if (isMultiLink)
                {
                    LockPanel.SetActive(true);
                    // One unlock level is shared by all three prerequisites; each line shows that
                    // skill's current level against it, with a line break after the first.
                    int needLv = (int)ExlField_CVSkill.GetSkillLine(newInfoId, skillId).GetRowField(ExlField_CVSkill.UnlockLv);
                    int needLinkLv1 = Game.CVMgr.GetSkillLv(curCVProduceId, linkId1);
                    int needLinkLv2 = Game.CVMgr.GetSkillLv(curCVProduceId, linkId2);
                    int needLinkLv3 = Game.CVMgr.GetSkillLv(curCVProduceId, linkId3);
                    string tempName1 = string.Empty;
                    string tempName2 = string.Empty;
                    string tempName3 = string.Empty;
                    ExlRow newline = null;
                    newline = ExlDataMgr.CVSkillType.GetRowById(linkId1);
                    if (newline != null)
                    {
                        tempName1 = ExlDataMgr.GetTranslation(newline.GetRowField(ExlField_CVSkillType.SkillName).ToString());
                    }
                    newline = ExlDataMgr.CVSkillType.GetRowById(linkId2);
                    if (newline != null)
                    {
                        tempName2 = ExlDataMgr.GetTranslation(newline.GetRowField(ExlField_CVSkillType.SkillName).ToString());
                    }
                    newline = ExlDataMgr.CVSkillType.GetRowById(linkId3);
                    if (newline != null)
                    {
                        tempName3 = ExlDataMgr.GetTranslation(newline.GetRowField(ExlField_CVSkillType.SkillName).ToString());
                    }
                    NeedSkillTitle.text = ExlDataMgr.GetText(5021);
                    NeedSkill.text = tempName1 + " " + needLinkLv1 + "/" + needLv + "; \n" +
                                    tempName2 + " " + needLinkLv2 + "/" + needLv + "; " +
                                    tempName3 + " " + needLinkLv3 + "/" + needLv;
                }
                else
                {
                    LockPanel.SetActive(true);
                    int needLv = (int)ExlField_CVSkill.GetSkillLine(newInfoId, skillId).GetRowField(ExlField_CVSkill.UnlockLv);
                    int needLinkLv = Game.CVMgr.GetSkillLv(curCVProduceId, linkId);
                    ExlRow newline = ExlDataMgr.CVSkillType.GetRowById(linkId);
                    string tempName = string.Empty;
                    if (newline != null)
                    {
                        tempName = ExlDataMgr.GetTranslation(newline.GetRowField(ExlField_CVSkillType.SkillName).ToString());
                    }
                    // The single-prerequisite title uses text 1625, while the three-prerequisite
                    // title uses 5021.
                    NeedSkillTitle.text = ExlDataMgr.GetText(1625);
                    NeedSkill.text = tempName + " " + needLinkLv + "/" + needLv;
                }
            }
        }
        else
        {
            LockPanel.SetActive(false);
            setLockUnlock(true);
            SkillNameLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVSkillType.SkillName).ToString()) 
                + "   [" + skilllv + "/" + skillMaxLv + "]";
            // At level 0 the current-value line is hidden and only the next value is shown.
            if (skilllv <= 0)
            {
                SkillDetailLabel.gameObject.SetActive(false);
            }
            else
            {
                SkillDetailLabel.gameObject.SetActive(true);
                SkillDetailLabel.text = GetSkillAtt(bonusId, skilllv);
            }
            if (skilllv < (int)line.GetRowField(ExlField_CVSkillType.SkillMaxLv))
            {
                NextSkillDetail.gameObject.SetActive(true);
                // The upgrade animation plays only when this draw comes from this tile's own
                // update event.
                if (!isClick)
                {
                    TxAnimationObj.SetActive(true);
                }
                NextSkillDetail.text = GetSkillAtt(bonusId, skilllv, true);
                NextSkillDetail.color = new Color(255f / 255f, 192f / 255f, 0f);     //少
                MaxLvPanel.SetActive(false);
                UnlockPanel.SetActive(true);
            }
            else
            {
                // At max, the detail turns green and is drawn with isNext; with the level equal to
                // the entry count, GetSkillAtt picks the last entry either way, so the value is
                // the same.
                NextSkillDetail.gameObject.SetActive(false);
                SkillDetailLabel.color = Color.green;       //多
                SkillDetailLabel.text = GetSkillAtt(bonusId, skilllv, true);
                UnlockPanel.SetActive(false);
                MaxLvPanel.SetActive(true);
                isMax = true;
            }
        }

        // The button follows the panel's SkillPointCount rather than curSkillPointNum: zero or
        // less disables it and grays the label to 172/255. If the panel instance is null, the
        // button keeps its last state.
        if (CVSkillPanel.Instance != null)
        {
            if (CVSkillPanel.Instance.SkillPointCount <= 0)
            {
                UnLockOKBtn.isEnabled = false;
                UnLockOKBtnLabel.color = new Color(172f / 255f, 172f / 255f, 172f / 255f);
            }
            else
            {
                UnLockOKBtn.isEnabled = true;
                UnLockOKBtnLabel.color = Color.white;
            }
        }

    }

    /// <summary>
    /// Always reads the last ValueId entry, that is, the max-level bonus. Type 1 divides by 10000
    /// and multiplies by 100, so 250 gives "2.5%". A missing row or another type returns an empty
    /// string.
    /// </summary>
    private string GetSkillMaxValID(int skillId, int valType)
    {
        string value = string.Empty;
        ExlRow line = ExlDataMgr.CVSkillType.GetRowById(skillId);
        if (line != null)
        {
            string[] valueId = line.GetRowField(ExlField_CVSkillType.ValueId).ToString().Split(',');
            if (valType == 0)
            {
                int valuenum = int.Parse(valueId[valueId.Length - 1]);
                value = ExlField_CVSkillValue.GetBonusNumById(valuenum).ToString();
            }
            else if (valType == 1)
            {
                int valuenum = int.Parse(valueId[valueId.Length - 1]);
                int tempval = ExlField_CVSkillValue.GetBonusNumById(valuenum);
                float tempvalue = (tempval * 1.0f / 10000f * 1.0f * 100f);
                value = tempvalue + "%";
            }
        }
        return value;
    }

    /// <summary>
    /// 设置技能品质
    /// </summary>
    /// <param name="quality"></param>
    public void setSkillQua(int quality)
    {
        // The texture name comes from the CV manager for the quality; qualities 1 to 6 also pick a
        // frame sprite, and any other quality leaves both backgrounds unchanged.
        string resName = Game.CVMgr.ShowQualityAttBgSpr(quality);
        if (quality == 1)    //墨绿
        {
            SkillQualityBg1.spriteName = "TY_pinzhikuang_hong";
            SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(resName);
        }
        else if (quality == 2)    //茶紫
        {
            SkillQualityBg1.spriteName = "TY_pinzhikuang_lan";
            SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(resName);
        }
        else if (quality == 3)    //蓝
        {
            SkillQualityBg1.spriteName = "TY_pinzhikuang_lv";
            SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(resName);
        }
        else if (quality == 4)    //金
        {
            SkillQualityBg1.spriteName = "TY_pinzhikuang_huang";
            SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(resName);
        }
        else if (quality == 5)    //白
        {
            SkillQualityBg1.spriteName = "TY_pinzhikuang_bai";
            SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(resName);
        }
        else if (quality == 6)    //紫
        {
            SkillQualityBg1.spriteName = "TY_pinzhikuang_zi";
            SkillQualityBg2.mainTexture = GameAssetCache.LoadTexture(resName);
        }
    }

    //转换为锁定状态的显示
    private void setLockUnlock(bool isUnLock)
    {
        if (!isUnLock)
        {
            // Black tint over the icon and both frames gives the locked look; white restores the
            // normal colors.
            SkillIcon.color = Color.black;
            SkillQualityBg1.color = Color.black;
            SkillQualityBg2.color = Color.black;
        }
        else
        {
            SkillIcon.color = Color.white;
            SkillQualityBg1.color = Color.white;
            SkillQualityBg2.color = Color.white;
        }
    }

    /// <summary>
    /// 获取技能属性描述
    /// </summary>
    /// <param name="bonusId"></param>
    /// <param name="skilllv"></param>
    /// <returns></returns>
    string GetSkillAtt(int bonusId, int skilllv, bool isNext = false)
    {
        string detailInfo = string.Empty;
        string boostName = ExlField_RoleBoosts.GetBoostsName(bonusId); //属性名
        int bonusNum = 0;

        // With no cached row, the result is an empty string.
        if (_line == null)
        {
            return detailInfo;
        }

        string[] tempString = _line.GetRowField(ExlField_CVSkillType.ValueId).ToString().Split(',');
        for (int i = 0; i < tempString.Length; i++)
        {
            // The loop only selects one entry. With ValueId "11,12,13": level 0 uses entry 0 with
            // level 1, and level 1 uses entry 0. Level 1 with isNext uses entry 1 with level 2,
            // and level 3 uses entry 2. A level above the entry count leaves bonusNum at 0.
            if (skilllv == i || skilllv == tempString.Length)
            {
                if (skilllv == 0)
                {
                    bonusNum = ExlField_CVSkillValue.GetBonusNum(int.Parse(tempString[0]), 1);
                }
                else if (skilllv <= (tempString.Length - 1))
                {
                    if (!isNext)
                    {
                        bonusNum = ExlField_CVSkillValue.GetBonusNum(int.Parse(tempString[skilllv - 1]), skilllv);
                    }
                    else
                    {
                        bonusNum = ExlField_CVSkillValue.GetBonusNum(int.Parse(tempString[skilllv]), skilllv + 1);
                    }
                }
                else if (skilllv == tempString.Length)
                {
                    bonusNum = ExlField_CVSkillValue.GetBonusNum(int.Parse(tempString[skilllv - 1]), skilllv);
                }
            }
        }

        // Type 0 gives "name + n". Type 1 gives a percentage of n/10000, so 1500 becomes "name
        // 15%". Any other type returns an empty string.
        if (ExlField_RoleBoosts.GetValueType(bonusId) == 0)
        {
            detailInfo = boostName + " + " + bonusNum;
        }
        else if (ExlField_RoleBoosts.GetValueType(bonusId) == 1)
        {
            detailInfo = boostName + " " + (bonusNum * 1.0f / 10000f * 100f);
            detailInfo = detailInfo + "%";
        }
        return detailInfo;
    }

    // 更新按钮
    public void OnClickUpdateBtn()
    {
        // A max-level skill ignores the click. Otherwise the check uses the CV's own skill points,
        // not the panel count that drives the button state.
        if (!isMax)
        {
            if (curSkillPointNum <= 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120009);
            }
            else
            {
                // The animation is hidden now and shown again when this tile's update event
                // arrives.
                TxAnimationObj.SetActive(false);
                GameSendMsg.C2SCVSkillUP(curCVProduceId, curSkillId);
            }
        }
    }

    // 取消按钮
    public void OnClickCancelCloseBtn()
    {
        // Cancel closes the whole window instead of just this tile.
        WorldUIMain.Instance.CloseWindowsBase();    //关闭窗口
    }
}
