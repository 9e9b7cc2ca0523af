/*
 * Holds the most recently awakened selection panel in a static field, so ClickSend can hide that
 * panel without a reference to it.
 */
using UnityEngine;

/// <summary>
/// 表情选择面板：发送消息时收起
/// </summary>
public class ExpressionSelectUI : MonoBehaviour
{
    private static ExpressionSelectUI _instance;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        // Only the registered panel clears the field, so destroying an older panel does not
        // unregister a newer one.
        if (_instance == this)
            _instance = null;
    }

    public static void ClickSend()
    {
        if (_instance != null)
            _instance.gameObject.SetActive(false);
    }
}
