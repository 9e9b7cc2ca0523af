/*
 * Runs a guide dialog panel that shows a portrait, a title and text from a GuideDetail table row.
 * InitGuide stores the row and splits its translated text on '#' into segments. Enabling the
 * object clears the text; 0.2 s later PlayTweenOver plays the start sound and shows the first
 * segment, so InitGuide must run before that delay ends. Each ClickDown shows the next segment.
 * After the last segment it either ends the guide step and advances the freshman guide manager, or
 * hides the panel when the row's Next field names a row of the same guide. Hide plays the row's
 * end sound, and DestroyMM deactivates the object 0.1 s later.
 */
using UnityEngine;
using System;

public class FreshmanGuide : MonoBehaviour {

    public GameObject All;
    public TweenAlpha TA;

    public UITexture photo;
    public UILabel title;
    public UILabel Des;
    public UISprite Bg;
    public GameObject SpriteAll;
    public TweenScale TS;
    public UIAnimationCtrl AnimationCtrl;
    public GameObject MoreText;
    public UISprite Marker;
    /// <summary>
    /// Row set by InitGuide, read later by PlayTweenOver, ShowDes, Hide and ClickDown.
    /// </summary>
    ExlRow thisline;
    TypewriterEffect twe;
    /// <summary>
    /// Gates ClickDown. It is false from OnEnable until the first segment is shown, and false again
    /// from Hide until DestroyMM runs.
    /// </summary>
    bool PlayTypeOver = false;
    /// <summary>
    /// Holds up to ten segments. Slots beyond AllDesCount may still hold text from an earlier row,
    /// but ClickDown only reads indices below AllDesCount.
    /// </summary>
    string[] AllDes = new string[10];
    public GameObject Heidi;
    bool HaveBlock = false;
    bool SendForNest = false;
    int AllDesCount;
    int ThisDesCount;

	void Awake () 
    {
        MoreText.SetActive(false);
        twe = Des.gameObject.GetComponent<TypewriterEffect>();
        AnimationCtrl.SetDepth(50);
        // Typing speed comes from config argument 45. The typewriter starts disabled below, so
        // text appears at once through ShowDes.
        twe.charsPerSecond = int.Parse(ExlField_GameConfig.GetArg1(45).ToString());
        int level = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        // The blocking overlay Heidi is shown while the base building level is below the threshold
        // in config argument 124.
        if (level < int.Parse(ExlField_GameConfig.GetArg1(124)))
        {
            HaveBlock = true;
        }
        else
        {
            HaveBlock = false;
        }
        Heidi.SetActive(HaveBlock);
        twe.enabled = false;
	}

    void OnEnable()
    {
        PlayTypeOver = false;
        // Marks the guide portrait as showing until DestroyMM clears the flag.
        UIGuideMgr.Instance.isShowMM = true;
        PlayTween();
    }

    public void FinishType()
    {
        for (int i = 0; i < AllDes.Length; i++)
        {
            if (Des.text.ToString().Trim() == "")
            {
                break;
            }
            if (AllDes[i] != null && AllDes[i] != "" && AllDes[i + 1] != null && AllDes[i + 1] != "" && AllDes[i + 2] == null)
            {
                
            }

        }

        // MoreText is shown only while clicks are accepted.
        MoreText.SetActive(PlayTypeOver);
    }

    void Start()
    {
    }

	// Update is called once per frame
	void Update ()
    {
        SetBgHight();
	}

    void SetBgHight()
    {
        // Example: a Des height of 200 sets Bg to 245. Any height up to 120 uses the fixed 169, so
        // the background never shrinks below it.
        if (Des.height > 120)
        {
            if (Bg.height != Des.height + 45)
            {
                Bg.height = Des.height + 45;
            }
        }
        else
        {
            if (Bg.height != 169)
            {
                Bg.height = 169;
            }
        }
    }

    public void Show()
    {

    }


    public void Hide(bool send = true)
    {
        // A second Hide while the panel is already inactive does nothing and plays no sound.
        if (!this.gameObject.activeSelf)
            return;

        GameDebug.Log("开始隐藏半身像");
        string songname = thisline.GetRowField(ExlField_GuideDetail.OverSound).ToString();
        // An OverSound value of "0" means the row has no end sound.
        if (songname != "0")
        {
            AudioClip temp = GameAssetCache.LoadAudioClip(songname, ExlField_FunctionSound.GetSoundLanguage(songname), null);
            if (temp != null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(temp);
            }
        }

        PlayTypeOver = false;
        // Stored so DestroyMM knows whether to trigger the following guide step.
        SendForNest =send;

        // The deactivation is delayed 0.1 s. PlayTypeOver stays false meanwhile, so clicks in that
        // window are ignored.
        Invoke("DestroyMM", 0.1f);

    }
    public void DestroyMM()
    {
        PlayTypeOver = true;
        GameDebug.Log("隐藏半身像"); 
        UIGuideMgr.Instance.isShowMM = false;

        // Guide 13 outside the world view takes precedence and skips the SendForNest branch.
        if (UIGuideMgr.Instance.GuideId == 13 && !WorldUIMain.Instance.isInWorld)//出征宝藏第一次返回发送引导
        {
            UIGuideMgr.Instance.judgeType(13, 80);//战斗画面结束时触发发送一个宝藏进行战斗讲解
        }
        else if (SendForNest)
        {
            SendForNest = false;
            Game.C2CGuide();   //连续点击触发后续引导     
        }
        this.gameObject.SetActive(false);
    }

