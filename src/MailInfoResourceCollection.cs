/*
 * Shows a resource-gathering mail. Init stores the ids, writes two time labels, then calls
 * InitMailInfo and MailRewardList in that order. InitMailInfo fills translated templates from mail
 * row 5 with title parts, gathering level, a building name from the resource type and the
 * gathering point. It loads the background with a callback that reloads it when the matching asset
 * finishes downloading. MailRewardList adds item rows under GetItemParent or shows a resource icon
 * and amount, then repositions the table and scroll view. OnClickPoint jumps to the stored point;
 * deletion goes through a confirmation box and the MailDeleteOnce handler.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using LitJson;

public class MailInfoResourceCollection : ComponentBase
{
    public long MailId;    
    public UITexture MailTypeTextureBg;
    public UILabel MailTypeLabel;    
    public UILabel MailTitleLab;
    public UILabel MailSubTitle;
    public UILabel MailTimeLab;
    public UILabel MailTimeLab2;
    public UILabel MailDescLab;
    public UISprite ResSpr;
    public UILabel ResNum;
    public UIScrollView _UIScrollView;
    public UITable GetItemParent;
    public GameObject HaveItemNoDis;
    /// <summary>
    /// Cached by CreateRewardItem on first use, so the prefab is loaded once per view instance.
    /// </summary>
    private GameObject rewardItemPrefab;
    
    private int curGroupId;
    private long curArgId;

    private int MailMark;

    /// <summary>
    /// Path of the last requested background; the download callback compares asset names against
    /// it.
    /// </summary>
    string _CurrBackImg;
    private S2CMaillInfo MailInfo = new S2CMaillInfo();

    private int WorldUnitX;
    private int WorldUnitY;

    void OnEnable()
    {
        Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    void OnDisable()
    {
        Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

    public void Init(S2CMaillInfo info)
    {
        LittleLoading.Close();
        MailInfo = info;
        MailId = MailInfo.id;
        curGroupId = info.group;
        curArgId = info.arg;
        MailTimeLab.text = info.time.ToTimeFormatString(SimpleDateTimeFormat.kTime3_1);
        MailTimeLab2.text = info.time.ToTimeFormatString(SimpleDateTimeFormat.kTime3_2);
        MailMark = MailInfo.mark;
        InitMailInfo();
        MailRewardList();
    }

    private void InitMailInfo()
    {
        ExlRow line = ExlDataMgr.Mail.GetRowById(5);
        if (line != null)
        {
            MailTypeLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.MailTypeName).ToString());

            // The title is split on ';' into two parts: text for {0} and a building type number
            // whose name fills {1}, e.g. "Name;3" uses building type 3. Any other part count
            // leaves the title unset.
            string[] tempInfos = MailInfo.title.Split(';');
            if (tempInfos.Length == 2)
            {
                MailTitleLab.text = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Heading).ToString()),
                    tempInfos[0], ExlField_WorldBuilding.GetBuildingNameByType(int.Parse(tempInfos[1])));
            }
            // rssType arrives as a string and is parsed as a building type; non-numeric text makes
            // int.Parse throw before the subtitle is set.
            MailSubTitle.text = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Subheading).ToString()),
                MailInfo.accessory.gath.level, ExlField_WorldBuilding.GetBuildingNameByType(int.Parse(MailInfo.accessory.gath.rssType)));

            WorldUnitX = MailInfo.accessory.gath.point.x;
            WorldUnitY = MailInfo.accessory.gath.point.y;
            // The description template gets level {0}, building name {1}, and the point's x and y
            // as {2} and {3}.
            MailDescLab.text = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Mail.Text).ToString()), 
                MailInfo.accessory.gath.level, ExlField_WorldBuilding.GetBuildingNameByType(int.Parse(MailInfo.accessory.gath.rssType)), WorldUnitX, WorldUnitY);

            _CurrBackImg = "Textures/MailInfoImage/" + line.GetRowField(ExlField_Mail.Picture).ToString();
            MailTypeTextureBg.mainTexture = GameAssetCache.LoadTexture(_CurrBackImg, true, true, true, true, true, null, DownLoadBackImgCallback);
        }
    }

    /// <summary>
    /// Case-insensitive match through ToLower: a finished download of the current background loads
    /// it again into the texture, and other assets are ignored.
    /// </summary>
    void DownLoadBackImgCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrBackImg) && _CurrBackImg.ToLower() == assetName.ToLower())
        {
            MailTypeTextureBg.mainTexture = GameAssetCache.LoadTexture(_CurrBackImg, true, true, true, true, true, null, DownLoadBackImgCallback);
        }
    }

    private void MailRewardList()
    {
        // Reset so a mail without resource rewards shows 0.
        ResNum.text = "0";
        // Each resource reward overwrites ResSpr and ResNum, so with several the last one shows;
        // item rewards add rows instead.
        foreach (PBReward reward in MailInfo.accessory.gath.rewards.reward)
        {
            MailResourcesCount(reward);
        }

        // Lays out the rows added above; each call is skipped when its reference is unset.
        if (GetItemParent != null)
        {
            GetItemParent.RepositionLate();
        }
        if (_UIScrollView != null)
        {
            _UIScrollView.RepositionLate();
        }
    }

    private void MailResourcesCount(PBReward reward)
    {
        // Item rewards use arg1 as the item id and arg2 as the count, then hide HaveItemNoDis; the
        // return skips the amount label.
        if (reward.type == (int)RewardType.MB_ONE)
        {
            CreateRewardItem((int)reward.arg1, reward.arg2);
            if (HaveItemNoDis != null && HaveItemNoDis.activeSelf)
            {
                HaveItemNoDis.SetActive(false);
            }
            return;
        }
        else if (reward.type == (int)RewardType.GOLD)
        {
            ResSpr.spriteName = "TY-jinbi";            
        }
        else if (reward.type == (int)RewardType.OIL)
        {
            ResSpr.spriteName = "ICON-DJ-shiyou";
        }
        else if (reward.type == (int)RewardType.ELECT)
        {
            ResSpr.spriteName = "ICON-DJ-dianli";
        }
        else if (reward.type == (int)RewardType.FOOD)
        {
            ResSpr.spriteName = "ICON-DJ-you";
        }
        // arg1 is the amount, shown after a plus sign.
        ResNum.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
    }
    private void CreateRewardItem(int itemId, int count)
    {
        // A non-positive id or count adds no row.
        if (itemId <= 0 || count <= 0)
        {
            return;
        }

        if (rewardItemPrefab == null)
        {
            rewardItemPrefab = GameAssetCache.LoadPrefab("Prefabs/Mail/MailRewardItemInfo") as GameObject;
        }

        // NGUITools.AddChild creates the row under the table; a row without a MailRewardItem
        // component stays without data.
        GameObject mailbuildItem = NGUITools.AddChild(GetItemParent.gameObject, rewardItemPrefab);
        if (mailbuildItem == null)
        {
            return;
        }

        MailRewardItem mailitem = mailbuildItem.GetComponent<MailRewardItem>();
        if (mailitem == null)
        {
            return;
        }
        mailitem.SetData(itemId, count);
    }

    public void OnClickDeleteMailBtn()
    {
        MessageCase msgcase = new MessageCase();
        msgcase.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null);
    }

    /// <summary>
    /// Notifies MailGroupUI when present, then requests deletion by id.
    /// </summary>
    void ClickDelete2(object obj)
    {
        if (MailGroupUI.Instance != null)
        {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }
        Game.MailMgr.MailOnceDelete(MailId);
    }

    private void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }

    /// <summary>
    /// Uses the gathering point stored by InitMailInfo, which is 0,0 until that runs; the view
    /// coordinates are converted before centering.
    /// </summary>
    public void OnClickPoint()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> list = new List<int>();
        list.Add((int)SceneType.WORLD);
        list.Add((int)WorldNodeType.AREA);
        WorldUIMain.Instance.OnSceneChange(list);
        WorldUnit start = World.TransformViewUnitToUnit(WorldUnitX, WorldUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(start.x, start.y);
    }
}
