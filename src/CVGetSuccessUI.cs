/*
 * Shows a popup when a carrier is obtained. Init fills in the name, grade sprite, quality tint,
 * stars and a 3D model from a table row, and enabling the popup plays a sound and a 0.5 s
 * fade-and-scale-in. When the scale-in ends, PlayClose either hands control to the guide or
 * schedules a fade-and-shrink after 5 s; a click can start the same shrink at once. The Scale flag
 * blocks clicks while the opening runs and after closing has begun. When the shrink tween finishes
 * it calls Close, which destroys the popup and resumes the guide.
 */
using net_pb;
using UnityEngine;






public class CVGetSuccessUI : MonoBehaviour
{

    public UILabel CVName;
    public UISprite CVPinZhiSpr;
    public UITexture CVPinZhiBg;
    public GameObject CVHeadObj;
    public MeshRenderer CVHeadMesh;
    public UITexture CVCountryIcon;
    public TweenAlpha Ta;
    public TweenAlpha Ta2;
    public TweenAlpha Ta3;
    public TweenScale Ts;
    public GameObject TxAnimation;
    public CVBasicInfoUI BasicInfoUI;
    /// <summary>
    /// True while clicks must be ignored: it is set when the open tween starts and again by
    /// CloseLight, and it is cleared only in PlayClose.
    /// </summary>
    bool Scale = false;
    string headpath;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened popup.
    /// </summary>
    public static CVGetSuccessUI Instance;

    /// <summary>
    /// Created on the first model request and reused afterwards, so repeated Init calls refresh one
    /// model instead of adding more children.
    /// </summary>
    private CreateModelHelper _modelHelper;
    void Awake()
    {
        Instance = this;
    }
    void OnEnable()
    {
        PlayTween();
        // Clip 31 is played only if the cache returns it; a null result is skipped.
        AudioClip ac = GameAssetCache.LoadAudioClip(31, null);
        if (ac!=null)
        {
        BackSoundMgr.Instance.SoundRes.PlayOneShot(ac);  
        }
 
    }
    /// <summary>
    /// Does nothing when line is null. colorQualityId drives the grade sprite and the background
    /// tint, while the star count comes from the row's own quality field.
    /// </summary>
    public void Init(ExlRow line,int colorQualityId)
    {
        GameDebug.Log("弹出升级航母动画");
        if (line != null)
        {
            CVName.text =  ExlDataMgr.GetTranslation( line.GetRowField(ExlField_CVData.CVName).ToString());
            SetLv(colorQualityId);
            SetQuailtyColor(colorQualityId);
            BasicInfoUI.SetStarByQualityOld((int)line.GetRowField(ExlField_CVData.CVQuality_New));
            headpath =  line.GetRowField(ExlField_CVData.BodyRes).ToString();
             setShipShowModel(headpath);
              CVHeadMesh.material = MaterialMgr.Instance.ObtainTextureMaterial_bw(headpath, true, "Unlit/Transparent Colored Hui", null);
           int  CVCountry = (int)line.GetRowField(ExlField_CVData.CVCountry);

        }
    }


