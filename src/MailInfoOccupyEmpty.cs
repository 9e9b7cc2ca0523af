/*
 * Fills a mail detail view for an alliance occupation mail from a server mail message. Init
 * formats the timestamp and picks a mail-table row by branch type 6 or 7. It then writes the row's
 * translated title, subtitle, description and background image into the labels. Deleting is
 * confirmed through a message box whose callback notifies MailGroupUI, opens a loading indicator
 * and sends a delete request with the ids gathered by Init. While enabled, the view listens to
 * Game.Instance.MailDeleteOnce and closes the indicator and the topmost panel when it fires.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using LitJson;

public class MailInfoOccupyEmpty : ComponentBase
{
    public UILabel MailTypeLabel;
    public UILabel MailTitleLabel;
    public UILabel MailSubTitleLabel;
    public UILabel MailTimeLabel;

	public UILabel MailTimeLabel2;

    public UILabel MailDesLabel;
    public UILabel MailSubTypeTipLab;
	public UITexture MailTypeTextureBg;

    private long mailId;
    private int mailType;
    private int curGroupId;
    private long curArgId;

    /// <summary>
    /// Ids sent by the delete request; Init appends one id per call, so two Init calls on the same
    /// instance send both ids.
    /// </summary>
    private List<long> mailIdList = new List<long>();

    private S2CMaillInfo _mailInfo = null;

    /// <summary>
    /// Row picked in Init; it stays null for any branch type other than 6 or 7, and then title,
    /// text and image keep their previous contents.
    /// </summary>
    private ExlRow line = null;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the handler attached only while the
    /// view is active, so a hidden view closes no panels.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    void OnDisable()
    {
        Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

    private void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }

    void Start()
    {
    }

    public void Init(S2CMaillInfo mailinfo)
    {
        LittleLoading.Close();
        _mailInfo = mailinfo;

        long mail_id = mailinfo.id;
        mailId = mail_id;
        // Scaled by 1000 before formatting, e.g. 1700000000 becomes 1700000000000; both labels
        // format this one value.
        long time = mailinfo.time * 1000;
        MailTimeLabel.text = Game.FormatTime(time, "HH:mm:ss");
		MailTimeLabel2.text = Game.FormatTime(time, "dd/MM/yy");
        curGroupId = mailinfo.group;
        curArgId = mailinfo.arg;

        MailTypeLabel.text = ExlField_Mail.GetMailTypeName(mailinfo.branch_type);

        // Types 6 and 7 choose the success and failure rows and their tip texts, as the enum names
        // of the row ids show.
        if (mailinfo.branch_type == 6)
        {
            MailSubTypeTipLab.text = ExlDataMgr.GetText(1461);
            line = ExlDataMgr.Mail.GetRowById((int)SubBranchType.ALIIANCE_OCCUPY_EMPTY_SUCC);
        }
        else if (mailinfo.branch_type == 7)
        {
            MailSubTypeTipLab.text = ExlDataMgr.GetText(1462);
            line = ExlDataMgr.Mail.GetRowById((int)SubBranchType.ALIIANCE_OCCUPY_EMPTY_FAIL);
        }
        if (line != null)
        {
            string mailtItlte = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Heading).ToString());
            string mailsubTitle = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Subheading).ToString());
            string maildes = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Text).ToString());

            // A translated value of "-1" leaves the label unchanged.
            if (mailtItlte != "-1")
            {
                MailTitleLabel.text = mailtItlte;
            }
            if (mailsubTitle != "-1")
            {
                MailSubTitleLabel.text = mailsubTitle;
            }
            // The description template takes the accessory point's x as {0} and y as {1}.
            MailDesLabel.text = string.Format(maildes, mailinfo.accessory.point.x, mailinfo.accessory.point.y);

            string imgUrl = "Textures/MailInfoImage/" + line.GetRowField(ExlField_Mail.Picture).ToString();
            MailTypeTextureBg.mainTexture = GameAssetCache.LoadTexture(imgUrl, true, true, true, true, true);
        }

        mailIdList.Add(mailId);
    }

    public void OnClickDeleteMailBtn()
    {
        MessageCase msgcase = new MessageCase();
        msgcase.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null);
    }

    /// <summary>
    /// Confirmation callback: the group view is told first, then the loading indicator is opened
    /// with argument 10f, and S2CMailDeleteOnceSuccess closes it once the delete event arrives.
    /// </summary>
    void ClickDelete2(object obj)
    {
        if (MailGroupUI.Instance != null)
        {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }
        LittleLoading.Open(10f);
        GameSendMsg.MailDeleteOnce(mailType, mailIdList);
    }
}
