using UnityEngine;

/// <summary>
/// One burst of collected resources: its icons (GetResEffectItem) start around a point and fly to
/// the top bar. The control hides itself when all its icons have arrived, and GetResourceNumEffect
/// then uses it again.
/// </summary>
public class GetResEffectControl : MonoBehaviour
{
	public GetResEffectItem[] Items;

	/// <summary>Local position of the top bar's resource icon, where the icons fly to.</summary>
	public Vector3 ToPos;

	public float TPDuration = 0.8f;

	public Vector3 FromScale = Vector3.one;

	public Vector3 ToScale = Vector3.one;

	public float TSDuration = 0.8f;

	/// <summary>How far apart the icons start, in world units.</summary>
	public float Spread = 0.05f;

	public int GetResState = -1;

	private bool _Flying = false;

	public void InitEffect(int buildType, Vector3 fromPos, int getResState)
	{
		GetResState = getResState;
		SetControlActive(true);
		if (Items == null)
		{
			return;
		}
		GetResEffectStruct item = new GetResEffectStruct();
		item.ToPos = ToPos;
		item.TPDuration = TPDuration;
		item.FromScale = FromScale;
		item.ToScale = ToScale;
		item.TSDuration = TSDuration;
		for (int i = 0; i < Items.Length; i++)
		{
			float offset = (i - (Items.Length - 1) * 0.5f) * Spread;
			Items[i].InitPos(buildType, fromPos + new Vector3(offset, offset * 0.5f, 0f));
			Items[i].InitTween(item);
			Items[i].BeginMove();
		}
		_Flying = true;
	}

	public void SetControlActive(bool active)
	{
		if (gameObject.activeSelf != active)
		{
			gameObject.SetActive(active);
		}
	}

	void Update()
	{
		if (!_Flying || Items == null)
		{
			return;
		}
		for (int i = 0; i < Items.Length; i++)
		{
			if (Items[i] != null && Items[i].gameObject.activeSelf)
			{
				return;
			}
		}
		_Flying = false;
		SetControlActive(false);
	}
}
