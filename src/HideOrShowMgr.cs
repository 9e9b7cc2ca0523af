using System.Collections.Generic;

/// <summary>
/// 隐藏UI管理类: the ids of the screen parts and functions that the server switches on for this
/// client version (GetVersionHideOrShow, e.g. 10000 the extra button of a miracle, 10001 the
/// chat cache). An id the server has not listed stays hidden.
/// </summary>
public class HideOrShowMgr
{
	private List<int> _ShowList = new List<int>();

	public void InitHideList(List<int> ids)
	{
		_ShowList.Clear();
		if (ids != null)
		{
			_ShowList.AddRange(ids);
		}
	}

	public bool GetIfShowByID(int id)
	{
		return _ShowList.Contains(id);
	}
}
