/*
 * Fills one reward slot with an icon, a name, an amount, a quality frame and an optional badge,
 * and opens a description tip when the slot is clicked. Init takes ready-made strings, while
 * InitById builds them from a reward type, id and count through RewardTools. Both record the icon
 * path and item id that later calls read. DownLoadAssetCallback reloads the icon after its asset
 * downloads, but only if the slot still wants that same icon. The badge text, visibility and
 * placement come from the item table row for the stored id, and OnClick reads that row again to
 * build the tip.
 */
using UnityEngine;
using net_pb;

public class ActivityRewardItemList : MonoBehaviour
{
    public UITexture icon;
    public UITexture QuaIcon;
    public UILabel des;
    public UILabel num;

    public UILabel RewardCount;

    /// <summary>
    /// Item table id of the shown reward; 0 means no item, and OnClick then returns at once.
    /// </summary>
    private int ItemId = 0;

    /// <summary>
    /// Path of the icon the slot currently wants; the download callback compares against it, so a
    /// late download for an earlier icon is ignored.
    /// </summary>
    private string _CurrIcon;

    /// <summary>
    /// Set only by Init; when true, OnClick hangs the tip on a distant ancestor, shifts it left and
    /// calls SetNotChangePosition afterwards.
    /// </summary>
    bool ISFromWorldBoss = false;

