/// <summary>
/// 联赛战场内联盟信息
/// </summary>
using net_pb;
using UnityEngine;

public class DuelAllianceInfo : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel NameLabel;
    public UILabel PowerLabel;
    public UILabel MemberLabel;
    public UITexture IconTex;
    public GameObject VictoryObj;
    public UILabel PointLabel;

    public UILabel TeleportLabel;
    public UILabel TimeLabel;

    public GameObject VictoryEffect;

    /// <summary>
    /// Side colors used by SetTitleAndColor: blue for powerType 1, red for any other value.
    /// </summary>
    static Color redLabelColor = new Color(1f, 69 / 255f, 69 / 255f, 1);

    static Color blueLabelColor = new Color(142 / 255f, 232 / 255f, 1, 1);

    /// <summary>
    /// Path of the last requested icon; CallBack compares against it so it reloads only the texture
    /// it belongs to.
    /// </summary>
    private string iconPath;

    //联赛战场联盟相关信息
    private S2CBattleAlliance battleAlliance = null;

    private BattleAllianceBean allianceBean = null;
    private UILabel ResultLable;

    void Awake()
    {
        // The result label is the first UILabel under VictoryObj and may be null, which the
        // settlement code checks.
        ResultLable = VictoryObj.GetComponentInChildren<UILabel>();
    }

    /// <summary>
    /// Fills the panel from a server alliance message, hiding the point and victory objects first.
    /// A null alliance shows a blank name, zero power and 0 members. openType 1 drops the tag from
    /// the name.
    /// </summary>
    public void SetBattleAllianceBean(S2CBattleAlliance battleAlliance, int powerType, int openType)
    {
        SetTitleAndColor(powerType);
        this.battleAlliance = battleAlliance;
        if (PointLabel.gameObject.activeSelf)
        {
            this.PointLabel.gameObject.SetActive(false);
        }
        if (VictoryObj.activeSelf)
        {
            VictoryObj.SetActive(false);
        }
        int maxCount = Game.LeagueMatchMgr.GetMaxMemberCount();
        if (battleAlliance == null)
        {
            NameLabel.text = string.Empty;
            PowerLabel.text = "0";
            MemberLabel.text = string.Format("{0}/{1}", 0, maxCount);
            return;
        }
        SetName(battleAlliance.allianceTag, battleAlliance.allianceName, battleAlliance.allianceId, openType);
        PowerLabel.text = battleAlliance.alliancePower.ToString();
        MemberLabel.text = string.Format("{0}/{1}", battleAlliance.memberCount, maxCount);
        // Icon ids map to files under Textures/AllianceIcon, and CallBack is passed so the texture
        // can be applied again when that path is reported.
        iconPath = "Textures/AllianceIcon/" + battleAlliance.allianceIcon;
        IconTex.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true, true, true, null, CallBack);
    }

    /// <summary>
    /// Fills the settlement view from a battle alliance bean, and a null bean shows zeros with the
    /// no-points text. With at least one point and isVictory true, the victory text shows in red.
    /// With points but no victory, the result label keeps its earlier text.
    /// </summary>
    public void SetSettlementBean(BattleAllianceBean allianceBean, bool isVictory)
    {
        this.allianceBean = allianceBean;
        int maxCount = Game.LeagueMatchMgr.GetMaxMemberCount();
        if (allianceBean == null)
        {
            NameLabel.text = string.Empty;
            TeleportLabel.text = "0";
            PowerLabel.text = "0";
            PointLabel.text = "0";
            if (ResultLable != null)
            {
                ResultLable.text = ExlDataMgr.GetText(2000988);
                ResultLable.color = new Color(0, 189f / 255f, 160f / 255f);
            }
            if (VictoryEffect != null)
            {
                VictoryEffect.SetActive(false);
            }
            MemberLabel.text = string.Format("{0}/{1}", 0, maxCount);
            return;
        }      
        SetName(allianceBean.GetTag(), allianceBean.GetName(), allianceBean.GetAllianceId());
        PointLabel.text = string.Format("{0}", allianceBean.GetAllIntergal());
        if (TeleportLabel!=null)
        {
            TeleportLabel.text = string.Format("{0}", allianceBean.GetTeleportCount());
        }
        if (TimeLabel!=null)
        {
            TimeLabel.text = DateTimeExtend.ToHourMinuteSecondString(allianceBean.GetOccupyTime());
        }        
        if (ResultLable != null)
        {
            if (allianceBean.GetAllIntergal() < 1)
            {

                ResultLable.text = ExlDataMgr.GetText(2000988);
                ResultLable.color = new Color(0, 189f / 255f, 160f / 255f);
            }
            else if (isVictory)
            {
                ResultLable.text = ExlDataMgr.GetText(2000931);
                ResultLable.color = new Color(240f / 255f, 60f / 255f, 60f / 255f);                
            }
            VictoryObj.SetActive(false);
        }
        VictoryEffect.SetActive(false);
        iconPath = allianceBean.GetIconStr();
        IconTex.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true, true, true, null, CallBack);
    }    

    private void CallBack(string assetName)
    {
        // Empty names are ignored and paths compare case-insensitively, so "Textures/A" matches
        // "textures/a"; only the current iconPath reloads.
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (iconPath.ToLower() == assetName)
        {
            IconTex.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true, true, true, null, CallBack);
            return;
        }
    }

    public void SetVictory(bool victoryState, float intergal)
    {
        // Under 1 point shows the no-points text, victory shows the victory text with a gold name,
        // and anything else hides the label. The last check leaves the label shown exactly when
        // victoryState is true or intergal < 1; for example, 0.5 points without victory still
        // shows the no-points text.
        if (PointLabel != null)
        {
            if (intergal < 1)
            {
                PointLabel.text = ExlDataMgr.GetText(2000988);
                PointLabel.color = new Color(0, 189f / 255f, 160f / 255f);
            }
            else if (victoryState)
            {
                PointLabel.text = ExlDataMgr.GetText(2000931);
                PointLabel.color = new Color(240f / 255f, 60f / 255f, 60f / 255f);
                NameLabel.color = new Color(254f / 255f, 193f / 255f, 8f / 255f);
            }
            else
            {
                if (PointLabel.gameObject.activeSelf)
                {
                    PointLabel.gameObject.SetActive(false);
                }

            }
            if (PointLabel.gameObject.activeSelf != (victoryState|| intergal<1))
            {
                PointLabel.gameObject.SetActive(victoryState || intergal < 1);
            }
        }
        if (VictoryObj.activeSelf)
        {
            VictoryObj.SetActive(false);
        }
    }

    public void RefreshMemberCount(S2CBattleSetMembers ays)
    {
        // Both overloads show the member list size against the maximum, for example 18/20.
        int maxCount = Game.LeagueMatchMgr.GetMaxMemberCount();
        this.MemberLabel.text = string.Format("{0}/{1}", ays.members.Count, maxCount);
    }

    public void RefreshMemberCount(S2CBattleGetMembers ays)
    {
        int maxCount = Game.LeagueMatchMgr.GetMaxMemberCount();
        this.MemberLabel.text = string.Format("{0}/{1}", ays.members.Count, maxCount);
    }

    public bool IsSelfAlliance()
    {
        // Returns false without an alliance or without server alliance data. It reads only what
        // SetBattleAllianceBean stored, so SetSettlementBean does not affect it.
        if (Game.AlliancesMgr.AllianceState&&Game.AlliancesMgr.AllianceInfo!=null&&battleAlliance!=null)
        {
            return battleAlliance.allianceId == Game.AlliancesMgr.AllianceInfo.id;
        }
        return false;
    }

    private void SetName(string tag, string name, long allianceId, int openType = 0)
    {
        // For example, tag ABC, name Foo and server id 12 give "(ABC)Foo(#12)", and openType 1
        // gives "Foo(#12)".
        if (openType == 1)
        {
            this.NameLabel.text = string.Format("{1}(#{2})", tag, name, IdTools.GetAllServerId(allianceId));
        }
        else
        {
            this.NameLabel.text = string.Format("({0}){1}(#{2})", tag, name, IdTools.GetAllServerId(allianceId));
        }
    }

    private void SetTitleAndColor(int powerType)
    {
        // The name label takes the same color as the title, so later calls such as SetVictory may
        // override it.
        if (powerType == 1)
        {
            TitleLabel.text = ExlDataMgr.GetText(2000937);
            TitleLabel.color = blueLabelColor;
            NameLabel.color = blueLabelColor;
        }
        else
        {
            TitleLabel.text = ExlDataMgr.GetText(2000938);
            TitleLabel.color = redLabelColor;
            NameLabel.color = redLabelColor;
        }
    }
}
