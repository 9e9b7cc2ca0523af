/*
 * Fills a material detail window: the icon texture and colour, plus three labels. Both init
 * methods share SetText. Every widget is optional, and an unassigned one is skipped.
 */
using UnityEngine;

/// <summary>
/// 材料说明窗口：图标、标题、名字、说明
/// </summary>
public class GemMateralInformation : ComponentBase
{
	public UITexture Icon;
	public UILabel TitleLabel;
	public UILabel NameLabel;
	public UILabel DesLabel;

	public void InitGemMateralInformation(Texture icon, string title, string name, string subTitle, string des, Color iconColor, int quality)
	{
		if (Icon != null)
		{
			Icon.mainTexture = icon;
			Icon.color = iconColor;
		}
		SetText(title, name, des);
	}

	public void Init(int materialId, string title, string name, string des, int quality)
	{
		if (Icon != null)
		{
			// The icon comes from the texture at the quality's path, so it shows the quality
			// rather than the material.
			Icon.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(quality));
		}
		SetText(title, name, des);
	}

	/// <summary>
	/// A null label is skipped, so prefabs without that label still work.
	/// </summary>
	void SetText(string title, string name, string des)
	{
		if (TitleLabel != null) TitleLabel.text = title;
		if (NameLabel != null) NameLabel.text = name;
		if (DesLabel != null) DesLabel.text = des;
	}
}
