/*
 * Resolves the ShipWeapon table's column handles once in the static constructor. These cover the
 * weapon id, quality, unlock id and resource, five attribute id/amount pairs and the way-to-get
 * column. If the table is null, every handle stays 0.
 */
using UnityEngine;

public class ExlField_ShipWeapon
{
    
	public static readonly int WeaponID;
	public static readonly int WeaponQua;
	public static readonly int WeaponUnlockId;
	public static readonly int Res;
	public static readonly int AttributeId_1;
	public static readonly int AttributeNum_1;
	
	
	public static readonly int AttributeId_2;
	public static readonly int AttributeNum_2;
	
	
	public static readonly int AttributeId_3;
	public static readonly int AttributeNum_3;


	public static readonly int AttributeId_4;
	public static readonly int AttributeNum_4;

	public static readonly int AttributeId_5;
	public static readonly int AttributeNum_5;

	public static readonly int WayToGet;
    
	static ExlField_ShipWeapon()
	{
        ExlData data = ExlDataMgr.ShipWeapon;
        if (data != null)
        {
            data.GetFieldByName("WeaponID", out WeaponID);
            data.GetFieldByName("WeaponQua", out WeaponQua);
            // Column names differ from field names here: UnlockID, Num_n and the lower-case
            // Waytoget feed WeaponUnlockId, AttributeNum_n and WayToGet.
            data.GetFieldByName("UnlockID", out WeaponUnlockId);
            data.GetFieldByName("Res", out Res);

            // Each AttributeID_n column pairs with the Num_n column of the same n, for n from 1 to
            // 5.
            data.GetFieldByName("AttributeID_1", out AttributeId_1);
            data.GetFieldByName("Num_1", out AttributeNum_1);

            data.GetFieldByName("AttributeID_2", out AttributeId_2);
            data.GetFieldByName("Num_2", out AttributeNum_2);


            data.GetFieldByName("AttributeID_3", out AttributeId_3);
            data.GetFieldByName("Num_3", out AttributeNum_3);

            data.GetFieldByName("AttributeID_4", out AttributeId_4);
            data.GetFieldByName("Num_4", out AttributeNum_4);

            data.GetFieldByName("AttributeID_5", out AttributeId_5);
            data.GetFieldByName("Num_5", out AttributeNum_5);
            data.GetFieldByName("Waytoget", out WayToGet);
        }
	}
}
