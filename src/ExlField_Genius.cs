/// <summary>
/// Resolves the Genius table's column positions by name once, in the static constructor, and then
/// serves lookups that fetch a row by genius ID and read one column from it. Name, Info and InfoNEW
/// pass through ExlDataMgr.GetTranslation, while Head and MutexGenius come back as raw cell text
/// and GeniusType as an int. GetShowTips joins the genius's own name with the names of the IDs in
/// its MutexGenius list and formats them into text 2001214. Unknown IDs give an empty string,
/// except in GetGeniusType, which falls back to 1.
/// </summary>
public class ExlField_Genius
{
	/// <summary>
	/// Each field is a column position in ExlDataMgr.Genius set by the static constructor; if that
	/// table is null at that moment, every field keeps the default 0.
	/// </summary>
	public static readonly int GeniusID;

	public static readonly int Weight;

	public static readonly int Name;

	public static readonly int Head;

	public static readonly int Info;

	public static readonly int InfoNEW;

	public static readonly int AbilityAreaID;

	/// <summary>
	/// The bonus columns come in three numbered groups, _1 to _3, each with its own BonusID, Res,
	/// ValueID, Arg and ResQua position.
	/// </summary>
	public static readonly int BonusID_1;

	public static readonly int Res_1;

	public static readonly int ValueID_1;

	public static readonly int Arg_1;

	public static readonly int ResQua_1;

	public static readonly int BonusID_2;

	public static readonly int Res_2;

	public static readonly int ValueID_2;

	public static readonly int Arg_2;

	public static readonly int ResQua_2;

	public static readonly int BonusID_3;

	public static readonly int Res_3;

	public static readonly int ValueID_3;

	public static readonly int Arg_3;

	public static readonly int ResQua_3;

	public static readonly int Text;

	public static readonly int GeniusType;

	public static readonly int MutexGenius;

	public static readonly int CloneID;

	/// <summary>
	/// Runs once, before the first use of any member, so the positions reflect whatever
	/// ExlDataMgr.Genius holds at that moment and are not looked up again.
	/// </summary>
	static ExlField_Genius()
	{
		ExlData genius = ExlDataMgr.Genius;
		if (genius != null)
		{
			genius.GetFieldByName("GeniusID", out ExlField_Genius.GeniusID);
			genius.GetFieldByName("Weight", out ExlField_Genius.Weight);
			genius.GetFieldByName("Name", out ExlField_Genius.Name);
			genius.GetFieldByName("Head", out ExlField_Genius.Head);
			genius.GetFieldByName("Info", out ExlField_Genius.Info);
			genius.GetFieldByName("InfoNEW", out ExlField_Genius.InfoNEW);
			genius.GetFieldByName("AbilityAreaID", out ExlField_Genius.AbilityAreaID);
			genius.GetFieldByName("BonusID_1", out ExlField_Genius.BonusID_1);
			genius.GetFieldByName("Res_1", out ExlField_Genius.Res_1);
			genius.GetFieldByName("ValueID_1", out ExlField_Genius.ValueID_1);
			genius.GetFieldByName("Arg_1", out ExlField_Genius.Arg_1);
			genius.GetFieldByName("ResQua_1", out ExlField_Genius.ResQua_1);
			genius.GetFieldByName("BonusID_2", out ExlField_Genius.BonusID_2);
			genius.GetFieldByName("Res_2", out ExlField_Genius.Res_2);
			genius.GetFieldByName("ValueID_2", out ExlField_Genius.ValueID_2);
			genius.GetFieldByName("Arg_2", out ExlField_Genius.Arg_2);
			genius.GetFieldByName("ResQua_2", out ExlField_Genius.ResQua_2);
			genius.GetFieldByName("BonusID_3", out ExlField_Genius.BonusID_3);
			genius.GetFieldByName("Res_3", out ExlField_Genius.Res_3);
			genius.GetFieldByName("ValueID_3", out ExlField_Genius.ValueID_3);
			genius.GetFieldByName("Arg_3", out ExlField_Genius.Arg_3);
			genius.GetFieldByName("ResQua_3", out ExlField_Genius.ResQua_3);
			genius.GetFieldByName("Text", out ExlField_Genius.Text);
			genius.GetFieldByName("GeniusType", out ExlField_Genius.GeniusType);
			genius.GetFieldByName("MutexGenius", out ExlField_Genius.MutexGenius);
			genius.GetFieldByName("CloneID", out ExlField_Genius.CloneID);
		}
	}

