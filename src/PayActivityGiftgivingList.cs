/*
 * Holds a gift row's icon, name, from-name and value labels and present button, plus the
 * OnClickPresentGift handler.
 */
using UnityEngine;


public class PayActivityGiftgivingList : MonoBehaviour
{
	public void OnClickPresentGift()
	{
	}

	public UITexture GiftIcon;

	public UILabel GiftNameLabel;

	public UILabel GiftFromNameLab;

	public UILabel GiftValueLab;

	public UIButton PresentBtn;

	public UILabel PresentBtnLab;
}
