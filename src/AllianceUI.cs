/*
 * Keeps the alliance screen's data requested from the server and maps member ranks to icon
 * textures. Awake subscribes to the game's join-or-create event and four part-list reply events,
 * and OnDestroy removes the same handlers. updateAlliance runs once on Start and again on each
 * join or create, requesting each part (members, gifts, helps, resource options) whose local data
 * calls for it. The two static helpers share one mapping from rank 1 to 5 to texture paths.
 */
using UnityEngine;

public class AllianceUI : MonoBehaviour
{
    void Awake()
    {
        // Every handler added here is removed in OnDestroy. Removing a freshly built delegate
        // still works because delegates compare equal when they wrap the same method on the same
        // instance.
        Game.Instance.AllianceJoinOrCreate += new Game.OnS2CAllianceJoinOrCreate(updateAlliance);
        Game.Instance.S2CGetMemebersLaterEvent += new Game.OnS2CGetMemebersLater(s2cClickMebmers);
        Game.Instance.S2CGetHelpsLaterEvent += new Game.OnS2CGetHelpsLater(s2cClickTimeHelp);
        Game.Instance.S2CGetTowerResLaterEvent += new Game.OnS2CGetTowerResLater(s2cClickTowerRes);
        Game.Instance.S2CGetGiftsLaterEvent += new Game.OnS2CGetGiftsLater(s2cClickGifts);
    }
    void OnDestroy()
    {
        Game.Instance.AllianceJoinOrCreate -= new Game.OnS2CAllianceJoinOrCreate(updateAlliance);
        Game.Instance.S2CGetMemebersLaterEvent -= new Game.OnS2CGetMemebersLater(s2cClickMebmers);
        Game.Instance.S2CGetHelpsLaterEvent -= new Game.OnS2CGetHelpsLater(s2cClickTimeHelp);
        Game.Instance.S2CGetTowerResLaterEvent -= new Game.OnS2CGetTowerResLater(s2cClickTowerRes);
        Game.Instance.S2CGetGiftsLaterEvent -= new Game.OnS2CGetGiftsLater(s2cClickGifts);
    }
    /// <summary>
    /// All four reply handlers do the same thing: they close the LittleLoading indicator when their
    /// server event fires.
    /// </summary>
    void s2cClickMebmers()
    {
        LittleLoading.Close();
    }
    void s2cClickTimeHelp()
    {
        LittleLoading.Close();
    }
    void s2cClickTowerRes()
    {
        LittleLoading.Close();
    }
    void s2cClickGifts()
    {
        LittleLoading.Close();
    }
    void Start()
    {
        updateAlliance();
    }
    /// <summary>
    /// 更新联盟界面
    /// 主要对联盟信息中的
    /// 成员
    /// 礼物
    /// 协助
    /// 塔
    /// 四种为空的时候向服务器发消息获取
    /// </summary>
    private void updateAlliance()
    {
        // AllianceInfo is dereferenced without a null check, so it must already be set. Part 1 is
        // requested whenever the member list exists. Gifts (2) and helps (3) are requested only
        // when their lists exist but are empty, and part 4 only when the resource option list is
        // empty.
        if (Game.AlliancesMgr.AllianceInfo.members != null)
        {
            GameSendMsg.C2SGetAlliacnePartList(1);
        }
        if (Game.AlliancesMgr.AllianceInfo.gifts != null && Game.AlliancesMgr.AllianceInfo.gifts.Count == 0)
        {
            GameSendMsg.C2SGetAlliacnePartList(2);
        }
        if (Game.AlliancesMgr.AllianceInfo.helps != null && Game.AlliancesMgr.AllianceInfo.helps.Count == 0)
        {
            GameSendMsg.C2SGetAlliacnePartList(3);
        }
        if (Game.AlliancesMgr.AllianceResOptInfoList.Count == 0)
        {
            GameSendMsg.C2SGetAlliacnePartList(4);
        }
    }

    //根据等级获取联盟的图标
    public static void SelectRankIcon(UITexture rankIcon, int rank)
    {
        if (rankIcon == null)
        {
            return;
        }
        // Ranks 1 to 4 map to rank1 through rank4, and rank 5 maps to Leader. Any other rank
        // leaves the texture already on rankIcon unchanged.
        switch (rank)
        {
            case 1:
                rankIcon.mainTexture = GameAssetCache.LoadPrefab("Textures/AllianceIcon/rank1", false, true) as Texture;
                break;
            case 2:
                rankIcon.mainTexture = GameAssetCache.LoadPrefab("Textures/AllianceIcon/rank2", false, true) as Texture;
                break;
            case 3:
                rankIcon.mainTexture = GameAssetCache.LoadPrefab("Textures/AllianceIcon/rank3", false, true) as Texture;
                break;
            case 4:
                rankIcon.mainTexture = GameAssetCache.LoadPrefab("Textures/AllianceIcon/rank4", false, true) as Texture;
                break;
            case 5:
                rankIcon.mainTexture = GameAssetCache.LoadPrefab("Textures/AllianceIcon/Leader", false, true) as Texture;
                break;
            default:
                break;
        }
    }

    //根据等级获取联盟图标Texture
    public static string GetSelectRankIcon(int rank)
    {
        // Uses the same rank-to-path mapping as SelectRankIcon but returns null for ranks outside
        // 1 to 5, so callers must check before loading.
        switch (rank)
        {
            case 1:
                return "Textures/AllianceIcon/rank1";
            case 2:
                return "Textures/AllianceIcon/rank2";
            case 3:
                return "Textures/AllianceIcon/rank3";
            case 4:
                return "Textures/AllianceIcon/rank4";
            case 5:
                return "Textures/AllianceIcon/Leader";
            default:
                return null;
        }
    }

}
