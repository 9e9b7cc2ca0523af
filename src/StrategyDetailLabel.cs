/*
 * One line in the strategy details table, which may be an underlined link to another entry. Both
 * SetTheLabel overloads set the text and then fit the BoxCollider to the label's drawn area, so
 * clicks land on the visible text. Clicking a link shows the linked entry in the
 * StrategyDetailsMgr two levels up. It also marks that entry selected in the list of the
 * StrategyUI six levels up.
 */
using UnityEngine;

public class StrategyDetailLabel : MonoBehaviour {

    private int _thisLinkId;
    public int LinkID
    {
        get
        { return _thisLinkId; }
        set
        { _thisLinkId = value; }
    }
    private bool _isInter;
    public bool isInterLink
    {
        get
        { return _isInter; }
        set
        { _isInter = value; }
    }
    public void SetTheLabel(string title)
    {
        // A title of "0" means no title and yields an empty label.
        if (title.Equals("0")) GetComponent<UILabel>().text = string.Empty;
        else GetComponent<UILabel>().text = title;
        // drawingDimensions holds left, bottom, right, top, and the cast drops top. The right
        // edge's size becomes the width and the bottom becomes the height. For example,
        // (0,-40,200,0) gives center (100,-20,0) and size (200,40,0).
        Vector3 temp = (Vector3)GetComponent<UILabel>().GetComponent<UIWidget>().drawingDimensions;
        BoxCollider boxCollider = GetComponent<BoxCollider>(); 
        boxCollider.center = new Vector3(Mathf.Abs(temp.z) * 0.5f, temp.y * 0.5f,0);
        boxCollider.size = new Vector3(Mathf.Abs(temp.z), Mathf.Abs(temp.y),0);
    }

    public void SetTheLabel(string content,string isLink,string LinkId)
    {
        // Only the exact string "1" makes a link, and LinkId must then parse as an integer or
        // int.Parse throws. Link lines end with two newlines and plain lines with one.
        if (isLink.Equals("1"))
        {
            GetComponent<UILabel>().text = "[u]" + content + "[/u]\n\n";
            GetComponent<UILabel>().color = new Color(0.14901961f, 0.5254902f, 0.14901961f);
            isInterLink = (isLink == "1") ? true :false ;
            LinkID = int.Parse(LinkId);
        }
        else
        {
            isInterLink = false;
            GetComponent<UILabel>().text = content + "\n";
        }

        Vector3 temp = (Vector3)GetComponent<UILabel>().GetComponent<UIWidget>().drawingDimensions;
        BoxCollider boxCollider = GetComponent<BoxCollider>();
        boxCollider.center = new Vector3(Mathf.Abs(temp.z) * 0.5f, temp.y * 0.5f, 0);
        boxCollider.size = new Vector3(Mathf.Abs(temp.z), Mathf.Abs(temp.y), 0);
    }

    void OnClick()
    {
        if (isInterLink)
        {
            transform.parent.parent.GetComponent<StrategyDetailsMgr>().ShowTheDetail(LinkID, ExlField_StrategyId.GetStrategyName(LinkID) );
            transform.parent.parent.parent.parent.parent.parent.GetComponent<StrategyUI>().strategyItemMgr.SetSelectState(LinkID, true);
        }
    }
}
