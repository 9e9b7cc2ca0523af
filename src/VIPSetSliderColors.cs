using UnityEngine;

/// <summary>
/// Tints the progress bar's foreground by blending between the colours as the value rises.
/// </summary>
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
			this.sprite = base.transform.Find("Foreground").GetComponent<UISprite>();
		}
		// Runs once at start so the colour is right before the first frame.
		this.Update();
	}

	private void Update()
	{
		if (this.sprite == null || this.colors.Length == 0)
		{
			return;
		}
		float num = this.mBar.value;
		// Maps a value from 0 to 1 onto the colour index, so 0.75 with three colours gives 1.5,
		// halfway from yellow to green.
		num *= this.colors.Length - 1;
		int num2 = Mathf.FloorToInt(num);
		Color color = this.colors[0];
		if (num2 >= 0)
		{
			if (num2 + 1 < this.colors.Length)
			{
				float num3 = num - num2;
				color = Color.Lerp(this.colors[num2], this.colors[num2 + 1], num3);
			}
			else if (num2 < this.colors.Length)
			{
				color = this.colors[num2];
			}
			else
			{
				color = this.colors[this.colors.Length - 1];
			}
		}
		// Keeps the sprite's own alpha so fades set elsewhere are not overwritten.
		color.a = this.sprite.color.a;
		this.sprite.color = color;
	}
}
