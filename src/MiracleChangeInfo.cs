/*
 * A popup for one wonder title entry. The caller sets miracleSingInfo and then calls InitInfo.
 * InitInfo resets the decorations and the Cancel button, fills in the title, head image and info,
 * and then shows or hides the player name, the click trigger and Cancel based on IsOpenName and
 * whether the client's title is 1. It colours the labels by isOff and registers the panel with the
 * Android back-button manager. onClicks hides the panel and pops that registration.
 * SetHavePlayerClick and ChangeName act on the same entry.
 */
using UnityEngine;

public class MiracleChangeInfo : ComponentBase
{
    public MiracleChangeInfo miraclePopInfo;
    public MiracleSingInfo miracleSingInfo;
    public Collider UITiggerOnClick;
    public UITexture IconTx;
    public UILabel Laname;
    public UILabel PlayerName;
    public UILabel LaInfo;
    public GameObject BtObj;
    public UIButton Cancel;

    public GameObject SLzhuangshi;
    public GameObject Losezhuangshi;

    public void InitInfo()
    {
        // Both decorations and Cancel are hidden first, so a repeated InitInfo ends with only the
        // one decoration that the isOff branch below turns on.
        if (SLzhuangshi.activeSelf)
        {
            SLzhuangshi.SetActive(false);
        }
        if (Losezhuangshi.activeSelf)
        {
            Losezhuangshi.SetActive(false);
        }
        if (Cancel != null && Cancel.gameObject.activeSelf)
        {
            Cancel.gameObject.SetActive(false);
        }
        Laname.text = miracleSingInfo.titleName;
        
        //head
        IconTx.mainTexture = GameAssetCache.LoadTexture(miracleSingInfo.Res, true, true, true, true, true, null, null);
        GameDebug.Log("=== MiracleChangeInfo .miracleSingInfo.UploadRes====" + miracleSingInfo.UploadRes);
        // The same texture first gets Res loaded directly, and then both Res and UploadRes are
        // passed to the head image manager.
        Game.HeadImageDownAndLoadMgr.SetImage(IconTx, miracleSingInfo.Res, miracleSingInfo.UploadRes, null);
        
        LaInfo.text = miracleSingInfo.titleInfo;
        if (miracleSingInfo.IsOpenName)
        {
            if (UITiggerOnClick != null)
            {
                // This branch only ever enables the trigger. If the client is not title 1 and the
                // entry is the client's own role, any earlier enabled state carries over.
                if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
                {
                    UITiggerOnClick.enabled = true;
                }
                else
                {
                    // 自己不是国王不可查看自己
                    if (miracleSingInfo.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        UITiggerOnClick.enabled = true;
                    }
                }

            }

            // Cancel shows only for the king on a non-king title, on a panel that has one.
            if (Singleton<Game>.Instance.ClientRoleInfo.title == 1 && miracleSingInfo.titleId != 1)
            {
                if (Cancel != null && !Cancel.gameObject.activeSelf)
                {
                    Cancel.gameObject.SetActive(true);
                }
            }
            else
            {
                if (Cancel != null && Cancel.gameObject.activeSelf)
                {
                    Cancel.gameObject.SetActive(false);
                }
            }

            if (!PlayerName.gameObject.activeSelf)
            {
                PlayerName.gameObject.SetActive(true);
            }

            PlayerName.text = miracleSingInfo.playerName;
        }
        else
        {
            // When the name is closed, the trigger is disabled and the name hidden. Cancel stays
            // hidden from the reset above.
            if (UITiggerOnClick != null)
            {
                UITiggerOnClick.enabled = false;
            }
            if (PlayerName.gameObject.activeSelf)
            {
                PlayerName.gameObject.SetActive(false);
            }
        }

        // If isOff is true, SLzhuangshi is shown with green info and chengse title colours.
        // Otherwise Losezhuangshi is shown with red and white.
        if (miracleSingInfo.isOff)
        {
            if (!SLzhuangshi.activeSelf)
            {
                SLzhuangshi.SetActive(true);
            }
            LaInfo.color = MiracleMgr.greenColor;
            Laname.color = MiracleMgr.chengseColor;
        }
        else
        {
            if (!Losezhuangshi.activeSelf)
            {
                Losezhuangshi.SetActive(true);
            }
            LaInfo.color = MiracleMgr.redColor;
            Laname.color = MiracleMgr.whiteColor;
        }

        if (Game.AndroidBackBtnMgr != null)
        {
            // The Android back button then runs onClicks, which hides the panel and pops this
            // entry.
            Game.AndroidBackBtnMgr.PushUI(this, () => { onClicks(null); });
        }
    }


    /// <summary>
    /// 设置可以前往国王的公共方法
    /// </summary>
    public void SetHavePlayerClick()
    {

        // Only a client with title 1 can open its own entry. In that case no profile opens: the
        // panel is closed and IsAllianceToAttr is cleared. Any other entry opens that role's
        // profile.
        if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
        {
            // 如果自己是国王就直接打开属性
            if (Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id &&
                miracleSingInfo.titleId == Singleton<Game>.Instance.ClientRoleInfo.title)
            {
                onClicks(null);
                Singleton<Game>.Instance.IsAllianceToAttr = false;
                onClicks(null);
            }
            else
            {
                WorldUIMain.Instance.OnProfile(miracleSingInfo.roleId);
                onClicks(null);
            }
        }
        else
        {
            // A client without title 1 who clicks its own entry gets no action, and the panel
            // stays open.
            if (miracleSingInfo.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                WorldUIMain.Instance.OnProfile(miracleSingInfo.roleId);
                onClicks(null);
            }
        }
    }

    /// <summary>
    /// 修改国王的名字方法
    /// </summary>
    public void ChangeName()
    {
        // Renaming is forwarded only when the client's title is 1.
        if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
        {
            MiracleNameUI.Single.changerName(miracleSingInfo);
        }
    }

    public void onClicks(object obj)
    {
        // Undoes InitInfo: it hides the panel and pops the back-button entry pushed there.
        gameObject.SetActive(false);
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }
}
