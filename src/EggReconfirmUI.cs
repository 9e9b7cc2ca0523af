/*
 * Confirmation panel for opening an egg: it stores the open callback, OpenBtn runs it and then
 * closes the window, and CloseBtn closes without opening.
 */
using UnityEngine;

public class EggReconfirmUI : ComponentBase
{
    public UILabel ContentLabel;
    
    private int boxId;
    private NewEggBean eggBean;
    private System.Action openBoxFun;

    public void InitEggReconfirmUI(int boxId, NewEggBean eggBean, int consType,  int consNum, System.Action openBoxFun)
    {
        this.boxId = boxId;
        this.eggBean = eggBean;
        this.openBoxFun = openBoxFun;
        int val = 0;
        // The displayed cost is read from the manager's opened library, not from consNum, and is 0
        // when no library is open.
        if (Game.ResupplyMgr.GetOpenedLib() != null)
        {
            val = Game.ResupplyMgr.GetOpenedLib().GetConsumeGold();
        }
        ContentLabel.text = string.Format(ExlDataMgr.GetText(2001053), GameCoinUtil.ToQianFenHaoString(val));
    }

    public void CloseBtn()
    {
            WorldUIMain.Instance.CloseWindowsBase(null);
    }

    public void OpenBtn()
    {
        if (openBoxFun != null)
        {
            openBoxFun();
        }
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
