/*
 * Calls onOpenAction when the gold display is clicked, if one is set.
 */
using System;
using UnityEngine;

/// <summary>
/// 标题栏的金币：点开充值时通知打开者
/// </summary>
public class GoldUI : MonoBehaviour
{
	public Action onOpenAction;

	public void OnClickGold()
	{
		if (onOpenAction != null)
		{
			onOpenAction();
		}
	}
}
