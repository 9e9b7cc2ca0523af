/*
 * Confirms selling either a chip or a plane. Init records the id and mode and, for chips, fills
 * the title and sale value from the make row. AirChipSellClick sends the matching sell request and
 * closes.
 */
using UnityEngine;

public class AirChipSellUI : ComponentBase 
{
    public UILabel title;//标题
    public UILabel num;//出售芯片的数量
    public UILabel Des;//优惠的数量
    private bool isPlane = false;
    private bool IsOnAC = false;
    private int ID;
    /// <summary>
    /// Chips are always sold one per click.
    /// </summary>
    private int chipnum = 1;

    public void Init(int item_id, ExlRow row,bool isair = false, bool IsOnAC = false)
    {
        this.IsOnAC = IsOnAC;
        ID = item_id;
        isPlane = isair;
        // For planes the labels are left as they are.
        if (isair)
        {
        }
        else
        {
            Des.text = ExlDataMgr.GetText(3242);
            num.text = "+" + row.GetRowField(ExlField_AirPlaneMake.Sell).ToString();
            title.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlaneMake.ChipName).ToString());
        }
    }


    public void AirChipSellClick()//出售按钮
    {
        if (isPlane)
        {
            // A plane flagged as on AC is not sold; an error box shows instead.
            if (IsOnAC)
            {
                ErrorBox.InitErrorBox(ExlDataMgr.GetText(3278), false, false, -500);
                CloseWindowBtn();
                return;
            }
            GameSendMsg.C2SSellPlane(ID);
            CloseWindowBtn();
        }
        else
        {
            GameSendMsg.C2SSellChip(ID,chipnum);
            ClickCancle();
        }
    }

    public void ClickCancle()//取消按钮
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
    public void CloseWindowBtn()
    {
        WorldUIMain.Instance.CloseUIWindow(UI_INDEX.AIR_CHIP_SMOLT_UI);
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
