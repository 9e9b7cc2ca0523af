using UnityEngine;

/// <summary>
/// The king slot of the wonder titles panel. If Game.MiracleMgr.MiracleKingInfo is set, SetKing
/// fills the name, alliance and head image from it and shows State and Search to a client with
/// title 1. Otherwise it loads the title 1 resource as the head image. _CurrIconHead holds the
/// latest head path, and download callbacks for any other path are ignored. When IsOtherInfo is 0,
/// OnClicks fills the shared miracleSingInfo and opens the player popup or the no-player popup of
/// MiracleNameUI.
/// </summary>
public class MiracleNameKing : MonoBehaviour
{

    public MiracleSingInfo miracleSingInfo;

    public UILabel UiTitle;
    public UILabel ServeName;
    public UILabel PlayerName;
    public UILabel AillName;

    public UITexture IconHead;
    public GameObject State;

    public UIButton Search;

    // 当前头像记录
    private string _CurrIconHead = string.Empty;

    public void SetKing()
    {
        if (Game.MiracleMgr.MiracleKingInfo != null)
        {
            //名字
            if (!PlayerName.gameObject.activeSelf)
            {
                PlayerName.gameObject.SetActive(true);
            }
			// The name is written only when the tag is non-null. Otherwise the label keeps its
			// previous text.
			if (Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceTag != null)
			{
                PlayerName.text = "" + "(" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceTag + ")" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleName;
			}
            //联盟名字
            if (!AillName.gameObject.activeSelf)
            {
                AillName.gameObject.SetActive(true);
            }
            AillName.text = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceName;

            //头像
            SetHeadIcon("Textures/HeadIcons/" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatar);

            GameDebug.Log("=== MiracleNameKing .avatarCustom====" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatarCustom);
            // The default path and the uploaded custom avatar are passed together.
            SetAvatarHeadIcon("Textures/HeadIcons/" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatar, Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatarCustom);

            // State and Search are only ever shown here, never hidden, so they stay visible from
            // an earlier call.
            if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
            {
                if (!State.gameObject.activeSelf)
                {
                    State.gameObject.SetActive(true);
                }

                if (!Search.gameObject.activeSelf)
                {
                    Search.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // With no king record only the head image changes, and the labels keep their previous
            // text.
            SetHeadIcon(ExlField_Title.GetRes(1));
        }
    }
    public void SetHeadIcon(string headIcon)
    {
        // An empty path is ignored, and both the texture and _CurrIconHead keep their previous
        // values.
        if (!string.IsNullOrEmpty(headIcon))
        {
            _CurrIconHead = headIcon;
            IconHead.mainTexture = GameAssetCache.LoadTexture(_CurrIconHead, true, true, true, true, true, null, DownLoadIconHeadCallback);
        }
    }

    public void SetAvatarHeadIcon(string defaultAvatar, string myAvatar)
    {
        // A non-empty custom avatar replaces _CurrIconHead. A late callback for the default path
        // then no longer matches, so it cannot overwrite the custom image.
        if (!string.IsNullOrEmpty(myAvatar))
        {
            _CurrIconHead = myAvatar;
            Game.HeadImageDownAndLoadMgr.SetImage(IconHead, defaultAvatar, myAvatar, null);
        }
    }

    void DownLoadIconHeadCallback(string assetName)
    {
        // The names are compared case-insensitively, and the texture is reloaded only for the path
        // set most recently.
        if (!string.IsNullOrEmpty(_CurrIconHead) && _CurrIconHead.ToLower() == assetName.ToLower())
            IconHead.mainTexture = GameAssetCache.LoadTexture(_CurrIconHead, true, true, true, true, true, null, DownLoadIconHeadCallback);
    }

    public void OnClicks()
    {
        // Clicks do nothing unless IsOtherInfo is 0. isOff is set to true, so the popup uses the
        // SLzhuangshi decoration and the green and chengse colours.
        if (Game.MiracleMgr.IsOtherInfo == 0)
        {
            miracleSingInfo.isOff = true;
            // 国王未开启名字
            if (!miracleSingInfo.IsOpenName)
            {
                miracleSingInfo.IsOpenName = false;
                // With the name closed, the entry goes to noPlayerInfo unchanged and InitInfo runs
                // before the popup is shown.
                MiracleNameUI.Single.noPlayerInfo.miracleSingInfo = miracleSingInfo;
                MiracleNameUI.Single.noPlayerInfo.InitInfo();
                MiracleNameUI.Single.noPlayerInfo.gameObject.SetActive(true);
            }
            // 国王开启名字
            else
            {
                // With the name open, the king's avatar, upload name, role id and title are copied
                // in before InitInfo, because InitInfo reads them.
                miracleSingInfo.Res = "Textures/HeadIcons/" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatar;
                miracleSingInfo.UploadRes = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatarCustom;
                miracleSingInfo.playerName = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleName;
                miracleSingInfo.roleId = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleId;
                miracleSingInfo.titleId = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.title;
                miracleSingInfo.IsOpenName = true;
                MiracleNameUI.Single.PlayerInfo.miracleSingInfo = miracleSingInfo;
                MiracleNameUI.Single.PlayerInfo.InitInfo();
                MiracleNameUI.Single.PlayerInfo.gameObject.SetActive(true);
            }
        }
    }


}
