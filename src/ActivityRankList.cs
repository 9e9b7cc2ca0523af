/*
 * Fills one row of an activity ranking list from a ranker record and opens a detail window when
 * its icon is clicked. Init stores the ranker's role, user and alliance IDs and chooses player or
 * alliance display by object type; the click handler later reads those stored IDs. While the row
 * is enabled it listens to two game events: an alliance-info reply, which opens the alliance
 * window only in the row whose alliance ID matches, and an avatar list, which swaps in a custom
 * head image for the row whose role ID matches.
 */
using UnityEngine;
using net_pb;

public class ActivityRankList : MonoBehaviour
{


    public UISprite RankSpr;
    public UILabel RankLabel;
    public UITexture Iconimage;
    public UITexture AllianceIconimage;
    public UILabel PlayerName;
    public UILabel PlayerNum;
    public UISprite RankMySpecialBg;
    public UISprite RankOtherSpecialBg;
    /// <summary>
    /// Role, user and alliance IDs copied from the ranker in Init; the click handler and both event
    /// handlers compare against them, so Init must run first.
    /// </summary>
    private long curPlayerRoleId;
    private long curPlayerUserId;
    private long curAllianceId;
    /// <summary>
    /// Object type from Init; values 3 and 13 switch both display and click behaviour to the
    /// alliance form.
    /// </summary>
    private int _objType;

