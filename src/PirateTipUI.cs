/*
 * Shows a pirate speech tip with a name, a text and a head icon, and replays a scale tween on each
 * InitPirateTip. ShowText can type ShowOfText into Des one character every 0.1 s. Closing the
 * window can move the UI guide on when guide 39 is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PirateTipUI : ComponentBase
{

    public UILabel Name;
    public UILabel Des;
    public UITexture Icon;
    private string _CurrHeroIcon;

    //对话文本
    private string ShowOfText;
    private string s = string.Empty;
    private float time = 0.1f;


    void PlayTw()
    {
        // Needs a TweenScale on the same object; the tween restarts from the beginning on every
        // show.
        TweenScale ts = gameObject.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.PlayForward();

    }

    /// <summary>
    /// 按文本播放
    /// </summary>
    void PlayText()
    {
        StartCoroutine(ShowText(ShowOfText.Length));
    }

    /// <summary>
    /// Appends one character per wait, so a 20-character text takes about 2 s; StopAllCoroutines at
    /// the end also stops any other coroutine on this component.
    /// </summary>
    IEnumerator ShowText(int strLength)
    {
        for (int i = 0; i < strLength; i++)
        {
            yield return new WaitForSeconds(time);
            s += ShowOfText[i];
            Des.text = s;
        }
        StopAllCoroutines();
    }


    public void InitPirateTip(string name, string des, string Photopath)
    {
        // Clears the typing buffer so a later typing run starts from empty, while the full text is
        // shown at once.
        s = string.Empty;
        Des.text = des;
        Name.text = name;
        _CurrHeroIcon = Photopath;
        Icon.mainTexture = GameAssetCache.LoadTexture(Photopath, true, true, true, true, true, null, DownLoadHeroIconCallback);
        PlayTw();
    }

    private void DownLoadHeroIconCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrHeroIcon) &&
            _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconCallback);
        }
    }
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase();
        // The guide step is sent only when a guide instance exists, it allows leaving, and its id
        // is 39.
        if (UIGuideMgr.Instance != null)
        {
            if (UIGuideMgr.Instance.ISGuideforExit())
            {
                if(UIGuideMgr.Instance.GuideId ==39){
                      UIGuideMgr.Instance.judgeType((int)GuideType.OperateHomeScene,175);//第39步 骷髅骑士引导
                 }
            }
        }
        
    }
}
