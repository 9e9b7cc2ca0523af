/*
 * Displays a successful scouting mail. Init stores the mail, its ids, time and watch level.
 * InitMailInfo then fills the headings from the Mail table row for the branch type, and reveals
 * the resource, defence and ship sections step by step as the watch level rises. After the content
 * is set, the RefreshTable coroutine lays out the table and scroll view again. Deleting goes
 * through a confirm dialog, a server request and a MailDeleteOnce event that closes the panel;
 * that event is handled only while the component is enabled. The enemy coordinates captured during
 * init drive the jump to that map position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_pb;

public class MailInfoSpyOnSuccess : ComponentBase
{
    public long MailId;

    public UITexture MailTypeTextureBg;
    public UILabel MailTypeLabel;
    public UILabel MailTitleLabel;
    public UILabel MailSubTitleLabel;
    public UILabel MailTimeLab;
    public UILabel MailTimeLab2;
    public UILabel MailDesLabel;

    public GameObject ObjParent;
    public UILabel TipLabel;

    public GameObject ResObj;
    public UILabel ResOilLab;
    public UILabel ResElectricLab;
    public UILabel ResUraniumLab;

    public GameObject NodesTipsLab;

    public GameObject InfoTititle;
    public MailInfoSpyOnCVInfo CVInfoObj;
    public GameObject ShipInfoObj;
    public MailInfoSpyOnShipInfoList[] ShipInfoList;

    public GameObject BottomBtnPanel;

    /// <summary>
    /// Group and arg of the shown mail, handed to MailGroupUI.DeleteClickAfter when the mail is
    /// deleted.
    /// </summary>
    int curGroupId;
    long curArgId;

    /// <summary>
    /// Map coordinates of the scouted target, set in InitMailInfo only when the Mail table row
    /// exists. OnClickEnemyPoint converts them with World.TransformViewUnitToUnit before going to
    /// that position.
    /// </summary>
    int EnemyWorldUnitX;
    int EnemyWorldUnitY;

    int MailMark;

    /// <summary>
    /// Copied from watchMail.watch_level. A level of 0 or below shows only TipLabel, and each
    /// threshold of 2, 5, 8, 11 and 14 reveals more in InitMailInfo.
    /// </summary>
    int WatchLevel;

    S2CMaillInfo MailInfo = new S2CMaillInfo();

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means only an enabled panel reacts to
    /// MailDeleteOnce.
    /// </summary>
    private void OnEnable ()
    {
        Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    private void OnDisable ()
    {
        Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

    /// <summary>
    ///  初始化
    /// </summary>
    public void Init ( S2CMaillInfo info, bool isShare = false ) 
    {
        LittleLoading.Close();

        // Shared copies of the mail are shown without the bottom button panel.
        if (!isShare)
        {
            BottomBtnPanel.SetActive(true);
        }
        else
        {
            BottomBtnPanel.SetActive(false);
        }


        MailInfo = info;
        curGroupId = info.group;
        curArgId = info.arg;

        // The mail time is scaled by 1000 before formatting. The 1000L operand keeps the product
        // in long arithmetic, so 1,700,000,000 becomes 1,700,000,000,000 without overflowing int.
        long t = info.time * 1000L;

        MailTimeLab.text = Game.FormatTime(t, "HH:mm:ss");
        MailTimeLab2.text = Game.FormatTime(t, "dd/MM/yy");

        WatchLevel = MailInfo.accessory.watchMail.watch_level;

        MailId = MailInfo.id;

        MailMark = MailInfo.mark;

        if ( WatchLevel <= 0 )
        {
            TipLabel.gameObject.SetActive(true);
            ObjParent.gameObject.SetActive(false);
        }
        else
        {
            TipLabel.gameObject.SetActive(false);
            ObjParent.gameObject.SetActive(true);
        }

        InitMailInfo(info.branch_type);
    }
   
    /// <summary>
    /// 根据信息类型，读取表格数据进行初始化
    /// </summary>
    /// <param name="mailType"> 消息类型 </param>
    void InitMailInfo ( int mailType ) 
    {
        // All optional sections start hidden when the panel is initialized again, so none is kept
        // from a previous mail; the watch-level checks below switch them back on.
        ResObj.SetActive(false);
        CVInfoObj.gameObject.SetActive(false);
        ShipInfoObj.SetActive(false);

        ExlRow row = ExlDataMgr.Mail.GetRowById(mailType);
        if (row != null)
        {
            EnemyWorldUnitX = MailInfo.accessory.watchMail.point.x;
            EnemyWorldUnitY = MailInfo.accessory.watchMail.point.y;

            MailTypeLabel.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Mail.MailTypeName).ToString());
            // A non-empty alliance tag is prefixed in parentheses, so tag XYZ and name Player give
            // (XYZ)Player, which fills the Heading format.
            if (MailInfo.accessory.watchMail.aliance_tag == string.Empty)
            {
                string name = MailInfo.accessory.watchMail.name;

                MailTitleLabel.text = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Mail.Heading).ToString()), name);
            }
            else
            {
                string name = "(" + MailInfo.accessory.watchMail.aliance_tag + ")" + MailInfo.accessory.watchMail.name;

                MailTitleLabel.text = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Mail.Heading).ToString()), name);
            }
            

            // Targets flagged is_wonder get a fixed text in place of the coordinate subtitle.
            if ( MailInfo.accessory.watchMail.is_wonder )
            {
                MailSubTitleLabel.text = ExlDataMgr.GetText(1399);
            }
            else
            {
                MailSubTitleLabel.text = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Mail.Subheading).ToString()), EnemyWorldUnitX, EnemyWorldUnitY);
            }

            string textureBgName = "Textures/MailInfoImage/" + row.GetRowField(ExlField_Mail.Picture).ToString();
            MailTypeTextureBg.mainTexture = GameAssetCache.LoadTexture(textureBgName);
        }


        // NodesTipsLab stays visible only below watch level 2.
        NodesTipsLab.gameObject.SetActive(true);

        if (WatchLevel >= 2)
        {
            NodesTipsLab.gameObject.SetActive(false);

            MailDesLabel.text = ExlDataMgr.GetText(1468);

            MailSpyResList();
        }


        // The description is overwritten at each higher threshold, so the last one reached wins.
        // For example, watch level 9 passes 5 and 8 but not 11: it ends with text 1470 and also
        // shows the resources and ship info.
        if ( WatchLevel >= 5 )
        {
            InfoTititle.gameObject.SetActive(true);

            MailDesLabel.text = ExlDataMgr.GetText(1469);

            if (WatchLevel >= 8)
            {
                MailDesLabel.text = ExlDataMgr.GetText(1470);
                if (WatchLevel >= 11)
                {
                    MailDesLabel.text = ExlDataMgr.GetText(1471);
                    if (WatchLevel >= 14)
                        MailDesLabel.text = ExlDataMgr.GetText(1472);
                }
            }

            // Defence info and the per-entry Init and InitDefend calls run only when defend is
            // present. The alert and support counts are passed to every list entry regardless.
            if (MailInfo.accessory.watchMail.defend != null)
            {
                CVInfoObj.Init(MailInfo);
                CVInfoObj.gameObject.SetActive(true);
            }

            ShipInfoObj.SetActive(true);

            for (int j = 0; j < ShipInfoList.Length; j++)
            {
                if (MailInfo.accessory.watchMail.defend != null)
                {
                    ShipInfoList[j].Init(MailInfo.accessory.watchMail.defend.ship, MailInfo.accessory.watchMail.watch_level);
                }
                if (MailInfo.accessory.watchMail.defend != null)
                {
                    ShipInfoList[j].InitDefend();
                }


                ShipInfoList[j].InitShipInAlertPrepareNum(MailInfo.accessory.watchMail.ship);      //初始化战斗中的舰队
                ShipInfoList[j].InitShipInSupportNum(MailInfo.accessory.watchMail.ship_help);
            }
        }

        //重新刷新列表刷新
        StartCoroutine(RefreshTable());
    }

    /// <summary>
    /// Waits for the end of two frames so the SetActive changes made in InitMailInfo are in place.
    /// It then repositions the UITable on ObjParent and resets the position, bounds and clipping of
    /// the UIScrollView on ObjParent's parent, which must carry that component.
    /// </summary>
    IEnumerator RefreshTable()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ObjParent.GetComponent<UITable>().Reposition();
        ObjParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        ObjParent.transform.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds(true);
        ObjParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetClipping();
    }

    void MailSpyResList () 
    {
        // Reward type 4 fills the oil label, 3 the electric label and 2 the uranium label. Other
        // types are skipped, and labels whose type is absent keep their current text.
        if ( MailInfo.accessory.watchMail.rewards != null && WatchLevel >= 2 )
        {
            if (MailInfo.accessory.watchMail.rewards.reward.Count > 0)
            {
                ResObj.gameObject.SetActive(true);
            }

            foreach ( PBReward pReward in MailInfo.accessory.watchMail.rewards.reward )
            {
                if ( pReward.type == 4 )
                {
                    ResOilLab.text = GameCoinUtil.ToQianFenHaoString(pReward.arg1);
                }
                else if ( pReward.type == 3 )
                {
                    ResElectricLab.text = GameCoinUtil.ToQianFenHaoString(pReward.arg1);
                }
                else if ( pReward.type == 2 )
                {
                    ResUraniumLab.text = GameCoinUtil.ToQianFenHaoString(pReward.arg1);
                }
            }
        }
    }

    /// <summary>
    /// 删除消息
    /// </summary>
    public void ClickDeleteMailBtn()
    {
        MessageCase mc = new MessageCase();
        // ClickDelete2 is the confirm callback, so nothing is deleted until the dialog is
        // accepted.
        mc.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null, null, null, string.Empty, 0);
    }

    /// <summary>
    /// Updates the group list first, then opens LittleLoading with 10 and sends the delete.
    /// S2CMailDeleteOnceSuccess closes that loading indicator when the reply event arrives.
    /// </summary>
    void ClickDelete2 ( object obj ) 
    {
        if (MailGroupUI.Instance != null)
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);

        LittleLoading.Open(10);

        Game.MailMgr.MailOnceDelete(MailId);
    }

    /// <summary>
    /// The argument is not read, so any MailDeleteOnce raised while this panel is enabled closes
    /// the loading indicator and the last UI panel with the close effect.
    /// </summary>
    void S2CMailDeleteOnceSuccess ( PBLongs ays )
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }

    /// <summary>
    /// 分享
    /// </summary>
    public void OnClickShareBtn()
    {
        // Without an alliance the share is refused with message -11217 and nothing is sent.
        if (!Game.AlliancesMgr.AllianceState)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11217, false);
            return;
        }

        GameSendMsg.MailShare(MailId);
    }

    public void OnClickEnemyPoint()
    {
        // All panels are closed and the scene list 1, 0 is passed to OnSceneChange before the
        // stored view coordinates are converted and visited.
        WorldUIMain.Instance.CloseAllUIPanel();     //关闭所有界面

        List<int> scenelist = new List<int>();
        scenelist.Add(1);
        scenelist.Add(0);

        WorldUIMain.Instance.OnSceneChange(scenelist,true);        

        WorldUnit viewPosPreview = World.TransformViewUnitToUnit(EnemyWorldUnitX, EnemyWorldUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(viewPosPreview.x, viewPosPreview.y);
    }
}
