/*
 * Fills one ranking row with a ranker's name, formatted value, icon and optional place, and opens
 * a detail panel when the row is clicked. Init stores the ranker, stat id, type flag and place,
 * then picks a placeholder, player or alliance layout. It keeps the icon path it chose so
 * DownLoadAssetCallback can reload that texture when the asset cache reports a finished download.
 * While enabled, the row also listens for the ranking avatar event and applies a matching custom
 * head image from the league ranker list. OnClick reads the state Init left, so Init must run
 * first.
 */
using System;
using UnityEngine;

public class RankingDetailClick : MonoBehaviour
{
    public UILabel typeName;
    public UILabel allianceName;
    public UILabel propertyNum;
    public UITexture PlayerIcon;
    public UITexture AllianceIcon;
    public UISprite RankSprite;
    public UILabel RankLabel;
    /// <summary>
    /// A value of 1 selects the player layout and the player detail panel, and 2 selects the
    /// alliance panel; Init treats any value other than 1 as the alliance layout.
    /// </summary>
    private int typeFlag = 0;
    private int typeId = 0;
    /// <summary>
    /// The stored ranker may be null; roldAvatarCustoms then does nothing, and OnClick still passes
    /// the null on to the detail panel.
    /// </summary>
    private net_pb.PBRanker rank;
    /// <summary>
    /// Asset paths last requested for each icon, compared with download notifications; neither is
    /// cleared when the layout switches.
    /// </summary>
    private string _CurrPlayerIcon;
    private string _CurrAllianceIcon;
    /// <summary>
    /// -99 means no place was given: the place widgets are left alone and clicks open a detail
    /// panel. Any other value blocks OnClick.
    /// </summary>
    int _rank = -99;
    void OnEnable()
    {
        // Subscribed only while enabled, so a hidden row ignores avatar updates; OnDisable removes
        // the same handler.
        Singleton<Game>.Instance.OnS2CRankingAvatarCustomsEvt += roldAvatarCustoms;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CRankingAvatarCustomsEvt -= roldAvatarCustoms;
    }
    /// <summary>
    /// 主要处理玩家头像
    /// </summary>
    void roldAvatarCustoms()
    {
        if (rank == null)
        {
            return;
        }
        if (Game.LeagueMatchMgr.rankerList == null)
        {
            return;
        }
        net_pb.PBRanker tmp = null;
        // Scans for the first entry whose role_id matches. A match with an empty avatarCustom is
        // skipped and the scan goes on, so a later entry with the same role_id and a custom image
        // can still be used.
        for (int i = 0; i < Game.LeagueMatchMgr.rankerList.Count; i++)
        {
            tmp = Game.LeagueMatchMgr.rankerList[i];
            if (tmp == null)
            {
                continue;
            }
            if (tmp.role_id == rank.role_id)
            {
                if (string.IsNullOrEmpty(tmp.avatarCustom))
                {
                    continue;
                }
                Game.HeadImageDownAndLoadMgr.SetImage(PlayerIcon, "Textures/HeadIcons/" + tmp.avatar, tmp.avatarCustom);
                break;
            }
        }
    }
    /// <summary>
    /// 初始化详细界面
    /// </summary>
    public void Init(int id, net_pb.PBRanker ranker, int type, int rank = -99)
    {
        // Inside Init, rank is the int parameter, and the PBRanker is stored through this.rank.
        typeId = id;
        this.rank = ranker;
        typeFlag = type;
        _rank = rank;
        typeName.text = ExlField_Stats.GetNameByStatsID(id);
        // A null ranker shows a grey placeholder for the layout chosen by type, text 216 as the
        // name and a value of 0; the place widgets are not touched.
        if (ranker == null)
        {
            allianceName.text = ExlDataMgr.GetText(216);
            propertyNum.text = "0";
            if (type == 1)
            {
                PlayerIcon.gameObject.SetActive(true);
                AllianceIcon.gameObject.SetActive(false);
                _CurrPlayerIcon = "Textures/HeadIcons/HeadImage-hui";
                PlayerIcon.mainTexture = GameAssetCache.LoadTexture(_CurrPlayerIcon, true, true, true, true, true, null, DownLoadAssetCallback);
                Game.HeadImageDownAndLoadMgr.SetImage(PlayerIcon, "Textures/HeadIcons/HeadImage-hui", null);
            }
            else
            {
                PlayerIcon.gameObject.SetActive(false);
                AllianceIcon.gameObject.SetActive(true);
                _CurrAllianceIcon = "Textures/AllianceIcon/AllianceSymbol-hui";
                AllianceIcon.mainTexture = GameAssetCache.LoadTexture(_CurrAllianceIcon, true, true, true, true, true, null, DownLoadAssetCallback);
            }
        }
        else if (type == 1)
        {
            // Tag and name join with no space, e.g. tag ABC and name Bob give (ABC)Bob; an empty
            // tag gives just Bob.
            allianceName.text = ((string.IsNullOrEmpty(ranker.aliance_tag)) ? string.Empty : "(" + ranker.aliance_tag + ")") + ranker.role_name;
            propertyNum.text = GameCoinUtil.ToQianFenHaoString((long)ranker.value);
            PlayerIcon.gameObject.SetActive(true);
            AllianceIcon.gameObject.SetActive(false);
            _CurrPlayerIcon = "Textures/HeadIcons/" + ranker.avatar;
            // The texture is first loaded from the bundled path, then SetImage gets the same path
            // plus the ranker's custom avatar id.
            PlayerIcon.mainTexture = GameAssetCache.LoadTexture(_CurrPlayerIcon, true, true, true, true, true, null, DownLoadAssetCallback);
            Game.HeadImageDownAndLoadMgr.SetImage(PlayerIcon, "Textures/HeadIcons/" + ranker.avatar,ranker.avatarCustom);
            
            // The place is shown only if both widgets are assigned and a place was passed.
            if (RankSprite != null && RankLabel != null && rank != -99)
            {
                // Places 1 to 3 use a sprite, e.g. place 2 gives PHB-No2; any other value,
                // including 0 or a negative, is printed as a number.
                if (rank > 0 && rank < 4)
                {
                    RankSprite.gameObject.SetActive(true);
                    RankSprite.spriteName = string.Format("PHB-No{0}", rank);
                    RankLabel.gameObject.SetActive(false);
                }
                else
                {
                    RankSprite.gameObject.SetActive(false);
                    RankLabel.text = string.Format("{0}", rank);
                    RankLabel.gameObject.SetActive(true);
                }

            }
        }
        else
        {
            allianceName.text = ((string.IsNullOrEmpty(ranker.aliance_tag)) ? string.Empty : "(" + ranker.aliance_tag + ")") + ranker.aliance_name;
            // Stat id 31 formats the value as a time after a cast to int; every other stat is cast
            // to long before formatting.
            propertyNum.text = typeId == 31 ? DateTimeExtend.ToSmartTimeFormatString((int)ranker.value) : GameCoinUtil.ToQianFenHaoString((long)ranker.value);
            PlayerIcon.gameObject.SetActive(false);
            AllianceIcon.gameObject.SetActive(true);
            _CurrAllianceIcon = "Textures/AllianceIcon/" + ranker.aliance_icon;
            AllianceIcon.mainTexture = GameAssetCache.LoadTexture(_CurrAllianceIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
    /// <summary>
    /// Called by the asset cache with the name of a finished asset. The name is matched without
    /// regard to case, and the reload passes this same callback again.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }

        assetName = assetName.ToLower();

        // Both checks run, so one notification can refresh both icons if both paths match it.
        if (_CurrPlayerIcon != null && _CurrPlayerIcon.ToLower() == assetName)
        {
            PlayerIcon.mainTexture = GameAssetCache.LoadTexture(_CurrPlayerIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (_CurrAllianceIcon != null && _CurrAllianceIcon.ToLower() == assetName)
        {
            AllianceIcon.mainTexture = GameAssetCache.LoadTexture(_CurrAllianceIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
    #region private

    /// <summary>
    /// NGUI delivers clicks as a message, so this private method is reached by its name and must
    /// keep that name.
    /// </summary>
    private void OnClick()
    {
        // Rows that were given a place do not open a detail panel.
        if (_rank != -99)
        {
            return;
        }
        // Flags other than 1 or 2 do nothing. The cast throws if the opened panel is not a
        // RankingDetailShow.
        if (typeFlag == 1)
        {
            ComponentBase ui = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Ranking/RankingItemMsgPanelPlayer");
            ui.InitUI();
            RankingDetailShow uipanel = (RankingDetailShow)ui;
            uipanel.Init(typeFlag, typeId, rank);
        }
        else if (typeFlag == 2)
        {
            ComponentBase ui = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Ranking/RankingItemMsgPanelAlliance");
            ui.InitUI();
            RankingDetailShow uipanel = (RankingDetailShow)ui;
            uipanel.Init(typeFlag, typeId, rank);
        }
    }
    #endregion
}