    void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps hidden rows from reacting;
        // every enabled row receives each event and filters by its own IDs.
        Singleton<Game>.Instance.OtherAllianceInfo += S2CAllianceOtherInfoSuccess;
        Singleton<Game>.Instance.OnS2CActivityDetailRankAvatarEvt += rankDetailRankAvatar;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OtherAllianceInfo -= S2CAllianceOtherInfoSuccess;
        Singleton<Game>.Instance.OnS2CActivityDetailRankAvatarEvt -= rankDetailRankAvatar;
    }

    void Start()
    {
    }

    public void Init(int objType,int rankIndex, PBRanker ranker, bool isSelf=false)
    {
        _objType = objType;
        curPlayerRoleId = ranker.role_id;
        curPlayerUserId = ranker.user_id;
        curAllianceId = ranker.allianceId;
        // Types 3 and 13 show the alliance icon and hide the head icon; any other type does the
        // reverse, so only one of the two textures is visible.
        if (objType == 3 || objType == 13)
        {
            AllianceIconimage.gameObject.SetActive(true);
            AllianceIconimage.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/" + ranker.aliance_icon);
            Iconimage.gameObject.SetActive(false);
        }
        else
        {
            AllianceIconimage.gameObject.SetActive(false);
            Iconimage.gameObject.SetActive(true);
            Iconimage.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + ranker.avatar);            
        }

        // Ranks 1 to 3 get a medal sprite instead of a number label. The own row shows the "my"
        // background, while another player's row shows the other background tinted by rank.
        if (rankIndex == 1 || rankIndex == 2 || rankIndex == 3)
        {
            if (isSelf)
            {
                RankMySpecialBg.gameObject.SetActive(true);
                RankOtherSpecialBg.gameObject.SetActive(false);
            }
            else
            {
                RankMySpecialBg.gameObject.SetActive(false);
                RankOtherSpecialBg.gameObject.SetActive(true);
                // The tint changes only alpha; e.g. rank 2 gives 180/255, about 0.71 opacity.
                RankOtherSpecialBg.color = GetRankSpecialBg(rankIndex);
            }
            
            RankSpr.gameObject.SetActive(true);
            RankLabel.gameObject.SetActive(false);
            RankSpr.spriteName = GetRankSpr(rankIndex);
            // The three medal sprites are swapped into the same widget, so it is resized to the
            // new sprite's native size.
            RankSpr.MakePixelPerfect();
        }
        else
        {
            // Ranks outside 1 to 3, including 0 or negative values, show the number and never the
            // tinted background; the own row still gets its highlight.
            RankOtherSpecialBg.gameObject.SetActive(false);
            if (isSelf)
            {
                RankMySpecialBg.gameObject.SetActive(true);
            }
            else
            {
                RankMySpecialBg.gameObject.SetActive(false);
            }
            RankSpr.gameObject.SetActive(false);
            RankLabel.gameObject.SetActive(true);
            RankLabel.text = rankIndex.ToString();
        }
        if (objType != 3 && objType != 13)
        {
            // Player rows prefix the alliance tag in brackets only when there is one, e.g. tag
            // "AB" and name "Hero" give "(AB)Hero"; alliance rows always bracket the tag before
            // the alliance name.
            PlayerName.text = string.IsNullOrEmpty(ranker.aliance_tag) ? ranker.role_name : "(" +ranker.aliance_tag+")" +  ranker.role_name;
            PlayerNum.text = ((int)ranker.value).ToString();
        }
        else
        {
            PlayerName.text = "(" + ranker.aliance_tag + ")" +  ranker.aliance_name;
            PlayerNum.text = ((int)ranker.value).ToString();
        }
    }

    private string GetRankSpr(int rank)
    {
        string sprName = string.Empty;
        switch (rank)
        {
            case 1:
                sprName = "PHB-No1";
                break;
            case 2:
                sprName = "PHB-No2";
                break;
            case 3:
                sprName = "PHB-No3";
                break;
        }
        return sprName;
    }

    /// <summary>
    /// Ranks 1, 2 and 3 give white with alpha 255, 180 and 122 out of 255; any other rank gives
    /// plain white.
    /// </summary>
    private Color GetRankSpecialBg(int rank)
    {
        Color color = Color.white;
        switch (rank)
        {
            case 1:
                color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
                break;
            case 2:
                color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 180 / 255f);
                break;
            case 3:
                color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 122 / 255f);
                break;
        }
        return color;
    }

    public void OnClickPlayerIcon()
    {

        // Clicking one's own row does nothing. Player rows open the other-player window at once;
        // alliance rows send a request and show a loading overlay, and the window opens only when
        // the reply reaches S2CAllianceOtherInfoSuccess.
        if (curPlayerRoleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            if (_objType != 3 && _objType != 13)
            {
                ComponentBase com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute", (int)WindowCache.WindowsType.WidowBackpack);
                RoleOtherAttrbute tempcom = (RoleOtherAttrbute)com;
                tempcom.InitOtherAttrbute(curPlayerRoleId,curPlayerUserId, true);
            }
            else
            {
                LittleLoading.Open(10f);
                GameSendMsg.AllianceShowOtherInfo(curAllianceId, Singleton<Game>.Instance.ClientRoleInfo.serverId);
            }
        }
    }

    void S2CAllianceOtherInfoSuccess(PBAlliance alliance)
    {
        // Only the row holding the reply's alliance ID closes the overlay and opens the window.
        if (curAllianceId == alliance.id)
        {
            LittleLoading.Close();
            ComponentBase com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation", (int)WindowCache.WindowsType.WidowBackpack);
            AllianceInformation tempcom = (AllianceInformation)com;
            tempcom.InitAllianceInfo(alliance, ClickType.OtherInfo);
        }
    }

    void rankDetailRankAvatar(net_pb.S2CRoleAvatars ays)
    {
        // The first entry matching this row's role ID with a non-empty custom avatar sets the head
        // icon and ends the scan; a match without one keeps the icon from Init.
        if (ActivityDetail.Instance != null)
        {
            for (int i = 0; i < ays.showAvatars.Count; i++)
            {
                if (ays.showAvatars[i] != null)
                {
                    if (ays.showAvatars[i].roleId == curPlayerRoleId)
                    {
                        if (!string.IsNullOrEmpty(ays.showAvatars[i].avatarCustom))
                        {
                            Game.HeadImageDownAndLoadMgr.SetImage(Iconimage, "Textures/HeadIcons/" + ays.showAvatars[i].avatar,ays.showAvatars[i].avatarCustom);
                            break;
                        }
                    }
                }
            }
        }
    }
}
