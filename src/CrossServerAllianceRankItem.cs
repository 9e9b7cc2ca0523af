/*
 * Draws one row of the alliance ranking: the rank as a sprite or number, the alliance tag and
 * name, the value with separators, and the alliance icon. A background marks the player's own
 * alliance or the top three. A rank of 0 or missing info blanks the row, so a pooled row can be
 * cleared. While enabled, the row also listens for the ranking avatar event and applies a custom
 * head image for a matching role.
 */
using UnityEngine;
using net_pb;

public class CrossServerAllianceRankItem : MonoBehaviour
{
    public UISprite RankSpr;
    public UILabel RankLabel;

    public UITexture Iconimage;
    public UILabel propertyName;
    public UILabel propertyNum;

    public UISprite RankMySpecialBg;
    public UISprite RankOtherSpecialBg;
    private long curPlayerRoleId;
    private long curAllianceId;

    private string _CurrIconimage = string.Empty;

    void OnEnable()
    {
        Singleton<Game>.Instance.OnS2CRankingAvatarCustomsEvt += roldAvatarCustoms;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CRankingAvatarCustomsEvt -= roldAvatarCustoms;
    }
    public void InitCrossServerAllianceRankItem(int rank, PBRanker info)
    {
        // The blank row keeps the other background on while hiding the rank sprite and the icon.
        if(rank == 0 || info == null)
        {
            RankMySpecialBg.gameObject.SetActive(false);
            RankOtherSpecialBg.gameObject.SetActive(true);
            propertyName.text = string.Empty;
            propertyNum.text = string.Empty;
            RankLabel.text = string.Empty;
            RankSpr.gameObject.SetActive(false);
            Iconimage.gameObject.SetActive(false);
            return;
        }
        propertyName.text = "(" + info.aliance_tag + ")" + info.aliance_name;
        // The value is cast to int before it is formatted with separators.
        propertyNum.text = GameCoinUtil.ToQianFenHaoString((int)info.value);

        Iconimage.gameObject.SetActive(true);
        _CurrIconimage = "Textures/AllianceIcon/" + info.aliance_icon;
        // Calling the callback with the current name passes its check and loads the texture now.
        // The same callback is given to the loader for when a download finishes.
        DownLoadAssetCallback(_CurrIconimage);  

        bool isMine = false;
        // The row counts as the player's own only when the player is in an alliance and that
        // alliance's id equals the entry's.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == info.allianceId)
        {
            isMine = true;
        }
        if(isMine)
        {
            RankMySpecialBg.gameObject.SetActive(true);
            RankOtherSpecialBg.gameObject.SetActive(false);
        }
        else
        {
            RankMySpecialBg.gameObject.SetActive(false);
            // Other top-three rows get a background whose alpha falls with rank, taken from
            // GetRankSpecialBg.
            if (rank <= 3)
            {
                RankOtherSpecialBg.gameObject.SetActive(true);
                RankOtherSpecialBg.color = GetRankSpecialBg(rank);
            }
            else
            {
                RankOtherSpecialBg.gameObject.SetActive(false);
            }
        }
        if (rank <= 3)
        {
            RankSpr.gameObject.SetActive(true);
            RankLabel.gameObject.SetActive(false);
            RankSpr.spriteName = GetRankSpr(rank);
            RankSpr.MakePixelPerfect();
        }
        else
        {
            RankSpr.gameObject.SetActive(false);
            RankLabel.gameObject.SetActive(true);
            RankLabel.text = rank.ToString();
        }
    }

    void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(assetName) && _CurrIconimage.ToLower() == assetName.ToLower())
        {
            Iconimage.mainTexture = GameAssetCache.LoadTexture(_CurrIconimage, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
    }

    void roldAvatarCustoms() 
    {
        // Takes the first ranker with the stored role id and a non-empty custom avatar; others
        // with that id are passed over.
        for (int i = 0; i < Game.RankingMgr.rankDetail.ranker.Count; i++)
        {
            if (Game.RankingMgr.rankDetail.ranker[i].role_id == curPlayerRoleId) 
            {
                if (!string.IsNullOrEmpty(Game.RankingMgr.rankDetail.ranker[i].avatarCustom))
                {
                    Game.HeadImageDownAndLoadMgr.SetImage(Iconimage, "Textures/HeadIcons/" + Game.RankingMgr.rankDetail.ranker[i].avatar, Game.RankingMgr.rankDetail.ranker[i].avatarCustom, null);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Ranks outside 1 to 3 give an empty sprite name.
    /// </summary>
    string GetRankSpr(int rank)
    {
        string spr = string.Empty;
        switch (rank)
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
            default:
            break;
        }
        return spr;
    }

    Color GetRankSpecialBg(int rank)
    {
        // Alphas are: rank 1 opaque, rank 2 180/255, rank 3 122/255. Other ranks get plain white.
        Color newCOlor = Color.white;
        switch (rank)
        { 
            case 1:
        newCOlor = new Color(1, 1, 1, 1f);
            break;
            case 2:
        newCOlor = new Color(1, 1, 1,180/255f);
            break;
            case 3:
        newCOlor = new Color(1, 1, 1, 122/255f);
            break;
            default:
            break;
        }
        return newCOlor;
    }
}
