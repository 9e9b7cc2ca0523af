/*
 * Styles a list row by alternating background sprites by index and by recoloring its labels for a
 * highlighted or a title state.
 */
using UnityEngine;

public class CommonInfoList : MonoBehaviour
{
	[SerializeField]
	public UISprite Bg;

	[SerializeField]
	public GameObject ChangedBg;

	private Color GrayBlue = new Color(0.7294118f, 0.7921569f, 0.9019608f, 1f);

	private Color LightBlue = new Color(0.5176471f, 0.972549f, 1f, 1f);

	private string A0 = "a0";

	private string BgStr = "TY_wenzidi1";

	public void Init(int index)
	{
		if (index < 0)
		{
			return;
		}
		// Even indexes use BgStr and odd ones use A0. A negative index leaves the sprite
		// unchanged.
		if (index % 2 == 0)
		{
			this.Bg.spriteName = this.BgStr;
		}
		else
		{
			this.Bg.spriteName = this.A0;
		}
	}

	public void ChangBg()
	{
		// Only labels under active objects are found, so labels enabled later keep their color.
		UILabel[] componentsInChildren = base.gameObject.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].color = this.LightBlue;
		}
		this.ChangedBg.SetActive(true);
		this.Bg.gameObject.SetActive(false);
	}

	public void SetTitleColor()
	{
		UILabel[] componentsInChildren = base.gameObject.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].color = this.GrayBlue;
		}
	}
}
