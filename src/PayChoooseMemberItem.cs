/*
 * Shows one alliance member as a selectable row in the gift-recipient list and passes clicks to
 * the owning PayChoooseMemberUI, which keeps only one row checked. The row stores the member and
 * its RoleId so the parent can read back the chosen member.
 */
using UnityEngine;
using System;
using net_pb;

public class PayChoooseMemberItem : MonoBehaviour
{
    /// <summary>
    /// 单选按钮
    /// </summary>
    public UIRadioButton RadioButton;
    /// <summary>
    /// 头像
    /// </summary>
    public UITexture Headicon;
    private string HeadiconStr;
    /// <summary>
    /// 联盟等级显示
    /// </summary>
    public UITexture AllianceRank;
    /// <summary>
    /// 玩家名称
    /// </summary>
    public UILabel playername;
    /// <summary>
    /// 联盟总战力
    /// </summary>
    public UILabel Power;

    /// <summary>
    /// 玩家成员的RoleId
    /// </summary>
    [HideInInspector]
    public long RoleId;

    /// <summary>
    /// 父窗口指针
    /// </summary>
    PayChoooseMemberUI ParentUI;

    /// <summary>
    /// 联盟成员信息
    /// </summary>
    PBAllianceMember AllianceMember;

    public void InitPayChoooseMemberItem(PayChoooseMemberUI ui, PBAllianceMember member)
    {
        ParentUI = ui;
        RoleId = member.role_id;

        this.AllianceMember = member;
        HeadiconStr = "Textures/HeadIcons/" + member.role_avatar;
        Headicon.mainTexture = GameAssetCache.LoadTexture(HeadiconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        AllianceUI.SelectRankIcon(AllianceRank, member.rank);
        // The name is prefixed with the current alliance's tag in parentheses: tag "ABC" and name
        // "Name" give "(ABC)Name".
        playername.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + member.role_name;
        Power.text = GameCoinUtil.ToQianFenHaoString(member.power);
    }
    /// <summary>
    /// 有些图片需要用到按钮上时有可能用这个方法挂载得有点迟
    /// </summary>
    /// <param name="assetName"></param>
    void DownLoadAssetCallback(string assetName)
    {
        // GameAssetCache calls this when an asset arrives. The names are compared
        // case-insensitively, and on a match the avatar is loaded again so the downloaded image
        // replaces what was shown.
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (HeadiconStr.ToLower() == assetName)
        {
            //因为只有一张所以这么处理就好了
            Headicon.mainTexture = GameAssetCache.LoadTexture(HeadiconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }

    public PBAllianceMember GetMember()
    {
        return AllianceMember;
    }

    /// <summary>
    ///  按钮事件
    /// </summary>
    public void ClickRadioButton()
    {
        // The parent unchecks every other active row by RoleId, so row ids need to differ.
        if (ParentUI != null)
        {
            ParentUI.SetOtherRadioButton(RoleId);
        }
    }
}
