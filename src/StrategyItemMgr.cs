/*
 * Builds the strategy list from the StrategyID table. Awake loads the item prefab. Init removes
 * the old items and adds one StrategyChildItem per existing row id, optionally marking one
 * selected. SetSelectState resets every item and then highlights the ones with the given id.
 */
using UnityEngine;

public class StrategyItemMgr : MonoBehaviour
{
    public GameObject StrategyTable;

    private GameObject chileItemObj;
    private int index=1;

    void Awake()
    {
        chileItemObj = GameAssetCache.LoadPrefab("Prefabs/Strategy/StrategyChildItem", false, true) as GameObject;
    }

    public void Init(int selectId = 0)
    {
        ExlRow exlRow;
        for (int c = StrategyTable.transform.childCount - 1; c >= 0; c--)
        {
            Transform oldChild = StrategyTable.transform.GetChild(c);
            oldChild.parent = null;
            Destroy(oldChild.gameObject);
        }
        // Names restart at Item1 on each rebuild.
        index = 1;
        // Scans ids from 0 up to and including the row count, skipping ids that have no row. The
        // row id becomes the item id.
        for (int i = 0; i <= ExlDataMgr.StrategyID.GetRowCount(); i++)
        {
            exlRow = ExlDataMgr.StrategyID.GetRowById(i);
            if (exlRow!=null)
            {
                GameObject itemobj = NGUITools.AddChild(StrategyTable.gameObject, chileItemObj);
                itemobj.GetComponent<StrategyChildItem>().SetChildItem(i, ExlField_StrategyId.GetStrategyName(i) );
                // Selection is applied during the build, so SetSelectState only sees the items
                // added so far; later items start unselected anyway.
                if (selectId != 0 && exlRow.GetRowField(ExlField_StrategyId.StrategyID).ToString().Equals(selectId.ToString()))
                {
                    SetSelectState(selectId, true);
                }
                SetObjName(itemobj);
            }
        }
        StrategyTable.GetComponent<UITable>().Reposition();
    }

    private GameObject SetObjName(GameObject obj)
    {
        obj.name = "Item" + index;
        index++;
        return obj;
    }

    public void SetSelectState(int id,bool flag)
    {
        for (int i = 0; i < StrategyTable.transform.childCount; i++)
        {
            // Passing the index with false resets the item without comparing ids. The second call
            // highlights the match only when flag is true.
            StrategyTable.transform.GetChild(i).GetComponent<StrategyChildItem>().SetSelectSprite(i, false);
            if (StrategyTable.transform.GetChild(i).GetComponent<StrategyChildItem>().StrategyChildItemID == id)
            {
                StrategyTable.transform.GetChild(i).GetComponent<StrategyChildItem>().SetSelectSprite(id, flag);
            }
        }
    }
}
