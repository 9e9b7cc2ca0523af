/*
 * Confirm panel for removing a building. Init stores the building, OnBuildingDestroy sends a
 * C2SDestroy with opt_type 1 for its land id and closes all panels, and CloseBtn destroys this
 * panel's GameObject.
 */
using UnityEngine;
using net_pb;

public class BuildingRemoveUI : MonoBehaviour
{
    private S2CBuildingInfo info;

    void Start()
    {
    }

    public void CloseBtn()
    {
        Destroy(gameObject);
    }

    public void Init(S2CBuildingInfo info)
    {
        // A null argument keeps any building that was set earlier.
        if (info != null)
            this.info = info;
    }

    public void OnBuildingDestroy()
    {
        C2SDestroy c2sDestroy = new C2SDestroy();
        c2sDestroy.land_id = info.id;
        c2sDestroy.opt_type = 1;
        GameSendMsg.SendC2SDestroy(c2sDestroy);

        WorldUIMain.Instance.CloseAllUIPanel();
    }
}
