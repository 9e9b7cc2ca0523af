/*
 * Join form: Update keeps the input within 64 bytes, counting characters above code 255 as two,
 * and ClickJoin sends the text and then closes the panel.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ChatJoinRoom : ComponentBase {

    public GameObject chattitle;
    public UIInput input;
    public UILabel ByteLeft;
    GameObject chatroom;
    static readonly int maxBytes = 64;
    int length;

    void Start()
    {
       
	}
	
	void Update()
    {
        length = 0;
        char[] arr = input.value.ToCharArray();
        for (int i = 0; i < arr.Length; i++)
        {
            if (Convert.ToInt32(arr[i]) > 255)
            {
                length += 2;
            }
            else
            {
                length++;
            }
        }

        // Cuts one character per frame while over the limit; e.g. 33 CJK characters cost 66, so
        // one is dropped, and at 64 the label shows 0 left.
        if (length > maxBytes)
        {
            input.value = input.value.Substring(0, input.value.Length - 1);
            ByteLeft.text = string.Format(ExlDataMgr.GetText(1806), 0);
        }
        else
        {
            ByteLeft.text = string.Format(ExlDataMgr.GetText(1806), maxBytes - length);
        }
	}

    public void Init(GameObject obj)
    {
        chatroom = obj;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
    }

    void ClickJoin()
    {
        GameSendMsg.C2SChatJointRoom(input.value);
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }
}
