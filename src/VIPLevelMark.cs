/*
 * Writes a VIP level and a point count into labels; in audit-service mode the level uses a
 * different text prefix.
 */
using UnityEngine;

public class VIPLevelMark : MonoBehaviour
{
	public UILabel VipLable;

	public UILabel PointLable;

	public UISprite pointerSprite;

	public void InitVIPLevelMark(int viplevel, int pointcount)
	{
		if (Singleton<Game>.Instance.IfInAuditService())
		{
			this.VipLable.text = "会员 " + viplevel.ToString();
		}
		else
		{
			this.VipLable.text = "VIP " + viplevel.ToString();
		}
		// The point count is formatted with ToQianFenHaoString.
		this.PointLable.text = pointcount.ToQianFenHaoString();
	}
}
