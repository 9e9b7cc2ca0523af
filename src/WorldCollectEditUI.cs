/*
 * Shows the add or edit dialog for one world-map bookmark. Init turns the given unit coordinates
 * into view coordinates, and those are both shown and later sent. When an id is passed, Init also
 * takes the bookmark's stored type and selects the matching radio button. OnConfirm opens a
 * loading indicator and an UpdateForbid window for the name, and that window calls GetInputValue
 * back. The callback sends an add request when the id is -1 and an edit request otherwise.
 */
using UnityEngine;

public class WorldCollectEditUI : ComponentBase
{
    public UILabel Des;
    public UILabel Name;


    int id;
    int collectType = (int)BookMarkType.FavancireTyep;
    /// <summary>
    /// Both coordinates hold view coordinates from Init; they are sent as they are.
    /// </summary>
    int x = -1;
    int y = -1;
    public void Init(int x, int y, string name, int id=-1)
    {
        this.id = id;
        WorldUnit tmp = World.TransformUnitToViewUnit(x, y);
        this.x = tmp.x;
        this.y = tmp.y;
        Des.text = " X:" + this.x + "    Y:" + this.y;
        Name.text = name;
        // An edit keeps the bookmark's own type, shown on its type button, until another is pressed.
        if (id != -1)
        {
            collectType = Game.BookMarkMgr.bookMarkInfoList.Find(b => b.id == id).type;
            foreach (UIRadioButton typeBtn in GetComponentsInChildren<UIRadioButton>(true))
            {
                typeBtn.Set(typeBtn.SendData == collectType);
            }
        }
    }

    void OnRadioBtnClick(int id)
    {
        collectType = id;
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    public void OnConfirm()
    {
        LittleLoading.Open(3.0f);
        ComponentBase updateForbid = WorldUIMain.Instance.OpenWindowsBase("Prefabs/UpdateForbid/UpdateForbid");
        // If the UpdateForbid window does not open, the callback is never set, so nothing is sent.
        if (null == updateForbid) return;
        ((UpdateForbid)updateForbid).InitBool(Name.text, GetInputValue);
    }

    void GetInputValue(UpdateForbid updateForbid)
    {
        updateForbid.CloseWindow();
        LittleLoading.Close();
        // A true BackBool keeps this dialog open and only raises the name-loss message; the
        // request is sent only when it is false.
        if (updateForbid.BackBool)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(MessageType.MT_PullUserName_NameLoss, false);
        }
        else
        {
            if (id == -1)
            {
                GameSendMsg.C2SBookMarkAdd(Name.text, collectType, x, y);
            }
            else
            {
                GameSendMsg.C2SBookMarkEdit(id, Name.text, collectType, x, y);
            }
           
            // The dialog closes right after the request goes out, without waiting for a reply.
            WorldUIMain.Instance.CloseWindowsBase();
        }
    }
}
