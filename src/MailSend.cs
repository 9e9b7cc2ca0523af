/*
 * Drives the compose-mail panel: recipient, subject and body inputs, a live length counter, and
 * the send round-trip. Draft text is mirrored into Game.MailMgr by the change handlers and
 * restored from there in OnEnable, so a reopened panel keeps its draft until a successful send or
 * a confirmed close clears it. Alliance mail is sent at once; player mail first requests player
 * info for the typed name and sends from the GetPlayerInfo callback, which picks the role id. The
 * send confirmation arrives through the MailSend event, which records the recipient as a contact
 * and closes the panel.
 */
using UnityEngine;
using System;
using net_pb;

public class MailSend : ComponentBase
{
    //收件人
    public UIInput AddresseeName;
    //主题
    public UIInput SubLab;
    //内容
    public UIInput DecLab;
    //字数统计
    public UILabel LengthNumLab;

    public GameObject LinkManParent;

    private GameObject prefab;
    private GameObject MailLinkManObj;

    private MailSendType SendType;

    /// <summary>
    /// Default limit, replaced in Start from the game config; measured in the weighted units
    /// computed in Update.
    /// </summary>
    private int maxTextLength = 300;

    void OnEnable()
    {
        if (prefab == null)
        {
            prefab = GameAssetCache.LoadPrefab("Prefabs/Mail/MailLinkMan") as GameObject;
        }
        Singleton<Game>.Instance.MailSend += S2CMailSendSuccess;

        // Empty draft fields leave the inputs as they are.
        if (Game.MailMgr.MailSendName != "")
        {
            AddresseeName.value = Game.MailMgr.MailSendName;
        }
        if (Game.MailMgr.MailSendSub != "")
        {
            SubLab.value = Game.MailMgr.MailSendSub;
        }
        if (Game.MailMgr.MailSendDesc != "")
        {
            DecLab.value = Game.MailMgr.MailSendDesc;
        }

        EventDelegate.Add(AddresseeName.onChange, InputChanged);

        EventDelegate.Add(SubLab.onChange, InputChanged);

        EventDelegate.Add(DecLab.onChange, InputChanged);
    }

    /// <summary>
    /// Strips line breaks from all three inputs whenever any of them changes, keeping each field on
    /// one line.
    /// </summary>
    void InputChanged()
    {
        AddresseeName.value = AddresseeName.value.Replace("\n", string.Empty);
        SubLab.value = SubLab.value.Replace("\n", string.Empty);
        DecLab.value = DecLab.value.Replace("\n", string.Empty);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MailSend -= S2CMailSendSuccess;
    }
    void Start()
    {
        // If int.Parse throws, the assignment is skipped and the default of 300 stays.
        maxTextLength =int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigType.MailSendTextLength));
    }

    void Update()
    {
        // Characters above code 255 count as 2 and the rest as 1; e.g. two Latin letters plus two
        // CJK characters give 1+1+2+2 = 6.
        int length = 0;
        char[] sym = DecLab.value.ToCharArray();
        for (int i = 0; i < sym.Length; ++i )
        {
            if (Convert.ToInt32(sym[i]) > 255)
            {
                length += 2;
            }
            else
            {
                ++length;
            }
        }
        if(length > maxTextLength)
        {
            // Over the limit, one trailing character is removed per frame, and the counter text is
            // not updated until the text fits again.
            DecLab.value = DecLab.value.Substring(0, DecLab.value.Length - 1);
        }
        else
        {
            LengthNumLab.text = length.ToString() + "/" + maxTextLength;
        } 
    }

    void S2CMailSendSuccess(S2CMaillInfo ays)
    {
        // MailSendName is read before ClearMailSend empties it, so this order must stay.
        Game.MailMgr.MailLinkMan.Add(Game.MailMgr.MailSendName);
        ClearMailSend();
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }

    private void ClearMailSend()
    {
        Game.MailMgr.MailSendName = "";
        Game.MailMgr.MailSendSub = "";
        Game.MailMgr.MailSendDesc = "";
    }

    public void InitMailSend(MailSendType SType,string NameStr ="",string SubStr = "")
    {
        SendType = SType;
        // A given name replaces the recipient, removes any contact suggestion object and clears
        // the body; a given subject becomes a "Re:" subject and also clears the body.
        if(NameStr != "")
        {
            AddresseeName.value = NameStr;
            DestroyLink();
            // 每次为0
            DecLab.value = string.Empty;
        }
        if(SubStr != "")
        {
            SubLab.value = "Re:" + SubStr;
            // 每次为0
            DecLab.value = string.Empty;
        }

    }

    private void ClickMailSendBtn()
    {
        LittleLoading.Open(10);
        if (SendType == MailSendType.MailAllianceSend)
        {
            // Alliance mail names no recipient, so 0 is sent as the role id.
            GameSendMsg.MailSend((int)MailSendType.MailAllianceSend, 0, SubLab.value, DecLab.value);
            return;
        }
        // SendToAddressee unsubscribes itself, so each click handles a single player-info reply.
        Singleton<Game>.Instance.GetPlayerInfo += SendToAddressee;
        GameSendMsg.GetPlayerListInfo(AddresseeName.value);
    }

    /// <summary>
    /// The letter goes to the role of exactly the typed name; with none, to no role, which the server refuses.
    /// </summary>
    private void SendToAddressee()
    {
        Singleton<Game>.Instance.GetPlayerInfo -= SendToAddressee;
        PBPlayerInfo addressee = Game.AlliancesMgr.SendInvites.Find(p => p.role_name == AddresseeName.value);
        GameSendMsg.MailSend((int)MailSendType.MailPlayerSend, addressee == null ? 0 : addressee.role_id, SubLab.value, DecLab.value);
    }

    private void ChangeName(string name)
    {
        AddresseeName.value = name;
    }

    private void DestroyLink()
    {
        DestroyImmediate(MailLinkManObj);
    }

    /// <summary>
    /// 收件人Change
    /// </summary>
    public void AddresseeChangeName()
    {
        // Creates the contact suggestion object from the prefab loaded in OnEnable on first use
        // and reuses it afterwards, passing it this panel and the typed name.
        Game.MailMgr.MailSendName = AddresseeName.value;
        if(MailLinkManObj ==null)
        {
            GameObject newObj = NGUITools.AddChild(LinkManParent, prefab);
            newObj.transform.localPosition = new Vector3(0f, 0f, 0f);
            newObj.transform.localScale = new Vector3(1f, 1f, 1f);
            MailLinkManObj = newObj;
        }
        MailLinkManObj.GetComponent<MailLinkMan>().InitMailLinkMan(gameObject, AddresseeName.value);
    }

    public void SubChange()
    {
        Game.MailMgr.MailSendSub = SubLab.value;
    }

    public void DescChange()
    {
        Game.MailMgr.MailSendDesc = DecLab.value;
    }

    public void CloseMailSend()
    {
        // Any unsent text opens a confirm dialog whose callback InfoBack discards the draft; if no
        // camera is found for the layer nothing happens, and an empty form closes at once.
        if(AddresseeName.value != "" || SubLab.value != "" || DecLab.value != "")
        {
            MessageCase mms = new MessageCase();
            GameObject effectRoot = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
            if (effectRoot != null)
            {
                mms.Show(ExlDataMgr.GetText(1442), effectRoot, InfoBack, null);
            }
        }
        else
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        }
    }

    void InfoBack(object state)
    {
            ClearMailSend();
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }

}
