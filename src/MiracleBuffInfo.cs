/*
 * Shows one buff line. isHaveUnder picks between two textures and two text templates, and a close
 * click destroys the object.
 */
using UnityEngine;

public class MiracleBuffInfo : MonoBehaviour {

	public UITexture BuffIcon;
	public UILabel BuffInfoLabel;

	//初始化buff的类型
	public void Init(bool isHaveUnder, string att, string proportionStr)
	{
		if (isHaveUnder) 
		{
            BuffIcon.mainTexture = GameAssetCache.LoadTexture("Textures/TitleIcons/QJ-Fleetweak", true, true, true, true, true, null, null);
			// proportionStr fills {0}, and att fills both {1} and {2}.
			BuffInfoLabel.text = string.Format(ExlDataMgr.GetText(2000356), proportionStr, att, att);
		} 
		else 
		{
            BuffIcon.mainTexture = GameAssetCache.LoadTexture("Textures/TitleIcons/QJ-Fleetcomplete", true, true, true, true, true, null, null);
			BuffInfoLabel.text = string.Format(ExlDataMgr.GetText(2000355), proportionStr, att, att);
		}
	}


	public void OnClickClose()
	{
		Destroy(gameObject);
	}
}
