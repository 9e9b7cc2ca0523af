/*
 * Prompt window whose OK button opens the StrongholdChangeName window and hands it this prompt's
 * GameObject as StrongholdUI, returning early if that window does not open.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ChatChangeNameTips : ComponentBase
{
    public void ClickOk()
    {
        ComponentBase comp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Base/StrongholdChangeName", 0, 0);
        if (comp == null)
            return;
        StrongholdChangeName changeName = comp as StrongholdChangeName;
        changeName.StrongholdUI = this.gameObject;
    }

    public void ClickClose()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
