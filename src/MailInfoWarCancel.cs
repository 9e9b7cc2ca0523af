/*
 * Shows one cancelled-war mail: InitMailInfoWarCancel fills the labels and background texture from
 * an S2CMaillInfo. While the component is enabled it listens to the game's MailDeleteOnce event.
 * That handler closes the loading overlay and the top panel, then passes the deleted-ids message
 * to the MailUI object if one exists.
 */
using UnityEngine;
using net_pb;

public class MailInfoWarCancel : MonoBehaviour {
	public long MailId;

	//Component
	public UITexture MailTypeBgSpr;
	public UILabel Title;
	public UILabel BattleatLab;
	public UILabel SvNLab;
	public UILabel TimeLab;

	public UILabel MailDecLab;

	public UISprite SaveMailBtnSpr;

	private int MailMark;
	private int MailChildType;
	private S2CMaillInfo MailInfo = new S2CMaillInfo();

	#region MonoBehaviour

	void OnEnable(){
		// Subscribing here and removing the handler in OnDisable means only an enabled view reacts
		// to a delete reply.
		Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
	}
	void OnDisable(){
		Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
	}

	#endregion

	#region Init
	public void InitMailInfoWarCancel(S2CMaillInfo ays )
	{
		LittleLoading.Close ();
		MailInfo = ays;
		MailId = MailInfo.id;
		MailChildType = MailInfo.branch_type;
		//mail_title 
		string DecToSee = string.Format(ExlField_Mail.GetMailTypeName(MailChildType)
		                                , MailInfo.accessory.point.x
		                                , MailInfo.accessory.point.y);
		
		Title.text = ExlField_Mail.GetMailTitle(MailInfo.branch_type);
		// The table's type-name text is used as a format string, with the mail point's x and y as
		// its arguments {0} and {1}.
		BattleatLab.text = DecToSee;
		SvNLab.text = string.Empty;
		TimeLab.text = DateTimeExtend.ToTimeFormatString (MailInfo.time, false);
		
		string ImagePath = "Textures/MailInfoImage/" + ExlField_Mail.GetMailInfoImage(MailChildType);
		MailTypeBgSpr.mainTexture = GameAssetCache.LoadTexture(ImagePath);
		
		//save
		MailMark = MailInfo.mark;
		
	}
	#endregion
	void ClickDeleteMailBtn()
	{
	}
	#region S2C&C2S
	private void S2CMailDeleteOnceSuccess(PBLongs ays)
	{
		LittleLoading.Close ();
		WorldUIMain.Instance.CloseLastUIPanel (ClosePanelEnum.NO_CLOSE_EFFECT);
		
		// The MailUI is found by its instance name; if none is in the scene, the reply stops after
		// the panel is closed.
		GameObject go = GameObject.Find ("MailUI(Clone)");
		if (go == null) 
		{
			return;
		}
		go.GetComponent<MailUI> ().S2CMailDeleteOnceSuccess (ays);
	}
	#endregion		

}
