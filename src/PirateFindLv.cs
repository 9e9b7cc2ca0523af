/*
 * Stores a level and shows it as the level prefix text followed by the number.
 */
using UnityEngine;

public class PirateFindLv : MonoBehaviour
{
    [HideInInspector]
    public int Level = 0;

    public UILabel LvLabel;

	public void InitPirateFindLv(int lv)
    {
		Level = lv;
		LvLabel.text = ExlDataMgr.GetText( 2147 )+lv;
    }
}
