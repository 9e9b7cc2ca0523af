/*
 * Shows the level from a pay chest message: OpenRewardPanelList calls CloseAllUIPanel, opens the
 * PayLevelUI prefab, then writes the level into both labels.
 */
using UnityEngine;
using net_pb;

public class PayLevelUI : ComponentBase
{
    public UILabel levelCount;
    public UILabel LevelLab;
    // Use this for initialization
    void Start()
    {

    }

    void InitItemList(S2CGotPayChest GotPayChest)
    {
        levelCount.text = GotPayChest.level.ToString();
        LevelLab.text = GotPayChest.level.ToString();
    }

    public static void OpenRewardPanelList(S2CGotPayChest GotPayChest)
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        ComponentBase levelui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/PayLevelUI", 0, 0);
        // If the window does not open, the message is dropped and no label is set.
        if (levelui == null)
        {
            return;
        }
        ((PayLevelUI)levelui).InitItemList(GotPayChest);
    }

};
