/*
 * Plays a pop-up that presents a newly obtained plane and then fades and shrinks it away. OnEnable
 * resets the state, plays a sound and points the scale tween's finish callback at PlayClose.
 * InitAirEffect fills the visuals from the AirPlane table, destroys the object at guide steps 24
 * and 25, and otherwise plays the opening tweens. When the scale tween finishes, PlayClose starts
 * a close that waits 5 seconds and ends in Close, unless guide 23 is running. PressDown lets the
 * player close it early, but only between PlayClose and CloseLight.
 */
using UnityEngine;
using net_pb;
public class AirEffect : MonoBehaviour {
    public GameObject PlayerPos;
    public GameObject putong;
    public GameObject bojin;
    public GameObject heijin;
    public UITexture PlaneIcon;
    public TweenAlpha Ta;
    public TweenAlpha Ta2;
    public TweenScale Ts;
    public GameObject Bg;
    public UITexture Quality;
    public UILabel Level;
    public UISprite Class;
    public UILabel PlaneName;
    public UIPanel Back;
    public GameObject Light;
    /// <summary>
    /// True while the opening tween plays and again after CloseLight runs; PressDown ignores
    /// presses while it is true.
    /// </summary>
    bool Scale;
    /// <summary>
    /// Set by PressDown2 so a second press cannot restart the closing tweens.
    /// </summary>
    private bool closing=false;
    public static AirEffect Instance;
    int audioId = 31;
    void InitAwake() {
        Instance = this;
        closing = false;
        Scale = true;
        // The callback is set again on each enable because PlayClose and PressDown2 switch it to
        // "Close".
        Ts.callWhenFinished = "PlayClose";
        Ts.eventReceiver = this.gameObject;
        AudioClip clip = GameAssetCache.LoadAudioClip(this.audioId, null);
        if (clip != null) {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
        }
        
    }

    void OnEnable(){
        InitAwake();
    }
    /// <summary>
    /// 使用动态生成的方式调用，此处过度一下！
    /// </summary>
    /// <param name="air"></param>
    public void InitAirEffect(PBHavePlaneInfo air) {
        ExlRow ItemAirPlane=ExlDataMgr.AirPlane.GetRowById(air.info.plane_id);
        if (ItemAirPlane != null) {
            //装备图标
            PlaneIcon.mainTexture = GameAssetCache.LoadTexture(
                ExlField_AirPlane.GetRes(air.info.plane_id),
                true, true, true, true, true, null, null);
            PlaneIcon.MakePixelPerfect();
            // These four ids get a fixed icon offset of (60, 40).
            if (air.info.plane_id == 23022 || air.info.plane_id == 23023 || air.info.plane_id == 23024 || air.info.plane_id == 23025) {
                PlaneIcon.gameObject.transform.localPosition = new Vector3(60,40,0);
            }
            string[] strShowPos = ExlField_AirPlane.GetShopShowPos(air.info.plane_id);
            if (strShowPos.Length == 2) {
                // The table position is moved down by 30 and the table scale is doubled, so
                // "0.5","0.5" gives a scale of (1, 1, 1).
                PlayerPos.transform.localPosition = new Vector3(float.Parse(strShowPos[0]), float.Parse(strShowPos[1])-30, 0);
            }
            string[] strShow = ExlField_AirPlane.GetShopShow(air.info.plane_id);
            if (strShow.Length == 2) {
                PlayerPos.transform.localScale = new Vector3(float.Parse(strShow[0]) * 2, float.Parse(strShow[1]) * 2, 1);
            }
            
            PlaneName.text = ExlDataMgr.GetTranslation(ItemAirPlane.GetRowField(ExlField_AirPlane.PlaneName).ToString());
            Level.text = ExlDataMgr.GetText(2147) + air.info.level;
            Class.spriteName = Game.DockMgr.GetqualityIcon((int)ItemAirPlane.GetRowField(ExlField_AirPlane.PlaneQuality));
            // The quality sprite name is set but the sprite stays hidden.
            Class.gameObject.SetActive(false);
            int start = (int)ItemAirPlane.GetRowField(ExlField_AirPlane.PlaneStart);
            PlaneStarsManager.AddPlanStars(start, 6, Bg, new Vector2(0, -192), 1.0f, PlaneStarsManager.AlignType.Center);
            Quality.color = AirItemList.GetqualityLineIcon((int)ItemAirPlane.GetRowField(ExlField_AirPlane.PlaneQuality));
            //换底框颜色
            switch ((int)ItemAirPlane.GetRowField(ExlField_AirPlane.EvolutionaryQuality)) {
                case 1:
                    putong.SetActive(true);
                    bojin.SetActive(false);
                    heijin.SetActive(false);
                    break;
                case 2:
                    putong.SetActive(false);
                    bojin.SetActive(true);
                    heijin.SetActive(false);
                    break;
                case 3:
                    putong.SetActive(false);
                    bojin.SetActive(false);
                    heijin.SetActive(true);
                    break;
            }
        }
        // At guide steps 24 and 25 the object is destroyed before any tween plays.
        if(UIGuideMgr.gettype() && UIGuideMgr.Instance != null){
            if (UIGuideMgr.Instance.GuideId == 24 || UIGuideMgr.Instance.GuideId == 25)
            {
                Destroy(this.gameObject);
                return;
            }
        }
        PlayTween();
        if (UIGuideMgr.Instance != null) {
            // During guide 23, steps below 120 hide the guide character and jump to step 122.
            if (UIGuideMgr.Instance.GuideId == 23)
            {
                if (UIGuideMgr.Instance.GuidetailID < 120)
                {
                    UIGuideMgr.Instance.isShowMM = false;
                    UIGuideMgr.Instance.judgeType(23, 122);
                }
            }
        }
    }
    void PlayTween() {
        GameDebug.Log(Ts.callWhenFinished);
        GameDebug.Log("展开领取动画");
        Scale = true;
        Ta.from = 0;
        Ta.to = 1;
        Ta.duration = 0.5f;
        // Scaling from zero makes the plane grow from nothing while it fades in; Ta2 fades in
        // faster, over 0.3 seconds.
        Ts.from = Vector3.zero;
        Ts.to = Vector3.one;
        Ts.duration = 0.5f;
        Ta.ResetToBeginning();
        Ts.ResetToBeginning();
        Ta.PlayForward();
        Ts.PlayForward();

        Ta2.from = 0;
        Ta2.to = 1;
        Ta2.duration = 0.3f;
        Ta2.delay = 0f;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        if (!Ts.enabled)
        {
            Ts.enabled = true;
        }
    }
    public void waitForAsecond() { 
    
    }

