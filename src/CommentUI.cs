/*
 * Prompts the player to rate the game. JudgeIfShowComment opens the window once the base building
 * reaches a configured level and the stored criticize state is 0, or is 3 with its wait time
 * passed. Each button sends its choice (1, 2 or 3) to the server and closes the window; choice 1
 * then opens the store and choice 2 opens PluginMgr's conversation.
 */
using UnityEngine;

public class CommentUI : ComponentBase
{
	public UILabel Title;
	public UILabel Dec;
	public UITexture bg;

    private string _CurrItemIcon = "Textures/MailInfoImage/YJ-zhandoushengli";

	public static void JudgeIfShowComment()
	{
		int lv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		if(lv < int.Parse(ExlField_GameConfig.GetArg1(169)))
		{
			return;
		}
		if(Singleton<Game>.Instance.ClientRoleInfo.criticize == 0)
		{
			OpenCommentUI();
		}
		if(Singleton<Game>.Instance.ClientRoleInfo.criticize == 3 && JudgeTimeOk())
		{
			OpenCommentUI();
		}
	}

	static bool JudgeTimeOk()
	{
		// Server time in whole seconds minus the stored time: at 5000 s against 4000 s the result
		// is 1000, so the prompt may open.
		int criticizeLaterCD = (int)(Game.GetServerTimeMilliseconds()/1000)-Singleton<Game>.Instance.ClientRoleInfo.criticizeLaterCD;
		return criticizeLaterCD > 0;
	}

	static void OpenCommentUI()
	{
		WorldUIMain.Instance.OpenWindowsBase("Prefabs/Comment/CommentUI", 0);
	}

	/// <summary>
	/// Texts and texture are refilled every time the window is enabled.
	/// </summary>
	void OnEnable()
	{
		InitCommentUI();
	}

	public void InitCommentUI()
	{
		Title.text = ExlDataMgr.GetText(2000437);
		Dec.text = ExlDataMgr.GetText(2000438);
        if (bg != null)
        {
            bg.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
	}

    private void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(assetName) && _CurrItemIcon.ToLower() == assetName.ToLower())
        {
            bg.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

	public void ClickHightOpinionBtn()
	{
		GameSendMsg.SendComment(1);
		CloseUI();
		Game.CheckVersionMgr.GoToTheStore (null);
	}

	public void ClickSuggestBtn()
	{
		GameSendMsg.SendComment(2);
		CloseUI();
		Singleton<PluginMgr>.Instance.showConversation();
	}

	public void ClickLaterBtn()
	{
		GameSendMsg.SendComment(3);
		CloseUI();
	}

	void CloseUI()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}
}
