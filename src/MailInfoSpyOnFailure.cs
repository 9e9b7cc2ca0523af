/*
 * Fills a spy notice mail from the Mail table: Init stores the mail and its ids, then every Mail
 * row whose MailType equals the mail's branch_type is applied in turn, so with several matches the
 * last one wins. Branch types 15 and 16 use a plain heading and build the text from the mail's
 * beWatch data, while other types format the point's coordinates into the heading. Deleting goes
 * through a confirm dialog, a request sent with the loading overlay open, and the MailDeleteOnce
 * event, which is subscribed only while the component is enabled and closes the overlay and the
 * panel.
 */
using net_pb;
using UnityEngine;

public class MailInfoSpyOnFailure : ComponentBase
{
    public long MailId;
    public UITexture MailTypeTextureBg;
    public UILabel MailTypeLabel;
    public UILabel MailTitleLabel;
    public UILabel MailSubTitleLab;
    public UILabel MailTimeLab;
    public UILabel MailTimeLab2;
    public UILabel MailDesc;


    private int MailMark;
    private int MailChildType;
    private int curGroupId;
    private long curArgId;
    private int EnemyWorldUnitX;
    private int EnemyWorldUnitY;
    private S2CMaillInfo MailInfo = new S2CMaillInfo();

    private void OnEnable()
    {
        Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

    public void Init(S2CMaillInfo info)
    {
        LittleLoading.Close();
        MailInfo = info;
        MailTimeLab.text = DateTimeExtend.ToTimeFormatString(info.time, 2);
        MailTimeLab2.text = DateTimeExtend.ToTimeFormatString(info.time, 1);
        MailId = MailInfo.id;
        curGroupId = info.group;
        curArgId = info.arg;
        MailChildType = MailInfo.branch_type;
        MailMark = MailInfo.mark;
        MailInitSpyOnFailure(info.branch_type);
    }

    private void MailInitSpyOnFailure(int mailType)
    {
        for (int i = 0; i < ExlDataMgr.Mail.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Mail.GetRowByIndex(i);
            // Rows are matched on MailType against branch_type; if none matches, the labels keep
            // their previous text.
            if (line != null && (int) line.GetRowField(ExlField_Mail.MailType) == mailType)
            {
                InitMailInfo(line);
            }
        }
    }


    private void InitMailInfo(ExlRow line)
    {
        if (line != null)
        {
            MailTypeLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.MailTypeName).ToString());
            // Only non-15/16 types record the point here, so for 15 and 16 EnemyWorldUnitX/Y keep
            // their previous values, which OnClickEnemyPoint then uses.
            if (MailChildType == 15 || MailChildType == 16)
            {
                MailTitleLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Heading).ToString());
            }
            else
            {
                EnemyWorldUnitX = MailInfo.accessory.point.x;
                EnemyWorldUnitY = MailInfo.accessory.point.y;
                MailTitleLabel.text = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Heading).ToString()),
                    EnemyWorldUnitX, EnemyWorldUnitY);
            }

            // These types also format the point coordinates into the subheading as arguments 0 and
            // 1.
            if (MailChildType == 17 || MailChildType == 18 || MailChildType == 19 || MailChildType == 126 ||
                MailChildType == 126 || MailChildType == 126)
            {
                EnemyWorldUnitX = MailInfo.accessory.point.x;
                EnemyWorldUnitY = MailInfo.accessory.point.y;
                MailSubTitleLab.text =
                    string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Subheading).ToString()), EnemyWorldUnitX,
                        EnemyWorldUnitY);
            }
            else
            {
                MailSubTitleLab.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Subheading).ToString());
            }

            if (MailChildType == 15 || MailChildType == 16)
            {
                // Prefixes the alliance tag in parentheses when present, e.g. tag T and name N
                // give "(T)N", or just N when the tag is empty.
                string name = (string.IsNullOrEmpty(MailInfo.accessory.beWatch.watcher_alliance_tag)
                    ? string.Empty
                    : "(" + MailInfo.accessory.beWatch.watcher_alliance_tag + ")") +
                              MailInfo.accessory.beWatch.watcher_name;
                string desc = line.GetRowField(ExlField_Mail.Text).ToString();
                // One Text key is swapped for another before translation; the translated string
                // receives the name as argument 0 and the sout-type text as argument 1.
                if (desc == "{1515009}")
                {
                    desc = "{1515121}";
                }
                MailDesc.text = string.Format(ExlDataMgr.GetTranslation(desc),
                    name,
                    GetSoutType(MailInfo.accessory.beWatch.soutType));
            }
            else
            {
                MailDesc.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Text).ToString());
            }
            // The row's Picture field is appended to the texture folder to pick the background.
            string mailSpyTypeBg = "Textures/MailInfoImage/" + line.GetRowField(ExlField_Mail.Picture);
            MailTypeTextureBg.mainTexture =
                GameAssetCache.LoadTexture(mailSpyTypeBg);
        }
    }

    /// <summary>
    /// Maps sout types 0, 1 and 4 to text entries; any other value yields an empty string so the
    /// format call above still succeeds.
    /// </summary>
    private string GetSoutType(int soutType)
    {
        switch (soutType)
        {
            case 0:
                return ExlDataMgr.GetText(2000822);

            case 1:
                return ExlDataMgr.GetText(2000824);

            case 4:
                return ExlDataMgr.GetText(2000823);
            default:
                return string.Empty;
        }
    }

    public void OnClickDeleteMailBtn()
    {
        MessageCase mcase = new MessageCase();
        mcase.Show(ExlDataMgr.GetText(1466),
            WorldUIMain.Instance.CenterCityUI,
            new MessageCase.OnOK(ClickDelete2),
            null,
            null,
            null,
            string.Empty,
            0
            );
    }

    /// <summary>
    /// Tells an open MailGroupUI about the deletion with the stored group and arg ids before
    /// sending the delete request for MailId.
    /// </summary>
    private void ClickDelete2(object obj)
    {
        if (MailGroupUI.Instance != null)
        {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }
        LittleLoading.Open(10f);
        Game.MailMgr.MailOnceDelete(MailId);
    }

    /// <summary>
    /// Runs for any MailDeleteOnce event while enabled; the ids in ays are not checked.
    /// </summary>
    private void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }

    /// <summary>
    /// Closes all panels, switches scene with the list {1, 0}, then converts the stored view
    /// coordinates to world units before going to that position.
    /// </summary>
    public void OnClickEnemyPoint()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        var tmptab = new System.Collections.Generic.List<int>();
        tmptab.Add(1);
        tmptab.Add(0);
        WorldUIMain.Instance.OnSceneChange(tmptab, true);
        var tpWorldUnit = World.TransformViewUnitToUnit(EnemyWorldUnitX, EnemyWorldUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(tpWorldUnit.x, tpWorldUnit.y);
    }
}
