/*
 * One clickable entry in the strategy list. SetChildItem stores the entry's id and name, shows the
 * name, resets the sprites to unselected, and finds the StrategyDetailsMgr through the StrategyUI
 * five levels above its parent. OnClick resets every sibling, highlights this entry and asks the
 * details manager to show it.
 */
using UnityEngine;

public class StrategyChildItem : MonoBehaviour {

    public UILabel StrategyNameLabel;
    public UISprite UnSelectStateSprite;
    public UISprite SelectStateSprite;
    
    private Transform ParentTable;
    private StrategyDetailsMgr _strategyDetailsMgr;

    private int _thisItemId;
    public int StrategyChildItemID
    {
        get
        { return _thisItemId; }
        set
        { _thisItemId = value; }
    }

    private string _thisItemName;
    public string StrategyChildItemName
    {
        get
        { return _thisItemName; }
        set
        { _thisItemName = value; }
    }

    public void SetChildItem(int id,string itemName)
    {
        StrategyChildItemID = id;
        StrategyChildItemName = itemName;
        ParentTable = transform.parent;
        if (StrategyNameLabel != null)
        {
            StrategyNameLabel.text = itemName;
        }
        SetSelectSprite(id, false);
        // Needs a StrategyUI on exactly that ancestor. Otherwise GetComponent returns null and
        // reading strategyDetailsMgr throws.
        _strategyDetailsMgr = ParentTable.parent.parent.parent.parent.parent.GetComponent<StrategyUI>().strategyDetailsMgr;
    }
    /// <summary>
    /// Both sprites get their normal names, and then the unused one is swapped to a0. The selected
    /// look appears only when isActive is true and selectid equals this item's id.
    /// </summary>
    public void SetSelectSprite(int selectid, bool isActive)
    {
        if (SelectStateSprite != null && UnSelectStateSprite != null)
        {
            UnSelectStateSprite.spriteName = "HP-biaoqian01";
            SelectStateSprite.spriteName = "HP-biaoqian02";
            if (isActive && selectid == StrategyChildItemID)
            {
                UnSelectStateSprite.spriteName = "a0";
            }
            else { SelectStateSprite.spriteName = "a0"; }
        }
    }
    void OnClick()
    {
        if (ParentTable != null)
        {
            for (int i = 0; i < ParentTable.childCount; i++)
            {
                // Siblings are reset with isActive false, so the index passed is never compared.
                // Every child of the table must carry a StrategyChildItem, or this call throws.
                ParentTable.GetChild(i).GetComponent<StrategyChildItem>().SetSelectSprite(i, false);
            }
        }
        SetSelectSprite(StrategyChildItemID,true);
        if (_strategyDetailsMgr != null) _strategyDetailsMgr.ShowTheDetail(StrategyChildItemID,StrategyChildItemName);
    }
}
