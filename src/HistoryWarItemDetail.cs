/*
 * Fills one finished duel's record with its start time and both alliances' sides, marking the
 * winner.
 */
using UnityEngine;

public class HistoryWarItemDetail : MonoBehaviour {

    public UILabel TimeLabel;
    public HistoryWarItemInfo RedInfo;
    public HistoryWarItemInfo BlueInfo;

    /// <summary>
    /// 是否胜利
    /// </summary>
    bool IsWin;
    /// <summary>
    /// 初始化对战记录的详细信息
    /// </summary>
    /// <param name="bean"></param>
    public void Init(DuelFieldBean bean)
    {
        TimeLabel.text = bean.GetStartTimeStr();
        RedInfo.Init(bean.GetRedBABean());
        BlueInfo.Init(bean.GetBlueBABean());
        // Blue wins only with a strictly higher total, so a tie marks red as the winner. Both
        // sides must be initialized first, because SetWinOrLose reads the score Init stores and
        // SetIcon loads the icon path it stores.
        IsWin = bean.GetBlueBABean().GetAllIntergal() > bean.GetRedBABean().GetAllIntergal();
        BlueInfo.SetWinOrLose(IsWin);
        RedInfo.SetWinOrLose(!IsWin);
        
        BlueInfo.SetIcon();
        RedInfo.SetIcon();

    }
}
