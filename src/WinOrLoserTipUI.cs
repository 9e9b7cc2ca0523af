/*
 * Shows a battle result tip. InitPirateTip sets the name and icon, plays the scale tween and
 * reveals the description one character every 0.1 seconds through a coroutine. CloseUIWindow works
 * in two steps. While text is still appearing, it stops the reveal and shows all of it. Once the
 * text is fully shown, it closes the window and then either calls Game.C2CBloodShow when IfWin is
 * set or asks PirateMessageMgr for the next loss message.
 */
using UnityEngine;
using System.Collections;

public class WinOrLoserTipUI : ComponentBase {
    public UILabel Name;
    public UILabel Des;
    public UITexture Icon;

    private string _CurrHeroIcon;

    private string ShowOfText;
    private bool IfWin;

    string s = string.Empty;
    float time = 0.1f;

    void PlayTw()
    {
        TweenScale tw = base.gameObject.GetComponent<TweenScale>();
        tw.ResetToBeginning();
        tw.PlayForward();
    }

    public void InitPirateTip(string name, string des, string Photopath, bool blood)
    {
        IfWin = blood;
        s = string.Empty;
        ShowOfText = des;
        Name.text = name;
        _CurrHeroIcon = Photopath;
        Icon.mainTexture = GameAssetCache.LoadTexture(Photopath, true, true, true, true, true, null, DownLoadHeroIconCallback);
        PlayTw();
        PlayText();
    }

    void PlayText()
    {
        StartCoroutine(ShowText(ShowOfText.Length));
    }

    IEnumerator ShowText(int strLength)
    {
        for (int i = 0; i < strLength; i++)
        {
            yield return new WaitForSeconds(time);
            s = s + ShowOfText[i];
            Des.text = s;
        }
        StopAllCoroutines();
    }

	/// <summary>
	/// Runs when an icon download finishes. The texture is reloaded only if the finished asset
	/// matches the current icon path, compared case-insensitively.
	/// </summary>
	private void DownLoadHeroIconCallback(string assetName)
	{
		if (string.IsNullOrEmpty (_CurrHeroIcon))
			return;
		
        if (_CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconCallback);
        }
    }

    public void CloseUIWindow()
    {
        if (s.Length == ShowOfText.Length)
        {
            WorldUIMain.Instance.CloseWindowsBase();
            if (IfWin)
            {
                Game.C2CBloodShow();
            }
            else
            {
                if (PirateMessageMgr.Instance == null)
                    return ;
                 
                PirateMessageMgr.Instance.CurrIfShowMg = true;
                PirateMessageMgr.Instance.ShowAttackLoseUINext();
            }
        }
        else
        {
            StopAllCoroutines();
            Des.text = s = ShowOfText;
        }
    }
}
