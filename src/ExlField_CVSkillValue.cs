/// <summary>
/// 舰载技能数值表
/// </summary>
public class ExlField_CVSkillValue
{
    public static readonly int ValueID;//数值ID
    public static readonly int HeroSkillLv;//技能携带的等级
    public static readonly int BonusNum;//加成数值

    static ExlField_CVSkillValue()
    {
        ExlData CVSkillValue = ExlDataMgr.CVSkillValue;
        if (CVSkillValue != null)
        {
            CVSkillValue.GetFieldByName("ValueID", out ValueID);
            CVSkillValue.GetFieldByName("HeroSkill", out HeroSkillLv);
            CVSkillValue.GetFieldByName("BonusNum", out BonusNum);
        }
    }

    /// <summary>
    /// Returns BonusNum only when the row's HeroSkill cell equals lv; a missing row or a different
    /// level gives 0. Both cells go through ToString and int.Parse, so their text must be whole
    /// numbers.
    /// </summary>
    public static int GetBonusNum(int id, int lv)
    {
        int bonus = 0;
        ExlRow line = ExlDataMgr.CVSkillValue.GetRowById(id);
        if (line == null)
        {
            return 0;
        }
        if (int.Parse(line.GetRowField(HeroSkillLv).ToString()) == lv)
        {
            bonus = int.Parse(line.GetRowField(BonusNum).ToString());
        }
        return bonus;
    }

    /// <summary>
    /// 根据id获取加成数值
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static int GetBonusNumById(int id)
    {
        // Unlike GetBonusNum, this ignores the level column and returns BonusNum for any existing
        // row. ExlField_CVSkillType calls it with the id chosen from a skill's ValueId list.
        int bonus = 0;
        ExlRow line = ExlDataMgr.CVSkillValue.GetRowById(id);
        if (line != null)
        {
            bonus = int.Parse(line.GetRowField(BonusNum).ToString());
        }
        return bonus;
    }
}
