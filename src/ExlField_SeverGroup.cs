/// <summary>
/// Maps server ids to a group type using the SeverGroup table, whose ServerId cells hold an
/// inclusive "low,high" range. GetServerType passes the id from ExlDataMgr.GetFromServer to
/// GetTypeByServerid. That method returns the Type of the first row whose range contains the id;
/// for example, "100,199" matches 100 through 199. Cells without exactly two parts are skipped, and
/// 0 means no match.
/// </summary>
public class ExlField_SeverGroup
{

	public static readonly int id;
	public static readonly int ServerId;
	public static readonly int Type;


	static ExlField_SeverGroup()
	{
		var data = ExlDataMgr.SeverGroup;
		if( data != null )
		{
			data.GetFieldByName("id", out id);
			data.GetFieldByName("ServerId", out ServerId);
			data.GetFieldByName("Type", out Type);
		}
	}

	public static int GetServerType()
	{
		//读取当前从哪个服务器来
		int frompserver = ExlDataMgr.GetFromServer();

		int serverId = GetTypeByServerid(frompserver);
	
		return serverId;
	}

	public static int GetTypeByServerid(int serverId)
	{
		ExlRow line = null;
		
		for (int i = 0; i < ExlDataMgr.SeverGroup.GetRowCount(); i++)
		{
			line = ExlDataMgr.SeverGroup.GetRowByIndex(i);
			if(line != null)
			{
				string s = line.GetRowField(ServerId).ToString();
				string[] str = s.Split(new char[] {','});
				if(str.Length == 2)
				{
					if(serverId >= int.Parse(str[0]) && serverId <= int.Parse(str[1]))
					{
						return int.Parse(line.GetRowField(Type).ToString());
					}
				}
			}
		}
		return 0;
	}

}
