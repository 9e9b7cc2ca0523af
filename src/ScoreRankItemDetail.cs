/*
 * One row of the score ranking list. Init stores the PBRanker, shows its tagged name and score,
 * loads the head image and shows a medal sprite for ranks 1 to 3 or a number otherwise. The head
 * image is first loaded from a local texture path, then set through HeadImageDownAndLoadMgr with
 * the custom avatar. Two roldAvatarCustoms overloads update the head later when avatar data
 * arrives, each matching by Ranker.role_id. One listens only while the row is enabled; the other
 * listens from Awake until OnDestroy.
 */
using UnityEngine;
using net_pb;
public class ScoreRankItemDetail : MonoBehaviour
{
    public UILabel RankLabel;
    public UILabel Score;
    public UILabel Name;
    public UITexture HeadTexture;
    public UISprite RankSprite;
    /// <summary>
    /// Local texture path for the ranker's avatar, compared in DownLoadAssetCallback.
    /// </summary>
    string ImageStr = string.Empty;
    PBRanker Ranker;
    /// <summary>
    /// Custom avatar value from the ranker; SetHeadImage does nothing when it is empty.
    /// </summary>
    string DownLoadHeadStr = string.Empty;

    void OnEnable()
    {
        Singleton<Game>.Instance.OnS2CRankingAvatarCustomsEvt += roldAvatarCustoms;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CRankingAvatarCustomsEvt -= roldAvatarCustoms;
    }

    /// <summary>
    /// Looks up the current ranker in LeagueMatchMgr.rankerList. It stops at the first match that
    /// has a custom avatar; matches without one are skipped.
    /// </summary>
    private void roldAvatarCustoms()
    {
        if (Ranker == null)
        {
            return;
        }
        if (Game.LeagueMatchMgr.rankerList == null)
        {
            return;
        }
            
        PBRanker info = null;        
        for (int i = 0; i < Game.LeagueMatchMgr.rankerList.Count; i++)
        {
            info = Game.LeagueMatchMgr.rankerList[i];
            if (info == null)
            {
                continue;
            }
            if (info.role_id == Ranker.role_id)
            {
               if(string.IsNullOrEmpty(info.avatarCustom))
                    continue;

                Game.HeadImageDownAndLoadMgr.SetImage(HeadTexture, "Textures/HeadIcons/" + info.avatar, info.avatarCustom);
               break;
            }
            
        }           
    }

    public void Init(PBRanker ranker, int rankIndex)
    {
        Ranker = ranker;
        // A tag "T" with name "Name" shows "(T)Name"; an empty tag shows just the name.
        Name.text = (string.IsNullOrEmpty(ranker.aliance_tag) ? string.Empty : "(" + ranker.aliance_tag + ")") + ranker.role_name;
        Score.text = GameCoinUtil.ToQianFenHaoString(ranker.value);

        ImageStr = "Textures/HeadIcons/" + ranker.avatar;
        DownLoadHeadStr = ranker.avatarCustom;
        // DownLoadAssetCallback is passed in so the texture can be set again once an asset with
        // this name reports in.
        HeadTexture.mainTexture = GameAssetCache.LoadTexture(ImageStr, true, true, true, true, true, null, DownLoadAssetCallback);
        Game.HeadImageDownAndLoadMgr.SetImage(HeadTexture, "Textures/HeadIcons/" + ranker.avatar, DownLoadHeadStr,SetHeadImage);

        // ScoreRankPanel passes index + 1, so the fourth entry shows the label "4". Ranks 1 to 3
        // use a medal sprite, and a rank of 0 or below would get an empty sprite name.
        if (rankIndex > 3)
        {
            RankLabel.text = rankIndex.ToString();
            RankLabel.gameObject.SetActive(true);
            RankSprite.gameObject.SetActive(false);
        }
        else 
        {
            RankSprite.gameObject.SetActive(true);
            RankLabel.gameObject.SetActive(false);
            RankSprite.spriteName = GetRankSpr(rankIndex);
            RankSprite.MakePixelPerfect();
        }
    }
    private void SetHeadImage()
    {
        if (string.IsNullOrEmpty(DownLoadHeadStr))
            return;
        Game.HeadImageDownAndLoadMgr.SetImage(HeadTexture, "Textures/HeadIcons/" + Ranker.avatar, DownLoadHeadStr);
        
    }
    string GetRankSpr(int rank)
    {
        string spr = string.Empty;
        switch(rank)
        {
            case 1:
                spr = "PHB-No1";
                break;
            case 2:
                spr = "PHB-No2";
                break;
            case 3:
                spr = "PHB-No3";
                break;
        }
        
        return spr;
    }

    /// <summary>
    /// Reloads the texture only for the asset this row asked for, comparing names without regard to
    /// case.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
            return;
        if (ImageStr.ToLower() == assetName.ToLower())
        { 
            HeadTexture.mainTexture = GameAssetCache.LoadTexture(ImageStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Returns early if no ranker is set yet. It sets the head from the first avatar entry whose
    /// roleId matches.
    /// </summary>
    void roldAvatarCustoms(net_pb.S2CRoleAvatars info)
    {
        string headImageUrl = string.Empty;
        for (int i = 0; i < info.showAvatars.Count; i++)
        {
            if (Ranker == null)
            {
                return;
            }

            if (info.showAvatars[i].roleId == Ranker.role_id)
            {
                headImageUrl = info.showAvatars[i].avatarCustom;
                Game.HeadImageDownAndLoadMgr.SetImage(HeadTexture, "Textures/HeadIcons/" + info.showAvatars[i].avatar, headImageUrl, SetHeadImage);
                return;
            }
        }
    }
    void Awake()
    {
        Singleton<Game>.Instance.OnS2CGetUploadPhotosEvent += roldAvatarCustoms;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.OnS2CGetUploadPhotosEvent -= roldAvatarCustoms;
    }

}
