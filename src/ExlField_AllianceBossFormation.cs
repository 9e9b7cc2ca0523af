/// <summary>
/// Resolves the column indices of the AllianceBossFormation table once, from
/// ExlDataMgr.AllianceBossFormation, when the class is first used. The class offers no accessors;
/// callers pass these indices to row readers themselves. If the table is null at that moment, all
/// thirty indices remain 0, and the readonly fields cannot be filled later.
/// </summary>
public class ExlField_AllianceBossFormation
{

	public static readonly int FormationID;
	public static readonly int Punish_Arg;
	public static readonly int ShipType;
	public static readonly int ShipType_Arg;
	public static readonly int ShipRank;
	public static readonly int ShipRank_Arg;
	public static readonly int ShipsNum_Arg1;
	public static readonly int ShipsNum_Arg2;
	public static readonly int CVStar;
	public static readonly int CVStar_Arg;
	public static readonly int CVQua;
	public static readonly int CVQua_Arg;
	public static readonly int CVLV_Arg1;
	public static readonly int CVLV_Arg2;
	public static readonly int SpeID;
	public static readonly int SpeID_Arg;
	public static readonly int CV_Base;
	public static readonly int CV_Base_Arg;
	public static readonly int PlaneQua;
	public static readonly int PlaneQua_Arg;
	public static readonly int PlaneStar;
	public static readonly int PlaneStar_Arg;
	public static readonly int PlaneLV_Arg1;
	public static readonly int PlaneLV_Arg2;
	public static readonly int BuffID;
	public static readonly int BuffID_Arg1;
	public static readonly int BuffID_Arg2;
	public static readonly int BuffID_Arg3;
	public static readonly int BuffID_Arg4;
	public static readonly int BuffID_Arg5;


	static ExlField_AllianceBossFormation()
	{
		ExlData data = ExlDataMgr.AllianceBossFormation;
		if(data != null)
		{
			// Most columns come as a value column paired with an _Arg column, such as ShipType
			// with ShipType_Arg or CVStar with CVStar_Arg. ShipsNum, CVLV and PlaneLV have only
			// _Arg1 and _Arg2. BuffID has one value column plus _Arg1 through _Arg5. Every name is
			// resolved to its own independent index.
			data.GetFieldByName("FormationID",out FormationID);
			data.GetFieldByName("Punish_Arg",out Punish_Arg);
			data.GetFieldByName("ShipType",out ShipType);
			data.GetFieldByName("ShipType_Arg",out ShipType_Arg);
			data.GetFieldByName("ShipRank",out ShipRank);
			data.GetFieldByName("ShipRank_Arg",out ShipRank_Arg);
			data.GetFieldByName("ShipsNum_Arg1",out ShipsNum_Arg1);
			data.GetFieldByName("ShipsNum_Arg2",out ShipsNum_Arg2);
			data.GetFieldByName("CVStar",out CVStar);
			data.GetFieldByName("CVStar_Arg",out CVStar_Arg);
			data.GetFieldByName("CVQua",out CVQua);
			data.GetFieldByName("CVQua_Arg",out CVQua_Arg);
			data.GetFieldByName("CVLV_Arg1",out CVLV_Arg1);
			data.GetFieldByName("CVLV_Arg2",out CVLV_Arg2);
			data.GetFieldByName("SpeID",out SpeID);
			data.GetFieldByName("SpeID_Arg",out SpeID_Arg);
			data.GetFieldByName("CV_Base",out CV_Base);
			data.GetFieldByName("CV_Base_Arg",out CV_Base_Arg);
			data.GetFieldByName("PlaneQua",out PlaneQua);
			data.GetFieldByName("PlaneQua_Arg",out PlaneQua_Arg);
			data.GetFieldByName("PlaneStar",out PlaneStar);
			data.GetFieldByName("PlaneStar_Arg",out PlaneStar_Arg);
			data.GetFieldByName("PlaneLV_Arg1",out PlaneLV_Arg1);
			data.GetFieldByName("PlaneLV_Arg2",out PlaneLV_Arg2);
			data.GetFieldByName("BuffID",out BuffID);
			data.GetFieldByName("BuffID_Arg1",out BuffID_Arg1);
			data.GetFieldByName("BuffID_Arg2",out BuffID_Arg2);
			data.GetFieldByName("BuffID_Arg3",out BuffID_Arg3);
			data.GetFieldByName("BuffID_Arg4",out BuffID_Arg4);
			data.GetFieldByName("BuffID_Arg5",out BuffID_Arg5);
		}
	}
}
