using UnityEngine;

/// <summary>
/// One pooled pop of BufferEffectUI: the prefab instance it was made from (Name) and the parts
/// the pop sets (animation, icon sprite or texture), and whether it is in use.
/// </summary>
public class BufferEffectUIItem
{
	public string Name;

	public GameObject gameObject;

	public UIAnimationCtrl AnimCtrl;

	public UITexture TextureIcon;

	public UISprite SpriteIcon;

	public UISpriteAnimation SpriteAnimation;

	public Vector3 InitPos;

	public bool IsActive;

	public int Width;
}
