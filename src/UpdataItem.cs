using UnityEngine;

/// <summary>
/// The item that the player just bought or used, and where its "got it" effect flies from and to
/// (ItemMgr.UpdataItem): set by the item screens, read by the store screens when the reply arrives.
/// </summary>
public class UpdataItem
{
	public int ItemID;
	public GameObject ItemParent;
	public GameObject ItemPos;
	public bool TreasureChests;
}
