/*
 * Resolves the melee world table's column indices and answers two queries that scan all its rows.
 * One returns the tier for a melee world id; the other tells whether a server id falls within any
 * row's world id range. Both scans walk rows in index order, skip indexes that return no row, and
 * stop at the first match.
 */
using UnityEngine;

public class ExlField_MeleeWorldNum : MonoBehaviour
{
	public static readonly int ID = 0;
	public static readonly int MeleeWorld = 0;
	public static readonly int Tier = 0;
	public static readonly int RES = 0;
    public static readonly int WorldID_OLD = 0;
    public static readonly int WorldID_NEW = 0;

	static ExlField_MeleeWorldNum()
	{
		ExlData exl = ExlDataMgr.MeleeWorldNum;
		if (exl == null) return;
		exl.GetFieldByName("ID", out ID);
		exl.GetFieldByName("MeleeWorld", out MeleeWorld);
		exl.GetFieldByName("Tier", out Tier);
		exl.GetFieldByName("RES", out RES);
        exl.GetFieldByName("WorldID_OLD", out WorldID_OLD);
        exl.GetFieldByName("WorldID_NEW", out WorldID_NEW);
    }
    /// <summary>
    /// Returns the Tier of the first row whose MeleeWorld equals meleeworldid, or 0 when no row
    /// matches.
    /// </summary>
    public static int GetTigerByMeleeWorldID(int meleeworldid)
    {
        for (int i = 0; i <= ExlDataMgr.MeleeWorldNum.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.MeleeWorldNum.GetRowByIndex(i);
            if (row != null)
            {
                int meleeworld = (int)row.GetRowField(MeleeWorld);
                if (meleeworld == meleeworldid)
                {
                    return (int)row.GetRowField(Tier);
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns true when any row's WorldID_OLD..WorldID_NEW range holds serverid, both ends
    /// inclusive. Example: a row with 10 and 20 gives true for 10 and 20, and false for 21 unless
    /// another row covers it.
    /// </summary>
    public static bool StartCrossServer(int serverid)
    {
        for (int i = 0; i <= ExlDataMgr.MeleeWorldNum.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.MeleeWorldNum.GetRowByIndex(i);
            if (row != null)
            {
                int minWorldId = (int)row.GetRowField(WorldID_OLD);
                int maxWorldId = (int)row.GetRowField(WorldID_NEW);
                if (serverid >= minWorldId && serverid <= maxWorldId)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
