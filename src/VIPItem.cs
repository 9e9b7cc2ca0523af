/*
 * Shows a VIP level badge built from digit sprites. One-digit ids hide Num1 and show the digit in
 * Num2. Two-digit ids show one digit on each sprite, placed at x 55 and 75. Ids with more digits
 * leave the sprites unchanged. Every part is tinted white when the id is at most Unlock_Level, and
 * black otherwise.
 */
using System;
using UnityEngine;

public class VIPItem : MonoBehaviour
{
	private Vector3 Position1 = new Vector3(55f, 0f, 0f);

	private Vector3 Position2 = new Vector3(75f, 0f, 0f);

	public UISprite Num1;

	public UISprite Num2;

	public UISprite bgTexture;

	public UISprite sprite;

	[HideInInspector]
	public int ThisLevel;

	public void InitVIPItem(int id, int Unlock_Level)
	{
		this.ThisLevel = id;
		if (id.ToString().Length == 1)
		{
			this.Num2.spriteName = "TY_vip_" + this.ThisLevel;
			this.Num1.gameObject.SetActive(false);
		}
		else if (id.ToString().Length == 2)
		{
			// For id 12, Num1 gets "TY_vip_1" and Num2 gets "TY_vip_2".
			char[] digits = id.ToString().ToCharArray();
			if (digits[0].Equals('0'))
			{
				this.Num1.spriteName = "TY_vip_" + digits[0];
			}
			else
			{
				this.Num1.spriteName = "TY_vip_" + digits[0];
			}
			if (digits[1].Equals('0'))
			{
				this.Num2.spriteName = "TY_vip_" + digits[1];
			}
			else
			{
				this.Num2.spriteName = "TY_vip_" + digits[1];
			}
			this.Num1.gameObject.transform.localPosition = this.Position1;
			this.Num2.gameObject.transform.localPosition = this.Position2;
		}
		// The boundary is inclusive, so the level equal to Unlock_Level is shown white.
		if (id <= Unlock_Level)
		{
			this.Num1.color = Color.white;
			this.Num2.color = Color.white;
			this.bgTexture.color = Color.white;
			this.sprite.color = Color.white;
		}
		else
		{
			this.Num1.color = Color.black;
			this.Num2.color = Color.black;
			this.bgTexture.color = Color.black;
			this.sprite.color = Color.black;
		}
	}
}
