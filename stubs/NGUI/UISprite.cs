// Replaces the NGUI plug-in's sprite widgets (UIBasicSprite, UISprite, UITexture), UIAtlas and UISpriteData: they hold what the code sets.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	public Type type = Type.Simple;
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	// Takes the size of the source picture, if known.
	protected void PixelPerfect(int w, int h)
	{
		base.MakePixelPerfect();
		if (w > 0 && h > 0 && (type == Type.Simple || type == Type.Filled))
		{
			width = w;
			height = h;
		}
	}
}

public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public Texture texture;

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		return spriteList.Find(s => s.name == name);
	}
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;

	public override Texture mainTexture { get { return atlas != null ? atlas.texture : null; } set { } }

	public UISpriteData GetAtlasSprite() { return atlas != null ? atlas.GetSprite(spriteName) : null; }

	public override void MakePixelPerfect()
	{
		UISpriteData sd = GetAtlasSprite();
		// The size here is the sprite's own width and height; NGUI also adds the sprite's padding
		// and scales the result by the pixel size.
		if (sd != null) PixelPerfect(sd.width, sd.height);
		else base.MakePixelPerfect();
	}
}

public class UITexture : UIBasicSprite
{
	Texture mTexture;
	Vector4 mBorder;

	public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
	public override Vector4 border { get { return mBorder; } set { mBorder = value; } }

	public override void MakePixelPerfect()
	{
		if (mTexture != null) PixelPerfect(mTexture.width, mTexture.height);
		else base.MakePixelPerfect();
	}
}
