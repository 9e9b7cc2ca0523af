/*
 * Shows a skill at its highest level. The title reads level/level, and the bonus text comes from
 * the Skill table row that matches the id, the level and the current server. That text is
 * formatted by the bonus value type. Pressing the icon opens a tip with the skill's name and tips,
 * and releasing it closes the tip.
 */
using UnityEngine;

public class StrengthenFullSkill : ComponentBase
{
    public UILabel Title;
    public UILabel ThisRank;
    public UITexture Icon;
    public UITexture Bg;
    public UISprite BgFrame;

    private string AllDesTitle;
    private string AllDesTip;
    private int Id;

    public void InitFullSkill(string name,int id, int level, Texture icon, Texture bgname, string bgframename)
    {
        Id = id;
        Title.text = name + " (" + level + "/" + level + ")";
        Icon.mainTexture = icon;
        Bg.mainTexture = bgname;
        BgFrame.spriteName = bgframename;

        // Rows for other servers are skipped, and a later matching row overwrites the text of an
        // earlier one.
        for (int i = 0; i <= ExlDataMgr.Skill.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Skill.GetRowByIndex(i);
            if (row == null)
            {
                continue;
            }
            int skillid = (int)row.GetRowField(ExlField_Skill.SkillID);
            int skilllevel = (int)row.GetRowField(ExlField_Skill.Skill_Lv);

            if (skillid == id && skilllevel == level)
            {
                var temstring = row.GetRowField(ExlField_Skill.ServerID).ToString();

                if (!ExlDataMgr.IsCurrentServer(temstring))
                {
                    continue;
                }

                // The raw BonusNum is set first; it stays as the text when BonusID is -1 and the
                // method returns.
                ThisRank.text = row.GetRowField(ExlField_Skill.BonusNum).ToString();
                int RoleBoosts = (int)row.GetRowField(ExlField_Skill.BonusID);
                int Num = (int)row.GetRowField(ExlField_Skill.BonusNum);
                if (RoleBoosts == -1)
                {
                    return;
                }
                showAddition(RoleBoosts, Num);
            }
        }
    }

    private void showAddition(int id, int num)
    {
        int Type = ExlField_RoleBoosts.GetValueType(id);
        if (Type == 0)
        {
            ThisRank.text = ExlField_RoleBoosts.GetBoostsName(id) + " " + GameCoinUtil.ToQianFenHaoString(num);
        }
        else if (Type == 1)
        {
            // Type 1 values are in hundredths of a percent and use integer division, so 1550 shows
            // as "15%".
            ThisRank.text = ExlField_RoleBoosts.GetBoostsName(id) + " " + num / 100 + "%";
        }
    }

    public void ClickIcon()
    {
        AllDesTip = ExlField_SkillType.GetTips(Id);
        AllDesTitle = ExlField_SkillType.GetSkillName(Id);
        // The tip is placed at a fixed offset from this card.
        DesTipMgr.OnenTip(AllDesTitle, AllDesTip, gameObject, new Vector3(80.0f, -30.0f, 0));
    }

    public void ClickIconUp()
    {
        DesTipMgr.CloseTip();
    }

    public void ClickClose()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
