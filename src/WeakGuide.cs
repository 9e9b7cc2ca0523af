/*
 * Sizes a guide overlay from a table row, keeps its panel at a minimum depth and switches its
 * effects.
 */
using UnityEngine;

public class WeakGuide : MonoBehaviour {
    public UITexture Toushi;
    public GameObject[] Effect;
    public UIPanel WeakGuidepanel;
    public GameObject WeakGuideEffect;
	public void InitWeakGuide(ExlRow Line) {
        // Scale fields are multiplied by 100 and truncated, so an Xscale of 2.5 gives a width of
        // 250.
        Toushi.width = (int)((float)Line.GetRowField(ExlField_WeakGuide.Xscale) * 100);
        Toushi.height = (int)((float)Line.GetRowField(ExlField_WeakGuide.Yscale) * 100);
        // Raises the panel depth to at least 334; deeper panels keep their own depth.
        if (null != WeakGuidepanel && WeakGuidepanel.depth <= 334)
        {
            WeakGuidepanel.depth = 334;
        }
    }

    public void SetWeakGuideEffect(bool temp)
    {
        if (WeakGuideEffect != null)
        {
            WeakGuideEffect.SetActive(temp);
        }
    }

    void ShowEffect(int id) {
        // Activates only the effect at index id and hides the others, skipping null slots. An id
        // outside the array hides them all.
        for (int i = 0; i < Effect.LongLength; i++)
        {
            if (Effect[i] != null) {
                if (id == i) {
                    Effect[i].SetActive(true);
                } else {
                    Effect[i].SetActive(false);
                }
            }
        }
    }
}
