/*
 * Fills one row with a player's avatar, name, power and kills, and on click opens an attribute
 * window for that player. playerItems must run first, since OnClick reads the RoleId and UserId it
 * stores.
 */
using UnityEngine;
using net_pb;

public class playerItem : MonoBehaviour
{
    long RoleId;
    long UserId;
    public UITexture IconSprite;
    public UILabel NameLabel;
    public UILabel PowerLabel;
    public UILabel KillsLabel;

    PBPlayerInfo PlayerInfo;



    public void playerItems(PBPlayerInfo sendList)
    {
        PlayerInfo = new PBPlayerInfo();
        PlayerInfo = sendList;
        UserId = PlayerInfo.user_id;
        RoleId = PlayerInfo.role_id;
        string imageName = "Textures/HeadIcons/" + PlayerInfo.avatar;
        IconSprite.mainTexture = GameAssetCache.LoadTexture(imageName);

        Game.HeadImageDownAndLoadMgr.SetImage(IconSprite, "Textures/HeadIcons/" + PlayerInfo.avatar, PlayerInfo.avatar);

        // A non-empty alliance tag is put in parentheses before the name, so tag "ABC" and name
        // "Bob" show as "(ABC)Bob".
        if (PlayerInfo.alliance_tag != string.Empty)
        {
            NameLabel.text = "(" + PlayerInfo.alliance_tag + ")" + PlayerInfo.role_name;
        }
        else
        {
            NameLabel.text = PlayerInfo.role_name;
        }
        PowerLabel.text = GameCoinUtil.ToQianFenHaoString(PlayerInfo.power);
        KillsLabel.text = GameCoinUtil.ToQianFenHaoString(PlayerInfo.kills);
    }

    public void OnClick()
    {
        // Other players get the alliance attribute window with their ids; the local role gets its
        // own attribute panel instead.
        if (RoleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            RoleOtherAttrbute otherAttribute = (RoleOtherAttrbute) WorldUIMain.Instance.OpenWindowsBase(
                "Prefabs/RoleAttrbutePrefab/RoleOtherAttrbuteAlliacne");
            otherAttribute.InitOtherAttrbute(RoleId, UserId, false);
        }
        else
        {
            // Every open panel is closed before the player's own attribute panel opens.
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/RoleAttrbutePrefab/RoleAttrbute");
        }
    }
}
