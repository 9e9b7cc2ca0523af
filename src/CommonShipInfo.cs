using UnityEngine;

/// <summary>
/// 战舰说明：点战舰头像时用说明提示框显示它的说明（Ship表ShipDetail）
/// </summary>
public static class CommonShipInfo
{
	public static void InitWarShipInfo(string shipDetail, GameObject parent)
	{
		DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetTranslation(shipDetail), parent, Vector3.zero);
	}
}
