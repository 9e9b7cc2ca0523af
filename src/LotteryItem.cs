using UnityEngine;
using net_pb;

/// <summary>
/// One slot of the lottery wheel: its prize (an item, or a chest that opens the box panel) and the
/// lights that run round the wheel while it turns.
/// </summary>
public class LotteryItem : MonoBehaviour
{
	public UITexture Icon;
	public UITexture IconBg;
	public UILabel NumLabel;
	public GameObject Check;
	public GameObject Light;
	public GameObject Light2;
	public GameObject Light3;

	public int Line;
	public S2CTunTable Info;

	public bool IsBox
	{
		get { return Info != null && Info.ifchest != 0; }
	}

	public void Init(int line, S2CTunTable info)
	{
		Line = line;
		Info = info;
		if (Icon != null && !IsBox)
		{
			Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.TryToGetItemRes(info.itemId));
		}
		if (NumLabel != null)
		{
			NumLabel.text = IsBox ? string.Empty : info.commonNum.ToString();
		}
		SetCheck(false);
		SetLight(false);
		SetLight2(false);
		SetLight3(false);
	}

	public void SetCheck(bool on)
	{
		Show(Check, on);
	}

	public void SetLight(bool on)
	{
		Show(Light, on);
	}

	public void SetLight2(bool on)
	{
		Show(Light2, on);
	}

	public void SetLight3(bool on)
	{
		Show(Light3, on);
	}

	static void Show(GameObject obj, bool on)
	{
		if (obj != null)
		{
			obj.SetActive(on);
		}
	}
}
