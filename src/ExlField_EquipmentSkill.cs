/*
 * Reads the equipment skill table in ExlDataMgr.EquipmentSkill, resolving column positions once in
 * the static constructor and then answering per-skill lookups by id. The main work is in
 * GetDescribeById, which splits the skill's effect column into effect ids. It asks
 * ExlField_SkillEffect for each effect's number and value type, then fills the translated
 * description template with the formatted numbers. The other methods return single cells, each
 * with its own fallback when the id has no row: null for text, 0 for the cooldown number and use
 * type, 1 for quality, resource type, resource amount and category, and false for the small-icon
 * flag.
 */
#region StatementsUsing
using System;
using UnityEngine;
#endregion

#region DefineClass
//Excel数据字段枚举代表名称
public class ExlField_EquipmentSkill
{
    public static readonly int Id;
    public static readonly int SkillName;
    public static readonly int Skill_Des;
    public static readonly int SkillEffect;
    public static readonly int SkillType;
    public static readonly int LastTime;
    public static readonly int SkillCd;
    public static readonly int ResourceType;
    public static readonly int ResourceNum;
    public static readonly int SkillIcon;
    public static readonly int SkillQuality;
    public static readonly int SmallSkillIcon;
    public static readonly int UseType;
    public static readonly int SkillCategory;


    /// <summary>
    /// Runs before the first use of any static member. The skill table must be loaded by then,
    /// since a null table leaves every readonly position at 0.
    /// </summary>
    static ExlField_EquipmentSkill()
    {
        ExlData ty = ExlDataMgr.EquipmentSkill;
        if (ty != null)
        {
            ty.GetFieldByName("Id", out Id);
            ty.GetFieldByName("SkillName", out SkillName);
            ty.GetFieldByName("Skill_Des", out Skill_Des);
            ty.GetFieldByName("SkillEffect", out SkillEffect);
            ty.GetFieldByName("SkillType", out SkillType);
            ty.GetFieldByName("LastTime", out LastTime);
            ty.GetFieldByName("SkillCd", out SkillCd);
            ty.GetFieldByName("ResourceType", out ResourceType);
            ty.GetFieldByName("ResourceNum", out ResourceNum);
            ty.GetFieldByName("SkillIcon", out SkillIcon);
            ty.GetFieldByName("SkillQuality", out SkillQuality);
            ty.GetFieldByName("SmallSkillIcon", out SmallSkillIcon);
            ty.GetFieldByName("UseType", out UseType);
            ty.GetFieldByName("SkillCategory", out SkillCategory);

        }
    }