    void PlayTween()
    {
        Des.text = " ";
        // The first segment appears 0.2 s after enabling, through PlayTweenOver.
        Invoke("PlayTweenOver", 0.2f);
    }

    //获取半身像表的对话信息
    public void InitGuide(ExlRow line)
    {
        thisline = line;
        ShowMM(line);
    }

   void ShowDes(string text)
    {
        Des.text = text;
        MoreText.SetActive(false);
        ExlField_GuideDetail.PlaySpeak(thisline, ThisDesCount);
    }

    void ShowMM(ExlRow line)
    {
        // && binds tighter than ||, so the panel moves to -250 for row 66 of guide 11, or for any
        // row of guide 1.
        if ((int)line.GetRowField(ExlField_GuideDetail.ID) == 66 && (int)line.GetRowField(ExlField_GuideDetail.Guide) == 11 || (int)line.GetRowField(ExlField_GuideDetail.Guide) == 1)
        {
            All.transform.localPosition = new Vector3(0, -250, 0);
        }
        else
        {
            All.transform.localPosition = Vector3.zero;
        }

        string speaker = line.GetRowField(ExlField_GuideDetail.BodyRes).ToString();
        // Kept in a field so DownLoadAssetCallback can tell whether a finished download is the
        // current portrait.
        icon = "Textures/HeadIcons/" + speaker;
        photo.mainTexture = GameAssetCache.LoadTexture(icon, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        photo.MakePixelPerfect();
        title.text = line.GetRowField(ExlField_GuideDetail.Title).ToString();
        string des = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_GuideDetail.Text).ToString());
        // Example: "A#B#C" gives three segments and AllDesCount 3.
        string[] DesAll = des.Split('#');
        for (int i = 0; i < DesAll.Length; i++)
        {
            AllDes[i] = DesAll[i];
        }
        ThisDesCount = 0;
        AllDesCount = DesAll.Length;
    }

    string icon;
    public void PlayTweenOver()
    {
        //play dialog
        string test = thisline.GetRowField(ExlField_GuideDetail.StartSound).ToString();
        if (test != "0")
        {
            AudioClip Clip = null;
            Clip = GameAssetCache.LoadAudioClip(test, ExlField_FunctionSound.GetSoundLanguage(test), null);
            if (Clip != null)
                BackSoundMgr.Instance.SoundRes.PlayOneShot(Clip);

        }
        PlayTweenOver2();
    }

    void SetMarker()
    {
        if (Marker.enabled)
        {
            Marker.enabled = false;
        }
        else
        {
            Marker.enabled = true;
        }
    }


    public void PlayTweenOver2()
    {
        PlayTypeOver = true;
        ThisDesCount = 0;
        // Always restarts from segment 0 and opens clicks.
        ShowDes(AllDes[ThisDesCount]);
        
    }
    void DownLoadAssetCallback(string assetName)
    {
        // The name match ignores case. Downloads for other assets, or for a portrait replaced
        // since the request, are ignored.
        if (!string.IsNullOrEmpty(assetName) && icon.ToLower() == assetName.ToLower())
        {
            photo.mainTexture = GameAssetCache.LoadTexture(icon, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
    }

    public void ClickDown()
    {
        if (!PlayTypeOver)
            return;

        // With AllDesCount 3, the first two clicks show segments 1 and 2, and the third click
        // reaches the end branch.
        ThisDesCount++;
        if (ThisDesCount < AllDesCount)
        {
            ShowDes(AllDes[ThisDesCount]);
        }
        else
        {
            int next = (int)thisline.GetRowField(ExlField_GuideDetail.Next);
            // -1 in Next ends this guide step.
            if (next == -1)           //表格中点击会继续战斗就直接发送否则在引导界面
            {
                if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 11)
                {
                    // For guide 11 the army is sent only when ISGuideforExit allows it.
                    if(UIGuideMgr.Instance.ISGuideforExit())
                    UIGuideMgr.Instance.SendArmy();

                }

                UIGuideMgr uimgr = UIGuideMgr.Instance.GetComponent<UIGuideMgr>();
                UIGuideMgr.Instance.Box.SetActive(false);

                UIGuideMgr.Instance.settype(false);
                Hide();

                // Records this guide as done before judging the next type and releasing the cached
                // level-up guide.
                Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
                Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
                Game.FreshmanGuideMgr.pushOutLevelup();//把缓存中的升级引导拿出来

            }
            else
            {
                int id = (int)thisline.GetRowField(ExlField_GuideDetail.Guide);
                // Hides the panel if any row of the same guide has the ID given in Next.
                for (int i = 0; i < ExlDataMgr.GuideDetail.GetRowCount(); i++)
                {
                    ExlRow temp = ExlDataMgr.GuideDetail.GetRowByIndex(i);
                    if (temp != null)
                    {
                        if ((int)temp.GetRowField(ExlField_GuideDetail.Guide) == id)
                        {
                            if ((int)temp.GetRowField(ExlField_GuideDetail.ID) == next)
                            {
                                Hide();

                            }
                        }
                    }
                }
            }
        }
    }
}
