using UnityEngine;

/// <summary>
/// The aircraft carrier a guide's special object shows: Param_2 of the step names the resource
/// (a Resources table id) that is put on show.
/// </summary>
public class GuideShowAC : MonoBehaviour
{
	public int ResId;

	private ResourceMgr _ResMgr;

	public void Init(string param)
	{
		int resId;
		if (!int.TryParse(param, out resId) || resId <= 0)
		{
			return;
		}
		ResId = resId;
		if (_ResMgr == null)
		{
			_ResMgr = ResourceAddMgr.AddRes(gameObject, resId, 0, 2);
		}
		else
		{
			_ResMgr.SetRes(resId, 0, 2, EResourceState.E_Normal);
		}
	}
}
