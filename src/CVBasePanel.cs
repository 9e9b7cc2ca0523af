/*
 * Hides this panel on Awake and hands it to the CVBaseUI singleton. Both arrow buttons forward to
 * that singleton and do nothing when it is absent.
 */
using UnityEngine;
using net_pb;

public class CVBasePanel : MonoBehaviour
{
	public GameObject _CVBasePanel;
	public CVList CVListObj1;
	public CVList CVListObj2;
    public GameObject LeftCVBtn;
    public GameObject RightCVBtn;

    private void Awake()
    {
        // Starts hidden; the singleton it registers with can show it.
        gameObject.SetActive(false);
        if (CVBaseUI.Instane != null)
        {
            CVBaseUI.Instane.SetCVBaseInfo(this);
        }
    }

    /// <summary>
    /// 点击左边按钮
    /// </summary>
    public void OnClickLeft()
    {
        if (CVBaseUI.Instane != null)
        {
            CVBaseUI.Instane.OnClickLeft();
        }
    }

    /// <summary>
    /// 点击右边按钮
    /// </summary>
    public void OnClickRight()
    {
        if (CVBaseUI.Instane != null)
        {
            CVBaseUI.Instane.OnClickRight();
        }
    }
}
