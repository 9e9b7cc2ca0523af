/*
 * Drives a plane reward tile. InitPlane stores the plane id with its item name and description.
 * SetIsActive recolours the icon, name, quality sprite and star children for the selected or
 * unselected state. OnClickIcon opens the plane detail window for the stored id.
 */
using UnityEngine;
using net_pb;

public class PayGetPlaneControl : MonoBehaviour
{

    public UITexture PlaneIcon;

    public UILabel PlaneName;

    public UISprite PlaneQuaSpr;

    public GameObject PlaneStarLv;

    public UIScrollView Us;

    private int curPlaneId;
    private string nameStr;
    private string desStr;

    public void InitPlane(int planeId)
    {
        curPlaneId = planeId;
        nameStr = ExlField_Item.GetItemName(planeId);
        desStr = ExlField_Item.GetItemDes(planeId);
    }

    public void SetIsActive(bool active,int qua = 0)
    {
        if (active == false)
        {
            if (null != PlaneStarLv)
            {
                // Every child sprite of PlaneStarLv is recoloured, so the star count comes from
                // the prefab's children; children without a UISprite are skipped.
                for (int i = 0; i < PlaneStarLv.transform.childCount; ++i)
                {
                    UISprite sprite = PlaneStarLv.transform.GetChild(i).GetComponent<UISprite>();
                    if (null != sprite)
                    {
                        sprite.color = new Color(0, 0, 0);
                    }
                }
            }

            if (PlaneIcon != null)
            {
                PlaneIcon.color = new Color(0,0,0);
            }

            if (PlaneName != null)
            {
                PlaneName.color = new Color(144f / 255f, 144f / 255f, 144f / 255f);
            }

            // PlaneQuaSpr is greyed here and restored to white when the tile is selected, and
            // qua is not used.
            if (PlaneQuaSpr != null)
            {
                PlaneQuaSpr.color = new Color(144f / 255f, 144f / 255f, 144f / 255f);
            }

        }
        else
        {
            if (null != PlaneStarLv)
            {
                for (int i = 0; i < PlaneStarLv.transform.childCount; ++i)
                {
                    UISprite sprite = PlaneStarLv.transform.GetChild(i).GetComponent<UISprite>();
                    if (null != sprite)
                    {
                        sprite.color = new Color(1, 1, 1);
                    }
                }
            }

            if (PlaneIcon != null)
            {
                PlaneIcon.color = new Color(1,1,1);
            }

            if (PlaneName != null)
            {
                PlaneName.color = new Color(1, 1, 1);
            }

            if (PlaneQuaSpr != null)
            {
                PlaneQuaSpr.color = new Color(1, 1, 1);
            }
        }

        // Runs in both states. Invoke finds UpdatePhoto by its name as a string, so renaming that
        // method breaks the call without a compile error. Us must be assigned when it runs.
        Invoke("UpdatePhoto", 0.1f);

    }

    void UpdatePhoto()
    {

        Us.ResetPosition();
    }

    /// <summary>
    /// 点击查看详细信息
    /// </summary>
    private void OnClickIcon()
    {
        ComponentBase tempUI2 = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", 0);

        // The window gets a built item whose item_id and plane_id are both curPlaneId, with a
        // level-1 plane, along with that plane's row from ExlDataMgr.AirPlane.
        net_pb.PBItem item = new net_pb.PBItem();
        net_pb.PBPlaneInfo info = new net_pb.PBPlaneInfo();
        info.level = 1;
        info.plane_id = curPlaneId;
        item.item_id = curPlaneId;
        item.plane = info;

        ExlRow exlairplanerow = ExlDataMgr.AirPlane.GetRowById(curPlaneId);

        (tempUI2 as AirInfoUI).InitAirInfoState(item, exlairplanerow, 0, false, true);
        (tempUI2 as AirInfoUI).SetInfoShow();
        (tempUI2 as AirInfoUI).setCheckDecBtn(true);
        WorldUIMain.Instance.HideWeakGuide();
    }


}
