using UnityEngine;

/// <summary>
/// Holds only a serialized int that other components read; this class has no behaviour of its own.
/// </summary>
public class PopupOverCall : MonoBehaviour
{
    //当auido 播放结束时候调用哪个弹框 0关闭 1建筑科技 ，

    [SerializeField]
    public int CallType;
}
