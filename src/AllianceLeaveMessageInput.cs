/*
 * Input panel for writing an alliance comment, limited to a weighted length of 120. Every frame it
 * strips line breaks and '|' from the text, then weighs each character: codes above 255 count 2,
 * all others count 1. Above 120 it drops the last character; otherwise it shows the count as
 * "n/120". Send posts the text for the alliance id given through InitInfo and shows a loading
 * indicator. The post-success event then closes the indicator and this panel.
 */
using UnityEngine;
using net_pb;

public class AllianceLeaveMessageInput : ComponentBase
{
    public UIInput LeaveMessageInput;
    public UILabel LabNum;
	
	public long AllianceId;
	public GameObject ALeaveMessageObj;
	
	// Use this for initialization
	private void Awake ()
    {	
		// Adds a small title prefab as a child and sets its text from text id 117.
		GameObject tmpgo = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall",false,true) as GameObject;
		GameObject tmp = NGUITools.AddChild(gameObject,tmpgo);
		tmp.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(117),0,false);
	}
	
	void OnEnable()
	{
        // Paired with the removal in OnDisable, so only an enabled input panel reacts to a
        // successful post.
        Game.Instance.AlliancePostCommentSuccess += PostCommentUpdate;
	}
	
	void OnDisable()
	{
        Game.Instance.AlliancePostCommentSuccess -= PostCommentUpdate;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Stripping runs before counting, so pasted text loses these characters before it is
        // weighed.
        LeaveMessageInput.value = LeaveMessageInput.value.Replace("\n", string.Empty);
        LeaveMessageInput.value = LeaveMessageInput.value.Replace("|", string.Empty);
        int m_caclcnum = 0;
        char[] chArr = LeaveMessageInput.value.ToCharArray();
        for (int i = 0; i < chArr.Length; ++i)
        {
            // Example: "ab" followed by one character with a code above 255 weighs 1+1+2 = 4 and
            // shows "4/120".
            if (System.Convert.ToInt32(chArr[i]) > 255)
            {
                m_caclcnum += 2;
            }
            else
            {
                m_caclcnum += 1;
            }
        }
        if (m_caclcnum > 120)
        {
            // Only one character goes per frame, so an over-long paste shrinks over several
            // frames. The counter label is not updated while the weight is above 120.
            LeaveMessageInput.value = LeaveMessageInput.value.Substring(0,LeaveMessageInput.value.Length-1);
        }
        else
        {
            LabNum.text = m_caclcnum.ToString() + "/120";
        }

    }

	/// <summary>
	/// Must be called after the panel opens, because AllianceId is what ClickMessageBtnBtn posts
	/// against.
	/// </summary>
	public void InitInfo(long AId,GameObject obj)
	{
		AllianceId = AId;
		ALeaveMessageObj = obj;
	}

    void PostCommentUpdate(PBAllianceComment comment)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }
	
	void ClickMessageBtnBtn()
	{
		// An empty text sends nothing and shows no loading indicator.
		if (LeaveMessageInput.value != string.Empty)
		{
			GameSendMsg.AlliancePostComment(AllianceId.ToString(),LeaveMessageInput.value);
            LittleLoading.Open(10f);
		}	
	}
	void ClickCancelBtn()
	{
		LeaveMessageInput.value = string.Empty;
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
	}
	
}
