/*
 * Shows one fleet formation's state as a text line chosen by text id, and offers two actions:
 * going to the player's own position and opening the details window for the formation passed to
 * Init.
 */
using UnityEngine;
using net_pb;

public class MarchFreeQueueTimeList : MonoBehaviour
{
    S2CWarShipFormation WarShipFormation;
    public UILabel Desc;
    public void Init(S2CWarShipFormation WarShipFormation)
    {
        this.WarShipFormation = WarShipFormation;
        ShowDescLab(WarShipFormation.state);
    }
    /// <summary>
    /// 0待命 1采集中 2行军中3驻守中
    /// </summary>
    private void ShowDescLab(System.Int32 state)
    {
        // States outside 0 to 3 leave the label unchanged.
        switch (state)
        {
            case 0:
                Desc.text = ExlDataMgr.GetText(6047);
                AddAutoTextText(Desc, 6047);
                break;
            case 1:
                Desc.text = ExlDataMgr.GetText(6048);
                AddAutoTextText(Desc, 6048);
                break;
            case 2:
                Desc.text = ExlDataMgr.GetText(6049);
                AddAutoTextText(Desc, 6049);
                break;
            case 3:
                Desc.text = ExlDataMgr.GetText(6050);
                AddAutoTextText(Desc, 6050);
                break;
        }
    }

    private void AddAutoTextText(UILabel label, int id)
    {
        // Reuses the label's AutoText if there is one, otherwise adds one, and then stores the
        // text id on it.
        AutoText _AutoText = label.GetComponent<AutoText>();

        if (_AutoText == null)
        {
            _AutoText = label.gameObject.AddComponent<AutoText>();
        }
        _AutoText.index = id;
    }


    public void GOTOPoint()
    {
        World.Instance.GotoMyPosition();
    }

    public void ItemDeploy()
    {
        // Init must have run first, since the stored formation supplies both the data and its id.
        ComponentBase _dockFormationInfo = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo", 0);
        DockFormationInfo info = (DockFormationInfo)_dockFormationInfo;
        info.InitFormationInfo(WarShipFormation, WarShipFormation.formationId, false, false);
    }
}
