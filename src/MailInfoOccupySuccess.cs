/*
 * Shows an alliance occupation success mail. InitS2CMailInfoResourceCollection stores the message,
 * writes the time, reads the mark and calls InitMailInfo. InitMailInfo fills title, type name,
 * subtitle and background from the ALIIANCE_OCCUPY_EMPTY_SUCC mail row, or uses a fixed texture
 * when that row is missing. Deletion is confirmed through a message box and handed to Game.MailMgr
 * by id. While enabled, the MailDeleteOnce handler closes the loading indicator and top panel and
 * forwards the result to a MailUI object if one exists.
 */
using UnityEngine;
using net_pb;
using LitJson;

public class MailInfoOccupySuccess : ComponentBase
{
    public long MailId;

    /// <summary>
    /// Starts as an empty message so it is non-null before initialization; the init method replaces
    /// it.
    /// </summary>
    private S2CMaillInfo MailInfo = new S2CMaillInfo();

    public UILabel TimeLab;
    public UITexture MailTypeBgSpr;
    public UILabel Title;
    public UILabel InfoType;
    public UILabel InfoSubhead;
    public UISprite SaveMailBtnSpr;
    public UILabel LabelTitle;
    public UILabel FromRoleNameLab;
    public UILabel FromRolePlaceLab;
    public UILabel ToPlainLab;
    public UILabel ToPlainPlaceLab;
    public UILabel HeroNameLab;
    public UILabel HeroLvLab;
    public GameObject TroopsListParents;
    public GameObject HeroObj;
    private int MailMark;

    void OnEnable()
    {
        Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    void OnDisable()
    {
        Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

	public void InitS2CMailInfoResourceCollection(S2CMaillInfo ays)
    {
        LittleLoading.Close();
        MailInfo = ays;
        MailId = MailInfo.id;

        // The raw time field is formatted directly with kTime3, without scaling.
        TimeLab.text = MailInfo.time.ToTimeFormatString(SimpleDateTimeFormat.kTime3);
        MailMark = MailInfo.mark;
        InitMailInfo();
    }

    private void InitMailInfo()
    {
        // Default background; a found row replaces it with its Picture field under
        // Textures/MailInfoImage/.
        string backImgUrl = "Textures/SimpleTexture/YJ-shengli";
        ExlRow line = ExlDataMgr.Mail.GetRowById((int)SubBranchType.ALIIANCE_OCCUPY_EMPTY_SUCC);
        if (line != null)
        {
            Title.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Heading).ToString());
            InfoType.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.MailTypeName).ToString());
            InfoSubhead.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Subheading).ToString());
            backImgUrl = "Textures/MailInfoImage/" + line.GetRowField(ExlField_Mail.Picture).ToString();
        }
        MailTypeBgSpr.mainTexture = GameAssetCache.LoadTexture(backImgUrl, true, true, true, true, true);

        MailTroopsList();
    }

    // 部队列表
    private void MailTroopsList()
    {
        GameObject obj = GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoOccupySuccessList") as GameObject;
        int count = 1;
        // Lays out the children of the UITable under TroopsListParents.
        TroopsListParents.GetComponent<UITable>().Reposition();
    }

    private void ClickDeleteMailBtn()
    {
        MessageCase msgcase = new MessageCase();
        msgcase.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null);
    }

    /// <summary>
    /// Confirmation callback; it passes only the mail id to Game.MailMgr.
    /// </summary>
    void ClickDelete2(object obj)
    {

        Game.MailMgr.MailOnceDelete(MailId);
    }

    private void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
        // Finds the mail list by its instantiated object name; if none exists, the method returns
        // after the panel has already been closed.
        GameObject MailUI = GameObject.Find("MailUI(Clone)");
        if (MailUI == null) { return; }
        MailUI.GetComponent<MailUI>().S2CMailDeleteOnceSuccess(ays);
    }
}
