/*
 * Shows one milestone marker above the progress bar of the accumulated login panel. SetData reads
 * a stage row, prints its required day count, and picks either the standard item frame or a custom
 * texture icon. Refresh asks the login manager for the stage state keyed by that day count, then
 * updates the gray, the background tint and the effect. Clicking sends a stage claim with the row
 * id when the stage can be claimed, and otherwise opens the item details.
 */
using UnityEngine;

public class AccumulativeLoginTopItem : ComponentBase
{
    public UILabel LabDayNum;
    public UITexture TexIconStyleTwo;
    public Paypackage_info ItemInfo;
    public GameObject ObjEffect;
    public UITexture TexIconBG;
    public UIWidget[] ListColorChanges;

    public int RowId;
    public int NeedDay;
    private int _itemId;

    private AccumulativeRewardState _itemState;

    public void SetData(ExlRow row)
    {
        // RowId goes into the claim request, while NeedDay is both the label text and the state
        // lookup key.
        RowId = row.GetRowFieldInt(ExlField_StageReward.id);
        NeedDay = row.GetRowFieldInt(ExlField_StageReward.NeedDay);

        AllianceBossHelper.SetLableText(LabDayNum, NeedDay.ToString());
        // A stage needing 0 days shows only its label; _itemId then keeps its default 0, and
        // Refresh still passes that to ItemInfo.
        if (NeedDay == 0)
        {
            AllianceBossHelper.SetActiveObject(ItemInfo, false);
        }
        else
        {
            AllianceBossHelper.SetActiveObject(ItemInfo, true);
            _itemId = row.GetRowFieldInt(ExlField_StageReward.RewardID);
            string icon = row.GetRowField(ExlField_StageReward.IconRes).ToString();
            // An empty IconRes field means the item's own frame is used; any other value hides the
            // frame and shows the texture with its background instead.
            if (AllianceBossHelper.TextIsNullEmpty(icon))
            {
                ItemInfo.InitItemShow(_itemId, 1);
                AllianceBossHelper.SetActiveObject(ItemInfo.fangkuang, true);
                AllianceBossHelper.SetActiveObject(TexIconStyleTwo, false);
                AllianceBossHelper.SetActiveObject(TexIconBG, false);
            }
            else
            {
                AllianceBossHelper.SetActiveObject(ItemInfo.fangkuang, false);
                AllianceBossHelper.SetActiveObject(TexIconStyleTwo, true);
                AllianceBossHelper.SetActiveObject(TexIconBG, true);
                
                AllianceBossHelper.SetTextureIcon(TexIconStyleTwo, icon, 5);
                Vector3 Size = row.GetRowFieldVector3(ExlField_StageReward.Size);
            }
        }
    }

    public void Refresh()
    {
        // States are looked up by day count, not by row id, so two stage rows with the same
        // NeedDay share one state.
        _itemState = Game.AccumulativeLoginMgr.GetRewardStageState(NeedDay);
        if (ListColorChanges != null && ListColorChanges.Length > 0)
        {
            for (int i = 0; i < ListColorChanges.Length; i++)
            {
                AllianceBossHelper.SetWidgetGray(ListColorChanges[i], _itemState == AccumulativeRewardState.Get);
            }
        }
        // The tint is applied even when TexIconBG was hidden by SetData.
        TexIconBG.color = AccumulativeLoginMgr.GetStageColor(_itemState);
        // Unlike the daily cell, the effect switches here immediately, with no delay.
        AllianceBossHelper.SetActiveObject(ObjEffect, _itemState == AccumulativeRewardState.CanGet);
        ItemInfo.SetItemId(_itemId);
    }

    public void OnClickThis()
    {
        if (_itemState != AccumulativeRewardState.CanGet)
        {
            ItemInfo.OnClick();
        }
        else
        {
            AccumulativeLoginMgr.SendMsgC2SThirtyDayRewardState(RowId);
        }
    }
}
