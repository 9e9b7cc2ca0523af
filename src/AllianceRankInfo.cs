/*
 * Fills one row of an alliance ranking list from a ranking record and its place number. Init sets
 * the score, a combined tag, name and id label, the flag texture, and either a badge sprite or a
 * plain number. It also sets a background sprite that differs when the row is the player's own
 * alliance. TryGetRankSpr picks the badge. CallBack reloads the flag whenever the asset cache
 * calls it with a name matching the stored res path.
 */
using UnityEngine;
using net_pb;
using System;

public class AllianceRankInfo : MonoBehaviour
{
    #region 属性和数值

    public UILabel PowerNumLabel;
    public UILabel NameLabel;
    public UITexture AllianceIconTex;		//联盟图标（旗帜）
    public UISprite RankIconSpr;
    public UILabel RankLabel;
    public UISprite DivisionSpr;
	private string res;

    #endregion
    #region 赋值

    public void Init(PBRanker tempInfo, int rank)
    {
        PowerNumLabel.text = tempInfo.value.ToString();
        // Produces (tag)name(#id). For example, tag ABC, name Foo and an id result of 12 give
        // "(ABC)Foo(#12)".
        string str = string.Format("({0}){1}(#{2})", tempInfo.aliance_tag, tempInfo.aliance_name, IdTools.GetAllServerId(tempInfo.allianceId));
        NameLabel.text = str;

        // Kept in a field so that CallBack can compare the name it later receives against this
        // same path.
        res = "Textures/AllianceIcon/" + tempInfo.aliance_icon;
        Debug.Log("==AllianceRankInfo  Res==" + res);
        //联盟头像
        AllianceIconTex.mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true, null, CallBack);
        //设置排名
        string spriteName = "1";
        // Exactly one of the badge and the number label is shown. Rank 2 shows the badge, while
        // rank 7 hides it and writes "7" into RankLabel.
        bool ifHave = TryGetRankSpr(rank, out spriteName);
        RankIconSpr.gameObject.SetActive(ifHave);
        RankLabel.gameObject.SetActive(!ifHave);
        if (ifHave)
        {
            RankIconSpr.spriteName = spriteName;
        }
        else
        {
            RankLabel.text = rank.ToString();
        }

        // The background is only set when the player has an alliance with loaded info; otherwise
        // DivisionSpr keeps its current sprite.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            if (tempInfo.allianceId == Game.AlliancesMgr.AllianceInfo.id)
            {
                DivisionSpr.spriteName = "TY-hesedi";
            }
            else
            {
                DivisionSpr.spriteName = "TY-lansedi";
            }
        }
    }
	
	public void CallBack(string texName){
		if (!string.IsNullOrEmpty(texName))
		{
			// The comparison ignores case, so "A/B" matches "a/b".
			if (res.ToLower() == texName.ToLower())
			{
				//联盟头像
        AllianceIconTex.mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true, null, CallBack);
			
			}
		}
	}

    #endregion
    #region 排名图片

    /// <summary>
    /// Returns false with an empty name for any rank other than 1, 2 or 3, including 0 and negative
    /// values.
    /// </summary>
    public bool TryGetRankSpr(int rankId, out string rankSprite)
    {
        bool result = true;
        switch (rankId)
        {
            case 1:
                rankSprite = "PHB-No1";
                break;
            case 2:
                rankSprite = "PHB-No2";
                break;
            case 3:
                rankSprite = "PHB-No3";
                break;
            default:
                rankSprite = string.Empty;
                result = false;
                break;
        }
        return result;
    }
    #endregion
}
