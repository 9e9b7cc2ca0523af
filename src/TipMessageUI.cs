/*
 * Animates one tip popup. InitTipMessage fills the labels, background and icon from
 * TipMessageMgr's values and starts a fade-in, after which Update runs a two-second countdown
 * before a fade-out. Each fade's finish is routed through a two-entry delegate list. HideMessage2
 * can be reached by the end of the fade-out, by a two-second Invoke started with the fade-in, or
 * by a click. It hides the object, clears TipMessageMgr.SingleAddValue and asks the manager for
 * the next queued tip.
 */
using System.Collections.Generic;
using UnityEngine;

public class TipMessageUI : MonoBehaviour
{
    /// <summary>
    /// Seconds left at full visibility; it counts down only while bol is true and is reset to 2 in
    /// HideMessage2 for the next tip.
    /// </summary>
    float KEEPTIME = 2f;

    public UILabel TitleLab;
    public UILabel DescLab;
    public UITexture IconImgTex;
    public UISprite IconImgSpr;

    public UITexture TipTex;
    public UISprite TipSpr;

    /// <summary>
    /// Set when the fade-in finishes, which starts the countdown in Update.
    /// </summary>
    bool bol;
    
    bool Poop;

    float Delay = 0.3f;

    TweenAlpha TA;

    /// <summary>
    /// Rebuilt on every ShowMessage: [0] runs ShowMessage2 after the fade-in and [1] runs
    /// HideMessage2 after the fade-out.
    /// </summary>
    List<EventDelegate> tweenEvtList;

    void OnEnable()
    {
        if (TA == null)
        {
            TA = gameObject.GetComponent<TweenAlpha>();
        }
    }

    /// <summary>
    /// Any deactivation, including ClearOtherBox_bw in the manager, lets the manager start another
    /// tip.
    /// </summary>
    void OnDisable()
    {
        TipMessageMgr.SingleAddValue = false;
    }

    public void onClicks()
    {

        HideMessage2();
    }

    void Update()
    {
        if (bol)
        {
            KEEPTIME -= Time.deltaTime;
            if (KEEPTIME < 0f)
            {
                // bol is cleared first so the fade-out is started only once per countdown.
                bol = false;
                HideMessage();
            }
        }
    }

    public void delTip()
    {
    }

