/*
 * Fills one row of a player-to-player mail thread and keeps it in step with two server events.
 * InitPlayerMail compares the sender id with the local role id to decide whether the row is the
 * player's own message or another player's. It then swaps which head object is shown, moves the
 * time, name and body labels to the matching side, and shows the translate button only for others'
 * messages. For others' messages it asks the server for the sender's uploaded avatar; the reply
 * arrives through the event subscribed in OnEnable and is applied only if its role id matches. A
 * translation request from OnClickTranslation is answered the same way and matched on the mail id
 * kept in curMailId.
 */
using UnityEngine;
using System;
using net_pb;

public class MailPlayerInboxPlayerList : MonoBehaviour
{
    public UILabel DesLabel;
    public UILabel NameLabel;
    public UILabel TimeLabel;

    public GameObject OtherHeadObj;
    public UITexture OtherHeadIcon;

    public GameObject MyHeadObj;
    public UITexture MyHeadIcon;

    public GameObject TranslationBtn;
    /// <summary>
    /// Label positions for the local player's own message; the mirrored set below is used for other
    /// senders' messages.
    /// </summary>
    private Vector3 ChangeTimes = new Vector3(-255, 58, 0);
    private Vector3 ChangeName = new Vector3(165, 42, 0);
    private Vector3 ChangeMsg = new Vector3(-270, 35, 0);

    private Vector3 OtherChangeMsg = new Vector3(-210, 35, 0);
    private Vector3 OtherChangeTimes = new Vector3(250, 58, 0);
    private Vector3 OtherChangeName = new Vector3(-210, 42, 0);

    /// <summary>
    /// Set in InitPlayerMail and read when the avatar reply arrives, so the path must be stored
    /// before the request is sent.
    /// </summary>
    private string otherHeadPhotoPath = "";
    private long otherRoleId;

