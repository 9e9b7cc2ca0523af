/*
 * Drives a rename dialog. Update strips and length-limits the input each frame and enables the
 * confirm button once the text is long enough. Confirming opens an UpdateForbid window on the
 * text; if BackBool comes back false and the text is long enough, a name check goes to the server.
 * The StrongholdCheckName event opens an item window whose callback sends the rename. The
 * StrongholdChangeName event then stores the new city name, closes the panel and notifies
 * StrongholdUI. Both events are subscribed only while the component is enabled.
 */
using net_pb;
using System;
using UnityEngine;

/// <summary>
/// 重新命名界面
/// </summary>
public class StrongholdChangeName : ComponentBase
{
    public UILabel TitleLabel;
    public UIInput InputUserName;
    public UILabel ClueOnLab;

    public GameObject StrongholdUI;

    public UILabel ChangeNameInputLabel = null;
    public UIButton BtnAll;

    public UILabel ChangeBtnLabel;
    public GameObject CanUseFlagSpr;

    public UILabel TipsLabel;

    /// <summary>
    /// MaxInputNum caps the weighted length computed in Update, while MinInputNum is compared
    /// against the plain character count.
    /// </summary>
    private static readonly int MinInputNum = 3;
    private static readonly int MaxInputNum = 12;

    /// <summary>
    /// Last input accepted within MaxInputNum. It is put back into the field when a new edit goes
    /// over the limit.
    /// </summary>
    string text = string.Empty;
    private void Awake()
    {
        if (this.ChangeNameInputLabel != null)
        {
            this.ChangeNameInputLabel.text = ExlDataMgr.GetText(1157);
        }
        // The button starts disabled and greyed out until Update sees a long enough input.
        BtnAll.isEnabled = false;
        ChangeBtnLabel.color = new Color(142.0f / 255, 142.0f / 255, 142.0f / 255);
    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.StrongholdChangeName += ChangeNameSuccess;
        Singleton<Game>.Instance.StrongholdCheckName += CheckNameSuccess;
        this.ClueOnLab.text = ExlDataMgr.GetText(1126);
        EventDelegate.Add(this.InputUserName.onChange, this.ChangeInput);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.StrongholdChangeName -= ChangeNameSuccess;
        Singleton<Game>.Instance.StrongholdCheckName -= CheckNameSuccess;
    }

    void ChangeInput()
    {

    }

    public void Init(int openType = 0)
    {
        if (openType == 0)
        {
            TitleLabel.text = ExlDataMgr.GetText(2000055);
        }
        else if (openType == 1)
        {
            TitleLabel.text = ExlDataMgr.GetText(2000131);
        }
    }

    void Update()
    {
        string temp = InputUserName.value;
        // Newlines, '|' and spaces are removed before the text is measured.
        temp = temp.Replace("\n", string.Empty);
        temp = temp.Replace("|", string.Empty);
        temp = temp.Replace(" ", string.Empty);

        // Characters above code 255 count as two and all others as one. For example, "abc"
        // measures 3 and two CJK characters measure 4, so six such characters reach the limit of
        // 12.
        float length = 0;
        char[] c = temp.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            if (System.Convert.ToInt32(c[i]) > 255)
            {
                length = length + 2;
            }
            else
            {
                length++;
            }
        }

        if (length <= MaxInputNum)
        {
            text = temp;
            InputUserName.value = text;
        }
        else
        {
            // An edit over the limit is discarded and the previously accepted text is restored.
            InputUserName.value = text;
        }
        if (InputUserName.value.Length < MinInputNum)
        {
            BtnAll.isEnabled = false;
            ChangeBtnLabel.color = new Color(142.0f / 255, 142.0f / 255, 142.0f / 255);
            CanUseFlagSpr.SetActive(false);
            ClueOnLab.text = ExlDataMgr.GetText(1126);

        }
        else
        {
            // Remaining room shown in the clue, clamped at zero. For example, a length of 5 leaves
            // 12 - 5 = 7.
            int enterNum = MaxInputNum - (int)length;
            if (enterNum < 0)
            {
                enterNum = 0;
            }
            BtnAll.isEnabled = true;
            ChangeBtnLabel.color = Color.white;
            CanUseFlagSpr.SetActive(true);
            ClueOnLab.text = string.Format(ExlDataMgr.GetText(1127), enterNum);
        }
    }

    void CheckNameSuccess()
    {
        LittleLoading.Close();

		// Opens the item window that must be confirmed before the rename is sent. LookItemNum is
		// passed to it as the callback.
		ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0, 0);
		if (cb == null)
		{
			return;
	    }
        ((ItemSingle)cb).InitItemSingle(19, LookItemNum, null, ExlDataMgr.GetText(1128), 0, "Target");
    }

    void ChangeNameSuccess(string name)
    {
        LittleLoading.Close();
        // The role info gets the server-confirmed name before the panel closes and StrongholdUI is
        // told.
        Singleton<Game>.Instance.ClientRoleInfo.city_name = name;
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
        StrongholdUI.SendMessage("ChangeNameSuccess", name, SendMessageOptions.DontRequireReceiver);
    }

    void ClickChangeName()
    {
        // Shows the loading indicator with an argument of 3; GetInputValue closes it when the
        // UpdateForbid window reports back.
        LittleLoading.Open(3.0f);
		ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/UpdateForbid/UpdateForbid", 0);
        if (cb == null)
			return;
        ((UpdateForbid)cb).InitBool(InputUserName.value, GetInputValue);
    }

	void GetInputValue(UpdateForbid updateForbid)
	{
		updateForbid.CloseWindow();
		LittleLoading.Close();
		// When BackBool is true, no request is sent and only the message is pushed.
		if (updateForbid.BackBool)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127105, false, new object[0]);
		}
		else 
		{
			// The minimum length is checked again here. A name that is too short shows a
			// single-button message instead of sending a request.
			if (InputUserName.value != null && InputUserName.value.Length >= MinInputNum)
			{
				LittleLoading.Open(10.0f);
				GameSendMsg.C2SCheckName(InputUserName.value);
			}
			else 
			{
                MessageCase mc = new MessageCase();
                mc.ShowSingleBtn(ExlDataMgr.GetText(15));
			}
		}
	}

    void LookItemNum(object msg)
    {
        LittleLoading.Open(10.0f);
        // Sends the rename using the input value as it stands at confirmation.
        GameSendMsg.C2SChangeName(InputUserName.value);
    }

    public void ClickCloseBtn()
    {
		WorldUIMain.Instance.CloseUIWindow(0);
    }
}
