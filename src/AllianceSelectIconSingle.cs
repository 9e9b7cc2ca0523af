/*
 * One badge entry in the picker. It loads its texture from the badge name and displays that name.
 * On GetInfo it passes the displayed name back to the owning AllianceSelectIcon, so the label text
 * doubles as the badge key.
 */
using UnityEngine;

public class AllianceSelectIconSingle : MonoBehaviour
{
    public UILabel Name;

    public UITexture Icon;

    private AllianceSelectIcon ASelectObj;

    // Use this for initialization
    void Start ()
    {

    }

    public void InitSingleIcon(GameObject parent, string iconName)
    {
        ASelectObj = parent.GetComponent<AllianceSelectIcon>();
        string IconPath = "Textures/AllianceIcon/" + iconName;
        Icon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true);
        Name.text = iconName;
    }

    public void GetInfo()
    {
        if (ASelectObj != null)
        {
            ASelectObj.SetIconName(Name.text);
        }
    }
}