    public void Init(string iconstr, string prize, string prizenum, long itemid = 0, bool fromworldboss = false)
    {
        ISFromWorldBoss = fromworldboss;
        _CurrIcon = iconstr;
        // DownLoadAssetCallback is passed so the icon can be loaded again once its asset has
        // downloaded.
        icon.mainTexture = GameAssetCache.LoadTexture(_CurrIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        des.text = prize;
        num.text = prizenum;
        // The long id is narrowed to int for the item table lookups; the default 0 stays 0.
        ItemId = itemid == 0 ? 0 : (int)itemid;
        int pinzhi = ExlField_Item.GetItemQua(ItemId);
        // A quality of 0 is raised to 1 so SetBgIcon falls into case 1 instead of matching no case
        // and keeping the previous frame texture.
        if (pinzhi == 0)
        {
            pinzhi = 1;
        }
        SetBgIcon(pinzhi);
        // Runs after ItemId is set, since the badge is read from that item's table row.
        SetRewardCount();
    }

    void DownLoadAssetCallback(string assetName)
    {
        // Names are compared case-insensitively, so "Icons/A" matches a callback for "icons/a";
        // callbacks for any other asset, including the quality frames registered in SetBgIcon, are
        // ignored.
        if (!string.IsNullOrEmpty(_CurrIcon) && _CurrIcon.ToLower() == assetName.ToLower())
        {
            icon.mainTexture = GameAssetCache.LoadTexture(_CurrIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    private void SetRewardCount()
    {
        // Does nothing when no badge label is assigned or the item has no table row, leaving the
        // label as it was.
        if (RewardCount != null)
        {
            ExlRow row = ExlDataMgr.Item.GetRowById(ItemId);
            if (row != null)
            {
                string showNum = row.GetRowField(ExlField_Item.ShowNum).ToString();
                // A ShowNum of "-1" hides the badge for this item.
                if (showNum == "-1")
                {
                    RewardCount.gameObject.SetActive(false);
                    return;
                }
                // Values containing '%' are shown as written; all others are treated as text keys
                // and translated first.
                if (showNum.Contains("%") == false)
                {
                    showNum = ExlDataMgr.GetTranslation(showNum);
                }
                int result = -1;
                // The row's Format field picks one of the nine badge positions in
                // SetRewardCountPosition.
                SetRewardCountPosition((int)row.GetRowField(ExlField_Item.Format));
                RewardCount.gameObject.SetActive(true);
                // Numeric text goes through ToQianFenHaoString; e.g. a translated "1500" is
                // reformatted, while "50%" fails the parse and is shown as is.
                if (int.TryParse(showNum, out result))
                {
                    RewardCount.text = GameCoinUtil.ToQianFenHaoString(result);
                    return;
                }
                RewardCount.text = showNum;
            }
        }
    }

    /// <summary>
    /// Maps 0 to the centre and 1 to 8 clockwise around it, starting above: top, top-right, right,
    /// bottom-right, bottom, bottom-left, left, top-left. Right-side spots pivot on the label's
    /// right edge and left-side spots on its left edge, so the text grows inward; any other value
    /// leaves pivot and position unchanged.
    /// </summary>
    private void SetRewardCountPosition(int position)
    {
        switch (position)
        {
            case 0:
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                break;
            case 1:
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0f, 20f, 0f);
                break;
            case 2:
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(25f, 20f, 0f);
                break;
            case 3:
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(25f, 0f, 0f);
                break;
            case 4:
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(25f, -20f, 0f);
                break;
            case 5:
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0f, -20f, 0f);
                break;
            case 6:
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-25f, -20f, 0f);
                break;
            case 7:
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-25f, 0f, 0f);
                break;
            case 8:
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-25f, 20f, 0f);
                break;
        }
    }

    /// <summary>
    /// Unlike Init, this leaves ISFromWorldBoss as it was, does not raise a quality of 0 to 1, and
    /// never touches RewardCount.
    /// </summary>
    public void InitById(int type, int id, int count)
    {
        _CurrIcon = RewardIcon(type, id, count);
        icon.mainTexture = GameAssetCache.LoadTexture(_CurrIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        des.text = RewardText(type, id, count);
        ItemId = id;
        // Id 10001 always shows "1" whatever count is passed; other amounts go through
        // ToQianFenHaoString.
        if (id != 10001)
        {
            num.text = GameCoinUtil.ToQianFenHaoString(count);
        }
        else
        {
            num.text = "1";
        }
        int pinzhi = ExlField_Item.GetItemQua(id);
        SetBgIcon(pinzhi);
    }

    /// <summary>
    /// Wraps the arguments in a PBReward so RewardTools can resolve the name from the reward type
    /// and its two arguments; RewardIcon does the same for the icon path.
    /// </summary>
    string RewardText(int type, long arg1, int arg2)
    {
        PBReward reward = new PBReward() { type = type, arg1 = arg1, arg2 = arg2 };
        return RewardTools.GetRewardNameLab(reward);
    }

    string RewardIcon(int type, long arg1, int arg2)
    {
        PBReward reward = new PBReward() { type = type, arg1 = arg1, arg2 = arg2 };
        return RewardTools.GetRewardIconPath(reward);
    }



    /// <summary>
    /// Returns at once when no frame texture is assigned. Quality -1 hides the frame, 1 to 5 load
    /// the path from GetQualityPath, and any other value leaves the frame as it was; nothing in
    /// this class shows the frame again after -1 hides it.
    /// </summary>
    void SetBgIcon(int pinzhi)
    {
        if (QuaIcon == null)
        {
            return;
        }
        string quap = GameAssetCache.GetQualityPath(pinzhi);
        switch (pinzhi)
        {
            case -1:
                QuaIcon.gameObject.SetActive(false);
                break;
            case 1:
                QuaIcon.mainTexture = GameAssetCache.LoadTexture(quap, true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            case 2:
                QuaIcon.mainTexture = GameAssetCache.LoadTexture(quap, true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            case 3:
                QuaIcon.mainTexture = GameAssetCache.LoadTexture(quap, true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            case 4:
                QuaIcon.mainTexture = GameAssetCache.LoadTexture(quap, true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            case 5:
                QuaIcon.mainTexture = GameAssetCache.LoadTexture(quap, true, true, true, true, true, null, DownLoadAssetCallback);
                break;
        }
    }


    void OnClick()
    {
        if (ItemId == 0) return;
        // When CanShowGeniusAndItemBox returns true the method stops here and no description tip
        // opens.
        if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(ItemId))
            return;
        string tempstr = string.Empty;
        string tempstr2 = string.Empty;
        ExlRow itemRow = ExlDataMgr.Item.GetRowById(ItemId);

        GameObject desView = gameObject;
        float x = 0f;
        if (ISFromWorldBoss)
        {
            // World-boss slots hang the tip on the ancestor four levels up and offset it 45 units
            // left; this needs at least four parents above the slot.
            desView = gameObject.transform.parent.parent.parent.parent.gameObject;
            x = -45;
        }

        if (itemRow != null)
        {
            try
            {
                // The translated description is used as a format string with the owned count as
                // argument 0; if anything here throws, it is logged and tempstr stays empty.
                tempstr = string.Format(ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
            }
            catch
            {
                GameDebug.Log("有异常了     ItemId: " + ItemId);
            }
            // The same translation without formatting decides the layout; a value of "0" counts as
            // no description.
            tempstr2 = ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemDescription).ToString());
            if (tempstr2 == "0")
            {
                tempstr2 = string.Empty;
            }
        }

        // With no description, an untitled tip at height 20 shows the formatted text, or the
        // slot's own name when that text is "0". Otherwise a titled tip at height 123 uses the
        // name as title and the formatted text as body, falling back to the raw translation when
        // formatting failed.
        if (tempstr2 == string.Empty)
        {
            if (tempstr != "0")
            {
                DesTipMgr.OnenTip(string.Empty, tempstr, desView, new Vector3(x, 20f, 0), false, true);
            }
            else
            {
                DesTipMgr.OnenTip(string.Empty, des.text, desView, new Vector3(x, 20f, 0), false, true);
            }
        }
        else
        {
            DesTipMgr.OnenTip(des.text, string.IsNullOrEmpty(tempstr) ? tempstr2 : tempstr, desView, new Vector3(x, 123f, 0), true, true);
        }

        if (ISFromWorldBoss)
        {
            DesTipMgr.SetNotChangePosition();
        }
    }
}
