/// <summary>
/// Special values of a GM command's parameter: 0 selects nothing, 2 means all (a parameter of 2
/// is sent as "all", GMItemBean.GetGmCmdStr).
/// </summary>
public enum GMParamEnum
{
	NotSelect = 0,
	CAll = 2,
}
