// Replaces the NGUI plug-in's UILabel, UIFont and NGUIText: the label holds its text and style; with no font renderer, the printed size is measured as one font size per wide character and half of it per narrow one.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public int defaultSize = 16;
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	string mText = "";
	int mFontSize = 16;
	Overflow mOverflow = Overflow.ShrinkContent;

	public UIFont bitmapFont;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;

	public string text { get { return mText; } set { mText = value ?? ""; Fit(); } }
	public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Max(value, 1); Fit(); } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; Fit(); } }

	// Width and height the text takes when printed on lines of at most maxWidth (0: no limit).
	Vector2 Measure(int maxWidth)
	{
		string[] lines = StripSymbols(mText).Split('\n');
		float w = 0f;
		int count = 0;
		foreach (string line in lines)
		{
			float x = 0f;
			int wraps = 1;
			foreach (char c in line)
			{
				float cw = c < 0x80 ? mFontSize * 0.5f : mFontSize;
				if (maxWidth > 0 && x + cw > maxWidth && x > 0f) { w = Mathf.Max(w, x); x = 0f; wraps++; }
				x += cw;
			}
			w = Mathf.Max(w, x);
			count += wraps;
		}
		return new Vector2(Mathf.Ceil(w), count * mFontSize);
	}

	// Drops NGUI's inline [rrggbb], [-], [b] ... markup from the measured text.
	static string StripSymbols(string text)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			int end = text[i] == '[' ? text.IndexOf(']', i) : -1;
			if (end > i && end - i <= 9) { i = end; continue; }
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	// Labels that resize take the size of their text.
	void Fit()
	{
		if (mOverflow == Overflow.ResizeFreely)
		{
			Vector2 s = Measure(0);
			width = Mathf.RoundToInt(s.x);
			height = Mathf.RoundToInt(s.y);
		}
		else if (mOverflow == Overflow.ResizeHeight) height = Mathf.RoundToInt(Measure(width).y);
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Fit();
	}
}
