/*
 * Fills one row of the prize pool list. Init picks the CVInfo, PlaneInfo or item view from the
 * item's group and turns the other two off. Plain items go through InitItems, which shows them in
 * a grid.
 */
using UnityEngine;

public class CapsuleToysRewardList : MonoBehaviour
{
    public CommonCVInfo CVInfo;
    public CommonPlaneInfo PlaneInfo;
    public GameObject ItemObj;
    public UIGrid ItemParent;

    private GameObject itemPrefab;

    public void Init(ExlRowCapsuleToyLine line)
    {
        int groupId = ExlField_Item.GetItemGroup(line.ItemId);
        if (groupId == 10)//cv
        {
            CVInfo.gameObject.SetActive(true);
            PlaneInfo.gameObject.SetActive(false);
            ItemObj.gameObject.SetActive(false);
            int bodyId = ExlField_Item.GetItemArg1(line.ItemId);
            CVInfo.InitCV(bodyId);
        }
        else if (groupId == 9)//飞机
        {
            CVInfo.gameObject.SetActive(false);
            PlaneInfo.gameObject.SetActive(true);
            ItemObj.gameObject.SetActive(false);
            PlaneInfo.InitPlane(line.ItemId);
        }
        else//道具
        {
            CVInfo.gameObject.SetActive(false);
            PlaneInfo.gameObject.SetActive(false);
            // A single plain item is shown as a one-entry grid.
            InitItems(new System.Collections.Generic.List<ExlRowCapsuleToyLine> { line });
        }
    }

    public void InitItems(System.Collections.Generic.List<ExlRowCapsuleToyLine> lines)
    {
        CVInfo.gameObject.SetActive(false);
        PlaneInfo.gameObject.SetActive(false);
        ItemObj.gameObject.SetActive(true);

        int i = 0;
        if (itemPrefab == null)
        {
            itemPrefab = GameAssetCache.LoadPrefab("Prefabs/CapsuleToys/CapsuleToysRewardItemList") as GameObject;
        }
        // The prefab is loaded once and cached. Each call adds one child per line to ItemParent,
        // named item0, item1 and so on, and keeps children added by earlier calls; Reposition then
        // lays out the grid.
        for (int j = 0; j < lines.Count; j++)
        {
            GameObject tmpObj3 = NGUITools.AddChild(ItemParent.gameObject, itemPrefab);
            Paypackage_info item_info = tmpObj3.GetComponent<Paypackage_info>();
            item_info.gameObject.name = "item" + i;
            item_info.InitItemShow(lines[j].ItemId, lines[j].ItemCount);
            i++;
        }
        ItemParent.Reposition();
    }

}