	public static string GetGeniusNameBYID(int geniusid)
	{
		// GetRowById gives null for an unknown ID, which becomes an empty string here.
		ExlRow rowById = ExlDataMgr.Genius.GetRowById(geniusid);
		if (rowById != null)
		{
			return ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Genius.Name).ToString());
		}
		return string.Empty;
	}

	public static string GetGeniusInfoBYID(int geniusid)
	{
		ExlRow rowById = ExlDataMgr.Genius.GetRowById(geniusid);
		if (rowById != null)
		{
			return ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Genius.Info).ToString());
		}
		return string.Empty;
	}

	public static string GetGeniusInfoNewBYID(int geniusid)
	{
		ExlRow rowById = ExlDataMgr.Genius.GetRowById(geniusid);
		if (rowById != null)
		{
			return ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Genius.InfoNEW).ToString());
		}
		return string.Empty;
	}

	public static string GetGeniusIconBYID(int geniusid)
	{
		ExlRow rowById = ExlDataMgr.Genius.GetRowById(geniusid);
		if (rowById != null)
		{
			// The Head cell is returned as stored, without translation.
			return rowById.GetRowField(ExlField_Genius.Head).ToString();
		}
		return string.Empty;
	}

	public static string GetUnPointGenius(int geniusid)
	{
		ExlRow rowById = ExlDataMgr.Genius.GetRowById(geniusid);
		if (rowById != null)
		{
			// Raw MutexGenius text, a '|'-separated ID list in the form GetALlNames parses.
			return rowById.GetRowField(ExlField_Genius.MutexGenius).ToString();
		}
		return string.Empty;
	}

	public static int GetGeniusType(int geniusid)
	{
		ExlRow rowById = ExlDataMgr.Genius.GetRowById(geniusid);
		if (rowById != null)
		{
			// The cell must box an int; any other boxed type makes this unboxing cast throw
			// InvalidCastException.
			return (int)rowById.GetRowField(ExlField_Genius.GeniusType);
		}
		// An unknown ID reports type 1 rather than 0.
		return 1;
	}

	public static string GetShowTips(int geniusid)
	{
		ExlRow rowById = ExlDataMgr.Genius.GetRowById(geniusid);
		if (rowById != null)
		{
			string geniusNameBYID = ExlField_Genius.GetGeniusNameBYID(geniusid);
			string mutexIds = rowById.GetRowField(ExlField_Genius.MutexGenius).ToString();
			string aLlNames = ExlField_Genius.GetALlNames(mutexIds);
			// The genius name and the comma-joined mutex names are passed as format arguments 0
			// and 1 of text 2001214.
			return string.Format(ExlDataMgr.GetText(2001214), geniusNameBYID, aLlNames);
		}
		return string.Empty;
	}

	/// <summary>
	/// Splits on '|', resolves each ID through GetGeniusNameBYID and joins the names with ',';
	/// "12|15" gives the name of 12, a comma, then the name of 15. Every token must parse as an
	/// int, so an empty string or a stray separator makes int.Parse throw FormatException.
	/// </summary>
	private static string GetALlNames(string allppoint)
	{
		string joinedNames = string.Empty;
		string[] geniusIds = allppoint.Split(new char[]
		{
			'|'
		});
		for (int i = 0; i < geniusIds.Length; i++)
		{
			int geniusid = int.Parse(geniusIds[i]);
			// Emptiness of the running text, not the index, decides whether a comma goes first, so
			// names that resolve to empty before any real name add nothing, while an empty name
			// after one leaves a bare comma.
			if (joinedNames == string.Empty)
			{
				joinedNames += ExlField_Genius.GetGeniusNameBYID(geniusid);
			}
			else
			{
				joinedNames = joinedNames + "," + ExlField_Genius.GetGeniusNameBYID(geniusid);
			}
		}
		return joinedNames;
	}
}
