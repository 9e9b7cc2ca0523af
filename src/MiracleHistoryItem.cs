using UnityEngine;

/// <summary>
/// One row in the wonder battle history list. MiracleHistoryUI sets SelfInfo and then calls
/// SetItemInfo with the video's list index. SetItemInfo stripes the row, colours the defender name
/// (left) and attacker name (right) against the client's alliance and role and against
/// MiracleHistoryUI.Single.LastAttckVideo, and writes both names with optional alliance tags. It
/// then sets the result icons. A click moves the list's play marker onto this row.
/// </summary>
public class MiracleHistoryItem : MonoBehaviour
{
    public net_pb.PBAttackVideo SelfInfo;
    public UISprite liftIcon;
    public UISprite rightIcon;
    public UILabel liftText;
    public UILabel rightText;
    public UISprite titleSp;


    /// <summary>
    /// Needs SelfInfo and MiracleHistoryUI.Single to be set. When LastAttckVideo is null the
    /// colours are not touched, so a reused row keeps its previous colours.
    /// </summary>
    public void SetItemInfo(int IsShowNum)
    {

        SetTitleBg(IsShowNum);

        if (MiracleHistoryUI.Single.LastAttckVideo != null)
        {

            // When the client's alliance defended the latest battle, every name outside that
            // alliance is red. The client's own name is blue, and other members of the alliance
            // are qingse.
            if (MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId == Game.AlliancesMgr.AllianceInfo.id)
            {
                // 说明最后一场的防守方是自己联盟的
                if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.defendAllianceId)
                {
                    // 说明这条战报的防守方是自己联盟的
                    if (SelfInfo.defenderId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        liftText.color = MiracleMgr.blueColor;
                    }
                    else
                    {
                        liftText.color = MiracleMgr.qingseColor;
                    }

                    rightText.color = MiracleMgr.redColor;
                }
                else if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.attackAllianceId)
                {
                    // 说明这条战报的攻击方是自己联盟的
                    if (SelfInfo.attackerId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        rightText.color = MiracleMgr.blueColor;
                    }
                    else
                    {
                        rightText.color = MiracleMgr.qingseColor;
                    }
                    liftText.color = MiracleMgr.redColor;
                }
                else
                {
                    liftText.color = MiracleMgr.redColor;
                    rightText.color = MiracleMgr.redColor;
                }
            }
            else if (MiracleHistoryUI.Single.LastAttckVideo.attackAllianceId == Game.AlliancesMgr.AllianceInfo.id)
            {
                // 说明最后一场的攻击方是自己联盟的
                if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.defendAllianceId)
                {
                    // 说明这条战报的防守方是自己联盟的
                    if (SelfInfo.defenderId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        liftText.color = MiracleMgr.blueColor;
                    }
                    else
                    {
                        liftText.color = MiracleMgr.qingseColor;
                    }

                    // Worked example: the client's alliance defends this row, and the attacker
                    // comes from the alliance that defended the latest battle, so the right name
                    // is red.
                    if (SelfInfo.attackAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                    {
                        rightText.color = MiracleMgr.redColor;
                    }
                    else
                    {
                        rightText.color = MiracleMgr.whiteColor;
                    }
                }
                else if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.attackAllianceId)
                {
                    // 说明这条战报的攻击方是自己联盟的
                    if (SelfInfo.attackerId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        rightText.color = MiracleMgr.blueColor;
                    }
                    else
                    {
                        rightText.color = MiracleMgr.qingseColor;
                    }
                    if (SelfInfo.defendAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                    {
                        liftText.color = MiracleMgr.redColor;
                    }
                    else
                    {
                        liftText.color = MiracleMgr.whiteColor;
                    }
                }
                else
                {
                    if (SelfInfo.defendAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                    {
                        liftText.color = MiracleMgr.redColor;
                    }
                    else
                    {
                        liftText.color = MiracleMgr.whiteColor;
                    }
                    if (SelfInfo.attackAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                    {
                        rightText.color = MiracleMgr.redColor;
                    }
                    else
                    {
                        rightText.color = MiracleMgr.whiteColor;
                    }
                }

            }
            else
            {
                // When the client's alliance took no part in the latest battle, a side from that
                // battle's defending alliance is red. Members of the client's alliance are blue or
                // qingse, and all others are white.
                if (SelfInfo.defendAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                {
                    liftText.color = MiracleMgr.redColor;
                }
                else if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.defendAllianceId)
                {
                    if (SelfInfo.defenderId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        liftText.color = MiracleMgr.blueColor;
                    }
                    else
                    {
                        liftText.color = MiracleMgr.qingseColor;
                    }

                }
                else
                {
                    liftText.color = MiracleMgr.whiteColor;
                }
                if (SelfInfo.attackAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                {
                    rightText.color = MiracleMgr.redColor;
                }
                else if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.attackAllianceId)
                {
                    if (SelfInfo.attackerId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        rightText.color = MiracleMgr.blueColor;
                    }
                    else
                    {
                        rightText.color = MiracleMgr.qingseColor;
                    }
                }
                else
                {
                    rightText.color = MiracleMgr.whiteColor;
                }
            }
        }




        // A non-null tag gives "(tag)name", for example tag X and name Y give "(X)Y". A null tag
        // shows the name alone.
        if (SelfInfo.defenderTag != null)
            liftText.text = "(" + SelfInfo.defenderTag + ")" + SelfInfo.defender;
        else
            liftText.text = SelfInfo.defender;


        if (SelfInfo.attackerTag != null)
            rightText.text = "(" + SelfInfo.attackerTag + ")" + SelfInfo.attacker;
        else
            rightText.text = SelfInfo.attacker;

        SetActionIcon();
    }

    /// <summary>
    /// 设置战斗结果图标
    /// </summary>
    void SetActionIcon()
    {
        // isWin 1 gives the left (defender) icon TY_tubiao_shibai and the right (attacker) icon
        // TY_tubiao_shengli. Any other value swaps them.
        if (SelfInfo.isWin == 1)
        {
            liftIcon.spriteName = "TY_tubiao_shibai";
            rightIcon.spriteName = "TY_tubiao_shengli";
        }
        else
        {
            liftIcon.spriteName = "TY_tubiao_shengli";
            rightIcon.spriteName = "TY_tubiao_shibai";
        }
    }
    /// <summary>
    /// 设置表格条纹
    /// </summary>
    /// <param name="_isShowNum"></param>
    void SetTitleBg(int _isShowNum)
    {
        if (titleSp != null)
        {
            // Even numbers show the stripe and odd numbers hide it. For example, index 4 shows it
            // and index 5 hides it.
            if (_isShowNum % 2 == 0)
            {
                if (!titleSp.gameObject.activeSelf)
                {
                    titleSp.gameObject.SetActive(true);
                }
            }
            else
            {
                if (titleSp.gameObject.activeSelf)
                {
                    titleSp.gameObject.SetActive(false);
                }
            }
        }

    }

    public void OnClicks()
    {
        // Moves the play marker here, so ClickPlayBt plays this video.
        MiracleHistoryUI.Single.SetPlayPos(SelfInfo);
    }
}
