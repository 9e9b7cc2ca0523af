/*
 * Fills one ranking row with a top-three sprite or a numeric rank, an alliance icon or a player
 * head, the name, a formatted score, and a highlight for the player's own entry. Icon textures
 * load through GameAssetCache with DownLoadAssetCallback, which reloads the texture once the
 * requested asset arrives. Player heads with a custom image also go through
 * HeadImageDownAndLoadMgr. Each row listens for uploaded-photo responses and swaps in the head for
 * its current role id when one matches.
 */
using UnityEngine;

using net_pb;

//活动排行榜
public class ActivityAllRankItem : MonoBehaviour {

    #region 界面 相关

    public UISprite rankspr;
    public UILabel RankLabel;

    public UITexture Icon;
    public GameObject IconBack;

    public UILabel PlayerName;

    public UILabel ScoreLabel;

    public GameObject SelfObj;
    public GameObject OtherObj;
    #endregion


    private string IconStr = string.Empty;
    private string DownLoadHeadStr = string.Empty;
    /// <summary>
    /// Role id of the last ranker passed to InitActivityAllRankItem, matched against uploaded-photo
    /// responses; alliance rows also set it from role_id.
    /// </summary>
    private long curPlayerRoleId = 0;
    private PBRanker ranker;

    /// <summary>
    /// The subscription lasts for the row's whole lifetime; hidden rows return early in the
    /// handler.
    /// </summary>
    void Awake() {
        Singleton<Game>.Instance.OnS2CGetUploadPhotosEvent += roldAvatarCustoms;
    }

    private void OnDestroy() {
        Singleton<Game>.Instance.OnS2CGetUploadPhotosEvent -= roldAvatarCustoms;
    }
    private void roldAvatarCustoms(S2CRoleAvatars info) {

        if (!gameObject.activeSelf) {
            return;
        }
        // ranker stays null until InitActivityAllRankItem has run, so rows set up only through
        // InitActivityAllRankItemStorm ignore photo responses.
        if (ranker == null) {
            return;
        }
        
        for (var i = 0; i < info.showAvatars.Count; i++) {
            if (info.showAvatars[i].roleId == curPlayerRoleId) {
                DownLoadHeadStr = info.showAvatars[i].avatarCustom;
                // The response's avatar replaces the default head first, and then its custom image
                // is applied on top; only the first matching entry is used.
                IconStr = "Textures/HeadIcons/" + info.showAvatars[i].avatar;
                Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
                Game.HeadImageDownAndLoadMgr.SetImage(Icon, IconStr, DownLoadHeadStr, SetHeadImage);
                break;
            }
        }
    }

    /// <summary>
    /// 活动全服排行
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="player"></param>
    /// <param name="store"></param>
    /// <param name="ranker"></param>
    /// <param name="eventobj"></param>
    /// <param name="ismain"></param>
    public void InitActivityAllRankItem(int rank, string player, double store, PBRanker ranker, int eventobj, bool ismain = false) {
        // Ranks 1 to 3 use sprites paihang1 to paihang3 and leave the label empty; rank 4 and
        // above show as text.
        if (rank <= 3) {
            rankspr.gameObject.SetActive(true);
            rankspr.spriteName = "paihang" + rank.ToString();
            rankspr.MakePixelPerfect();
            RankLabel.text = string.Empty;
        } else {
            RankLabel.text = rank.ToString();
            rankspr.gameObject.SetActive(false);

        }
        this.ranker = ranker;
        curPlayerRoleId = ranker.role_id;
        if (eventobj == 3 || eventobj == 13 || eventobj == 15) {
            IconStr = "Textures/AllianceIcon/" + ranker.aliance_icon;
            Debug.Log("==ActivityAllRankItem==InitActivityAllRankItem==aliance_icon==" + ranker.aliance_icon + "==avatar==" + ranker.avatar);
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            IconBack.SetActive(false);
        } else {
            IconBack.SetActive(true);
            IconStr = "Textures/HeadIcons/" + ranker.avatar;
            DownLoadHeadStr = ranker.avatarCustom;
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            if (!string.IsNullOrEmpty(DownLoadHeadStr)) {
                // The custom head is requested only when one exists, with SetHeadImage as its
                // callback.
                Game.HeadImageDownAndLoadMgr.SetImage(Icon, "Textures/HeadIcons/" + ranker.avatar, DownLoadHeadStr, SetHeadImage);
            }
        }
        PlayerName.text = player;
        // The score is cast to long first, which drops any fraction: 1234.9 becomes 1234 before
        // formatting.
        ScoreLabel.text = GameCoinUtil.ToQianFenHaoString((long)store);
        SetIfIsMine(ismain);
    }
    
    /// <param name="rank"></param>
    /// <param name="player"></param>
    /// <param name="store"></param>
    /// <param name="ranker"></param>
    /// <param name="eventobj"></param>
    /// <param name="ismain"></param>
    /// <param name="isOver"></param>
    public void InitActivityAllRankItemStorm(int rank, string player, double store, S2CBattleCycleRankInfo ranker, int eventobj, bool ismain = false, bool isOver = false) {
        // This battle-cycle variant always shows an alliance icon, uses sprites PHB-No1 to
        // PHB-No3, and hides the score when isOver is true.
        if (rank <= 3) {
            rankspr.gameObject.SetActive(true);
            rankspr.spriteName = "PHB-No" + rank.ToString();
            rankspr.MakePixelPerfect();
            RankLabel.text = string.Empty;
        } else {
            RankLabel.text = rank.ToString();
            rankspr.gameObject.SetActive(false);
        }

        IconStr = "Textures/AllianceIcon/" + ranker.allianceIcon;
        Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        IconBack.SetActive(false);
        
        PlayerName.text = player;
        if (isOver) {
            ScoreLabel.gameObject.SetActive(false);
        } else {
            ScoreLabel.gameObject.SetActive(true);
            ScoreLabel.text = GameCoinUtil.ToQianFenHaoString((long)store);
        }
        SetIfIsMine(ismain);
    }

    private void SetHeadImage() {
        if (!string.IsNullOrEmpty(DownLoadHeadStr)) {
            // No callback is passed, so this repeat does not schedule another one.
            Game.HeadImageDownAndLoadMgr.SetImage(Icon, "Textures/HeadIcons/" + ranker.avatar, DownLoadHeadStr, null);
        }
    }

    private void DownLoadAssetCallback(string assetName) {
        if (string.IsNullOrEmpty(assetName)) {
            return;
        }
        assetName = assetName.ToLower();
        // Asset names are compared case-insensitively. A callback for another asset, such as one
        // from an earlier use of this pooled row, is ignored.
        if (IconStr.ToLower() == assetName) {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }

    private void SetIfIsMine(bool ismain){
        SelfObj.SetActive(ismain);
        OtherObj.SetActive(!ismain);
    }
}
