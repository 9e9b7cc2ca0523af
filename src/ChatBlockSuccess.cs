/*
 * Confirmation window that fills its label with a fixed message plus the blocked player's name and
 * closes through WorldUIMain.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ChatBlockSuccess : MonoBehaviour
{
    public UILabel Des;
    public void InitDes(string des)
    {
        Des.text = "您已成功屏蔽玩家 " + des;
    }

    public void Close()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
