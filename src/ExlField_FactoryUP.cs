/*
 * Resolves FactoryUP column indexes by name once in the static constructor, for code that reads
 * rows of ExlDataMgr.FactoryUP by index. The columns come in three numbered sets, Boosts_n with
 * Num_n, UnlockSkill_n and Info_n, for n from 1 to 3. The class derives from MonoBehaviour, but
 * all of its shown members are static, so using the indexes needs no instance.
 */
using UnityEngine;
public class ExlField_FactoryUP : MonoBehaviour
{
    public static readonly int ID;
	public static readonly int BuildingID;
	public static readonly int Level;
	public static readonly int Power;
	public static readonly int OriginalTime;
	public static readonly int Boosts_1;
	public static readonly int Num_1;
	public static readonly int Boosts_2;
	public static readonly int Num_2;
	public static readonly int Boosts_3;
	public static readonly int Num_3;
	public static readonly int UnlockSkill_1;
	public static readonly int UnlockSkill_2;
	public static readonly int UnlockSkill_3;
	public static readonly int Info_1;
	public static readonly int Info_2;
	public static readonly int Info_3;
	public static readonly int ServerID;
	
    /// <summary>
    /// Runs once when the type is first used; if ExlDataMgr.FactoryUP is null at that moment, every
    /// index stays 0 for the rest of the run.
    /// </summary>
    static ExlField_FactoryUP()
    {
        ExlData exlData = ExlDataMgr.FactoryUP;
        if(exlData != null)
        {
            exlData.GetFieldByName("ID", out ID) ;
			exlData.GetFieldByName("BuildingID", out BuildingID) ;
			exlData.GetFieldByName("Level", out Level) ;
			exlData.GetFieldByName("Power", out Power) ;
			exlData.GetFieldByName("OriginalTime", out OriginalTime) ;
			exlData.GetFieldByName("Boosts_1", out Boosts_1) ;
			exlData.GetFieldByName("Num_1", out Num_1) ;
			exlData.GetFieldByName("Boosts_2", out Boosts_2) ;
			exlData.GetFieldByName("Num_2", out Num_2) ;
			exlData.GetFieldByName("Boosts_3", out Boosts_3) ;
			exlData.GetFieldByName("Num_3", out Num_3) ;
			exlData.GetFieldByName("UnlockSkill_1", out UnlockSkill_1) ;
			exlData.GetFieldByName("UnlockSkill_2", out UnlockSkill_2) ;
			exlData.GetFieldByName("UnlockSkill_3", out UnlockSkill_3) ;
			exlData.GetFieldByName("Info_1", out Info_1) ;
			exlData.GetFieldByName("Info_2", out Info_2) ;
			exlData.GetFieldByName("Info_3", out Info_3) ;
			exlData.GetFieldByName("ServerID", out ServerID) ;
        }
    }
}
