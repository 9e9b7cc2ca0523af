/*
 * Shows one daily reward cell of the accumulated login panel. SetData fills it once from a reward
 * config row. Refresh then asks the shared login manager for the state of that cell's day count,
 * and grays, flags, pulses and lights the cell to match. A click opens the item details, or sends
 * a claim request for the row id when the reward can be claimed. The glow effect is switched off
 * at once and is only switched back on a tenth of a second later, in DelayRefresh.
 */
using UnityEngine;

public class AccumulativeLoginItem : MonoBehaviour
{
    public UILabel LabDayNum;
    public UISprite SprBG;
    public UISprite SprBGTop;

    public Paypackage_info ItemInfo;
    public GameObject ObjEffect;
    public GameObject ItemNameLab;
    public GameObject DescLab;
    public UISprite SprFlagGet;
    public UIWidget[] ListColorChanges;

    public int rowId;
    public int days;
    private int _itemId;

    private AccumulativeRewardState _itemState;

    public TweenScale _tweenScale;

    public void SetData(ExlRow row)
    {
        // The row ID is kept for the claim request in OnClickThis, and Days is the key used by
        // Refresh to look up the state, so SetData must run before Refresh.
        rowId = row.GetRowFieldInt(ExlField_RewardConfig.ID);
        days = row.GetRowFieldInt(ExlField_RewardConfig.Days);
        string content = ExlDataMgr.GetAyu(string.Format(ExlDataMgr.GetText(2001392), days));

        AllianceBossHelper.SetLableText(LabDayNum, content);
        AllianceBossHelper.SetActiveObject(ObjEffect, false);
        ChangeLabelColor();

        int rewardId = row.GetRowFieldInt(ExlField_RewardConfig.RewardID);
        int rewardNum = row.GetRowFieldInt(ExlField_RewardConfig.RewardNum);
        ItemInfo.InitItemShow(rewardId, rewardNum);
        // The reward id is stored so that Refresh can reapply it to ItemInfo each time the state
        // changes.
        _itemId = rewardId;
    }

    public void HideEffect()
    {
        AllianceBossHelper.SetActiveObject(ObjEffect, false);
        ChangeLabelColor();
    }

    public void Refresh()
    {
        // Until the first Refresh, _itemState holds the enum's default value, so OnClickThis and
        // ChangeLabelColor act on that default.
        _itemState = Game.AccumulativeLoginMgr.GetRewardState(days);
        if (ListColorChanges != null && ListColorChanges.Length > 0)
        {
            for (int i = 0; i < ListColorChanges.Length; i++)
            {
                AllianceBossHelper.SetWidgetGray(ListColorChanges[i], _itemState == AccumulativeRewardState.Get);
            }
        }
        ItemInfo.SetItemId(_itemId);
        AllianceBossHelper.SetActiveObject(ObjEffect, false);
        ChangeLabelColor();
        AllianceBossHelper.SetActiveObject(SprFlagGet, _itemState == AccumulativeRewardState.Get);

        // The TweenScale is fetched lazily from the ItemInfo object and cached; if ItemInfo has
        // none, the pulse step is skipped.
        if (_tweenScale == null)
        {
            _tweenScale = ItemInfo.GetComponent<TweenScale>();
        }
        if (_tweenScale != null)
        {
            // Only a claimable reward pulses; claimed and locked rewards stop the tween wherever
            // it is.
            _tweenScale.enabled = _itemState == AccumulativeRewardState.CanGet;
        }

        // This is called by method name, so renaming DelayRefresh would silently stop the effect
        // from reappearing.
        Invoke("DelayRefresh", 0.1f);
    }

    public void DelayRefresh()
    {
        AllianceBossHelper.SetActiveObject(ObjEffect, _itemState == AccumulativeRewardState.CanGet);
        ChangeLabelColor();
    }

    public void OnClickThis()
    {
        if (_itemState != AccumulativeRewardState.CanGet)
        {
            ItemInfo.OnClick();
        }
        else
        {
            AccumulativeLoginMgr.SendMsgC2SThirtyDayRewardDay(rowId);
        }
    }

    private void ChangeLabelColor()
    {
        // Only the Get state changes the label colors, and no branch restores them, so a label
        // stays gray from then on.
        if (_itemState == AccumulativeRewardState.Get)
        {
            DescLab.GetComponent<UILabel>().color = Color.gray;
            ItemNameLab.GetComponent<UILabel>().color = Color.gray;
        }
    }
}
