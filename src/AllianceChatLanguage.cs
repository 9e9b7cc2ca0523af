/*
 * When Init is called, shows the alliance's language in the label. Nothing changes if the label is
 * unassigned or the alliance info is not loaded.
 */
using UnityEngine;

/// <summary>
/// 联盟聊天语言面板
/// </summary>
public class AllianceChatLanguage : ComponentBase
{
    public UILabel LanguageLab;

    public void Init()
    {
        if (LanguageLab != null && Game.AlliancesMgr.AllianceInfo != null)
            LanguageLab.text = Game.AlliancesMgr.AllianceInfo.language;
    }
}
