using UnityEngine;

/// <summary>
/// 聊天窗口的标题栏：记住它所属的聊天窗口
/// </summary>
public class ChatTitle : MonoBehaviour
{
    private GameObject _chatRoom;

    public void InitTitle(GameObject chatRoom)
    {
        _chatRoom = chatRoom;
    }
}
