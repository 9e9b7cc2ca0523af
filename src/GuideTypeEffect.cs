using UnityEngine;

/// <summary>
/// The effect under a guide's special object: as many effect marks as the step's EffectNum are
/// shown, the others hidden.
/// </summary>
public class GuideTypeEffect : MonoBehaviour
{
	public GameObject[] Effects;

	public int EffectNum;

	public void InitGuideTypeEffect(ExlRow line)
	{
		EffectNum = (int)line.GetRowField(ExlField_GuideDetail.EffectNum);
		if (Effects == null)
		{
			return;
		}
		for (int i = 0; i < Effects.Length; i++)
		{
			Effects[i].SetActive(i < EffectNum);
		}
	}
}
