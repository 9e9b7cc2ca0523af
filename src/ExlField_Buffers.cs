

/// <summary>
/// Binds the Buffers table's columns to static indices by name and offers id-based readers for a
/// buff's translated name, its translated lock text and its icon resource. Each reader fetches the
/// row on every call and returns the literal string "null" when the id has no row.
/// </summary>
public class ExlField_Buffers
{
	public static readonly int BuffID;
	
	public static readonly int BuffObject;
	
	public static readonly int Effect;
	public static readonly int EffectType;
	public static readonly int ShowColor;
	
	public static readonly int ShowContext;
	public static readonly int ShowContextDepth;
	public static readonly int ShowAnim;
	public static readonly int ShowContextSize;
	public static readonly int ShowIconPrefab;
	public static readonly int ShowIconAtlas;
	public static readonly int ShowIcon;
	
	public static readonly int ShowIconSize;
	
	public static readonly int ShowIconDepth;
	
	public static readonly int BuffName;
	
	public static readonly int Resource;
	
	public static readonly int ResourceRole;
	
	public static readonly int BufferPamar1;
	
	public static readonly int BufferPamar2;
	
	public static readonly int BufferPamar3;
	
	public static readonly int LockInfo;
	public static readonly int Res;

	public static readonly int SoundRes;

    /// <summary>
    /// Every index is bound by its quoted column name, so the many Show fields can be reordered
    /// freely; a null table leaves all of them at 0, and the readers below would then use those
    /// values.
    /// </summary>
    static ExlField_Buffers()
    {
        ExlData ex = ExlDataMgr.Buffers;

        if (ex != null)
        {
            ex.GetFieldByName("BuffID", out BuffID);
            ex.GetFieldByName("BuffObject", out BuffObject);
            ex.GetFieldByName("Effect", out Effect);
            ex.GetFieldByName("EffectType", out EffectType);
            ex.GetFieldByName("ShowColor", out ShowColor);
            ex.GetFieldByName("ShowContext", out ShowContext);
            ex.GetFieldByName("ShowContextDepth", out ShowContextDepth);
            ex.GetFieldByName("ShowAnim", out ShowAnim);
            ex.GetFieldByName("ShowContextSize", out ShowContextSize);
            ex.GetFieldByName("ShowIconPrefab", out ShowIconPrefab);
            ex.GetFieldByName("ShowIconAtlas", out ShowIconAtlas);
            ex.GetFieldByName("ShowIcon", out ShowIcon);
            ex.GetFieldByName("ShowIconSize", out ShowIconSize);
            ex.GetFieldByName("ShowIconDepth", out ShowIconDepth);
            ex.GetFieldByName("BuffName", out BuffName);
            ex.GetFieldByName("Resource", out Resource);
            ex.GetFieldByName("ResourceRole", out ResourceRole);
            ex.GetFieldByName("BufferPamar1", out BufferPamar1);
            ex.GetFieldByName("BufferPamar2", out BufferPamar2);
            ex.GetFieldByName("BufferPamar3", out BufferPamar3);
            ex.GetFieldByName("LockInfo", out LockInfo);
            ex.GetFieldByName("Res", out Res);
            ex.GetFieldByName("SoundRes", out SoundRes);
        }
    }

	/// <summary>
	/// The BuffName cell goes through ExlDataMgr.GetTranslation before it is returned;
	/// ExlField_BuffData.GetBufferObjById reads the BuffObject column of these same rows.
	/// </summary>
	public static string GetBuffName(int id)
	{
		ExlRow bufferRow = ExlDataMgr.Buffers.GetRowById (id);
		if (bufferRow != null) {
			return ExlDataMgr.GetTranslation( bufferRow.GetRowField(ExlField_Buffers.BuffName).ToString ());
		}
		return "null";
	}

	/// <summary>
	/// Same pattern as GetBuffName, over the LockInfo column.
	/// </summary>
	public static string GetBuffLockInfo(int id)
	{
		ExlRow bufferRow = ExlDataMgr.Buffers.GetRowById (id);
		if (bufferRow != null) {
			return ExlDataMgr.GetTranslation (bufferRow.GetRowField (ExlField_Buffers.LockInfo).ToString ());
		}
		return "null";
	}

	/// <summary>
	/// The icon comes from the Res column, returned as its raw text with no translation step.
	/// </summary>
	public static string GetBuffIcon(int id)
	{
		ExlRow bufferRow = ExlDataMgr.Buffers.GetRowById (id);
		if (bufferRow != null) {
			return bufferRow.GetRowField (ExlField_Buffers.Res).ToString ();
		}
		return "null";
	}



}
