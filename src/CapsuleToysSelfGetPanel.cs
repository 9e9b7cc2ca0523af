/*
 * Shows the player's capsule toy records in a recycling UIWrapContent list. Awake creates the
 * helper and subscribes UpdateItem, so Init only works once Awake has run. Init resets the scroll
 * and sets the item count to the number of records. The helper then calls UpdateItem for each
 * visible row.
 */
using UnityEngine;

public class CapsuleToysSelfGetPanel : ComponentBase {
    public UIWrapContent Table;

    private UIWrapContentHelper WrapContentHelper;

    private void Awake() {
        WrapContentHelper = UIWrapContentHelper.Create(Table);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }

    private void UpdateItem(GameObject go, int realIndex) {
        // A negative realIndex becomes positive, for example -3 becomes 3, so it can index the
        // records list. The index has to be below the records count.
        int absRealIdex = Mathf.Abs(realIndex);
        Init2(go, absRealIdex);
    }

    public void Init() {
        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(Game.PayMsg.CapsuleToysInfo.records.Count);
    }

    private void Init2(GameObject go, int index) {
        CapsuleToysSelfGetList list = go.GetComponent<CapsuleToysSelfGetList>();
        list.Init(index, Game.PayMsg.CapsuleToysInfo.records[index]);
    }

    public void OnClickCloseBtn() {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
