/*
 * Resolves the column positions of the mail table once, then offers lookups that fetch a mail row
 * by its type id and return one cell. Display text is passed through ExlDataMgr.GetTranslation,
 * while icon and picture resources come back as stored. The static constructor fills every index
 * field from the table's column names, and every getter reads ExlDataMgr.Mail on each call using
 * those cached indices. For an unknown id, string getters return the literal text "null", integer
 * getters return 0, and the group-name lookups return an empty string. The mail table therefore
 * has to be loaded before any member of this class is first touched.
 */
using System;

public class ExlField_Mail
{
    public static readonly int MailType = 0;
    public static readonly int FormatType = 0;
    public static readonly int Group = 0;
    public static readonly int SquareIcon = 0;
    public static readonly int GroupName = 0;
    public static readonly int MailTypeName = 0;
    public static readonly int Heading = 0;
    public static readonly int Subheading = 0;
    public static readonly int Subheading2 = 0;
    public static readonly int Text = 0;
    public static readonly int Picture = 0;
    public static readonly int JumpPoint = 0;

    /// <summary>
    /// Runs once, before the first use of any static member. If ExlDataMgr.Mail is still null then,
    /// it returns early and every index keeps its initial 0 for the rest of the process, because a
    /// static constructor never runs again.
    /// </summary>
    static ExlField_Mail()
    {
        ExlData exl = ExlDataMgr.Mail;
        if (exl == null) return;
        exl.GetFieldByName("MailType", out MailType);
        // FormatType is filled from the column named FormType.
        exl.GetFieldByName("FormType", out FormatType);
        exl.GetFieldByName("SquareIcon", out SquareIcon);
        exl.GetFieldByName("Group", out Group);
        exl.GetFieldByName("GroupName", out GroupName);
        exl.GetFieldByName("MailTypeName", out MailTypeName);
        exl.GetFieldByName("Heading", out Heading);
        exl.GetFieldByName("Subheading", out Subheading);
        exl.GetFieldByName("Subheading2", out Subheading2);
        exl.GetFieldByName("Text", out Text);
        exl.GetFieldByName("Picture", out Picture);
        exl.GetFieldByName("JumpPoint", out JumpPoint);
    }

    public static string GetMailText(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(Text).ToString());
        }
        else
        {
            // The missing-row result is the four-letter string "null", not a null reference, so
            // callers that compare against null will not see it.
            return "null";
        }
    }

    public static string GetMailJumpPointText(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(JumpPoint).ToString());
        }
        else
        {
            return "null";
        }
    }

    public static string GetMailTypeName(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(MailTypeName).ToString());
        }
        else
        {
            return "null";
        }
    }

    public static string GetMailSubTitle(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            // A Subheading cell whose text is "-1" means no subtitle and yields an empty string
            // instead of a translation; an unknown mail id still yields "null".
            if (row.GetRowField(Subheading).ToString() != "-1")
            {
                return ExlDataMgr.GetTranslation(row.GetRowField(Subheading).ToString());
            }
            else
            {
                return String.Empty;
            }
        }
        else
        {
            return "null";
        }
    }

    public static string GetMailSub2Title(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            // Same "-1" rule as GetMailSubTitle, applied to the second subheading column.
            if (row.GetRowField(Subheading2).ToString() != "-1")
            {
                return ExlDataMgr.GetTranslation(row.GetRowField(Subheading2).ToString());
            }
            else
            {
                return String.Empty;
            }
        }
        else
        {
            return "null";
        }
    }

    public static string GetMailTitle(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(Heading).ToString());
        }
        else
        {
            return "null";
        }
    }
    public static string GetMailIcon(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            // Icon and picture cells are returned as stored, without translation.
            return row.GetRowField(SquareIcon).ToString();
        }
        else
        {
            return "null";
        }
    }

    public static int GetMailFormatType(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            // The cell is cast straight to int; a missing row gives 0.
            return (int)row.GetRowField(FormatType);
        }
        else
        {
            return 0;
        }
    }

    public static string GetMailInfoImage(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            return row.GetRowField(Picture).ToString();
        }
        else
        {
            return "null";
        }
    }

    public static int GetMailGroupId(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            return (int)row.GetRowField(Group);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Linear scan in row-index order, where the first row whose Group equals groupId supplies the
    /// translated GroupName. If several mail types share a group, later rows are never consulted.
    /// Example: with rows of group 3, 5, 5 and groupId 5, the second row's name is returned;
    /// groupId 7 returns an empty string.
    /// </summary>
    public static string GetMailGroupName(int groupId)
    {
        for (int i = 0; i < ExlDataMgr.Mail.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Mail.GetRowByIndex(i);
            if (row != null)
            {
                int line_groupId = (int)row.GetRowField(Group);
                if (line_groupId == groupId)
                {
                    return ExlDataMgr.GetTranslation(row.GetRowField(GroupName).ToString());
                }
            }
        }
        return String.Empty;
    } 

    /// <summary>
    /// Reads the same GroupName column but reaches it directly by mail id; an unknown id gives an
    /// empty string rather than "null".
    /// </summary>
    public static string GetMailGroupNameForMailType(int mailType)
    {
        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null) {
            return ExlDataMgr.GetTranslation(row.GetRowField(GroupName).ToString());
        }
        return String.Empty;
    }
}
