/*
 * Shows one title row. InitTitlePanelList fills the name, description and icon from the title
 * table, and InitTitleChange adds the current holder, after which a click opens that holder's
 * profile.
 */
using UnityEngine;
using net_pb;

public class WorldWonderItem : MonoBehaviour
{
    public int TitleId;
    public UISprite BgSprite;
    public UISprite AnchorSprite;
    public UITexture Icon;
    public UILabel Role;
    public UILabel Name;
    public UILabel Des;
    private long UserId = 0;
    private long RoleId = 0;
    /// <summary>
    /// True only while a holder with roleId above 0 is shown; otherwise OnClick does nothing.
    /// </summary>
    private bool bol = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitTitlePanelList(int titleId)
    {
        TitleId = titleId;
        AnchorSprite.gameObject.SetActive(false);
        Name.text = ExlField_Title.GetTitleName(titleId);
        Des.text = ExlField_Title.GetTitleInfo(titleId);
        var Res = ExlField_Title.GetRes(titleId);
        Icon.mainTexture = GameAssetCache.LoadTexture(Res);
    }

    public void InitTitleChange(PBTitle info)
    {
        UserId = info.userId;
        RoleId = info.roleId;
        bol = true;
        string AllianceAndName = ExlField_Title.GetTitleName(info.title);
        // Example: title name X, tag ABC and role Y give X([ABC]Y), or X(Y) without a tag. A
        // roleId of 0 or below leaves the plain title name and turns clicks off.
        if (info.roleId > 0)
        {
            if (!string.IsNullOrEmpty(info.allianceTag))
            {
                AllianceAndName = AllianceAndName + "([" + info.allianceTag + "]" + info.roleName + ")";
            }
            else
            {
                AllianceAndName = AllianceAndName + "(" + info.roleName + ")";
            }
            AnchorSprite.gameObject.SetActive(true);
        }
        else
        {
            AnchorSprite.gameObject.SetActive(false);
            bol = false;
        }
        Name.text = AllianceAndName;
    }

    void OnClick()
    {
        if (bol)
        {
            // Uses the ids saved by the last InitTitleChange.
            WorldUIMain.Instance.OnProfile(RoleId, UserId);
        }
    }
}
