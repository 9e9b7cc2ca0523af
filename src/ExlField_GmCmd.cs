/*
 * Loads the GmCmd table lazily through the GmCmd property and groups its rows by command type. The
 * static constructor reads that property, so first use of the class triggers the load before
 * column positions are resolved; GetAllTypeBean then builds one GmTypeBean per GmType and hands
 * every row to it as a parameter.
 */
using System.Collections.Generic;

public class ExlField_GmCmd
{
	public static readonly int ID;

	public static readonly int GmType;

	public static readonly int TypeName;

	public static readonly int IsMain;

	public static readonly int CmdStr;

	public static readonly int ParamName;

	public static readonly int ParamIndex;

	private static ExlData Exl_GmCmd;

	static ExlField_GmCmd()
	{
		if (ExlField_GmCmd.GmCmd != null)
		{
			ExlField_GmCmd.GmCmd.GetFieldByName("ID", out ExlField_GmCmd.ID);
			ExlField_GmCmd.GmCmd.GetFieldByName("GmType", out ExlField_GmCmd.GmType);
			ExlField_GmCmd.GmCmd.GetFieldByName("TypeName", out ExlField_GmCmd.TypeName);
			ExlField_GmCmd.GmCmd.GetFieldByName("IsMain", out ExlField_GmCmd.IsMain);
			ExlField_GmCmd.GmCmd.GetFieldByName("CmdStr", out ExlField_GmCmd.CmdStr);
			ExlField_GmCmd.GmCmd.GetFieldByName("ParamName", out ExlField_GmCmd.ParamName);
			ExlField_GmCmd.GmCmd.GetFieldByName("ParamIndex", out ExlField_GmCmd.ParamIndex);
		}
	}

	public static ExlData GmCmd
	{
		get
		{
			// The load runs only while the cached table is null; the asset must be an
			// ExlDataAsset, since a failed as cast leaves null and the GetExlData call then throws
			// NullReferenceException.
			if (ExlField_GmCmd.Exl_GmCmd == null)
			{
				ExlDataAsset exlDataAsset = Singleton<GameDataLoader_bw>.Instance.Load("Data/GmCmd") as ExlDataAsset;
				ExlField_GmCmd.Exl_GmCmd = exlDataAsset.GetExlData();
			}
			return ExlField_GmCmd.Exl_GmCmd;
		}
	}

	public static Dictionary<GMCmdEnum, GmTypeBean> GetAllTypeBean()
	{
		if (ExlField_GmCmd.GmCmd != null)
		{
			Dictionary<GMCmdEnum, GmTypeBean> dictionary = new Dictionary<GMCmdEnum, GmTypeBean>();
			for (int i = 0; i < ExlField_GmCmd.GmCmd.GetRowCount(); i++)
			{
				ExlRow rowByIndex = ExlField_GmCmd.GmCmd.GetRowByIndex(i);
				GMCmdEnum gMCmdEnum = (GMCmdEnum)((int)rowByIndex.GetRowField(ExlField_GmCmd.GmType));
				GmTypeBean gmTypeBean = null;
				// The first row of each type supplies the bean's TypeName and CmdStr; that row and
				// every later one of the same type are then passed to AddParam in table order.
				if (!dictionary.ContainsKey(gMCmdEnum))
				{
					gmTypeBean = new GmTypeBean();
					gmTypeBean.SetBaseData(rowByIndex.GetRowField(ExlField_GmCmd.TypeName).ToString(), gMCmdEnum, rowByIndex.GetRowField(ExlField_GmCmd.CmdStr).ToString());
					dictionary.Add(gMCmdEnum, gmTypeBean);
				}
				gmTypeBean = dictionary[gMCmdEnum];
				gmTypeBean.AddParam(rowByIndex);
			}
			return dictionary;
		}
		return null;
	}
}
