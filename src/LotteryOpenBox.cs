/*
 * Shows one reward inside an opened lottery box. InitReward closes the back panel, loads the
 * reward icon and its quality backdrop, fills the count label and turns on the effect object. The
 * icon path is kept in _CurrIcon, so that DownLoadAssetCallback reloads the texture only when the
 * finished download is still the icon on display. SetCount reads the item's table row to decide
 * whether and how the count label appears. SetRewardCountPosition then places that label around
 * the icon by the row's Format value.
 */
using UnityEngine;
using net_pb;

public class LotteryOpenBox :MonoBehaviour {
    public UITexture Icon;
    public UITexture IconBg;
    public GameObject EffectObj;
    public UILabel OwnCount;
    /// <summary>
    /// Path of the icon last requested by InitReward, compared case-insensitively with finished
    /// downloads so a late callback for an earlier reward cannot replace the current icon.
    /// </summary>
    string _CurrIcon = string.Empty;



    PBReward Rewardinfo;



    /// <summary>
    /// The label starts hidden and is only shown once SetCount finds a row whose ShowNum is not -1.
    /// </summary>
    void Awake() {
        OwnCount.gameObject.SetActive(false);
    }

    void Start() {

    }


    /// <summary>
    /// The effect stays off from here until the next InitReward switches it on.
    /// </summary>
    void OnDisable() {
        EffectObj.SetActive(false);
    }

    public void InitReward(PBReward info) {
        BackPanel.Close();

        Rewardinfo = info;


        _CurrIcon = RewardTools.GetRewardIconPath(info);
        // Passing the callback lets an icon that is still downloading be swapped in when it
        // arrives.
        Icon.mainTexture = GameAssetCache.LoadTexture(_CurrIcon, true, true, true, true, true, null, DownLoadAssetCallback);

        // arg1 is used as the item id both for the backdrop lookup and in SetCount.
        int DiTu = ExlField_Item.GetDiTu((int)info.arg1);
        this.IconBg.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(DiTu));
        SetCount((int)info.arg1, info.arg2);
        EffectObj.SetActive(true);
    }

    /// <summary>
    /// 设置数量
    /// </summary>
    public void SetCount(int ItemId, int itemNum) {
        ExlRow ItemTableRow = ExlDataMgr.Item.GetRowById(ItemId);
        // An unknown item hides the label rather than leaving an earlier value visible.
        if (ItemTableRow == null) {
            OwnCount.gameObject.SetActive(false);
            return;
        }
        string showNum = ItemTableRow.GetRowField(ExlField_Item.ShowNum).ToString();

        // A ShowNum of -1 means no count is displayed for this item.
        if (showNum == "-1") {
            OwnCount.gameObject.SetActive(false);
            return;
        }
        // Text without a percent sign is treated as a translation key and passed through
        // GetTranslation and then GetAyu; text with % is shown as written.
        if (showNum.Contains("%") == false) {
            showNum = ExlDataMgr.GetAyu(ExlDataMgr.GetTranslation(showNum));
        }
        int count = -1;
        int Format = (int)ItemTableRow.GetRowField(ExlField_Item.Format);



        SetRewardCountPosition(Format);
        OwnCount.gameObject.SetActive(true);

        // A numeric result is shown with thousands separators. Anything that fails to parse, such
        // as a percent string, is shown unchanged.
        if (int.TryParse(showNum, out count)) {
            OwnCount.text = GameCoinUtil.ToQianFenHaoString(count);
        }
        else {
            OwnCount.text = showNum;
        }
    }

    /// <summary>
    /// //物品countLabel展示位置
    /// </summary>
    void SetRewardCountPosition(int position) {
        // Format 0 is the centre and 1 to 8 run clockwise from top through right, bottom and left.
        // Offsets are ±30 horizontally and ±25 vertically. Right-side spots use a right pivot and
        // left-side spots a left pivot. Any other value leaves pivot and position as they were.
        switch (position) {
            case 0://正中间

                OwnCount.pivot = UIWidget.Pivot.Center;
                OwnCount.gameObject.transform.localPosition = new Vector3(0, 0, 0);

                break;
            case 1://正上方

                OwnCount.pivot = UIWidget.Pivot.Center;
                OwnCount.gameObject.transform.localPosition = new Vector3(0, 25, 0);

                break;
            case 2://右上方

                OwnCount.pivot = UIWidget.Pivot.Right;
                OwnCount.gameObject.transform.localPosition = new Vector3(30, 25, 0);

                break;
            case 3://右方

                OwnCount.pivot = UIWidget.Pivot.Right;
                OwnCount.gameObject.transform.localPosition = new Vector3(30, 0, 0);

                break;
            case 4://右下方

                OwnCount.pivot = UIWidget.Pivot.Right;
                OwnCount.gameObject.transform.localPosition = new Vector3(30, -25, 0);
                break;
            case 5://下方

                OwnCount.pivot = UIWidget.Pivot.Center;
                OwnCount.gameObject.transform.localPosition = new Vector3(0, -25, 0);

                break;
            case 6://左下方


                OwnCount.pivot = UIWidget.Pivot.Left;
                OwnCount.gameObject.transform.localPosition = new Vector3(-30, -25, 0);

                break;
            case 7://左方


                OwnCount.pivot = UIWidget.Pivot.Left;
                OwnCount.gameObject.transform.localPosition = new Vector3(-30, 0, 0);

                break;
            case 8://左上方

                OwnCount.pivot = UIWidget.Pivot.Left;
                OwnCount.gameObject.transform.localPosition = new Vector3(-30, 25, 0);
                break;
        }
    }


    void DownLoadAssetCallback(string assetName) {
        // Reloads only when the finished asset matches the current icon path, ignoring case; empty
        // names are ignored.
        if (!string.IsNullOrEmpty(assetName) && _CurrIcon.ToLower() == assetName.ToLower()) {
            Icon.mainTexture = GameAssetCache.LoadTexture(_CurrIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }




}
