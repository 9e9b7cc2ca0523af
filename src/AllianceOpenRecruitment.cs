/*
 * Shows the alliance's recruitment state and lets the player toggle it. Enabling the panel draws
 * the texts and subscribes to the recruit-change event. A click opens a loading indicator and
 * sends operation 8 to the server. The success event then redraws the panel and closes the
 * indicator.
 */
using UnityEngine;

public class AllianceOpenRecruitment : MonoBehaviour
{
	public UILabel Dec;
	public UILabel StateDec;
	public UILabel BtnLab;

	private void Awake()
	{
		CommonUITitleSmall comTitle = transform.gameObject.GetComponentInChildren<CommonUITitleSmall> ();
		comTitle.Init (ExlDataMgr.GetText (162));
	}

	private void OnEnable()
	{
        InitAllianceOpenRecruitment();
		Singleton<Game>.Instance.AllianceChangeRecruitSuccess += InitAllianceOpenRecruitment;
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.AllianceChangeRecruitSuccess -= InitAllianceOpenRecruitment;
	}

	private void Update () {
		
	}

	private void InitAllianceOpenRecruitment()
	{
		LittleLoading.Close ();

		Dec.text = ExlDataMgr.GetText (69).ToString();

		// A recruit_state of 0 selects one pair of state and button texts, and any other value
		// selects the other pair.
		if (Game.AlliancesMgr.AllianceInfo.recruit_state == 0) {	
			StateDec.text = ExlDataMgr.GetText (70).ToString () + ExlDataMgr.GetText (163);
			BtnLab.text = ExlDataMgr.GetText (166);
		} else {
			StateDec.text = ExlDataMgr.GetText (70).ToString () + ExlDataMgr.GetText (164);
			BtnLab.text = ExlDataMgr.GetText (165);
		}
	}

	private void ClickChangeRecruitment()
	{
		LittleLoading.Open (10);
		GameSendMsg.C2SAllianceOperate (8, 0, string.Empty, string.Empty, null, string.Empty, null);
	}
}
