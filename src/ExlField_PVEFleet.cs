/*
 * Holds column indices for the PVEFleet table, resolved by name once in the static constructor.
 * There are no getters here, so callers read rows with these indices directly.
 */
using UnityEngine;

public class ExlField_PVEFleet
{
    public static readonly int OrderId;
    public static readonly int TriggerType;
    public static readonly int TriggerCondition;
    public static readonly int Character;
    public static readonly int TranslationID;
    static ExlField_PVEFleet ()
	{
		// If the table is null, every index stays 0.
		ExlData data = ExlDataMgr.PVEFleet;
		if (null != data) {
			data.GetFieldByName ("OrderId", out OrderId);
			data.GetFieldByName ("TriggerType", out TriggerType);
			data.GetFieldByName ("TriggerCondition", out TriggerCondition);
            data.GetFieldByName("Character", out Character);
            data.GetFieldByName("TranslationID", out TranslationID);
		}
	}
}
