/*
 * Displays a transport mail. InitMailInfoResource stores the mail, its ids and branch type, then
 * MailResourceState picks the labels, the resource section and the background image for that type.
 * MailRewardList fills the oil, electric and uranium amounts. The time labels and mark are set
 * after the content. Deleting goes through a confirm dialog, a server request and the
 * MailDeleteOnce event, which reaches the panel only while it is enabled and closes it without the
 * close effect.
 */
using UnityEngine;
using net_pb;

public class MailInfoTransport : ComponentBase 
{
    public long MailId;

    public UILabel MailTypeLabel;
    public UILabel MailTitleLabel;
    public UILabel MailSubTitleLabel;
    public UILabel MailTimeLab;
    public UILabel MailTimeLab2;
    public UILabel MailDesLabel;
    public UITexture MailTypeTextureBg;

    public GameObject ResourcesObj;
    public UILabel ResEectricLab;
    public UILabel ResOilLab;
    public UILabel ResUraniumLab;

    /// <summary>
    /// Group and arg of the mail, passed to MailGroupUI.DeleteClickAfter on deletion.
    /// </summary>
    int curGroupId;
    long curArgId;

    int MailMark;
    /// <summary>
    /// Branch type of the mail; types 8, 9 and 10 get their own layouts in MailResourceState.
    /// </summary>
    int MailChildType;

    S2CMaillInfo MailInfo = new S2CMaillInfo();

    private void OnEnable ()
    {
        Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    private void OnDisable ()
    {
        Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

    public void InitMailInfoResource ( S2CMaillInfo info ) 
    {
        LittleLoading.Close();

        MailInfo = info;
        MailId = MailInfo.id;

        curGroupId = info.group;
        curArgId = info.arg;

        MailChildType = MailInfo.branch_type;

        // Content is built before the time labels, so it depends only on MailInfo and
        // MailChildType set above.
        MailResourceState();

        long t = info.time * 1000L;

        MailTimeLab.text = Game.FormatTime(t, "HH:mm:ss");
        MailTimeLab2.text = Game.FormatTime(t, "dd/MM/yy");

        MailMark = MailInfo.mark;
    }

    void MailResourceState () 
    {
        // The resource section starts hidden and is shown only for branch types 8 and 10. Type 9
        // and all other types keep it hidden, though the reward labels are still filled.
        ResourcesObj.SetActive(false);

        MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
        MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);

        // Types 8 and 9 take the subtitle from the table unformatted. Type 8 puts the sender name
        // into the description, while type 9 colours the title red and uses the text as it is.
        if (MailChildType == 8 || MailChildType == 9)
        {
            MailSubTitleLabel.text = ExlField_Mail.GetMailSubTitle(MailChildType);

            if ( MailChildType == 8 )
            {
                ResourcesObj.SetActive(true);

                string myName = string.Empty;
                // An alliance tag is prefixed in parentheses, so tag XYZ and role Player give
                // (XYZ)Player.
                if (MailInfo.accessory.transport.allianceTag == string.Empty)
                {
                    myName = MailInfo.accessory.transport.roleName;
                }
                else
                {
                    myName = "(" + MailInfo.accessory.transport.allianceTag + ")" + MailInfo.accessory.transport.roleName;
                }

                MailDesLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), myName);
            }
            else
            {
                MailTitleLabel.color = Color.red;

                MailDesLabel.text = ExlField_Mail.GetMailText(MailChildType);
            }
        }
        else if (MailChildType == 10)
        {
            // Type 10 formats the same name into both the subtitle and the description.
            ResourcesObj.SetActive(true);

            string myName = string.Empty;
            if (MailInfo.accessory.transport.allianceTag == string.Empty)
            {
                myName = MailInfo.accessory.transport.roleName;
            }
            else
            {
                myName = "(" + MailInfo.accessory.transport.allianceTag + ")" + MailInfo.accessory.transport.roleName;
            }

            MailSubTitleLabel.text = string.Format(ExlField_Mail.GetMailSubTitle(MailChildType), myName);
            MailDesLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), myName);
        }

        // Rewards are filled for every branch type, and the background path joins the image folder
        // with the table's image name.
        MailRewardList();

        string textureBgName = "Textures/MailInfoImage/" + ExlField_Mail.GetMailInfoImage(MailChildType);
        MailTypeTextureBg.mainTexture = GameAssetCache.LoadTexture(textureBgName);
    }

    void MailRewardList () 
    {
        // Each label is reset to 0 first, so a resource missing from the rewards shows 0 rather
        // than a value from an earlier mail.
        ResOilLab.text = "0";
        ResEectricLab.text = "0";
        ResUraniumLab.text = "0";

        if ( MailInfo.accessory.transport != null )
        {
            foreach (PBReward pReward in MailInfo.accessory.transport.rewards.reward)
            {
                MailResourcesCount(pReward);
            }
        }
    }

    /// <summary>
    /// Type 4 sets oil, 3 electric and 2 uranium; a later reward of the same type overwrites the
    /// earlier text.
    /// </summary>
    void MailResourcesCount ( PBReward reward ) 
    {
        if ( reward.type == 4 )
        {
            ResOilLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
        }
        if ( reward.type == 3 )
        {
            ResEectricLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
        }
        if ( reward.type == 2 )
        {
            ResUraniumLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
        }
    }

    //删除消息
    public void OnClickDeleteMailBtn ()
    {
        MessageCase mc = new MessageCase();
        mc.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null, null, null, string.Empty, 0);
    }

    /// <summary>
    /// Updates the group list, then sends the delete request; the panel closes only in
    /// S2CMailDeleteOnceSuccess.
    /// </summary>
    void ClickDelete2 ( object obj )
    {
        if (MailGroupUI.Instance != null)
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);

        Game.MailMgr.MailOnceDelete(MailId);
    }

    /// <summary>
    /// The argument is not read, so any MailDeleteOnce while enabled closes the loading indicator
    /// and the last panel without the close effect.
    /// </summary>
    void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }
}