    public void InitTipMessageTop(string msg)
    {
        DescLab.text = msg;
    }
    /// <summary>
    /// Plays the Cue row's Music clip unless it is "-1", then hides all four visuals before picking
    /// which to show. IconQuality above 0 selects the quality sprite background, otherwise the
    /// texture background is shown. IconType 0 branches on ResType: 0 gives a texture, 1 a sprite
    /// name, and any other value a texture whose path depends on type. Other IconTypes load img as
    /// a texture.
    /// </summary>
    public void InitTipMessage(int tipId, string title, string msg, string img, string quaimg, int type, ExlRow Tipline)
    {
        ShowMessage();
        // With no Cue row, no sound is played.
        string musicName = Tipline != null ? Tipline.GetRowField(ExlField_Cue.Music).ToString() : "-1";
        if(musicName != "-1")
        {
            AudioClip a = Resources.Load(musicName) as AudioClip;
            BackSoundMgr.Instance.SoundRes.PlayOneShot(a);
        }
        IconImgSpr.gameObject.SetActive(false);
        IconImgTex.gameObject.SetActive(false);
        TipTex.gameObject.SetActive(false);
        TipSpr.gameObject.SetActive(false);
        TitleLab.text = title;

        DescLab.text = msg;

        if (Tipline != null)
        {
            int c = (int)Tipline.GetRowField(ExlField_Cue.IconType);
            int d = (int)Tipline.GetRowField(ExlField_Cue.ResType);
            int e = (int)Tipline.GetRowField(ExlField_Cue.IconQuality);

            if (e > 0)
            {
                TipTex.gameObject.SetActive(false);
                TipSpr.gameObject.SetActive(true);
                TipSpr.spriteName = GameAssetCache.GetQualityTipBg(e);
            }
            else
            {
                TipTex.gameObject.SetActive(true);
                TipSpr.gameObject.SetActive(false);
            }

            if (c == 0)
            {
                string imgUrl = string.Empty;
                if (d == 0)
                {
                    IconImgTex.gameObject.SetActive(true);
                    IconImgSpr.gameObject.SetActive(false);
                    IconImgTex.mainTexture = GameAssetCache.LoadTexture(img, true, true, true);
                }
                else if (d == 1)
                {
                    IconImgTex.gameObject.SetActive(false);
                    IconImgSpr.gameObject.SetActive(true);
                    IconImgSpr.spriteName = img;
                }
                else
                {
                    IconImgTex.gameObject.SetActive(true);
                    IconImgSpr.gameObject.SetActive(false);
                    // Types 4, 5 and 7 get the academy icon folder prefixed; types not listed
                    // leave the path empty.
                    if (type == 0 || type == 2 || type == 3|| type == 6 || type == 8 || type == 9 || type == 10)
                    {
                        imgUrl = img;
                    }
                    else if (type == 1)
                    {
                        imgUrl = img;
                    }
                    else if (type == 4 || type == 5 || type == 7)
                    {
                        imgUrl = "Textures/City/AcademyIcons/" + img;
                    }
                    IconImgTex.mainTexture = GameAssetCache.LoadTexture(imgUrl, true, true, true);
                }
            }
            else
            {
                if (c == 11)
                {
                    if (Tipline != null)
                    {
                        // tipId is the quest id here, because Show replaces TipId for IconType 11.
                        ExlRow exlRow = ExlDataMgr.EmpireQuest.GetRowById(tipId);
                        int quaIcon = (int)exlRow.GetRowField(ExlField_EmpireQuest.Quest_Qua);
                        if (quaIcon > 0)
                        {
                            TipSpr.gameObject.SetActive(true);
                            TipTex.gameObject.SetActive(false);
                            TipSpr.spriteName = GameAssetCache.GetQualityTipBg(quaIcon);
                        }
                    }
                }
                else if (c == 10 || c == 1 || c == 12 || c == 7)
                {
                    // These types show the quality sprite name that Show prepared in quaimg.
                    TipSpr.gameObject.SetActive(true);
                    TipTex.gameObject.SetActive(false);
                    TipSpr.spriteName = quaimg;
                }

                string url = string.Empty;

                url = img;

                IconImgSpr.gameObject.SetActive(false);
                IconImgTex.gameObject.SetActive(true);

                if (!string.IsNullOrEmpty(url))
                {
                    IconImgTex.mainTexture = GameAssetCache.LoadTexture(url, true, true, true);
                }
            }
        }
    }

    void ShowMessage()
    {
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(ShowMessage2));
        tweenEvtList.Add(new EventDelegate(HideMessage2));

        if (TA == null)
        {
            TA = gameObject.GetComponent<TweenAlpha>();
        }

        // HideMessage2 cancels this timer, so it cannot end the next tip as well.
        Invoke("HideMessage2", 2f);
        if (TA != null)
        {
            TA.from = 0f;
            TA.to = 1f;
            TA.duration = Delay;
            // SetOnFinished replaces earlier finish callbacks, so only the fade-in handler runs.
            TA.SetOnFinished(tweenEvtList[0]);

            TA.ResetToBeginning();
            TA.Play();
        }
    }
    void ShowMessage2()
    {
        // Removing the handler keeps it from running again when the same tween is reused for the
        // fade-out.
        TA.RemoveOnFinished(tweenEvtList[0]);
        bol = true;
    }
    void HideMessage()
    {
        if (TA == null)
        {
            TA = gameObject.GetComponent<TweenAlpha>();
        }
        if (TA != null)
        {
            TA.from = 1f;
            TA.to = 0f;
            TA.duration = Delay;
            TA.SetOnFinished(tweenEvtList[1]);
            TA.ResetToBeginning();
            TA.Play();
        }
    }
    /// <summary>
    /// Resets the countdown, hides the popup and lets the manager drop the finished tip and show
    /// the next one.
    /// </summary>
    void HideMessage2()
    {
        CancelInvoke("HideMessage2");
        TA.RemoveOnFinished(tweenEvtList[1]);
        KEEPTIME = 2f;
        gameObject.SetActive(false);
        TipMessageMgr.SingleAddValue = false;
        Singleton<TipMessageMgr>.Instance.OnTipsDestroy();
    }
}
