/*
 * Tints a progress bar's foreground sprite by blending across a list of colors according to the
 * bar's value, while keeping the sprite's own alpha.
 */
using UnityEngine;

public class VIPSetSliderColors : MonoBehaviour
{
	public UISprite sprite;

	public Color[] colors = new Color[]
	{
		Color.red,
		Color.yellow,
		Color.green
	};

	private UIProgressBar mBar;

	private void Start()
	{
		this.mBar = base.GetComponent<UIProgressBar>();
		if (this.sprite == null)
		{
			// With no sprite assigned, this uses the child named "Foreground".
			this.sprite = base.transform.Find("Foreground").GetComponent<UISprite>();
		}
		this.Update();
	}

	private void Update()
	{
		if (this.sprite == null || this.colors.Length == 0)
		{
			return;
		}
		float position = this.mBar.value;
		// Scales the value across the gaps between colors: with 3 colors, 0.75 becomes 1.5, giving
		// index 1 and a blend of 0.5, halfway from yellow to green.
		position *= this.colors.Length - 1;
		int lowerIndex = Mathf.FloorToInt(position);
		Color color = this.colors[0];
		// A value of 1 gives the last index exactly, and values above 1 clamp to the last color.
		// Negative values keep the first color.
		if (lowerIndex >= 0)
		{
			if (lowerIndex + 1 < this.colors.Length)
			{
				float blend = position - lowerIndex;
				color = Color.Lerp(this.colors[lowerIndex], this.colors[lowerIndex + 1], blend);
			}
			else if (lowerIndex < this.colors.Length)
			{
				color = this.colors[lowerIndex];
			}
			else
			{
				color = this.colors[this.colors.Length - 1];
			}
		}
		// Only the RGB channels change; the sprite's current alpha is kept.
		color.a = this.sprite.color.a;
		this.sprite.color = color;
	}
}
