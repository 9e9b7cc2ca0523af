using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class EquipmentSkillSetPanel : ComponentBase
{
    /// <summary>技能消耗的资源（装备技能表ResourceType）：1金币 2铀 3电 4油</summary>
    public enum ResourceType
    {
        Money = 1,
        Silver,
        Wood,
        Stone,
    }

    #region 数据结构

    public class SkillItem
    {
        public int SkillId;
        public bool IsSelect;
        public GameObject Go;
        public UITexture Icon;
        public UIButton ShowInfoBtn;
        public UISprite ToggleSelectSp;
        public UITexture Quality;
        public UISprite SelectSp;
        public UIEventTrigger SelectBtn;
        public UILabel LblCd;

        private string _curPath;
        private bool _isCd;

        public SkillItem(Transform tran)
        {
            Go = tran.gameObject;
            List<Transform> widgetList = new List<Transform>(tran.GetChildArray());
            Icon = widgetList.Find(x => x.name.Equals("icon")).GetComponent<UITexture>();
            ShowInfoBtn = widgetList.Find(x => x.name.Equals("showInfoBtn")).GetComponent<UIButton>();
            ToggleSelectSp = ShowInfoBtn.transform.Find("1ClickSpr").GetComponent<UISprite>();
            Quality = widgetList.Find(x => x.name.Equals("quality")).GetComponent<UITexture>();
            SelectSp = widgetList.Find(x => x.name.Equals("selectSp")).GetComponent<UISprite>();
            SelectBtn = SelectSp.transform.Find("selectBtn").GetComponent<UIEventTrigger>();
            LblCd = widgetList.Find(x => x.name.Equals("labelCd")).GetComponent<UILabel>();
        }

        public void DoUpdate()
        {
            if (_isCd)
            {
                setBtnTime();
            }
        }

        public void InitSkill(int skillid, bool ispve = false)
        {
            SkillId = skillid;
            _curPath = ExlField_EquipmentSkill.GetIconById(skillid);
            Icon.mainTexture = GameAssetCache.LoadTexture(_curPath, true, true, true, true, true, null, DownLoadAssetCallback);
            int quality = ExlField_EquipmentSkill.GetQualityById(skillid);
            Quality.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(quality));
            ShowInfoBtn.name = skillid.ToString();
            ToggleSelectSp.enabled = false;
            SelectSp.name = skillid.ToString();
            SelectSp.enabled = false;
            
            if (ispve)
            {
                SelectSp.gameObject.SetActive(true);
                LblCd.gameObject.SetActive(false);
                _isCd = false;
            }
            else
            {
                setBtnTime();
            }
        }

        private void DownLoadAssetCallback(string assetName)
        {
            if (!String.IsNullOrEmpty(_curPath) && _curPath.ToLower() == assetName.ToLower())
            {
                Icon.mainTexture = GameAssetCache.LoadTexture(_curPath, true, true, true, true, true, null, DownLoadAssetCallback);
            }
        }

        private void setBtnTime()
        {
            int skillCategory = ExlField_EquipmentSkill.GetSkillCategoryById(SkillId);
            int time = Game.CVMgr.GetEquipSkillCanUse(Game.EquipmentMgr.CurProduceId, skillCategory);

            if (time <= 0)
            {
                SelectSp.gameObject.SetActive(true);
                LblCd.gameObject.SetActive(false);
                _isCd = false;
            }
            else
            {
                SelectSp.gameObject.SetActive(false);
                LblCd.gameObject.SetActive(true);
                LblCd.text = DateTimeExtend.ToHourMinuteSecondString(time);
                _isCd = true;
            }
        }
    }

    public class SkillInfo
    {
        public GameObject Go;
        public UILabel LblName;
        public UILabel LblSkillDesc;
        public UILabel LblCd;
        public UISprite SkillCostSp;
        public UILabel LblCost;

        public SkillInfo(Transform tran, UILabel cd, UILabel desc, UILabel cost, UISprite costSp)
        {
            Go = tran.gameObject;
            var widgetList = new List<Transform>(tran.GetChildArray());
            LblName = widgetList.Find(x => x.name.Equals("name")).GetComponent<UILabel>();
            LblCd = cd;
            LblSkillDesc = desc;
            LblCost = cost;
            SkillCostSp = costSp;
        }

        public void ShowSkillInfo(int skillId)
        {
            var row = ExlDataMgr.EquipmentSkill.GetRowById(skillId);
            if (row == null)
            {
                return;
            }

            LblName.text = ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetNameById(skillId));
            LblSkillDesc.text = ExlField_EquipmentSkill.GetDescribeById(skillId);
            LblCd.text = ExlField_EquipmentSkill.GetSkillCDById(skillId);
            InitButtonState(skillId);
        }

        private void InitButtonState(int skillId)
        {
            int type = ExlField_EquipmentSkill.GetResourceTypeById(skillId);
            switch (type)
            {
                case (int)ResourceType.Money:
                    SkillCostSp.spriteName = "TY-goldsmall";
                    break;
                case (int)ResourceType.Silver:
                    SkillCostSp.spriteName = "ZY-uranium";
                    break;
                case (int)ResourceType.Wood:
                    SkillCostSp.spriteName = "ZY-electric";
                    break;
                case (int)ResourceType.Stone:
                    SkillCostSp.spriteName = "ZY-oil";
                    break;
            }

            int costNum = ExlField_EquipmentSkill.GetResourceNumById(skillId);
            LblCost.text = GameCoinUtil.ToQianFenHaoString(costNum);
        }
    }

    public class CostItem
    {
        public int ResType = -1;
        public GameObject Go;
        public UISprite CostSp;
        public UILabel LblNum;
        public GameObject RedSp;
        public GameObject GreenSp;
        public UIButton BtnGo;

        private bool _isResEnough;

        public CostItem(Transform tran)
        {
            ResType = -1;
            Go = tran.gameObject;
            List<Transform> widgetList = new List<Transform>(tran.GetChildArray());
            CostSp = widgetList.Find(x => x.name.Equals("CostSp")).GetComponent<UISprite>();
            LblNum = widgetList.Find(x => x.name.Equals("Num")).GetComponent<UILabel>();
            RedSp = widgetList.Find(x => x.name.Equals("RedSp")).gameObject;
            GreenSp = widgetList.Find(x => x.name.Equals("GreenSp")).gameObject;
            BtnGo = widgetList.Find(x => x.name.Equals("BtnGo")).GetComponent<UIButton>();
            BtnGo.onClick.Add(new EventDelegate(OnClickBtnGo));
        }

        public void Init(int type)
        {
            ResType = type;
            switch (type)
            {
                case (int)ResourceType.Money:
                    CostSp.spriteName = "TY-goldsmall";
                    break;
                case (int)ResourceType.Silver:
                    CostSp.spriteName = "ZY-uranium";
                    break;
                case (int)ResourceType.Wood:
                    CostSp.spriteName = "ZY-electric";
                    break;
                case (int)ResourceType.Stone:
                    CostSp.spriteName = "ZY-oil";
                    break;
            }
        }

        public void UpdateCost(int cost)
        {
            if (!Go.activeInHierarchy)
            {
                Go.SetActive(true);
            }

            long ownNum = GetOwnNum();
            LblNum.text = GameCoinUtil.ToQianFenHaoString(ownNum) + "/" + GameCoinUtil.ToQianFenHaoString(cost);
            if (ownNum >= cost)
            {
                LblNum.color = new Color(155f / 255, 1f, 124f / 255);
                RedSp.SetActive(false);
                GreenSp.SetActive(true);
                _isResEnough = true;

                BtnGo.gameObject.SetActive(false);
            }
            else
            {
                LblNum.color = new Color(1f, 83f / 255, 83f / 255);
                RedSp.SetActive(true);
                GreenSp.SetActive(false);
                _isResEnough = false;

                BtnGo.gameObject.SetActive(true);
            }

            if (cost <= 0)
            {
                Go.SetActive(false);
            }
            else
            {
                Go.SetActive(true);
            }
        }

        private long GetOwnNum()
        {
            long result = -1;
            switch (ResType)
            {
                case (int)ResourceType.Money:
                    return Game.Instance.ClientRoleInfo.gold;
                case (int)ResourceType.Silver:
                    result = Game.LocalResMgr.GetLocalSilver();
                    break;
                case (int)ResourceType.Stone:
                    result = Game.LocalResMgr.GetLocalStone();
                    break;
                case (int)ResourceType.Wood:
                    result = Game.LocalResMgr.GetLocalWood();
                    break;
                default:
                    GameDebug.LogError("资源类型未找到");
                    break;
            }
            return result;
        }

        private void OnClickBtnGo()
        {
            ComponentBase itemWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemCommon", -800);
            if (itemWindow == null)
            {
                return;
            }

            if (ResType == (int)ResourceType.Money)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
                WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Pay/PayUIS");
                return;
            }

            ItemCommon item = (ItemCommon)itemWindow;

            switch (ResType)
            {
                case (int)ResourceType.Silver:
                    item.InitItemResources(ItemBox.ResourcesSilver);
                    break;
                case (int)ResourceType.Stone:
                    item.InitItemResources(ItemBox.ResourcesStone);
                    break;
                case (int)ResourceType.Wood:
                    item.InitItemResources(ItemBox.ResourcesWood);
                    break;
                default:
                    GameDebug.LogError("资源类型未找到");
                    break;
            }
            item.isTwoLayerWindow();
        }

        public void Reset()
        {
            ResType = -1;
            Go.SetActive(false);
        }

        public bool GetIsResEnough()
        {
            if (ResType == -1)
            {
                return true;
            }
            return _isResEnough;
        }
    }

    #endregion

    public UIGrid SkillItemGrid;
    public GameObject SkillItemTemp;
    public GameObject SkillDesc;
    public GameObject SkillCostInfo;
    public UILabel Cd, Desc, Cost;
    public UISprite CostSp;
    public UIButton BtnOk;
    public UITable DescTable;
    public GameObject pveTips;
    private SkillInfo _skillInfo;

    #region 变量
    private List<SkillItem> _skillItemList = new List<SkillItem>();
    private float _cdCountTimer = 1;

    private Dictionary<int, int> _resCostData = new Dictionary<int, int>();
    private List<CostItem> _costItemList = new List<CostItem>();
    private List<int> _curSetSkills = new List<int>();
    private enum ChangeState
    {
        NoChange = 0,
        Change,
        Save
    }
    private ChangeState _isChange;

    public GameObject LblCostNone;
    #endregion

    void Awake()
    {
        _skillInfo = new SkillInfo(SkillDesc.transform, Cd, Desc, Cost, CostSp);
        var costChildren = new List<Transform>(SkillCostInfo.transform.GetChildArray());
        for (int i = 0; i < costChildren.Count; i++)
        {
            CostItem item = new CostItem(costChildren[i]);
            item.Go.SetActive(false);
            _costItemList.Add(item);
        }
        SetCostNoneState();

        if (pveTips != null)
        {
            pveTips.gameObject.SetActive(false);
        }
    }

    void Start()
    {

    }

    private bool isPve = false;
    public void InitNormal()
    {
        isPve = false;
        DelAllCostData();

        HideAllSkillItem();
        InitSkillList();
        InitSelectData();
        _isChange = ChangeState.NoChange;
        ShowFirstSkillInfo();
        if (PveMissionUI.Instance != null&&PveMissionUI.Instance.isPveSendArmy&&pveTips != null)
        {
            Game.EquipmentMgr.PveUseSkillId.Clear();
            pveTips.gameObject.SetActive(true);
        }
        if (pveTips != null)
        {
            pveTips.gameObject.SetActive(false);
        }
        if (SkillCostInfo != null)
        {
            SkillCostInfo.SetActive(true);
        }
    }

    public void InitPve()
    {
        isPve = true;
        DelAllCostData();

        HideAllSkillItem();
        InitSkillList();
        InitSelectData();
        _isChange = ChangeState.NoChange;
        ShowFirstSkillInfo();
        if (PveMissionUI.Instance != null && PveMissionUI.Instance.isPveSendArmy && pveTips != null)
        {
            Game.EquipmentMgr.PveUseSkillId.Clear();
            pveTips.gameObject.SetActive(true);
        }
        if (pveTips != null)
        {
            pveTips.gameObject.SetActive(true);
        }
        if (SkillCostInfo != null)
        {
            SkillCostInfo.SetActive(false);
        }
    }

    void OnEnable()
    {

    }

    void Update()
    {
        if (_cdCountTimer > 0)
        {
            _cdCountTimer -= Time.deltaTime;
            if (_cdCountTimer <= 0)
            {
                for (int i = 0; i < _skillItemList.Count; i++)
                {
                    _skillItemList[i].DoUpdate();
                }
                _cdCountTimer = 1f;
            }
        }
        else
        {
            _cdCountTimer = 1f;
        }
    }

    private void ShowFirstSkillInfo()
    {
        SkillItem temp = null;
        int index = -1000;
        if (_skillItemList.Count > 0)
        {
            for (int i = 0; i < _skillItemList.Count; i++)
            {
                SkillItem skillItem = _skillItemList[i];
                if (skillItem.Go.activeInHierarchy)
                {
                    int index2 = skillItem.Go.transform.GetSiblingIndex();
                    if (index2 > index)
                    {
                        index = index2;
                        temp = skillItem;
                    }
                }
            }
            SkillItemGrid.Reposition();
            DescTable.Reposition();
        }
        else
        {
            _skillInfo.Go.SetActive(false);
        }
        if (temp != null)
        {
            ShowSkillInfo(temp.ShowInfoBtn);
        }
    }

    private void SetCostNoneState()
    {
        
        for (int i = 0; i < _costItemList.Count; i++)
        {
            if (_costItemList[i].Go.activeInHierarchy)
            {
                LblCostNone.SetActive(false);
                return;
            }
        }

        LblCostNone.SetActive(true);
    }

    private void HideAllSkillItem()
    {
        for (int i = 0; i < _skillItemList.Count; i++)
        {
            _skillItemList[i].Go.SetActive(false);
        }
    }

    private void InitSkillList()
    {
        var skillList = Game.CVMgr.GetSkillIDbyCVProductID(Game.EquipmentMgr.CurProduceId);
        if (skillList == null || skillList.Count == 0)
        {
            _skillInfo.Go.SetActive(false);
            return;
        }
        _skillInfo.Go.SetActive(true);
        for (int i = 0; i < _skillItemList.Count; i++)
        {
            _skillItemList[i].Go.SetActive(false);
        }

        for (int j = 0; j < skillList.Count; j++)
        {
            SkillItem temp = null;
            if (j >= _skillItemList.Count)
            {
                GameObject instance = NGUITools.AddChild(SkillItemGrid.gameObject, SkillItemTemp);
                SkillItem skillItem = new SkillItem(instance.transform);

                EventDelegate ed = new EventDelegate(this, "ShowSkillInfo");
                ed.parameters[0].obj = skillItem.ShowInfoBtn;
                skillItem.ShowInfoBtn.onClick.Add(ed);

                EventDelegate ed2 = new EventDelegate(this, "OnClickSelectSp");
                ed2.parameters[0].obj = skillItem.SelectSp;
                ed2.parameters[1].obj = skillItem.ShowInfoBtn;
                ed2.parameters[2].obj = skillItem.ToggleSelectSp;
                skillItem.SelectBtn.onClick.Add(ed2);

                _skillItemList.Add(skillItem);
            }
            temp = _skillItemList[j];
            temp.InitSkill(skillList[j].value, isPve);
            temp.Go.SetActive(true);
        }
        SkillItemGrid.Reposition();
    }

    private void InitSelectData()
    {
        var dataList = Game.EquipmentMgr.EquipmentSkillInfo;
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                int skillId = dataList[i];
                SkillItem temp = _skillItemList.Find(x => x.SkillId == skillId);
                temp.SelectSp.enabled = true;
                temp.IsSelect = true;
                temp.ToggleSelectSp.enabled = true;
                UpdateResCost(skillId, true);
            }
        }
    }

    private void DelAllCostData()
    {
        _resCostData.Clear();
        for (int i = 0; i < _costItemList.Count; i++)
        {
            _costItemList[i].Reset();
        }
        _curSetSkills.Clear();
        SetCostNoneState();
    }

    public void ShowSkillInfo(UIButton btn)
    {
        int skillId = int.Parse(btn.name);
        _skillInfo.ShowSkillInfo(skillId);
        DescTable.Reposition();

        HideAllSelectSp();
        ShowSelectSp(skillId, false);
    }

    /// <summary>
    /// 点击技技能选中框
    /// </summary>
    public void OnClickSelectSp(UISprite selectSp, UIButton btn, UISprite toggleSelectSp)
    {
        int skillId = int.Parse(selectSp.name);
        if (selectSp.enabled)
        {
            selectSp.enabled = false;
            UpdateResCost(skillId, false);
            HideSelectSp(skillId);
        }
        else
        {
            selectSp.enabled = true;
            ShowSkillInfo(btn);
            UpdateResCost(skillId, true);
        }
    }

    private void SetSkills(int skillId, bool isAdd)
    {
        if (isAdd)
        {
            if (!_curSetSkills.Contains(skillId))
            {
                _curSetSkills.Add(skillId);
            }
        }
        else
        {
            if (_curSetSkills.Contains(skillId))
            {
                _curSetSkills.Remove(skillId);
            }
        }
    }

    public void UpdateResCost(int skillId, bool isAdd)
    {
        SetSkills(skillId, isAdd);

        _isChange = ChangeState.Change;
        int needResourceId = ExlField_EquipmentSkill.GetResourceTypeById(skillId);
        switch (needResourceId)
        {
            case (int)ResourceType.Money:
                break;
            case (int)ResourceType.Silver:
                break;
            case (int)ResourceType.Wood:
                break;
            case (int)ResourceType.Stone:
                break;
        }

        int resNum = ExlField_EquipmentSkill.GetResourceNumById(skillId);
        if (_resCostData.ContainsKey(needResourceId))
        {
            int curCost = 0;
            if (isAdd)
            {
                curCost = _resCostData[needResourceId] + resNum;
            }
            else
            {
                curCost =  _resCostData[needResourceId] - resNum;
            }
            _resCostData[needResourceId] = curCost;

            var item = _costItemList.Find(x => x.ResType == needResourceId);
            if (item != null)
            {
                item.UpdateCost(curCost);
                SkillCostInfo.GetComponent<UIGrid>().Reposition();
                SetBtnOkState();
                SetCostNoneState();
            }
        }
        else
        {
            _resCostData.Add(needResourceId, resNum);
            for (int i = 0; i < _costItemList.Count; i++)
            {
                var item = _costItemList[i];
                if (item.ResType == -1)
                {
                    item.Init(needResourceId);
                    item.UpdateCost(resNum);
                    SkillCostInfo.GetComponent<UIGrid>().Reposition();
                    SetBtnOkState();
                    SetCostNoneState();
                    return;
                }
            }

            GameDebug.LogError("资源消耗显示bug");
        }
    }

    private void SetBtnOkState()
    {
        bool isEnough = true;
        for (int i = 0; i < _costItemList.Count; i++)
        {
            var item = _costItemList[i];
            bool isResEnough = item.GetIsResEnough();
            if (!isResEnough)
            {
                isEnough = false;
                break;
            }
        }
        if (!isPve)
        {
            BtnOk.isEnabled = isEnough;
        }
        else
        {
            BtnOk.isEnabled = true;
        }
        
    }

    private void HideAllSelectSp()
    {
        for (int i = 0; i < _skillItemList.Count; i++)
        {
            SkillItem item = _skillItemList[i];
            if (!item.IsSelect)
            {
                _skillItemList[i].ToggleSelectSp.enabled = false;
            }
        }
    }

    private void ShowSelectSp(int skillId, bool isChangeState)
    {
        for (int i = 0; i < _skillItemList.Count; i++)
        {
            if (_skillItemList[i].SkillId == skillId)
            {
                _skillItemList[i].ToggleSelectSp.enabled = true;

                if (isChangeState)
                {
                    _skillItemList[i].IsSelect = true;
                }
            }
        }
    }

    private void HideSelectSp(int skillId)
    {
        for (int i = 0; i < _skillItemList.Count; i++)
        {
            if (_skillItemList[i].SkillId == skillId)
            {
                _skillItemList[i].ToggleSelectSp.enabled = false;
                _skillItemList[i].IsSelect = false;
            }
        }
    }

    public void ShowTips()
    {
        var timeStr = ExlDataMgr.GetText(2001098);
        DesTipMgr.OnenTip(string.Empty,string.Format(timeStr, Game.DefenceMgr.BurningTime / 60d), gameObject, new Vector3(0, -70f, 0f));
    }

    public void Close()
    {
        if (_isChange == ChangeState.Change)
        {
            MessageCase msg = new MessageCase();
            msg.Show(ExlDataMgr.GetText(2001097), gameObject, x => { WorldUIMain.Instance.CloseUIWindow(); });
            return;
        }
        WorldUIMain.Instance.CloseUIWindow();
    }

    public void OnClickOk()
    {
        if (!BtnOk.isEnabled)
        {
            return;
        }

        if (_isChange == ChangeState.Save || _isChange == ChangeState.Change)
        {
            Game.EquipmentMgr.DelEquipmentSkillInfoByProduceId();
            if (PveMissionUI.Instance != null)
            {
                Game.EquipmentMgr.PveUseSkillId.Clear();
            }
            for (int i = 0; i < _curSetSkills.Count; i++)
            {
                int skill = _curSetSkills[i];
                if (PveMissionUI.Instance != null)
                {
                    Game.EquipmentMgr.PveUseSkillId.Add(skill);
                }
                Game.EquipmentMgr.SetEquipmentSkillInfo(skill, true);
            }
            _isChange = ChangeState.Save;
        }

        Close();
    }
}