    public static string GetNameById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row != null)
        {
            return row.GetRowField(SkillName).ToString();
        }
        return null;
    }


    public static string GetDescribeById(int itemId)
    {
        ExlRow row = ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row != null)
        {
            // The effect cell holds one to three effect ids separated by '|'. Each segment goes
            // through int.Parse, so a blank cell or a non-numeric segment throws FormatException
            // instead of returning.
            string[] numArray = row.GetRowField(SkillEffect).ToString().Split('|');
            switch (numArray.Length)
            {
                case 1:
                    // Each segment is an id in the skill-effect table: GetNumTypeById gives the
                    // effect's number and GetValueTypeById says how to show it.
                    int parat1 = ExlField_SkillEffect.GetNumTypeById(int.Parse(numArray[0]));
                    // With a single effect whose number is 0, the translated description is
                    // returned without formatting, so no placeholder is filled.
                    if (parat1 == 0)
                    {
                        string isnull = ExlDataMgr.GetTranslation(row.GetRowField(Skill_Des).ToString());
                        return isnull;
                    }
                    else
                    {
                        // Value type 1 means the number is stored in ten-thousandths and shown as
                        // a percentage. For example, 2500 / 10000f = 0.25, times 100 gives 25,
                        // shown as "25%". Any other type prints the raw integer.
                        if (ExlField_SkillEffect.GetValueTypeById(int.Parse(numArray[0])) == 1)
                        {
                            return string.Format(ExlDataMgr.GetTranslation(row.GetRowField(Skill_Des).ToString()), parat1/10000f*100 + "%");
                        }
                        else
                        {
                            return string.Format(ExlDataMgr.GetTranslation(row.GetRowField(Skill_Des).ToString()), parat1);
                        }
                    }
                     
                case 2:
                    int parat21 = ExlField_SkillEffect.GetNumTypeById(int.Parse(numArray[0]));
                    int parat22 = ExlField_SkillEffect.GetNumTypeById(int.Parse(numArray[1]));
                    string effectValue21=string.Empty;
                    string effectValue22=string.Empty;
                    if (ExlField_SkillEffect.GetValueTypeById(int.Parse(numArray[0])) == 1)
                    {
                        effectValue21 = parat21/10000f*100 + "%";
                    }
                    else
                    {
                        effectValue21 = parat21.ToString();
                    }
                    if (ExlField_SkillEffect.GetValueTypeById(int.Parse(numArray[1])) == 1)
                    {
                        effectValue22 = parat22/10000f*100 + "%";
                    }
                    else
                    {
                        effectValue22 = parat22.ToString();
                    }
                    // The translated template is filled by position, so {0} and {1} take the first
                    // and second effect in cell order.
                    return string.Format(ExlDataMgr.GetTranslation(row.GetRowField(Skill_Des).ToString()), effectValue21,effectValue22);

                // Three effects fill {0}, {1} and {2}, and the percentage rule is applied to each
                // effect on its own.
                case 3:
                    int parat31 = ExlField_SkillEffect.GetNumTypeById(int.Parse(numArray[0]));
                    int parat32 = ExlField_SkillEffect.GetNumTypeById(int.Parse(numArray[1]));
                    int parat33 = ExlField_SkillEffect.GetNumTypeById(int.Parse(numArray[2]));
                    string effectValue31 =string.Empty;
                    string effectValue32 =string.Empty;
                    string effectValue33 =string.Empty;
                    if (ExlField_SkillEffect.GetValueTypeById(int.Parse(numArray[0])) == 1)
                    {
                        effectValue31 = parat31/10000f*100 + "%";
                    }
                    else
                    {
                        effectValue31 = parat31.ToString();
                    }
                    if (ExlField_SkillEffect.GetValueTypeById(int.Parse(numArray[1])) == 1)
                    {
                        effectValue32 = parat32/10000f*100 + "%";
                    }
                    else
                    {
                        effectValue32 = parat32.ToString();
                    }
                    if (ExlField_SkillEffect.GetValueTypeById(int.Parse(numArray[2])) == 1)
                    {
                        effectValue33 = parat33/10000f*100 + "%";
                    }
                    else
                    {
                        effectValue33 = parat33.ToString();
                    }
                    return string.Format(ExlDataMgr.GetTranslation(row.GetRowField(Skill_Des).ToString()), effectValue31,effectValue32,effectValue33);
                 
            }
        }
        // Reached when the id has no row or the cell has more than three segments; both cases
        // return null.
        return null;
    }




    public static string GetSkillCDById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row!=null)
        {
            int  cd = (int)row.GetRowField(SkillCd);
            // A cooldown of 0 or below yields null, as does a missing row. A positive value is
            // turned into text by ToHourMinuteSecondString and appended to the translated prefix.
            if (cd>0)
            {
                string translation = "{4522002}";
                return ExlDataMgr.GetTranslation(translation)+cd.ToHourMinuteSecondString();

            }
            else
            {
                return null;
            }
        }
        return null;
    }


    public static int GetSkillCDNumById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row!=null)
        {
            // Unlike GetSkillCDById, this returns the raw cooldown number, including 0 or negative
            // values.
            int cd = (int) row.GetRowField(SkillCd);
            return cd;
        }
        return 0;
    }

    public static string GetSkillEffectById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row!=null)
        {
            // Returns the raw effect cell, '|' separators included, without resolving the ids.
            return row.GetRowField(SkillEffect).ToString();
        }
        return null;
    }


    public static string GetIconById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row!=null)
        {
            return row.GetRowField(SkillIcon).ToString();
        }
        return null;
    }


    public static int GetQualityById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row!=null)
        {
            return (int)row.GetRowField(SkillQuality);
        }
        return 1;
    }


    public static int GetResourceTypeById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row!=null)
        {

            return (int)row.GetRowField(ResourceType);
        }
        return 1;
    }


    public static int GetResourceNumById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row!=null)
        {
           return (int)row.GetRowField(ResourceNum);
        }
        return 1;
    }


    public static bool GetViewSkillIconById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row!=null)
        {
            int isSmall = (int)row.GetRowField(SmallSkillIcon);
            // Only a stored 1 yields true; 0, 2 or any other value gives false.
            if (isSmall ==1)
            {
                return true;

            }
            return false;
        }
        return false;
    }


    public static int GetUseTypeById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row!=null)
        {
            return (int)row.GetRowField(UseType);
        }
        return 0;
    }


    public static int GetSkillCategoryById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentSkill.GetRowById(itemId);
        if (row!=null)
        {
            return (int)row.GetRowField(SkillCategory);
        }
        return 1;
    }

}
#endregion
