/*
 * Lets the player pick one of up to three upgrade targets for an equipment item and pay for the
 * upgrade. InitUI resets the choice to the first target and fills the target tiles from the
 * level-up table. It then loads the chosen target's cost and shows its name, attributes, skill,
 * button cost and material slots. Selecting a tile repeats that second step for the new index,
 * which is mirrored into the shared equipment manager. Clicking upgrade checks materials, then the
 * resource, then sends the request; the equipment event from the game either rebuilds the panel
 * for the returned item or closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class EquipmentUpgradePanel : ComponentBase
{

    public UIGrid NextGrid;

    /// <summary>
    /// Wrappers for the first three children of NextGrid, built once in Awake; their count caps how
    /// many targets can be shown.
    /// </summary>
    private NextItem[] _nextItems = new NextItem[3];

    /// <summary>
    /// Index into the per-item target lists returned by the level-up table. Every lookup in GetData
    /// and ShowSelectEqiupInfo uses it, so it must stay below the number of targets.
    /// </summary>
    private int _curSelectIndex = 0;
    public UILabel EquipName;
    public UISprite curEquipSpr;
    public UISprite curEquipGroundSpr;
    public UITexture curIcon;
    public UILabel curPlusLab;

    public UISprite nextEquipSpr;
    public UISprite nextEquipGroundSpr;
    public UITexture nextIcon;
    public UILabel nextPlusLab;

    public GameObject[] Atr = new GameObject[4];
    public GameObject Skill;
    public UILabel SkillName;
    public UILabel SkillDis;
    public UITexture SkillSpr;
    public UITexture SkillQuality;
    public UILabel SkillLab;
    public UITable SkillGrid;
    private string skillIconStr;

    public UIButton Btn_1;
    public UISprite BtnSpr;
    public UILabel BtnLab;

    public EquipUpgradeMaterItemUI[] NeedItems;

    public UIScrollView UpgardeTabel;

    [HideInInspector]
    public int ItemId=0;
    /// <summary>
    /// Attribute ids and values of the selected target, refreshed by ShowSelectEqiupInfo; an id of
    /// 0 or less means the slot is unused.
    /// </summary>
    private int atr_1, atr_2, atr_3, atr_4;
    private int atr_value_1, atr_value_2, atr_value_3, atr_value_4;
    private int quality, level, skill, skill_value;

    private ExlRow nextEquipLevelRow;
    private ExlRow curLevelRow;
    private string curIconStr;
    private string nextIconStr;
    /// <summary>
    /// Filled by GetData: the resource type (1 to 4 for gold, uranium, electric or oil, below 1 for
    /// no resource cost), its amount, and the number of material kinds.
    /// </summary>
    private int needResourceId;
    private int needNum;
    private int materialsKind;

    void Awake()
    {
        // Subscribed here and removed in OnDestroy, so the panel receives upgrade results only
        // while it exists.
        Game.Instance.onEquipUPQCEvent += UpdateEquipment;

        EventDelegate ed = new EventDelegate(this, "ChangeSelectToggle");
        // Assumes NextGrid has at least three children laid out as NextItem expects.
        for (int i = 0; i < 3; i++)
        {
            Transform ch = NextGrid.transform.GetChild(i);
            NextItem ni = new NextItem(ch);
            _nextItems[i] = ni;
        }
    }
    void OnDestroy()
    {
        Game.Instance.onEquipUPQCEvent -= UpdateEquipment;
    }
    /// <summary>
    /// Selection resets to 0 in both the panel and the equipment manager. Tiles are filled before
    /// the selected details are shown, because ShowSelectInfo reads the same index.
    /// </summary>
    public void InitUI(int infoId)
    {
        ItemId = infoId;
        _curSelectIndex = 0;
        Game.EquipmentMgr.CurSelectIndex = 0;

        UpdateShowInfo();
        ShowSelectInfo();

    }
    
    /// <summary>
    /// Called when an async texture download ends. It reloads only if the finished asset matches
    /// the current icon name, ignoring case, so a download for an earlier item cannot replace the
    /// current icon. The next icon and the skill icon use the same pattern.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(curIconStr) && curIconStr.ToLower() == assetName.ToLower())
        {
            curIcon.mainTexture = GameAssetCache.LoadTexture(curIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
    private void DownLoadAssetCallback_1(string assetName)
    {
        if (!string.IsNullOrEmpty(nextIconStr) && nextIconStr.ToLower() == assetName.ToLower())
        {
            nextIcon.mainTexture = GameAssetCache.LoadTexture(nextIconStr, true, true, true, true, true, null, DownLoadAssetCallback_1);
        }
    }

    private void DownLoadAssetCallback_2(string assetName)
    {
        if (!string.IsNullOrEmpty(skillIconStr) && skillIconStr.ToLower() == assetName.ToLower())
        {
            SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true, true, true, true, null, DownLoadAssetCallback_2);
        }
    }
    /// <summary>
    /// Sets the cost icon and colors the amount grey when affordable and red otherwise, using the
    /// same comparisons as JudgeResourceSatisfied. An unknown resource id leaves the icon and color
    /// unchanged but still writes the amount.
    /// </summary>
    private void InitButtonState()
    {
        switch (needResourceId)
        {
            case 1:
                BtnSpr.spriteName = "ICON-DJ-jinbi";
                // Holding exactly the needed amount counts as affordable, the same rule
                // JudgeResourceSatisfied uses.
                if (needNum <= Game.Instance.ClientRoleInfo.gold)
                {
                    BtnLab.color = new Color(189f / 255f, 189f / 255f, 189f / 255f, 1f);
                }
                else
                {
                    BtnLab.color = new Color(1f, 0f, 0f, 1f);
                }
                break;
            case 2:
                BtnSpr.spriteName = "ICON-DJ-you";
                if (needNum <= Game.Instance.ClientRoleInfo.uranium)
                {
                    BtnLab.color = new Color(189f / 255f, 189f / 255f, 189f / 255f, 1f);
                }
                else
                {
                    BtnLab.color = new Color(1f, 0f, 0f, 1f);
                }
                break;
            case 3:
                BtnSpr.spriteName = "ICON-DJ-dianli";
                if (needNum <= Game.Instance.ClientRoleInfo.electric)
                {
                    BtnLab.color = new Color(189f / 255f, 189f / 255f, 189f / 255f, 1f);
                }
                else
                {
                    BtnLab.color = new Color(1f, 0f, 0f, 1f);
                }
                break;
            case 4:
                BtnSpr.spriteName = "ICON-DJ-shiyou";
                if (needNum <= Game.Instance.ClientRoleInfo.oil)
                {
                    BtnLab.color = new Color(189f / 255f, 189f / 255f, 189f / 255f, 1f);
                }
                else
                {
                    BtnLab.color = new Color(1f, 0f, 0f, 1f);
                }
                break;
        }
        
        BtnLab.text = GameCoinUtil.ToQianFenHaoString(needNum);
    }
    /// <summary>
    /// Fills the first assigned, inactive attribute row. HideAll deactivates every row just before,
    /// so attributes land in rows in the order they are passed; index is the attribute's 1-based
    /// position, used for its color.
    /// </summary>
    private void GetFreeGO(int atr,int value,int index)
    {
        for (int i = 0; i < Atr.Length; i++)
        {
            if (Atr[i]!=null&&!Atr[i].activeSelf)
            {
                Atr[i].SetActive(true);
                ExlRow boostRow = ExlDataMgr.RoleBoosts.GetRowById(atr);
                Atr[i].GetComponent<UILabel>().text = ExlDataMgr.GetTranslation(boostRow.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
                Atr[i].GetComponent<UILabel>().color = ExlField_CVEquipment.GetAtrColor((int)nextEquipLevelRow.GetRowField(ExlField_CVEquipment.ItemId),index);

                int valueType = ExlField_RoleBoosts.GetValueType(atr);
                // Type 1 values are stored in units of 1/10000 and shown as a percent: 1500
                // becomes 0.15 * 100, shown as 15%. Other types are shown as the raw integer.
                if (valueType == 1)
                {
                    Atr[i].transform.GetChild(0).GetComponent<UILabel>().text = (value / 10000f) *100 + "%";
                }else
                {
                    Atr[i].transform.GetChild(0).GetComponent<UILabel>().text = value.ToString();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Resets every attribute row and the skill panel so a new selection never shows rows left over
    /// from the previous one.
    /// </summary>
    private void HideAll()
    {
        for (int i = 0; i < Atr.Length; i++)
        {
            if (Atr[i].activeSelf)
            {
                Atr[i].SetActive(false);
            }
        }
        Skill.SetActive(false);
    }
    /// <summary>
    /// Qualities 1 to 6 map to fixed colors; any other id falls back to a light grey.
    /// </summary>
    public static Color ShowQualgroundSpr(int qualityId)
    {
        switch (qualityId)
        {
            case 1:
                return new Color(126 / 255f, 167 / 255f, 195 / 255f);
            case 2:
                return new Color(76 / 255f, 234 / 255f, 189 / 255f);
            case 3:
                return new Color(6 / 255f, 121 / 255f, 189 / 255f);
            case 4:
                return new Color(217 / 255f, 45 / 255f, 189 / 255f);
            case 5:
                return new Color(255 / 255f, 153 / 255f, 0);
            case 6:
                return new Color(255 / 255f, 0, 0);
        }
        return new Color(231 / 255f, 231 / 255f, 231 / 255f);
    }
    /// <summary>
    /// Hides all material slots, then centers the first materialsKind slots at 150-unit spacing:
    /// one slot at x 0, two at -75 and 75, three at -150, 0 and 150. Counts above three keep their
    /// current positions. Each shown slot is initialized with the row and the selected target
    /// index.
    /// </summary>
    public void InitNeedItems(ExlRow row)
    {
        for (int i = 0; i < NeedItems.Length; i++)
        {
            NeedItems[i].gameObject.SetActive(false);
        }
        switch (materialsKind)
        {
            case 1:
                NeedItems[0].transform.localPosition = new Vector3(0, NeedItems[0].transform.localPosition.y, NeedItems[0].transform.localPosition.z);
                break;
            case 2:
                NeedItems[0].transform.localPosition = new Vector3(-75, NeedItems[0].transform.localPosition.y, NeedItems[0].transform.localPosition.z);
                NeedItems[1].transform.localPosition = new Vector3(75, NeedItems[1].transform.localPosition.y, NeedItems[1].transform.localPosition.z);
                break;
            case 3:
                NeedItems[0].transform.localPosition = new Vector3(-150, NeedItems[0].transform.localPosition.y, NeedItems[0].transform.localPosition.z);
                NeedItems[1].transform.localPosition = new Vector3(0, NeedItems[1].transform.localPosition.y, NeedItems[1].transform.localPosition.z);
                NeedItems[2].transform.localPosition = new Vector3(150, NeedItems[2].transform.localPosition.y, NeedItems[2].transform.localPosition.z);  
                break;
        }

        for (int i = 0; i < materialsKind; i++)
        {
            NeedItems[i].gameObject.SetActive(true);
            NeedItems[i].Init(row, i + 1, 1, _curSelectIndex);
        }
    }
    /// <summary>
    /// Materials are checked before the resource, so when both are lacking only the material
    /// message (-19002) is shown.
    /// </summary>
    public void OnClickUpLevel()
    {
        
        if (!IsItemFullfill())
        {
            MessageTotalMgr.Instance.PushMessage(-19002);
            return;
        }
        if (!JudgeResourceSatisfied())
        {
            MessageTotalMgr.Instance.PushMessage(-11006);
            return;
        }

        ForceUpgradeBtn(null);
    }

    /// <summary>
    /// Shows a loading indicator, which UpdateEquipment closes again. It then sends the item id
    /// with the selected target's id and closes the window.
    /// </summary>
    void ForceUpgradeBtn(object _obj)
    {

        LittleLoading.Open(10);
        int nextId = ExlField_EquipmentLevelUp.GetNextIDbyid(ItemId)[_curSelectIndex];
        GameSendMsg.C2SCVEquipUpLv(ItemId, nextId);
        ClickClose();
    }
    /// <summary>
    /// A resource id below 1 means no resource cost and always passes. Ids 1 to 4 compare against
    /// the role's gold, uranium, electric or oil, and equality passes (a need of 500 with 500 held
    /// is enough). Any other id fails.
    /// </summary>
    bool JudgeResourceSatisfied()
    {
        if (needResourceId < 1)
        {
            return true;
        }
        switch (needResourceId)
        {
            case 1:
                if (needNum <= Game.Instance.ClientRoleInfo.gold)
                {
                    return true;
                }
                break;
            case 2:
                if (needNum <= Game.Instance.ClientRoleInfo.uranium)
                {
                    return true;
                }
                break;
            case 3:
                if (needNum <= Game.Instance.ClientRoleInfo.electric)
                {
                    return true;
                }
                break;
            case 4:
                if (needNum <= Game.Instance.ClientRoleInfo.oil)
                {
                    return true;
                }
                break;

        }
        return false;
    }
    /// <summary>
    /// Only the first materialsKind slots count, matching the slots shown by InitNeedItems.
    /// </summary>
    bool IsItemFullfill()
    {
        for (int i = 0; i < materialsKind; i++)
        {
            if (!NeedItems[i].HaveItemEnough())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Ignored when the panel is inactive. If the player still owns any of the returned item, the
    /// panel is rebuilt for that item id; otherwise the window closes.
    /// </summary>
    void UpdateEquipment(PBRoleItemCVEquip info)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        LittleLoading.Close();

        int UpNum = Game.CVMgr.GetOwnEquipmentNum(info.itemId);

        if (UpNum > 0)
        {
            InitUI(info.itemId);
        }
        else {
            WorldUIMain.Instance.CloseWindowsBase();
        }


    }
    
    public void ClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    /// <summary>
    /// 点击右边当前装备的等级时候转换
    /// </summary>
    public void ChangeSelectToggle(UIButton btn)
    {
        string str = btn.name;
        // The index is the last character of the button name, so names must end in a single digit:
        // a button whose name ends in 2 selects index 2. Clicking the tile that is already
        // selected does nothing.
        string indexStr = str.Substring(str.Length - 1, 1);
        int index = int.Parse(indexStr);
        if (_curSelectIndex != index)
        {
            _curSelectIndex = index;
            Game.EquipmentMgr.CurSelectIndex = index;
            ShowSelectBg(index);
            ShowSelectInfo();
        }
    }

    /// <summary>
    /// 显示3个差不多
    /// </summary>
 private void UpdateShowInfo()
 {
        // Tiles past the end of the target list, or with a null row, are hidden. The rest show an
        // icon, a quality background, a level and the strengthen text, which is hidden when it
        // reads 0.
        List<ExlRow> nextInfo =  ExlField_EquipmentLevelUp.GetNextLevelInfoById(ItemId);
        for (int i = 0; i < _nextItems.Length; i++)
        {
            NextItem ni = _nextItems[i];

            if (i>=nextInfo.Count)
            {
                ni.Go.SetActive(false);
            }
            else {
                ExlRow curRow = nextInfo[i];
                if (curRow == null)
                {
                    ni.Go.SetActive(false);
                }
                else {
                    string icon = curRow.GetRowField(ExlField_CVEquipment.EquipmentIcon).ToString();
                    ni.Icon.mainTexture = GameAssetCache.LoadTexture(icon, true, true, true, true, true, null, null);
                    ni.EquipBg.spriteName = Game.CVMgr.EquapQualityAttBgSpr((int)curRow.GetRowField(ExlField_CVEquipment.ItemQuality));
                    ni.EquipGroundSpr.color =  ExlField_CVEquipment.GetQualityEquipBgColor((int)curRow.GetRowField(ExlField_CVEquipment.ItemQuality));
                    if (ni.Level!=null)
                    {  
                        ExlRow curRow2 = ExlField_EquipmentLevelUp.GetNextLevelInfoById(ItemId)[i]; 
                        ni.Level.text = ExlDataMgr.GetText(1619) + curRow2.GetRowField(ExlField_CVEquipment.EquipmentLevel).ToString();
                    }
                    string pluStr =  curRow.GetRowField(ExlField_CVEquipment.Strengthen_NEW).ToString();
                    if (pluStr == "0")
                    {
                        ni.PlusLab.gameObject.SetActive(false);
                    }
                    else
                    {
                        ni.PlusLab.gameObject.SetActive(true);
                        ni.PlusLab.text = pluStr;
                    }
                    
                    ni.Go.SetActive(true);
                }
            
            }


        }
        // The highlight follows the selection reset to 0, and the grid is repositioned after tiles
        // change visibility.
        ShowSelectBg(0);
        NextGrid.Reposition();
    }
    /// <summary>
    /// Matches on each tile's parsed Index, not its array position, so the highlight follows the
    /// button names.
    /// </summary>
    private void ShowSelectBg(int index)
    {
        for (int i = 0; i < _nextItems.Length; i++)
        {
            if (_nextItems[i].Index == index)
            {
                _nextItems[i].SelectBg.SetActive(true);
            }
            else { _nextItems[i].SelectBg.SetActive(false); }
        }
    }
  /// <summary>
  /// GetData must run first, because the display and need-item steps read nextEquipLevelRow, the
  /// cost fields and materialsKind, which it sets.
  /// </summary>
  private void ShowSelectInfo()
  {
      GetData();
      ShowSelectEqiupInfo();
      ShowSelectEquipInfoDown();
  }

  void ShowSelectEqiupInfo()
  {
    ExlRow row =  ExlField_EquipmentLevelUp.GetNextLevelInfoById(ItemId)[_curSelectIndex];
    int nextId = ExlField_EquipmentLevelUp.GetNextIDbyid(ItemId)[_curSelectIndex];
    EquipName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVEquipment.ItemName).ToString())+" "+ ExlDataMgr.GetText(1619) + row.GetRowField(ExlField_CVEquipment.EquipmentLevel).ToString();
    EquipName.color = ExlField_CVEquipment.GetItemColor(nextId);
   
     atr_1 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_1);
   atr_2 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_2);
   atr_3 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_3);
   atr_4 = (int)row.GetRowField(ExlField_CVEquipment.Attribute_4);
   atr_value_1 = (int)row.GetRowField(ExlField_CVEquipment.Value_1);
   atr_value_2 = (int)row.GetRowField(ExlField_CVEquipment.Value_2);
   atr_value_3 = (int)row.GetRowField(ExlField_CVEquipment.Value_3);
   atr_value_4 = (int)row.GetRowField(ExlField_CVEquipment.Value_4);
   HideAll();
   if (atr_1 > 0)
   {
       GetFreeGO(atr_1, atr_value_1,1);
   }
    if(atr_2>0){
        GetFreeGO(atr_2, atr_value_2,2);
    }
    if(atr_3>0){
        GetFreeGO(atr_3, atr_value_3,3);
    }
    if(atr_4>0){
        GetFreeGO(atr_4, atr_value_4,4);
    }

    skill = (int)row.GetRowField(ExlField_CVEquipment.Skill);
    // Skill ids of 0 and 1 both hide the skill panel; only values above 1 are shown.
    if (skill > 1)
    {
        Skill.SetActive(true);
        SkillName.text = ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetNameById(skill));
        skillIconStr = ExlField_EquipmentSkill.GetIconById(skill);
        SkillSpr.mainTexture = GameAssetCache.LoadTexture(skillIconStr, true, true, true, true, true, null, DownLoadAssetCallback_2);
        SkillDis.text = ExlField_EquipmentSkill.GetDescribeById(skill);
        SkillQuality.mainTexture = GameAssetCache.LoadTexture(Game.CVMgr.ShowQualityItemBackgroundSpr(ExlField_EquipmentSkill.GetQualityById(skill)), true, true, true, true, true, null, null);
        SkillLab.text = ExlField_EquipmentSkill.GetSkillCDById(skill);
        SkillGrid.Reposition();
    }
    else {
        Skill.SetActive(false);
    }
    InitButtonState();
    UpgardeTabel.RepositionLate();
  }
  void ShowSelectEquipInfoDown()
  {
      // Material slots use the current item's own row, not the selected target's row; the target
      // is passed separately as the index.
      ExlRow curInfoRow = ExlDataMgr.EquipmentLevelUp.GetRowById(ItemId);
      InitNeedItems(curInfoRow);
  }

 private void GetData()
  {
      nextEquipLevelRow = ExlField_EquipmentLevelUp.GetNextLevelInfoById(ItemId)[_curSelectIndex];
      needResourceId = ExlField_EquipmentLevelUp.GetResourceIDbyid(ItemId)[_curSelectIndex];
      needNum = ExlField_EquipmentLevelUp.GetNeedNumIDbyid(ItemId)[_curSelectIndex];
      // The material count is the number of '|'-separated parts, so a|b gives 2, and a string with
      // no '|' counts as 1.
      materialsKind = ExlField_EquipmentLevelUp.GetNeedMaterialById(ItemId)[_curSelectIndex].Split('|').Length;
  }

    /// <summary>
    /// Wraps one target tile. The constructor relies on the prefab's child order: 0 button, 1
    /// strengthen label, 2 ground sprite, 3 background sprite, 4 selection highlight, 5 level
    /// label; the icon is on the root.
    /// </summary>
    public class NextItem
    {
        public GameObject Go;

        /// <summary>
        /// 背景框1
        /// </summary>
        public UISprite EquipBg;
        /// <summary>
        /// 背景框2
        /// </summary>
        public UISprite EquipGroundSpr;
        public UITexture Icon;
        public UILabel PlusLab;
        public UIButton Toggle;
        public UILabel Level;
        public GameObject SelectBg;
        public int Index = -1;
        public NextItem(Transform root)
        {
            Go = root.gameObject;
            Icon = root.GetComponent<UITexture>();
            Toggle = root.transform.GetChild(0).GetComponent<UIButton>();
            PlusLab = root.transform.GetChild(1).GetComponent<UILabel>();
            EquipGroundSpr = root.transform.GetChild(2).GetComponent<UISprite>();
            EquipBg = root.transform.GetChild(3).GetComponent<UISprite>();
            SelectBg = root.transform.GetChild(4).gameObject;
            Level = root.transform.GetChild(5).GetComponent<UILabel>();
            if ( Level== null)
            {
                Debug.Log("is null ");
            }
            else { Debug.Log("VVVVVVVVVVV"); }

            string str = Toggle.name;
            string indexStr = str.Substring(str.Length - 1, 1);
            // Parsed from the last character of the button name, the same way ChangeSelectToggle
            // does it, so a click and the highlight agree on the index.
            Index = int.Parse(indexStr);
        }
        public void ShowInfo()
        {

        }
    }
}
