/// <summary>
/// Binds BuffData columns to static indices and answers per-id queries for an entry's translated
/// name and description, its BuffID, and the BuffObject value of the linked Buffers row.
/// </summary>
public class ExlField_BuffData {
	public static readonly int ID;
	public static readonly int BuffID;
	/// <summary>
	/// 增益生效的几率类型；
	/// 0：绝对值，10000为100%生效；（可以是多个可能）
	/// 1：系数，乘以原始几率；（只有一个可能）
	/// </summary>
	public static readonly int BuffPro;
	public static readonly int AttributeID;
	/// <summary>
	/// 属性的Buff值类型；
	/// 0：万分比
	/// 1：绝对值
	/// </summary>
	public static readonly int AttributeValueType;
	public static readonly int AttributeValue;
	public static readonly int RroundCount;
	
	public static readonly int BuffDataName;
	
	public static readonly int BuffDataInfo;
    /// <summary>
    /// Several fields bind to columns with different header names: BuffPro to "Pro",
    /// AttributeValueType to "Class", AttributeValue to "Arg", RroundCount to "Time" and
    /// BuffDataInfo to "Info". Search by the quoted string when tracing a column.
    /// </summary>
    static ExlField_BuffData()
    {
        ExlData ex = ExlDataMgr.BuffData;

        if (ex != null)
        {
            ex.GetFieldByName("ID", out ID);
            ex.GetFieldByName("BuffID", out BuffID);
            ex.GetFieldByName("Pro", out BuffPro);
            ex.GetFieldByName("AttributeID", out AttributeID);
            ex.GetFieldByName("Class", out AttributeValueType);
            ex.GetFieldByName("Arg", out AttributeValue);
            ex.GetFieldByName("Time", out RroundCount);
            ex.GetFieldByName("BuffDataName", out BuffDataName);
            ex.GetFieldByName("Info", out BuffDataInfo);
        }
    }

	/// <summary>
	/// A missing id gives string.Empty here, unlike the "null" text that the Buff and Buffers
	/// readers return.
	/// </summary>
	public static  string GetBuffDataNameById(int id)
	{
		string name = string.Empty;
		ExlRow BuffDataRow = ExlDataMgr.BuffData.GetRowById (id);
		if (BuffDataRow != null) {
			name = ExlDataMgr.GetTranslation(BuffDataRow.GetRowField (BuffDataName).ToString ());
		}
		return name;
	}

	public static int GetBuffIDById(int id)
	{
		int buffId = 0;
		ExlRow BuffDataRow = ExlDataMgr.BuffData.GetRowById (id);
		if (BuffDataRow != null) {
			buffId = (int)BuffDataRow.GetRowField(BuffID);
		}
		return buffId;
	}

	public static string GetBuffDataDesById(int id)
	{
		string des =string.Empty;
		ExlRow BuffDataRow = ExlDataMgr.BuffData.GetRowById (id);
		if (BuffDataRow != null) {
			des = ExlDataMgr.GetTranslation(BuffDataRow.GetRowField (BuffDataInfo).ToString ());
		}
		return des;
	}

	/// <summary>
	/// 根据增益ID获取增益对象ID
	/// </summary>
	/// <returns>The bufferId.</returns>
	public static int GetBufferObjById(int buffId)
	{
		// Two-step lookup: the BuffData row's BuffID selects a Buffers row, and that row's
		// BuffObject is returned. If the first row is missing, buffid stays 0 and Buffers is still
		// queried with id 0; 0 is returned whenever no Buffers row is found.
		int objId = 0;
		int buffid = 0;
		ExlRow buffData = ExlDataMgr.BuffData.GetRowById (buffId);
		if (buffData != null) {
			buffid = int.Parse(buffData.GetRowField(BuffID).ToString());
		}
		ExlRow buffer = ExlDataMgr.Buffers.GetRowById (buffid);
		if(buffer != null){
			objId = int.Parse(buffer.GetRowField(ExlField_Buffers.BuffObject).ToString());
		}
		return objId;
	}

	
}
