/*
 * Form with two text inputs whose values ClickCreat sends together before closing the panel.
 * Newlines are stripped on every change. Update recounts both inputs each frame against byte
 * budgets of 12 and 256, trims any overflow and shows the bytes left.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ChatCreatRoom : ComponentBase {

    public GameObject chattitle;
    public UILabel left1;
    public UILabel left2;
    public UIInput input1;
    public UIInput input2;
    GameObject chatroom;
    static readonly int maxBytes1 = 12;
    static readonly int maxBytes2 = 256;
    int length1;
    int length2;

    void OnEnable()
    {
        EventDelegate.Add(input1.onChange, ChangeInput1);
        EventDelegate.Add(input2.onChange, ChangeInput2);
    }

    void ChangeInput1()
    {
        string str = input1.value;
        str = str.Replace("\n", string.Empty);
        input1.value = str;
    }

    void ChangeInput2()
    {
        string str = input2.value;
        str = str.Replace("\n", string.Empty);
        input2.value = str;
    }

    void Start()
    {
       
	}
	
	/// <summary>
	/// Counts characters above code 255 as two bytes and all others as one; e.g. "ab" plus six CJK
	/// characters costs 14. Over the limit, one character is cut from the end per frame and 0 is
	/// shown, so a long paste shrinks over several frames.
	/// </summary>
	void Update()
    {
        length1 = 0;
        char[] arr = input1.value.ToCharArray();
        for (int i = 0; i < arr.Length; i++)
        {
            if (Convert.ToInt32(arr[i]) > 255)
            {
                length1 += 2;
            }
            else
            {
                length1++;
            }
        }

        length2 = 0;
        char[] arr2 = input2.value.ToCharArray();
        for (int i = 0; i < arr2.Length; i++)
        {
            if (Convert.ToInt32(arr2[i]) > 255)
            {
                length2 += 2;
            }
            else
            {
                length2++;
            }
        }

        if (length1 > maxBytes1)
        {
            input1.value = input1.value.Substring(0, input1.value.Length - 1);
            left1.text = string.Format(ExlDataMgr.GetText(1806), 0);
        }
        else
        {
            left1.text = string.Format(ExlDataMgr.GetText(1806), maxBytes1 - length1);
        }

        if (length2 > maxBytes2)
        {
            input2.value = input2.value.Substring(0, input2.value.Length - 1);
            left2.text = string.Format(ExlDataMgr.GetText(1806), 0);
        }
        else
        {
            left2.text = string.Format(ExlDataMgr.GetText(1806), maxBytes2 - length2);
        }
	}

    /// <summary>
    /// ChatTitle is set up only when chattitle is assigned; chatroom is stored either way.
    /// </summary>
    public void Init(GameObject obj)
    {
        chatroom = obj;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
    }

    void ClickCreat()
    {
        GameSendMsg.C2SChatCreatRoom(input1.value, input2.value);
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }
}
