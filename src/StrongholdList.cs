/*
 * When clicked, opens the StrongholdListInfo panel, but only if StrongholdUI is set and
 * CityStateId is non-zero.
 */
using UnityEngine;

public class StrongholdList : MonoBehaviour
{
    public int CityStateId;

    public UILabel Lab1Num;

    public UILabel Lab2Num;

    public UILabel Lab3Num;

    public UILabel Lab4Num;

    public GameObject StrongholdUI;

    void Start()
    {
    }

    void OnClick()
    {
        if (this.StrongholdUI != null && this.CityStateId != 0)
        {
			ComponentBase cb = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Stronghold/StrongholdListInfo", 0);
			// A null result means no panel opened, and the click does nothing further.
			if (cb == null)
			{
				return;
			}

			StrongholdListInfo StrongholdInfo = cb.GetComponent<StrongholdListInfo>();
        }
    }
}
