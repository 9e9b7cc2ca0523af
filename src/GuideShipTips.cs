using UnityEngine;

/// <summary>
/// The text box on a guide's special object (DetailType SPECIALDEAL): the step's title and text.
/// </summary>
public class GuideShipTips : MonoBehaviour
{
	public UILabel TitleLab;

	public UILabel TextLab;

	public void InitGuideShipTips(ExlRow line)
	{
		if (TitleLab != null)
		{
			TitleLab.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_GuideDetail.Title).ToString());
		}
		if (TextLab != null)
		{
			TextLab.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_GuideDetail.Text).ToString());
		}
	}
}