    /// <summary>
    /// 0 marks the local player's own message and 1 another sender's; OnClickCopy acts only on 1.
    /// </summary>
    private int sendType;
    private long curMailId;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a disabled row does not react to
    /// replies, and replies arriving while it is disabled are not seen.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.OnS2CTranslationTextEvent += translationText;
        Singleton<Game>.Instance.OnS2CGetUploadPhotoEvent += s2cGetUploadPhotoDSuccess;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CTranslationTextEvent -= translationText;
        Singleton<Game>.Instance.OnS2CGetUploadPhotoEvent -= s2cGetUploadPhotoDSuccess;
    }

    private void translationText(S2CTranslateText translationText)
    {
        // Only replies of text type 3 are handled, the type sent by OnClickTranslation; the
        // loading overlay closes for any type-3 reply, even one whose id belongs to another row's
        // mail.
        if (translationText.textType == 3)
        {
            LittleLoading.Close();
            if (translationText.textId == curMailId)
            {
                if (!string.IsNullOrEmpty(translationText.targetText))
                {
                    // Both replaces run in order, so "[＃ " first becomes "[# " and then "[#"
                    // before TransformWithEmotion processes the label.
                    string targetText = translationText.targetText.Replace("[＃", "[#");
                    targetText = targetText.Replace("[# ", "[#");
                    DesLabel.text = targetText;
                    Game.ExpressionMgr.TransformWithEmotion(DesLabel);
                }
                else
                {
                    // An empty translation leaves the original text in place and pushes a message
                    // instead.
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127062, false);
                }
            }
        }
    }

    public void InitPlayerMail(S2CMaillInfo mailInfo, bool isAlliance = false)
    {
        // The GameObject is renamed to the mail's send time.
        name = mailInfo.time.ToString();
        curMailId = mailInfo.id;
        if (Singleton<Game>.Instance.ClientRoleInfo.role_id == mailInfo.fromer_id)
        {
            sendType = 0;
            OtherHeadObj.gameObject.SetActive(false);
            MyHeadObj.gameObject.SetActive(true);
            // The static head texture is assigned first; SetImage is then given the same path plus
            // the custom-avatar value.
            MyHeadIcon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + mailInfo.from_avatar);
            Game.HeadImageDownAndLoadMgr.SetImage(MyHeadIcon, "Textures/HeadIcons/" + mailInfo.from_avatar, mailInfo.from_avatar_custom);
            ChangeMyInformation();
            TranslationBtn.SetActive(false);
        }
        else
        {
            sendType = 1;
            otherRoleId = mailInfo.fromer_id;
            OtherHeadObj.gameObject.SetActive(true);
            MyHeadObj.gameObject.SetActive(false);
            otherHeadPhotoPath = "Textures/HeadIcons/" + mailInfo.from_avatar;
            // The reply is handled later in s2cGetUploadPhotoDSuccess, which only succeeds if
            // otherRoleId already holds this sender's id.
            GameSendMsg.C2SGetUploadPhoto(otherRoleId);
            ChangeOtherInformation();
            TranslationBtn.SetActive(true);
        }
        DesLabel.text = (mailInfo.content);
        Game.ExpressionMgr.TransformWithEmotion(DesLabel);

        // The sender's name is shown only for alliance mail; otherwise the name label is hidden.
        if (isAlliance)
        {
            NameLabel.gameObject.SetActive(true);
            NameLabel.text = mailInfo.from;
        }
        else
        {
            NameLabel.gameObject.SetActive(false);
        }

        // Server time is in milliseconds and mail time in seconds, so dividing first gives elapsed
        // seconds; e.g. 5000000 ms and a mail time of 4700 give 300 s.
        long time = Game.GetServerTimeMilliseconds() / 1000 - mailInfo.time;
        TimeGone(time);
    }

    void ChangeMyInformation()
    {
        TimeLabel.pivot = UIWidget.Pivot.Left;
        TimeLabel.transform.localPosition = ChangeTimes;
        NameLabel.pivot = UIWidget.Pivot.Right;
        NameLabel.transform.localPosition = ChangeName;
        DesLabel.transform.localPosition = ChangeMsg;
    }

    void ChangeOtherInformation()
    {
        TimeLabel.pivot = UIWidget.Pivot.Right;
        TimeLabel.transform.localPosition = OtherChangeTimes;
        NameLabel.pivot = UIWidget.Pivot.Left;
        NameLabel.transform.localPosition = OtherChangeName;
        DesLabel.transform.localPosition = OtherChangeMsg;
    }
    #region role head and change name
    /// <summary>
    /// 点击头像
    /// </summary>
    public void OnClickOhterHead()
    {
        ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbuteAlliacne");
        RoleOtherAttrbute attrbutePanel = (RoleOtherAttrbute)window;
        attrbutePanel.InitOtherAttrbute(otherRoleId);
    }

    private void s2cGetUploadPhotoDSuccess(S2CRoleAvatar info)
    {
        // Replies for other roles are ignored, and the null check skips a row with no icon
        // reference.
        if (otherRoleId == info.roleId && OtherHeadIcon != null)
        {
            Game.HeadImageDownAndLoadMgr.SetImage(OtherHeadIcon, otherHeadPhotoPath, info.avatarCustom);
        }
    }
    #endregion
    /// <summary>
    /// Picks the largest unit that fits: seconds below 60, minutes below 3600, hours below 86400,
    /// otherwise days, all by integer division; e.g. 7300 s becomes 7300/3600 = 2 and takes the
    /// branch for values above 1, while 4000 s becomes 1 and takes the other entry.
    /// </summary>
    private void TimeGone(long timego)
    {
        if (timego < 60)
        {
            if (timego > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1811), timego);
            }
            else if (timego == 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1812), timego);
            }
            else
            {
                // Zero or negative ages, such as a send time slightly ahead of server time, are
                // shown as 0 using the same entry as for 1.
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1812), 0);
            }
        }
        else if (timego < 3600)
        {
            timego /= 60;
            if (timego > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1813), timego);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1814), timego);
            }
        }
        else if (timego < 86400)
        {
            timego /= 3600;
            if (timego > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1815), timego);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1816), timego);
            }
        }
        else
        {
            timego /= 86400;
            if (timego > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1817), timego);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1818), timego);
            }
        }
    }

    /// <summary>
    /// 复制按钮
    /// </summary>
    public void OnClickCopy()
    {
        // Copying is offered only for messages from other senders.
        if (sendType == 1)
        {
            ChatingManage.InitMail(DesLabel.text, gameObject, 1);
        }
    }

    /// <summary>
    /// 翻译
    /// </summary>
    public void OnClickTranslation()
    {
        LittleLoading.Open(20);
        // Type 3 and curMailId are what translationText matches the reply against; the overlay
        // opened above is closed there.
        GameSendMsg.C2STranslationText(3, curMailId, string.Empty);
    }


}
