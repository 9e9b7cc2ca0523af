/*
 * Fills one attribute row of a mail's war-profile comparison. InitList picks title and description
 * texts by index and profile id, writes either the player's or the enemy's total with a coloured
 * breakdown, and repositions the table.
 */
using UnityEngine;

public class MailAllProfileShowPanel:ComponentBase 
{
    public UILabel Title;
    public UILabel AttributeDes;
    public UILabel AttributeValue;
    public UITable grid;
    private int valueType = -1;

    void Start()
    { }

    public void InitList(AllWarProfileInfo info, int index)        
    {
        // Profile id 0 leaves the row untouched.
        if (info.ProfildId == 0)
        {
            return;
        }
        // Index 1 selects text 2000204 for the title and the enemy values below; index 0 selects
        // the player's values.
        if (index == 1)
        {
            Title.text = ExlDataMgr.GetText(2000204);//输出
        }
        else
        {
            Title.text = ExlDataMgr.GetText(2000203);//承受
        }
        // Ids other than 101, 102, 201 and 202 leave the description as it was.
        if (info.ProfildId == 201 || info.ProfildId == 101)
        {
            AttributeDes.text = ExlDataMgr.GetText(2001108);
        }
        if(info.ProfildId == 202 || info.ProfildId == 102)
        {
            AttributeDes.text = ExlDataMgr.GetText(2001109);
        }
        // Any value type other than 0 or 1 leaves AttributeValue as it was.
        valueType = ExlField_RoleBoosts.GetValueType(info.ProfildId);
        // Type 0 prints whole numbers with separators as total(part+part+part), using NGUI colour
        // tags.
        if (valueType == 0)
        {
            if (index == 0)
            {
                AttributeValue.text = GameCoinUtil.ToQianFenHaoString(info.MyValue) + "([FF5353]" + GameCoinUtil.ToQianFenHaoString(info.MyAttacksValue) + "[-]+[9BFF7C]" 
                    + GameCoinUtil.ToQianFenHaoString(info.MyMassValue) + "[-]+[8EE8FF]" + GameCoinUtil.ToQianFenHaoString(info.MyAllValue) + "[-])";
            }
            else
            {
                AttributeValue.text = GameCoinUtil.ToQianFenHaoString(info.EnemyValue) + "([FF5353]" + GameCoinUtil.ToQianFenHaoString(info.EnemyAttacksValue) + "[-]+[9BFF7C]" 
                    + GameCoinUtil.ToQianFenHaoString(info.EnemyMassValue) + "[-]+[8EE8FF]" + GameCoinUtil.ToQianFenHaoString(info.EnemyAllValue) + "[-])";
            }
        }
        else if (valueType == 1)
        {
            // Type 1 treats values as parts per ten thousand, so 2500 shows 25%, and adds a fifth
            // part.
            if (index == 0)
            {
                AttributeValue.text = (info.MyValue * 1.0f / 10000.0f * 100.0f) + "%([FF5353]"
                    + (info.MyAttacksValue * 1.0f / 10000.0f * 100.0f) + "%[-]+[9BFF7C]"
                    + (info.MyMassValue * 1.0f / 10000.0f * 100.0f) + "%[-]+[8EE8FF]"
                    + (info.MyAllValue * 1.0f / 10000.0f * 100.0f) + "%[-]+[FF8106]"
                    + (info.MyImplosion * 1.0f / 10000.0f * 100.0f) + "%[-])";
            }
            else
            {
                AttributeValue.text = (info.EnemyValue * 1.0f / 10000.0f * 100.0f) + "%([FF5353]"
                    + (info.EnemyAttacksValue * 1.0f / 10000.0f * 100.0f) + "%[-]+[9BFF7C]"
                    + (info.EnemyMassValue * 1.0f / 10000.0f * 100.0f) + "%[-]+[8EE8FF]"
                    + (info.EnemyAllValue * 1.0f / 10000.0f * 100.0f) + "%[-]+[FF8106]"
                    + (info.EnemyImplosion * 1.0f / 10000.0f * 100.0f) + "%[-])";
            }
        }
        grid.Reposition();
    }

    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    } 

  
}
