/*
 * Describes one GM command type and turns the current selection into command strings. SetBaseData
 * sets the name, type and command text, AddParam collects the extra arguments from GmCmd table
 * rows, and mainParams holds the main ids picked in the UI. GetAll builds a GMItemBean per pick,
 * lets Genius, Equip and Skill adjust or add items, then passes each command string to
 * GMCommon.Execute.
 */
using System.Collections.Generic;


public class GmTypeBean
{
  
    /// <summary>
    /// Stays null until AddParam sees a non-main row. GetSkill and GetEquip read it without a null
    /// check, so those types need at least one such row.
    /// </summary>
    public List<GMCommonParamBean> commonParams;
    public string cmdStr;
    public GMCmdEnum gmCmdEnum;
    public List<GMMainParamBean> mainParams = new List<GMMainParamBean>();
    private List<GMItemBean> itemList = new List<GMItemBean>();
    public string typeName;

    public void AddItem(GMMainParamBean mainParam)
    {
        mainParams.Add(mainParam);
    }

    public void RemoveItem(GMMainParamBean mainParam)
    {
        mainParams.Remove(mainParam);
    }

    //设置类型，对应的指令等基础信息
    public void SetBaseData(string typeName, GMCmdEnum gmCmdEnum, string cmdStr)
    {
        this.typeName = typeName;
        this.cmdStr = cmdStr;
        this.gmCmdEnum = gmCmdEnum;
    }

    //添加指令后面对应数值的基础信息
    public void AddParam(ExlRow line)
    {
        int isMain = (int) line.GetRowField(ExlField_GmCmd.IsMain);
        // Rows flagged as main are skipped; main ids are supplied through mainParams instead.
        if (isMain == 1)
        {
            return;
        }

        if (commonParams == null)
        {
            commonParams = new List<GMCommonParamBean>();
        }

        int paramIndex = (int) line.GetRowField(ExlField_GmCmd.ParamIndex);
        string paramName = (string) line.GetRowField(ExlField_GmCmd.ParamName);
        // New arguments start with value 1.
        GMCommonParamBean paramBean = new GMCommonParamBean(paramIndex, 1, paramName);
        commonParams.Add(paramBean);
    }

    /// <summary>
    /// Builds one item per selected main id, adds the type-specific items, then executes and logs
    /// each command. itemList is rebuilt on each call.
    /// </summary>
    public void GetAll()
    {
        itemList.Clear();
        for (int i = 0; i < mainParams.Count; i++)
        {
            // Each item clones commonParams, so GetGenius can change one item's values without
            // touching the others or the shared list.
            GMItemBean bean = new GMItemBean(mainParams[i], commonParams);
            itemList.Add(bean);
        }

        //对itemList内的特殊类型指令，需要进行数据替换
        switch(this.gmCmdEnum)
        {
            case GMCmdEnum.Genius:
                GetGenius();
                break;
            case GMCmdEnum.Equip:
                GetEquip();
                break;
            case GMCmdEnum.Skill:
                GetSkill();
                break;
            default:
                break;
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            // The string is built twice, once to run and once to log; both calls give the same
            // text since nothing changes in between.
            GMCommon.Execute(itemList[i].GetGmCmdStr(cmdStr));
            GameDebug.Log(itemList[i].GetGmCmdStr(cmdStr));
        }
    }

    private void GetSkill()
    {
        // The first extra argument is read as grade and the second as qua; with an empty list both
        // stay 1.
        int grade = 1, qua = 1;
        for(int i = 0; i < commonParams.Count; i++)
        {
            if (i == 0)
            {
                grade = commonParams[i].param;
            }
            else if (i == 1)
            {
                qua = commonParams[i].param;
            }
        }

        // This single item is built from the extra arguments alone, so GetGmCmdStr lists their
        // values with no main id.
        GMItemBean allBean = new GMItemBean(null, commonParams);
        if (grade == (int)GMParamEnum.NotSelect)
        {
            return;
        }

        if(grade == (int)GMParamEnum.CAll)
        {
            // Under CAll the value at index 0 is replaced with -2 before the item is added.
            allBean.ChangeParam(0, -2);
        }

        itemList.Add(allBean);
    }

    //修改天赋的具体指令，天赋任务的Id是指对应天赋的区域Id
    private void GetGenius()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            // Looks up the Genius row by the picked id and puts its AbilityAreaID into the index 0
            // argument; an id with no row keeps the typed value.
            ExlRow row = ExlDataMgr.Genius.GetRowById(itemList[i].mainParam.param);
            if (row != null)
            {
                int abilityID = (int) row.GetRowField(ExlField_Genius.AbilityAreaID);
                itemList[i].ChangeParam(0, abilityID);
            }
        }
    }


    //修改装备表，具体增加的装备指令是根据表内容创建的独立标识
    private void GetEquip()
    {
        int grade = 1, qua = 1;
        for (int i = 0; i < commonParams.Count; i++)
        {
            if (i == 0)
            {
                grade = commonParams[i].param;
            }
            else if (i == 1)
            {
                qua = commonParams[i].param;
            }
        }

        // Adds nothing when grade is NotSelect.
        if (grade == (int) GMParamEnum.NotSelect)
        {
            return;
        }

        int equipCount = ExlDataMgr.CVEquipment.GetRowCount();
        for (int i = 0; i < equipCount; i++)
        {
            ExlRow row = ExlDataMgr.CVEquipment.GetRowByIndex(i);
            int itemId = (int) row.GetRowField(ExlField_CVEquipment.ItemId);
            string name = ExlDataMgr.GetTranslation((string) row.GetRowField(ExlField_CVEquipment.ItemName));
            int level = (int) row.GetRowField(ExlField_CVEquipment.EquipmentLevel);
            int qual = (int) row.GetRowField(ExlField_CVEquipment.ItemQuality);
            // A row matches when grade is CAll or equals its level, and qua is CAll or equals its
            // quality. For grade 3 and qua CAll, every level-3 equipment row becomes an item.
            if ((grade == (int) GMParamEnum.CAll) || (grade == level))
            {
                if ((qua == (int) GMParamEnum.CAll) || (qua == qual))
                {
                    // Index 0 sorts the equipment id ahead of any argument with a higher index.
                    GMMainParamBean mainBean = new GMMainParamBean(0, itemId, name);
                    GMItemBean bean = new GMItemBean(mainBean, commonParams);
                    itemList.Add(bean);
                }
            }
        }
    }
}