    private void setShipShowModel(string strResId)
    {
        if (_modelHelper == null)
        {
            GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false) as GameObject;
            GameObject go = NGUITools.AddChild(CVHeadObj, prefab);
            _modelHelper = go.GetComponent<CreateModelHelper>();
        }
        _modelHelper.CreateOrRefresh(strResId);
    }

    /// <summary>
    /// Values 1 to 6 each set a fixed tint; any other value leaves the previous color in place.
    /// </summary>
    private void SetQuailtyColor(int quailty) {
        if (quailty == 1)
        {
            CVPinZhiBg.color = new Color(165f / 255f, 192f / 255f, 212f / 255f);
        }
        else if (quailty == 2)
        {
            CVPinZhiBg.color = new Color(161f / 255f, 240f / 255f, 159f / 255f);
        }
        else if (quailty == 3)
            {
                CVPinZhiBg.color = new Color(133f / 255f, 185f / 255f, 248f / 255f);
            }
        else if (quailty == 4)
                {
                    CVPinZhiBg.color = new Color(186f / 255f, 145f / 255f, 244f / 255f);
                }
        else if (quailty == 5)
                    {
                        CVPinZhiBg.color = new Color(255f / 255f, 207f / 255f, 122f / 255f);
                    }
        else if (quailty == 6)
                        {
                            CVPinZhiBg.color = new Color(255f / 255f, 135f / 255f, 135f / 255f);
                        }

    }

    /// <summary>
    /// Ignored while Scale is true. Otherwise it starts the same 0.5 s fade and shrink as the
    /// automatic close, with no delay, and the shrink's finish calls Close.
    /// </summary>
    public void OnClickClose()
    {
        if (Scale)
        {
            return;
        }
        CloseLight();
        Ts.callWhenFinished = "Close";
        Ts.eventReceiver = gameObject;
        Ta.from = 1;
        Ta.to = 0;
        Ta.duration = 0.5f;
        Ta.delay = 0;
        Ta.ResetToBeginning();
        Ta.PlayForward();

        Ta2.from = 1;
        Ta2.to = 0;
        Ta2.duration = 0.5f;
        Ta2.delay = 0;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        Ta3.from = 1;
        Ta3.to = 0;
        Ta3.duration = 0.5f;
        Ta3.delay = 0f;
        Ta3.ResetToBeginning();
        Ta3.PlayForward();

        Ts.delay = 0;
        Ts.from = Vector3.one;
        Ts.to = Vector3.zero;
        Ts.duration = 0.5f;
        Ts.ResetToBeginning();
        Ts.PlayForward();

    }
    /// <summary>
    /// Only values 2 to 5 map to grade sprites; other values keep whatever sprite is already set.
    /// </summary>
    void SetLv(int lv)
    {
        if (lv == 2)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_C";
        }
        if (lv == 3)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_B";
        }
        if (lv == 4)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_A";
        }
        if (lv == 5)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_S";
        }
    }

    void PlayTween()
    {

        Scale = true;
        Ta.from = 0;
        Ta.to = 1;
        Ta.duration = 0.5f;

        Ts.from = Vector3.zero;
        Ts.to = Vector3.one;
        Ts.duration = 0.5f;
        // The tween calls this method by name when the scale-in ends, so renaming PlayClose breaks
        // the chain.
        Ts.callWhenFinished = "PlayClose";
        Ts.eventReceiver = gameObject;

        Ta.ResetToBeginning();
        Ts.ResetToBeginning();

        Ta.PlayForward();
        Ts.PlayForward();

        Ta2.from = 0;
        Ta2.to = 1;
        Ta2.duration = 0.3f;
        Ta2.delay = 0;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        Ta3.from = 0.0f;
        Ta3.to = 1;
        Ta3.duration = 0.3f;
        Ta3.delay = 0;
        Ta3.ResetToBeginning();
        Ta3.PlayForward();
    }
    void PlayClose()
    {
        // In guide mode the popup stays open and control goes straight to the guide. Otherwise
        // every close tween waits 5 s before its 0.5 s run.
        if (UIGuideMgr.gettype()==true)
        {
            Scale = false;
            Game.C2CGuide();
        }
        else
        {
            Scale = false;
            Ts.callWhenFinished = "Close";
            Ts.eventReceiver = gameObject;
            Ta.from = 1;
            Ta.to = 0;
            Ta.duration = 0.5f;
            Ta.delay = 5;
            Ta.ResetToBeginning();
            Ta.PlayForward();

            Ta2.from = 1;
            Ta2.to = 0;
            Ta2.duration = 0.5f;
            Ta2.delay = 5;
            Ta2.ResetToBeginning();
            Ta2.PlayForward();

            Ts.delay = 5f;
            Ts.from = Vector3.one;
            Ts.to = Vector3.zero;
            Ts.duration = 0.5f;
            Ts.ResetToBeginning();
            Ts.PlayForward();


            // Fires together with the delayed fade, so the effect hides and Scale turns true,
            // which blocks clicks during the last 0.5 s.
            Invoke("CloseLight", 5f);
        }
    }

    void CloseLight()
    {
        Scale = true;
        TxAnimation.SetActive(false);
    }
    /// <summary>
    /// Called through the shrink tween's finish message; the guide resumes after the popup is
    /// destroyed.
    /// </summary>
    void Close()
    {
        Destroy(gameObject);
        Game.C2CGuide();
    }

}
