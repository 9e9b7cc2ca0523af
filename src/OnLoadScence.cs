/*
 * Runs the opening sequence while the loading music plays. Each StartAnimation row types its
 * description into the label one character at a time and plays numbered audio segments. After the
 * last row, the city scene is set as the next scene. Update drives the typing while the Animation
 * component plays, and calls DoNext to load the next row once it stops.
 */
using UnityEngine;

public class OnLoadScence : MonoBehaviour {
    public UILabel label;
    public UIPanel panel;
    public TweenColor myTweenColor;
    int animationCount;
    string currStr = string.Empty;
    char[] chars;
    float desSpeed;
    int charIndex;
    float currentDesTime;
    float currentSplitTime;
    bool currentSplitTimeFlag;
    string currAudio = string.Empty;
    int audioIndex;
    private void Awake() {
        float targetPanelWidth = 0.6666667f;
        float panelRate = Screen.width / (float)Screen.height;   //当前窗口宽度/当前窗口高度
        float labelYPos = label.transform.localPosition.y;
        float widthRate = panelRate / targetPanelWidth;         //缩放比例
        labelYPos *= widthRate;
    }
    public void OnAnimationPass() {
        Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
    }
    void Start()
    {
        AudioClip ac = Resources.Load("Musics/backmusic/Loading") as AudioClip;
        BackSoundMgr.Instance.PlaySound_bw(ac, true);
        DoNext();
    }

    void DoNext() {
        if(animationCount < ExlDataMgr.StartAnimation.GetRowCount()) {
            ExlRow row = ExlDataMgr.StartAnimation.GetRowByIndex(animationCount);
            string resName = row.GetRowField(ExlField_StartAnimation.Res).ToString();
            ReSetDesParam(row);
            PlayDesOneSectionSound();
            animationCount ++;
        } else {
            OnAnimationPass();
        }
    }
    void ReSetDesParam(ExlRow row) {
        string desStr = row.GetRowField(ExlField_StartAnimation.Des).ToString();
        chars = desStr.ToCharArray();
        charIndex = 0;
        // DesSpeed is in milliseconds; for example, 50 gives 0.05 s between characters.
        desSpeed = (int)row.GetRowField(ExlField_StartAnimation.DesSpeed)/1000f;
        currStr = string.Empty;
        currentDesTime = 0;
        currentSplitTime = 0;
        currentSplitTimeFlag = false;
        audioIndex = 0;
        currAudio = row.GetRowField(ExlField_StartAnimation.Audio).ToString();
    }
    private float fff = 0;
    void PlayDesOneSectionSound() {
        // Clip names are the row's Audio value plus "_" and the segment index. Segment 0 plays at
        // row start, and each pause ends with the next segment.
        AudioClip ac = GameAssetCache.LoadAudioClip(currAudio + "_" + audioIndex, ExlField_FunctionSound.GetSoundLanguage(currAudio + "_" + audioIndex), null);
        // fff is the real time since the previous segment; it is logged with the clip length and
        // then restarted.
        GUIDebugger.AddDebugString(fff.ToString() + "#" + (ac != null ? ac.length : 0f));
        fff = 0;
        if (ac != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(ac);
        }
        audioIndex++;
    }
    /// <summary>
    ///  过场动画的结尾触发此事件
    /// </summary>
    public void OnLabelTweenColor() {
        myTweenColor.ResetToBeginning();
        myTweenColor.enabled = true;
    }
    void Update()
    {
        fff += RealTime.deltaTime;
        if (this.GetComponent<Animation>() == null)
        {
            return;
        }
        if (!this.GetComponent<Animation>().isPlaying) {
             DoNext();
        } else {
            if (currentSplitTime > 0) {
                currentSplitTime -= RealTime.deltaTime;
                if(currentSplitTime <= 0) {
                    PlayDesOneSectionSound();
                    // After a pause the text restarts, but the label keeps the old text until the
                    // next character arrives. For example, "Hi#2Yo" shows Hi, waits 2 s, plays
                    // segment 1, then shows Y and Yo.
                    currStr = string.Empty;
                }
            } else {
                currentSplitTime = 0f;
                currentDesTime += RealTime.deltaTime;
                // A character is released only once the accumulated time exceeds desSpeed, and at
                // most one per frame.
                if(currentDesTime > desSpeed) {
                    currentDesTime = 0;
                } else {
                    return;
                }
                if(charIndex < chars.Length) {
                    char desStr = chars[charIndex];
                    charIndex ++;
                    if(currentSplitTimeFlag) {
                        // The single character after '#' is parsed as the pause in seconds, so
                        // pauses run from 0 to 9. A 0 gives no pause, so no segment plays and the
                        // text is not cleared.
                        currentSplitTime = float.Parse(desStr.ToString());
                        currentSplitTimeFlag = false;
                        return;
                    }
                    if(desStr.ToString() == "#") {
                        currentSplitTimeFlag = true;
                    }
                    else {
                        currStr += desStr;
                        label.text = currStr;
                    }
                }
            }
        }
    }
}
