/*
 * One title row. It shows the title's name, description and icon, plus a button label that depends
 * on whether this is the role's current title, and it sends the set-title request when clicked.
 * For the current title the button sends title 0 directly. Any other row first shows a
 * confirmation dialog and sends its own TitleId only from the dialog's callback.
 */
using UnityEngine;

public class RoleTitlePanelList : MonoBehaviour
{
    public int TitleId;
    public UILabel TitleName;
    public UILabel TitleInfo;
    public UITexture TitleIcon;
    public UILabel TitleBtnLab;

    long UserId;
    long RoleId;
    string RoleName;
    int roleTitle;
    /// <summary>
    /// True only when this row's title is the role's non-zero current title; it makes the button
    /// send title 0.
    /// </summary>
    bool bol = false;

    void Start()
    {

    }
    #region UIStart
    public void InitRoleTitlePanelList(int titleId, int rTitleId, long userId, long roleId, string roleName)
    {
        TitleId = titleId;
        UserId = userId;
        RoleId = roleId;
        RoleName = roleName;
        roleTitle = rTitleId;
        TitleName.text = ExlField_Title.GetTitleName(titleId);
        TitleInfo.text = ExlField_Title.GetTitleInfo(titleId);
        string iconUrl = ExlField_Title.GetRes(titleId);
        TitleIcon.mainTexture = GameAssetCache.LoadTexture(iconUrl);

        // Label cases: when this row is the current title, text 1571; otherwise 1572. When the
        // role has no title (0), the label becomes 1573 whatever this row is.
        if (rTitleId != 0 && titleId == rTitleId)
        {
            TitleBtnLab.text = ExlDataMgr.GetText(1571);
            bol = true;
        }
        else
        {
            TitleBtnLab.text = ExlDataMgr.GetText(1572);
        }
        if (rTitleId == 0)
        {
            TitleBtnLab.text = ExlDataMgr.GetText(1573);
        }
    }

    public void InitTitleChange(net_pb.PBTitle info)
    {
        // A title with a holder name shows that name in parentheses after the title name.
        if (info.roleName == string.Empty)
            TitleName.text = ExlField_Title.GetTitleName(info.title);
        else
            TitleName.text = ExlField_Title.GetTitleName(info.title) + "(" + info.roleName + ")";
    }

    public void ClickSetTitleBtn()
    {
        if (bol)    //取消激活头衔
        {
            LittleLoading.Open(10);
            GameSendMsg.C2SSetTitle(UserId, RoleId, RoleName, 0);
        }
        else
        {
            MessageCase messageCase = new MessageCase();
            // The confirmation is shown on the camera of the MyUI layer.
            GameObject UICamera =
                                NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
            if (UICamera != null)
            {
                string iconname = string.Empty;
                // The dialog text's insert depends on whether the role already has a title: text
                // 1573 for none, 1572 otherwise.
                if (roleTitle == 0)
                {
                    iconname = ExlDataMgr.GetText(1573);
                }
                else
                {
                    iconname = ExlDataMgr.GetText(1572);
                }
                messageCase.Show(string.Format(ExlDataMgr.GetText(1574), iconname), UICamera, (obj) =>
                  {
                      LittleLoading.Open(10);
                      GameSendMsg.C2SSetTitle(UserId, RoleId, RoleName, TitleId);
                  }
                );
            }
        }
    }

    #endregion UIEnd


}
