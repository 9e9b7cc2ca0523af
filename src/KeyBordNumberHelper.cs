/*
 * Keeps a chosen quantity inside [NumMin, NumMax] and passes every new value to the refresh
 * callback. Initial must run first, because it sets the bounds and the callback before applying
 * the default.
 */
using System;

/// <summary>
/// 数量选择：当前份数限制在[NumMin, NumMax]之间，每次改变通知刷新回调
/// </summary>
public class KeyBordNumberHelper
{
	private Action<int> _EventRefresh;
	public int NumMin { get; private set; }
	public int NumMax { get; private set; }
	public int NumCurrent { get; private set; }

	public void Initial(int defNum, Action<int> eventRefresh, int min, int max)
	{
		_EventRefresh = eventRefresh;
		NumMin = min;
		// A max below min is raised to min, so the range is never empty. For example, min 5 and
		// max 2 give [5, 5].
		NumMax = max < min ? min : max;
		ChangeNumber(defNum);
	}

	public void ChangeNumber(int number)
	{
		// Clamps in both directions: in range [1, 10], 15 becomes 10 and -3 becomes 1. The
		// callback fires even when the value did not change.
		NumCurrent = Math.Max(NumMin, Math.Min(NumMax, number));
		if (_EventRefresh != null)
		{
			_EventRefresh(NumCurrent);
		}
	}
}
