/*
 * Plain data for one tip: text, images, type, table row and object.
 */
using UnityEngine;

public class TipMessage
{
	public int TipId;

	public string TipTitle;

	public string TipDesc;

	public string TipIconImg;

	public string TipQuaImg;

	public int TipType;

	public ExlRow TipTipline;

	public GameObject NoticeObj;
}