    /// <summary>
    /// 自动关闭
    /// </summary>
    public void PlayClose() {
        Scale = false;
        // During guide 23 the pop-up stays open with its panel depth raised, and no close is
        // scheduled.
        if (UIGuideMgr.gettype() && UIGuideMgr.Instance.GuideId == 23)
        {
            Back.depth = 334;
            return;
        }
        GameDebug.Log("自动关闭动画");
        Ta.from = 1;
        Ta.to = 0;
        Ta.duration = 0.5f;
        // All three tweens wait 5 seconds before closing, and CloseLight is invoked at the same
        // 5-second mark, so pressing to close only works during that wait.
        Ta.delay = 5f;
        Ta.ResetToBeginning();
        Ta.PlayForward();

        Ta2.from = 1;
        Ta2.to = 0;
        Ta2.duration = 0.5f;
        Ta2.delay = 5f;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        Ts.delay = 5f;
        Ts.callWhenFinished = "Close";
        Ts.eventReceiver = this.gameObject;
        Ts.from = Vector3.one;
        Ts.to = Vector3.zero;
        Ts.duration = 0.5f;
        Ts.ResetToBeginning();
        Ts.PlayForward();
        this.Invoke("CloseLight", 5.0f);
    }
    void CloseLight() { 
        Scale = true;
        Light.SetActive(false);
    }
    /// <summary>
    /// 点击关闭
    /// </summary>
    public void Close() {
        if (UIGuideMgr.Instance != null)
        {
            // The guide box is hidden before the pop-up is destroyed.
            UIGuideMgr.Instance.SetBoxFalse();
        }
        // Unity destroys the object at the end of the frame, so the guide check below still runs.
        Object.Destroy(this.gameObject);
		if (UIGuideMgr.Instance != null) {
			if (UIGuideMgr.Instance.GuideId == 23) {
				Game.C2CGuide ();
			}
		}
        GameDebug.Log("发送完毕消息");
    }
    public void PressDown()
    {
        if (Scale)
        {
            return;
        }
        PressDown2();
    }
    /// <summary>
    /// 按下关闭
    /// </summary>
    public void PressDown2() {
        if (closing)
        {
            return;
        }
        GameDebug.Log("按下关闭动画");
            // CloseLight sets Scale back to true, so later PressDown calls return early; closing
            // blocks direct calls to PressDown2.
            CloseLight();
            Ta.from = 1;
            Ta.to = 0;
            Ta.duration = 0.5f;
            Ta.delay = 0f;
            Ta.ResetToBeginning();
            Ta.PlayForward();

            Ta2.from = 1;
            Ta2.to = 0;
            Ta2.duration = 0.5f;
            Ta2.delay = 0f;
            Ta2.ResetToBeginning();
            Ta2.PlayForward();

            // A delay of zero overrides the 5-second delays set by PlayClose, so a press during
            // the wait closes the pop-up at once.
            Ts.delay = 0f;
            Ts.from = Vector3.one;
            Ts.to = Vector3.zero;
            Ts.duration = 0.5f;
            Ts.callWhenFinished = "Close";
            Ts.eventReceiver = this.gameObject;
            Ts.ResetToBeginning();
            Ts.PlayForward();
            closing = true;
        // Clears the manager's flag for a playing plane effect.
        Game.AirPlaneMgr.ISPlayAirEffect = false;
    }
}
