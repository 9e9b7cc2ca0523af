/*
 * Holds a center-on id, -1 until InitCenterOnIndex sets it.
 */
using UnityEngine;

public class CommoObjMgr : MonoBehaviour 
{
	private int _centerOnId = -1;

	public int CenterOnId
	{
		get{return _centerOnId;}
	}

	public void InitCenterOnIndex(int typeId)
	{
		_centerOnId = typeId;
	}
}
