/*
 * Shows a guide bubble with text and a portrait, fading it in. On hide, it plays a sound, fades
 * out and destroys itself after 0.1 seconds. Every disable, including the one during destruction,
 * adds a new PowerUpUI under the center city UI.
 */
using UnityEngine;

public class WeakGuideFreshman : MonoBehaviour {
    public UILabel GuideDes;
    public UITexture Photo;
    /// <summary>
    /// Guards HideGuideOver so the object is destroyed at most once.
    /// </summary>
    private bool HideGuideOverEnd = false;

    public void InitWeakGuideFreshman(string des) {
        ShowGuide(des, "Textures/HeadIcons/XSYD-meinv02");
    }

    public void OnDisable() {
        UnityEngine.Object obj = GameAssetCache.LoadPrefab("Prefabs/PowerUp/PowerUpUI", false, true);
        GameObject newobj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj as GameObject);
    }

    private void ShowGuide(string des, string iconres = "Textures/HeadIcons/XSYD-meinv02") {
        HideGuideOverEnd = false;
        // The alpha and scale tweens are optional, and missing ones are skipped.
        TweenAlpha tweenalpha = this.gameObject.GetComponent<TweenAlpha>();
        if (null != tweenalpha) {
            tweenalpha.from = 0;
            tweenalpha.to = 1;
            tweenalpha.ResetToBeginning();
            tweenalpha.PlayForward();
        }
        TweenScale tweenscale = this.gameObject.GetComponentInChildren<TweenScale>();
        if (null != tweenscale) {
            tweenscale.ResetToBeginning();
            tweenscale.PlayForward();
        }
        this.GuideDes.text = des;
        if (null != this.Photo) {
            this.Photo.mainTexture = GameAssetCache.LoadTexture(iconres);
        }
    }

    public void HideGuide() {
        var tempClip = GameAssetCache.LoadAudioClip(2, null);
        if (tempClip != null)
            BackSoundMgr.Instance.SoundRes.PlayOneShot(tempClip);
        TweenAlpha tweenalpha = this.gameObject.GetComponent<TweenAlpha>();
        if (null != tweenalpha) {
            // If the alpha tween is still running, the call returns after the sound without
            // scheduling destruction.
            if (tweenalpha.enabled) {
                return;
            }
            tweenalpha.from = 1;
            tweenalpha.to = 0;
            tweenalpha.ResetToBeginning();
            tweenalpha.PlayForward();
        }
        // Destruction is scheduled even when there is no alpha tween.
        Invoke("HideGuideOver", 0.1f);
    }

    public void HideGuideOver() {
        if (HideGuideOverEnd) {
            return;
        }
        HideGuideOverEnd = true;
        Destroy(this.gameObject);
    }
}
