/*
 * Renders several kinds of resource and alliance notice mails in one view. InitMailInfoResource
 * stores the message, group and arg ids and branch type, writes date and time, then
 * MailResourceState picks the text layout by branch type. Alliance practice, develop and build
 * mails put a name with an optional bracketed key into the text. MB_300 and general-experience
 * mails show fixed texts, and occupation and lord-show mails put point coordinates into the title.
 * Boss mails read coordinates and a boss id from three string params. OnClickPos reuses the stored
 * coordinates to jump on the world map; deletion uses a confirmation box, MailGroupUI, a loading
 * indicator and Game.MailMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using LitJson;

public class MailInfoResource : ComponentBase
{
    public long MailId;
    public UILabel MailTypeLabel;
    public UILabel MailTitleLabel;
    public UILabel MailSubTitleLabel;
	public UILabel MailTimeLab;
    public UILabel MailTimeLab2;
	public UILabel MailDesLabel;
    public UITexture MailTypeTextureBg;

    private int MailMark;
    private int MailChildType;
    private int curGroupId;
    private long curArgId;
    /// <summary>
    /// Set only by the occupation, lord-show and boss branches; otherwise they keep their prior
    /// values, 0 on a fresh instance.
    /// </summary>
    private int WorldUnitX;
    private int WorldUnitY;
    private S2CMaillInfo MailInfo = new S2CMaillInfo();

    void OnEnable()
    {
        Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    void OnDisable()
    {
        Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

	public void InitMailInfoResource(S2CMaillInfo info)
    {
        LittleLoading.Close();
        MailInfo = info;
        MailId = MailInfo.id;
        MailChildType = MailInfo.branch_type;
        curGroupId = info.group;
        curArgId = info.arg;
        // Scaled by 1000 before formatting, e.g. 1700000000 becomes 1700000000000; date and time
        // labels share this value.
        long time = info.time * 1000;

        MailTimeLab.text = Game.FormatTime(time, "HH:mm:ss");
        MailTimeLab2.text = Game.FormatTime(time, "dd/MM/yy");
        // Runs before MailMark is read, so the layout never depends on the mark.
        MailResourceState();
        MailMark = MailInfo.mark;
    }

    private void MailResourceState()
    {
        // Each branch sets only its own labels; an unmatched branch type leaves every label
        // untouched.
        if (MailChildType == (int)SubBranchType.ALIANCE_PRACTICE)
        {
            MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
            MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);

            // With a null or empty key the name value is shown alone; otherwise the key goes in
            // brackets before it, e.g. key "ABC" and value "Name" give "(ABC)Name", which fills
            // {0} of the mail text.
            string tips = string.IsNullOrEmpty(MailInfo.accessory.name.key) ? MailInfo.accessory.name.value : "(" + MailInfo.accessory.name.key + ")" + MailInfo.accessory.name.value;
            MailDesLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType),tips);
        }
        else if (MailChildType == (int)SubBranchType.ALIANCE_DEVELOP)
        {
            MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
            MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);
            string tips = string.Empty;
            // Only an exactly empty key skips the brackets here; a null key concatenates as
            // nothing, giving "()" followed by the value.
            if (MailInfo.accessory.name.key == string.Empty)
            {
                tips = MailInfo.accessory.name.value;
            }
            else
            {
                tips = "(" + MailInfo.accessory.name.key + ")" + MailInfo.accessory.name.value;
            }
			MailDesLabel.text = string.Format (ExlField_Mail.GetMailText (MailChildType), tips);
        }
        else if (MailChildType == (int)SubBranchType.ALIANCE_BUILD)
        {
            MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
            MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);
            string tips = string.Empty;
            if (MailInfo.accessory.name.key == string.Empty)
            {
                tips = MailInfo.accessory.name.value;
            }
            else
            {
                tips = "(" + MailInfo.accessory.name.key + ")" + MailInfo.accessory.name.value;
            }
			MailDesLabel.text = string.Format (ExlField_Mail.GetMailText (MailChildType), tips);
            InitMailTexture(MailChildType);
        }
        else if (MailChildType == (int)SubBranchType.MB_300 || MailChildType == (int)SubBranchType.GENERRAL_GETEXP)
        {
            MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
            MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);
            MailDesLabel.text = ExlField_Mail.GetMailText(MailChildType);
            InitMailTexture(MailChildType);
        }
        else if (MailChildType == (int)SubBranchType.FIRST_OCCUPY || MailChildType == (int)SubBranchType.ALIANCE_FIRST_OCCUPY || MailChildType == (int)SubBranchType.LORD_BIGSHOW || MailChildType == (int)SubBranchType.LORD_BIGSHOW1)
        {
            MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);
            WorldUnitX = MailInfo.accessory.point.x;  
            WorldUnitY = MailInfo.accessory.point.y; 
            // The title template takes the coordinates as {0} and {1}, e.g. point (120, 85) fills
            // them with 120 and 85.
            string content = string.Format(ExlField_Mail.GetMailTitle(MailChildType), WorldUnitX, WorldUnitY);
            MailTitleLabel.text = content;
            MailDesLabel.text = ExlField_Mail.GetMailText(MailChildType);
        }
        else if (MailChildType == (int)SubBranchType.ALIANCE_BOSSCOME)
        {
            MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailChildType);          

            // Needs exactly three params, read as x, y and boss id; with any other count or null
            // params the title and description stay unset, and int.Parse throws on non-numeric
            // text.
            if (MailInfo.@params != null && MailInfo.@params.Count == 3)
            {
                WorldUnitX = int.Parse(MailInfo.@params[0]);
                WorldUnitY = int.Parse(MailInfo.@params[1]);

                string content = string.Format(ExlField_Mail.GetMailTitle(MailChildType), WorldUnitX, WorldUnitY);
                MailTitleLabel.text = content;

                // The third param is looked up as a boss id, and the boss name fills {0} of the
                // mail text.
                int bossId = int.Parse(MailInfo.@params[2]);
                string info = ExlField_AllianceBoss.GetAllianceBossName(bossId);

                MailDesLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), info);
            }
        }
    }

    private void InitMailTexture(int mailType)
    {
    }

    public void OnClickDeleteMailBtn()
    {
        MessageCase msgcase = new MessageCase();
        msgcase.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null);
    }

    /// <summary>
    /// Confirmation callback: notifies MailGroupUI when present, opens the loading indicator with
    /// argument 10f, then requests deletion by id; the MailDeleteOnce handler closes the indicator
    /// and the panel.
    /// </summary>
    void ClickDelete2(object obj)
    {
        if (MailGroupUI.Instance != null)
        {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }
        LittleLoading.Open(10f);
        Game.MailMgr.MailOnceDelete(MailId);
    }

    private void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }

    public void OnClickPos()
    {
        // Only occupation and lord-show types navigate; boss mails store coordinates too, but a
        // click on them does nothing.
        if (MailChildType == (int)SubBranchType.FIRST_OCCUPY || MailChildType == (int)SubBranchType.ALIANCE_FIRST_OCCUPY || MailChildType == (int)SubBranchType.LORD_BIGSHOW || MailChildType == (int)SubBranchType.LORD_BIGSHOW1)
        {
            // Closes all panels and switches to the world area scene before converting the view
            // coordinates with World.TransformViewUnitToUnit and centering on the result.
            WorldUIMain.Instance.CloseAllUIPanel();
            List<int> list = new List<int>();
            list.Add((int)SceneType.WORLD);
            list.Add((int)WorldNodeType.AREA);
            WorldUIMain.Instance.OnSceneChange(list);
            WorldUnit start = World.TransformViewUnitToUnit(WorldUnitX, WorldUnitY);
            WorldUIMain.Instance.GotoPositionByUnit(start.x, start.y);
        }

    }
}
