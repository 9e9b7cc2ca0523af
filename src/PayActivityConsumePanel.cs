using UnityEngine;

/// <summary>
/// The consume pay activity panel (type 2 of PayActivityPanel): the PromotePay row and event it
/// shows, and the countdown that PayMgr ticks (ConsumeCDTime).
/// </summary>
public class PayActivityConsumePanel : MonoBehaviour
{
	public UILabel TimeLabel;

	public int PromotePayId;
	public ExlRow Line;
	public PromotePayEvent PayEvent;
	public long CDTime;

	private static PayActivityConsumePanel _instance;
	public static PayActivityConsumePanel Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	public void Init(int promotePayId, ExlRow line, PromotePayEvent tempPay)
	{
		gameObject.SetActive(true);
		PromotePayId = promotePayId;
		Line = line;
		PayEvent = tempPay;
		UpdateTime(Game.PayMsg.ConsumeCDTime);
	}

	public void UpdateTime(long time)
	{
		CDTime = time;
		if (TimeLabel != null && time > 0)
		{
			TimeLabel.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)time);
		}
	}

	public void resetPanel()
	{
		gameObject.SetActive(false);
	}
}
