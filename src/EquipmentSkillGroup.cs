/*
 * Holds up to three skill slots in one row. InitItemInfo fills the first hidden slot, or the third
 * when the first two are visible, and records the skill id in ItemId at the same index.
 */
using UnityEngine;

public class EquipmentSkillGroup : MonoBehaviour
{
    public EquipmentSkillChooseList[] Iteminfo;
    public int[] ItemId = new int[3];

    /// <summary>
    /// 设置技能列表数据
    /// </summary>
    public void InitItemInfo(int skillId,int position, ClickSkillItem OnClickEvent)
    {
        int setNum = 0;
        if (!Iteminfo[0].gameObject.activeSelf)
        {
            Iteminfo[0].gameObject.SetActive(true);
            setNum = 0;
        }
        else if(!Iteminfo[1].gameObject.activeSelf)
        {
            Iteminfo[1].gameObject.SetActive(true);
            setNum = 1;
        }
        else
        {
            Iteminfo[2].gameObject.SetActive(true);
            setNum = 2;
        }
        // GetFreeItemInfo reads ItemId to decide whether this row still has room.
        ItemId[setNum] = skillId;
        if (!Iteminfo[setNum].gameObject.activeSelf)
            Iteminfo[setNum].gameObject.SetActive(true);
        Iteminfo[setNum].InitSkill(skillId, position, OnClickEvent);
    }
}
