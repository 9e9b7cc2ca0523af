/*
 * Panel for choosing and using an equipment skill during a march. Init asks the CV manager for the
 * product's (position, skill id) pairs and fills pooled EquipmentSkillGroup rows with them. It
 * then clicks the first slot, which reaches MakeSkill through the callback. MakeSkill fills the
 * name and description and reads the cooldown, resource cost and use condition. Update
 * interpolates the march's current position, ticks the cooldown once per real second, and closes
 * the panel near arrival. OnClickUse checks the march state and resources, offers to buy missing
 * resources with gold, and otherwise sends the use request with the interpolated position.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class EquipmentSkillChoosePanel : ComponentBase
{
    public UITable ParentTable;
    public UITable GrandpaTable;
    public UILabel SkillName;
    public UILabel SkillDes;
    public UILabel SkillCdTimeLab;

    public UIButton UseSkillBtn;
    private GameObject listPrefab;

    private int curChooseSkillId;
    private int itemRank;


    /// <summary>
    /// Every slot of every row filled during the current Init, in fill order. setChooseItem walks
    /// this list to highlight the chosen skill, and SetItemInfo empties it before a rebuild.
    /// </summary>
    private List<EquipmentSkillChooseList> totalList = new List<EquipmentSkillChooseList>();
    /// <summary>
    /// Pool of rows cloned under ParentTable. Rows are hidden and reset rather than destroyed, so a
    /// later Init reuses them.
    /// </summary>
    private List<EquipmentSkillGroup> ItemGroupList = new List<EquipmentSkillGroup>();
    private int position;
    private int curProductId;
    private int category;
    private PBMarchInfo curMarchInfo;
    /// <summary>
    /// Set when Init receives a march, and turns on position interpolation in Update. OnEnable
    /// clears it, so tracking resumes only after Init is called again with a march.
    /// </summary>
    private bool isUpdate;
    private void OnEnable()
    {
        isUpdate = false;
    }

    /// <summary>
    /// Removes the two handlers added in Awake.
    /// </summary>
    private void OnDestroy()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
        Singleton<Game>.Instance.OnCVEquipmengSkillUseEvent -= skillUse;
    }

    private void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo march)
    {
        if (!gameObject.gameObject.activeSelf)
            return;
        if (march.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            // This closes the window only when the march is the one held by WorldMarchItemUI.
            // Examples: state 4 with any type closes it; state 1 with type 7 closes it; state 2 or
            // 3 never does.
            if((march.state !=1 || march.marchType ==7 || march.marchType == 999) && march.state != 2 && march.state != 3)
            {
                if(WorldMarchItemUI.MarchID== march.marchId)
                   WorldUIMain.Instance.CloseWindowsBase(null);
                return;
            }

        }
    }

    void Awake()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
        Singleton<Game>.Instance.OnCVEquipmengSkillUseEvent += skillUse;
        // The row prefab is loaded once here; GetFreeItemInfo clones it whenever no pooled row has
        // room.
        listPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Equipment/EquipmentSkillChooseList", false, true, true, null);
    }
    /// <summary>
    /// Skill-use event handler, ignored while the panel is hidden. It re-reads the cooldown and
    /// enables the button only when no cooldown remains.
    /// </summary>
    private void skillUse()
    {
        if (!gameObject.activeSelf)
            return;
        setBtnTime();
        if (isCdTime)
        {
            UseSkillBtn.isEnabled = false;
            return;
        }
        UseSkillBtn.isEnabled = true;
        return;
    }

    public void Init(int cvProductId,PBMarchInfo marchInfo = null)
    {
        // A non-positive product id leaves the panel, and any earlier march info, unchanged.
        if (cvProductId <= 0)
            return;
        curProductId = cvProductId;
        // A null march keeps the previously stored curMarchInfo, so the countdown and the use
        // request still use it.
        if (marchInfo != null)
        {
            curMarchInfo = marchInfo;
            isUpdate = true;
        }
        List<net_pb.PBIntKeyValue> tList = Game.CVMgr.GetSkillIDbyCVProductID(cvProductId);
        // With no skills the old rows stay shown, because SetItemInfo has not run yet.
        if (tList == null || tList.Count==0)
        {
            return;
        }
        SetItemInfo(false);
        itemRank = 0;
        // Each pair's value is the skill id and its key is the position sent back on use. itemRank
        // only feeds the row name.
        for (int i = 0; i < tList.Count; i++)
        {
            CreatMyItemList(tList[i].value, tList[i].key);
            itemRank++;
        }
        if (totalList != null && totalList.Count > 0)
        {
            // Clicking the first slot runs MakeSkill, so the detail area and the button reflect a
            // skill right away.
            totalList[0].OnClickSkillList();
        }
        ParentTable.Reposition();
    }

    private int needResourceId;
    private int needNum;

    private bool isResourceSatisfy;
    private bool isSkillStateSatisfy;

    public UISprite BtnSpr;
    public UILabel BtnLab;
    public UILabel CountDownTime;
    int countDownTime;
    bool isCdTime=true;
    /// <summary>
    /// nextTime and delayTime make a one-second tick on Time.realtimeSinceStartup, so the cooldown
    /// ignores Time.timeScale.
    /// </summary>
    private float nextTime = 1f;
    private float delayTime = 1f;
    private Vector3 pixelPos;
    private WorldUnit landPos;
    private int cdTime;
    void Update()
    {
        if (isUpdate)
        {
            if (curMarchInfo == null)
            {
                isUpdate = false;
                return;
            }
            // Land coordinates become pixels. The origin is lifted 64 pixels, and the target too
            // for the listed march types, before interpolating.
            WorldUnit tOrgin = World.TransformLandToPixel(curMarchInfo.origin.x, curMarchInfo.origin.y);
            WorldUnit tTarget = World.TransformLandToPixel(curMarchInfo.target.x, curMarchInfo.target.y);

            tOrgin.y = tOrgin.y + 64;
            if (curMarchInfo.marchType == 3 || curMarchInfo.marchType == 25 || curMarchInfo.marchType == 6 || curMarchInfo.marchType == 7 || curMarchInfo.marchType == 9 || curMarchInfo.marchType == 10 || curMarchInfo.marchType == 12 || curMarchInfo.marchType == 22 || curMarchInfo.marchType == 28)
            {
                tTarget.y = tTarget.y + 64;
            }

            // A zero target time would leave the ratio below without a finite value, so tracking
            // stops instead.
            if (curMarchInfo.targetTime == 0)
            {
                isUpdate = false;
                return;
            }
            Vector3 startPix = new Vector3(tOrgin.x, tOrgin.y, -200);
            Vector3 endPix = new Vector3(tTarget.x, tTarget.y, -200);
            float timeNow = curMarchInfo.curTime;
            float timeMax = curMarchInfo.targetTime;
            // Example: curTime 30 and targetTime 120 give 0.25, a quarter of the way from start to
            // end, since Vector3.Lerp clamps to 0..1. The pixel point is converted back to land
            // coordinates, and OnClickUse sends both.
            float timeProportion = timeNow / timeMax;
            pixelPos = Vector3.Lerp(startPix, endPix, timeProportion);//位置，插值
            landPos= World.TransformPixelToLand((int)pixelPos.x, (int)pixelPos.y);
        }

        if (isCdTime)
        {
            // Each tick lowers cdTime by one. At zero, setBtnTime re-reads the cooldown, which can
            // start a new countdown, and the button follows the result.
            if (Time.realtimeSinceStartup > nextTime)
            {
                nextTime = Time.realtimeSinceStartup + delayTime;
                cdTime--;
                if (cdTime <= 0)
                {
                    isCdTime = false;                   
                    setBtnTime();
                    UseSkillBtn.isEnabled = !isCdTime;
                }
                else
                {
                    SkillCdTimeLab.text = cdTime.ToHourMinuteSecondString();
                }
            }
        }
        if (curMarchInfo != null)
        {
            // Remaining march time minus a two-second margin. Example: targetTime 100 and curTime
            // 95 give 3; at two seconds or less left the value reaches 0 and the panel closes
            // itself.
            countDownTime = ((int)(curMarchInfo.targetTime - curMarchInfo.curTime)) - 2;
            CountDownTime.text = ExlDataMgr.GetText(2000695) + System.Convert.ToInt32(countDownTime).ToSmartTimeFormatString();
            if (countDownTime <= 0)
            {
                OnClickClose();
            }
        }
        else
        {
            CountDownTime.text = string.Empty;
        }
    }

    /// <summary>
    /// Click callback passed to every slot. It records the position and skill, fills the texts,
    /// highlights the slot, and refreshes the cooldown, the resource state, the cost display and
    /// the use condition.
    /// </summary>
    private void MakeSkill(int position,int skillId)
    {
        this.position = position;
        curChooseSkillId = skillId;
        if (SkillName != null)
        {
            SkillName.text = ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetNameById(skillId));
        }
        if (SkillDes != null)
        {
            SkillDes.text = ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetDescribeById(skillId));
        }
        // The category must be set before setBtnTime, which looks up the cooldown by product and
        // category.
        category =ExlField_EquipmentSkill.GetSkillCategoryById(skillId);
        setChooseItem(skillId);
        setBtnTime();

        needResourceId = ExlField_EquipmentSkill.GetResourceTypeById(skillId);
        needNum = ExlField_EquipmentSkill.GetResourceNumById(skillId);
        if (JudgeResourceSatisfied())
        {
            isResourceSatisfy = true;
        }
        else
        {
            isResourceSatisfy = false;
        }
        InitButtonState();

        isSkillStateSatisfy = false;
        // Without march info this stays false, so OnClickUse shows a message instead of sending.
        if (skillId != 0 && curMarchInfo!=null)
        {
            if (JudegeSkillOpportunity(skillId, curMarchInfo))
            {
                isSkillStateSatisfy = true;
            }
        }

        // The button reflects only the cooldown. OnClickUse checks state and resources itself, so
        // it can report the reason for a refusal.
        if (isCdTime)
        {
            UseSkillBtn.isEnabled = false;
        }
        else
        {
            UseSkillBtn.isEnabled = true;
        }
    }
    /// <summary>
    /// Maps the skill's use type to allowed march states. Type 1 accepts state 1 or 6, type 2 only
    /// 1, and type 3 only 6. Any other type refuses.
    /// </summary>
    private bool JudegeSkillOpportunity(int skillId, PBMarchInfo marchinfo)
    {
        switch(ExlField_EquipmentSkill.GetUseTypeById(skillId))
        {
            case 1:
                if (marchinfo.state == 1 || marchinfo.state == 6)
                    return true;
                else
                    return false;
            case 2:
                if (marchinfo.state == 1)
                    return true;
                else
                    return false;
            case 3:
                if (marchinfo.state == 6)
                    return true;
                else
                    return false;
        }
        return false;
    }
    /// <summary>
    /// Picks the cost icon for the resource type. The cost is grey when the role holds strictly
    /// more than needed and red otherwise; for example, needing 500 while holding 500 shows red.
    /// Other resource ids keep the previous icon and colour, but the text below is always set.
    /// </summary>
    private void InitButtonState()
    {
        switch (needResourceId)
        {
            case 1:
                BtnSpr.spriteName = "ICON-DJ-jinbi";
                if (needNum < Singleton<Game>.Instance.ClientRoleInfo.gold)
                    BtnLab.color = new Color(189f / 255, 189f / 255, 189f / 255);
                else
                    BtnLab.color = new Color(1, 0, 0);
                break;
            case 2:
                BtnSpr.spriteName = "ICON-DJ-you";
                if (needNum < Singleton<Game>.Instance.ClientRoleInfo.uranium)
                    BtnLab.color = new Color(189f / 255, 189f / 255, 189f / 255);
                else
                    BtnLab.color = new Color(1, 0, 0);
                break;
            case 3:
                BtnSpr.spriteName = "ICON-DJ-dianli";
                if (needNum < Singleton<Game>.Instance.ClientRoleInfo.electric)
                    BtnLab.color = new Color(189f / 255, 189f / 255, 189f / 255);
                else
                    BtnLab.color = new Color(1, 0, 0);
                break;
            case 4:
                BtnSpr.spriteName = "ICON-DJ-shiyou";
                if (needNum < Singleton<Game>.Instance.ClientRoleInfo.oil)
                    BtnLab.color = new Color(189f / 255, 189f / 255, 189f / 255);
                else
                    BtnLab.color = new Color(1, 0, 0);
                break;
        }
        BtnLab.text = GameCoinUtil.ToQianFenHaoString(needNum);
    }
    /// <summary>
    /// Resource ids below 1 mean no cost. Otherwise the comparison is strict: needing 100 passes
    /// with 101 held and fails with exactly 100. Ids above 4 fail.
    /// </summary>
    private bool JudgeResourceSatisfied()
    {
        if (needResourceId < 1)
            return true;
        switch (needResourceId)
        {
            case 1:
                if (needNum < Singleton<Game>.Instance.ClientRoleInfo.gold)
                    return true;
                break;
            case 2:
                if (needNum < Singleton<Game>.Instance.ClientRoleInfo.uranium)
                    return true;
                break;
            case 3:
                if (needNum < Singleton<Game>.Instance.ClientRoleInfo.electric)
                    return true;
                break;
            case 4:
                if (needNum < Singleton<Game>.Instance.ClientRoleInfo.oil)
                    return true;
                break;
        }
        return false;
    }

    /// <summary>
    /// Stores the remaining cooldown for this product and category in cdTime, shows or hides its
    /// label, and sets isCdTime. Update lowers cdTime once per second.
    /// </summary>
    private void setBtnTime()
    {
        cdTime = Game.CVMgr.GetEquipSkillCanUse(curProductId, category);
        if (cdTime <= 0)
        {
            SkillCdTimeLab.gameObject.SetActive(false);
            isCdTime = false;
            return;
        }
        else
        {
            SkillCdTimeLab.gameObject.SetActive(true);
            SkillCdTimeLab.text = cdTime.ToHourMinuteSecondString();
            isCdTime = true;
            return;
        }
    }
    /// <summary>
    /// Highlights every slot whose skill id matches and clears the rest.
    /// </summary>
    private void setChooseItem(int skillId)
    {
        for(int i = 0;i<totalList.Count;i++)
        {
            if (totalList[i].CurSkillId == skillId)
            {
                totalList[i].setChoose(true);
            }
            else
            {
                totalList[i].setChoose(false);
            }
        }
    }
    /// <summary>
    /// Init passes false. Each visible row has its three ItemId entries zeroed and its slots hidden
    /// before the row is hidden, so InitItemInfo later starts again from slot 0. Rows already in
    /// the requested state are skipped.
    /// </summary>
    private void SetItemInfo(bool active)
    {
        for (int i = 0; i < ItemGroupList.Count; i++)
        {
            if (ItemGroupList[i] != null && ItemGroupList[i].gameObject.activeSelf != active)
            {
                if (!active)
                {
                    ItemGroupList[i].ItemId[0] = 0;
                    ItemGroupList[i].ItemId[1] = 0;
                    ItemGroupList[i].ItemId[2] = 0;
                    if (ItemGroupList[i].Iteminfo[0].gameObject.activeSelf)
                        ItemGroupList[i].Iteminfo[0].gameObject.SetActive(false);
                    if (ItemGroupList[i].Iteminfo[1].gameObject.activeSelf)
                        ItemGroupList[i].Iteminfo[1].gameObject.SetActive(false);
                    if (ItemGroupList[i].Iteminfo[2].gameObject.activeSelf)
                        ItemGroupList[i].Iteminfo[2].gameObject.SetActive(false);
                }
                ItemGroupList[i].gameObject.SetActive(active);
            }
        }
        if (totalList.Count > 0)
        {
            totalList.Clear();
        }
    }

    private void CreatMyItemList(int skillId,int position)
    {
        // Skill ids of zero or less are skipped and take no row space.
        if (skillId <= 0)
            return;
        // A row holds up to three skills, so a partly filled row receives the next skill.
        EquipmentSkillGroup itemGroup = GetFreeItemInfo();
        if (!itemGroup.gameObject.activeSelf)
            itemGroup.gameObject.SetActive(true);
        itemGroup.gameObject.name = "Skill200" + itemRank;
        itemGroup.InitItemInfo(skillId, position, MakeSkill);
        // All three slots of the row are added, hidden ones included, so totalList[0] is the first
        // slot of the first row.
        totalList.AddRange(itemGroup.Iteminfo);
    }
    //获取空闲的ItemInfo
    private EquipmentSkillGroup GetFreeItemInfo()
    {
        foreach (EquipmentSkillGroup item in ItemGroupList)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                return item;
            }
            else if (item.ItemId[0] == 0 || item.ItemId[1] == 0 || item.ItemId[2] == 0)
            {
                return item;
            }
        }
        GameObject clone = NGUITools.AddChild(ParentTable.gameObject, listPrefab);
        EquipmentSkillGroup ret = clone.GetComponent<EquipmentSkillGroup>();
        ItemGroupList.Add(ret);
        return ret;
    }
    /// <summary>
    /// 点击使用
    /// </summary>
    public void OnClickUse()
    {
        // The checks run in order: march state first, then resources. A gold shortfall only shows
        // a message; other shortfalls go to ComplementResources.
        if (!isSkillStateSatisfy)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127108, false, new object[0]);
            return;
        }
        if (!isResourceSatisfy)
        {
            if (needResourceId == 1)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false, new object[0]);
                return;
            }
            ComplementResources();
            return;
        }
        // Sends the product, the slot position, the march id, and the land and pixel positions
        // interpolated in Update. The last argument is 0 here, where BuyRes passes 1.
        GameSendMsg.C2SCVEquipSkillUse(curProductId, position, curMarchInfo.marchId, landPos.x, landPos.y, pixelPos.x, pixelPos.y, 0);
    }
    int costGold;
    /// <summary>
    /// Prices the missing amount of the chosen resource in gold and, if some is missing, asks for
    /// confirmation with BuyRes as the accept callback. Example: needing 500 with 300 held prices
    /// 200 units. costGold is kept for BuyRes.
    /// </summary>
    private void ComplementResources()
    {
        switch (needResourceId)
        {
            case 2:
                costGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, (needNum - Singleton<Game>.Instance.ClientRoleInfo.uranium));
                if (needNum > Singleton<Game>.Instance.ClientRoleInfo.uranium)
                {
                    MessageCase msg = new MessageCase();
                    msg.Show(string.Format(ExlDataMgr.GetText(2000114), costGold), WorldUIMain.Instance.CenterCityUI, BuyRes, null);
                }
                break;
            case 3:
                costGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, (needNum - Singleton<Game>.Instance.ClientRoleInfo.electric));
                if (needNum > Singleton<Game>.Instance.ClientRoleInfo.electric)
                {
                    MessageCase msg = new MessageCase();
                    msg.Show(string.Format(ExlDataMgr.GetText(2000699), costGold), WorldUIMain.Instance.CenterCityUI, BuyRes, null);
                }
                break;
            case 4:
                costGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, (needNum - Singleton<Game>.Instance.ClientRoleInfo.oil));
                if (needNum > Singleton<Game>.Instance.ClientRoleInfo.oil)
                {
                    MessageCase msg = new MessageCase();
                    msg.Show(string.Format(ExlDataMgr.GetText(2000698), costGold), WorldUIMain.Instance.CenterCityUI, BuyRes, null);
                }
                break;
        }
    }
    /// <summary>
    /// Confirmation callback. If the role has at least costGold gold, it sends the use request with
    /// last argument 1 and closes the window; otherwise it shows a message.
    /// </summary>
    public void BuyRes(object obj)
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.gold >= costGold)
        {
            GameSendMsg.C2SCVEquipSkillUse(curProductId, position, curMarchInfo.marchId, landPos.x, landPos.y, pixelPos.x, pixelPos.y,1);
            WorldUIMain.Instance.CloseWindowsBase(null);
            return;
        }
        Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false, new object[0]);
        return;
    }
    public void freshPanel(int num)
    {
    }

    /// <summary>
    /// Also called by Update when the march countdown runs out.
    /// </summary>
    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
