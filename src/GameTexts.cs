using UnityEngine;

/// <summary>
/// 启动文字: the loading screen's texts, as Translation keys (LoginMain shows them through
/// ExlDataMgr.GetTranslation), and whether the texts of the player's language are there.
/// </summary>
public class GameTexts : Singleton<GameTexts>
{
	public const string InitialResource1 = "{1000001}";
	public const string InitialResource2 = "{1000002}";
	public const string InitGame = "{1000003}";
	public const string ConnectServer = "{1000004}";

	/// <summary>
	/// True once the texts of the language are loaded; LoginMain changes its tips only then.
	/// </summary>
	public static bool InitedTranslation;

	public bool IsExistsLanguage;

	/// <summary>
	/// language is a SystemName of the Language table; empty takes the one saved as
	/// "SystemLanguage". Its texts exist when the table knows it and the translations are loaded.
	/// </summary>
	public void Init(string language)
	{
		if (string.IsNullOrEmpty(language))
		{
			language = PlayerPrefs.GetString("SystemLanguage");
		}
		IsExistsLanguage = ExlField_Language.getLanguageLine(language) != null && ExlDataMgr.Translation != null;
		InitedTranslation = IsExistsLanguage;
	}
}
