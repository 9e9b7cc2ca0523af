/*
 * Fills a UILabel, or failing that a uGUI Text, on the same object with the ExlDataMgr text for
 * index, and refreshes it whenever the game raises its language-change event; ExecuteInEditMode
 * makes this also run in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoText : MonoBehaviour {
	
	public int index;

	private void Awake()
	{
		Singleton<Game>.Instance.ChangeLanguageEvt += changeLanguage;

		// Loads the text table on first use.
		if (ExlDataMgr.Text == null)
		{
			Singleton<ExlDataMgr>.Instance.InitText();
		}

		UILabel label = GetComponent<UILabel> ();
		if (label != null)
		{	
			label.text = ExlDataMgr.GetText(index);
		}
		else
		{
			UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
			if (text != null)
			{
				text.text = ExlDataMgr.GetAyu(ExlDataMgr.GetText(index));
			}
		}
	}

	void changeLanguage()
	{
		UILabel label = GetComponent<UILabel> ();
		if (label != null)
		{	
			label.text = ExlDataMgr.GetText(index);
		}
		else
		{
			UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
			if (text != null)
			{
				text.text = ExlDataMgr.GetText(index);
			}
		}
	}

	private void OnDestroy()
	{
		Singleton<Game>.Instance.ChangeLanguageEvt -= changeLanguage;
	}
}
