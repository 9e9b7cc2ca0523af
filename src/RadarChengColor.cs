/*
 * Sets the bg and boom1 sprite names by alert type: type 1 uses the attack pair and type 2 the
 * support pair. Any other value leaves both sprites unchanged.
 */
using UnityEngine;

public class RadarChengColor : MonoBehaviour 
{
	public UISprite bg;
	public UISprite boom1;

	const string attackBoomName = "TY-hongsebeigongjitishi_xiegang";
	const string attackBgName = "TY-hongsebeigongjitishidi";
	const string supportBgName = "TY-lvseyuanzhutishidi";
	const string supportBoomName = "TY-lvseyuanzhutishi_xiegang";
	const string trackBgName = "TY-lanseyuanzhutishidi";
	const string trackBoomName = "";

	public void init(int type)
	{
		switch (type)
		{
			case 1:
					arrack();
			break;
			case 2:
					support();
			break;
		}
	}

	void arrack()
	{
		bg.spriteName = attackBgName;
		boom1.spriteName = attackBoomName;
	}
	
	void support()
	{
		bg.spriteName = supportBgName;
		boom1.spriteName = supportBoomName;
	}
	
	/// <summary>
	/// Sets bg to the track background and clears boom1 to an empty name.
	/// </summary>
	void track()
	{
		bg.spriteName = trackBgName;
		boom1.spriteName = string.Empty;
	}
}
