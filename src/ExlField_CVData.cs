/*
 * Resolves the column indices of the CV table held by ExlDataMgr.CVData into static readonly
 * fields, once, and offers static lookups that read a row's cells through those indices. Most
 * getters fetch a row with GetRowById and return a fixed default when no row has that id.
 * GetCVImageID, GetEvolutionaryQualityID and GetHolidayPromotionCV instead scan every row in index
 * order. The stat getters combine per-row coefficients with a level into HP, defence, command,
 * speed, load and gather values. The price getters choose a price or a goods column by BuyWay and
 * client channel. ExlDataMgr.CVData must be loaded before any member of this class is first
 * touched, because the indices are resolved only at that moment.
 */
using System.Globalization;
public class ExlField_CVData
{
    /// <summary>
    /// Every int field here holds a column index into the CV table, not a cell value; pass it to
    /// ExlRow.GetRowField. All of them stay at 0 if the table was not loaded when the static
    /// constructor ran.
    /// </summary>
    public static readonly int CVImageID;

    public static readonly int NextCVID;

    public static readonly int CVPieceID;

    public static readonly int CVPieceNum;

    public static readonly int CVSale;


    //图片，小头图
    public static readonly int HeadRes;

    //立绘资源，大图
    public static readonly int BodyRes;

    public static readonly int BodyRes_2;

    //正方形立绘，出现在部队系统选择指挥官界面
    public static readonly int SquareResId;

    //指挥官名字
    public static readonly int CVName;

    //技能
    public static readonly int Icon_1;

    public static readonly int Special;

    public static readonly int IconQuality_1;

    public static readonly int Icon_2;

    public static readonly int Special_2;

    public static readonly int IconQuality_2;

    public static readonly int Icon_3;

    public static readonly int Special_3;

    public static readonly int IconQuality_3;

    public static readonly int CVDescription;

    public static readonly int CVSpecial;

    public static readonly int Special_Icon_1;

    public static readonly int CVSpecial_2;

    public static readonly int Special_Icon_2;

    public static readonly int CVSpecial_3;

    public static readonly int Special_Icon_3;

    public static readonly int SpecialBoostID_1;

    public static readonly int SpecialBoostVal_1;

    public static readonly int SpecialBoostID_2;

    public static readonly int SpecialBoostVal_2;

    public static readonly int SpecialBoostID_3;

    public static readonly int SpecialBoostVal_3;

    //指挥官品质
    public static readonly int CVQuality;

    public static readonly int CVCountry;

    //品质提升系数 
    public static readonly int QualityPre;

    //Hp系数
    public static readonly int CV_HP_A;

    /// <summary>
    /// CV_HP_A, CV_HP_B and CV_HP_C are the squared, linear and constant coefficients of
    /// GetHpRealValue, with the B term subtracted.
    /// </summary>
    public static readonly int CV_HP_B;

    public static readonly int CV_HP_C;

    public static readonly int CV_HP_Z;

    //防御力系数
    public static readonly int CVDef_X;

    /// <summary>
    /// GetDefRealValue reads CVDef_X as a decimal multiplier and CVDef_J as a whole-number base, so
    /// the J cell must not hold a fraction.
    /// </summary>
    public static readonly int CVDef_J;

    public static readonly int CVDef_Z;

    //统率系数
    public static readonly int Command_X;

    /// <summary>
    /// Command_X is parsed as a float and Command_J as an int by GetCommandRealValue.
    /// </summary>
    public static readonly int Command_J;

    public static readonly int Command_Z;

    //速度系数
    public static readonly int Speed_X;

    /// <summary>
    /// Unlike CVDef_X and Command_X, the Speed_X, Cargo_X and Gather_X cells are parsed with
    /// int.Parse, so they must hold whole numbers.
    /// </summary>
    public static readonly int Speed_J;

    public static readonly int Speed_Z;

    //载重系数
    public static readonly int Cargo_X;

    public static readonly int Cargo_J;

    public static readonly int Cargo_Z;

    //采集系数
    public static readonly int Gather_X;

    public static readonly int Gather_J;

    public static readonly int Gather_Z;

    public static readonly int AnimResMaked;

    public static readonly int AnimResArgs;



    /// <summary>
    /// Purchase mode per row: 1 prices the row in GoldPrice, 2 looks up a goods id for the running
    /// client, and 6 marks the row GetHolidayPromotionCV returns; any other value gets no price
    /// from GetReceiveCVPrice.
    /// </summary>
    public static readonly int BuyWay;

    public static readonly int GoldPrice;

    public static readonly int Goods_ID;

    public static readonly int GetNum;

    public static readonly int BaseLevel;

    public static readonly int NextCVItemID;

    public static readonly int NextCVItemNum;

    public static readonly int sort;

    /// <summary>
    /// Goods column used when GamePlayerConfig.ClientChannel is 1; channel 2 uses Goods_ID, and any
    /// other channel resolves a column named ClientChannel_{channel}_{platform} at call time.
    /// </summary>
    public static readonly int Goods_ID_IOS;

    public static readonly int Button;
    public static readonly int text_1;

    public static readonly int Show_time;

    /// <summary>
    /// A cell value of exactly 1 hides the row in GetIfVisable; any other value shows it.
    /// </summary>
    public static readonly int IfInvisible;

    /// <summary>
    /// Filled from the column "3DACRes"; the leading underscore is needed because a C# identifier
    /// cannot start with a digit.
    /// </summary>
    public static readonly int _3DACRes;

    /// <summary>
    /// JudgeIfDecompose needs this cell to be 1 and the current server id to fall inside a range
    /// listed in ResolveServer.
    /// </summary>
    public static readonly int IfResolve;

    public static readonly int Plane_Profile_1;

    public static readonly int Plane_Profile_Des_1;

    public static readonly int Plane_Profile_2;

    public static readonly int Plane_Profile_Des_2;

    public static readonly int Ship_Profile_1;

    public static readonly int Ship_Profile_Des_1;

    public static readonly int Ship_Profile_2;

    public static readonly int Ship_Profile_Des_2;

    /// <summary>
    /// GetQuality reads this column, not CVQuality.
    /// </summary>
    public static readonly int CVQuality_New;

    public static readonly int PossessNumber;

    public static readonly int IfShow;

    public static readonly int ResolveServer;

    public static readonly int CaptainName;

    public static readonly int EvolutionaryQuality;

	/// <summary>
	/// Runs once, on first access to any static member. Readonly static fields can be assigned only
	/// here, which is why each one is passed as an out argument. If ExlDataMgr.CVData is null at
	/// that moment, every index stays 0 for the rest of the program, because the constructor never
	/// runs again.
	/// </summary>
	static ExlField_CVData()
	{
		ExlData exlData = ExlDataMgr.CVData;
		
		if(exlData != null)
		{
			exlData.GetFieldByName("CVImageID" , out CVImageID);
			exlData.GetFieldByName("NextCVID" , out NextCVID);
			// Field and column names differ here: CVPieceID comes from "PieceID" and CVPieceNum
			// from "PieceNum".
			exlData.GetFieldByName("PieceID" , out CVPieceID);
			exlData.GetFieldByName("PieceNum" , out CVPieceNum);
			exlData.GetFieldByName("CVSale" , out CVSale);
			exlData.GetFieldByName("HeadRes" , out HeadRes);
			exlData.GetFieldByName("BodyRes" , out BodyRes);
			exlData.GetFieldByName("BodyRes_2" , out BodyRes_2);
			// SquareResId is filled from the "SquareRes" column.
			exlData.GetFieldByName("SquareRes" , out SquareResId);
			exlData.GetFieldByName("CVName" , out CVName);

			exlData.GetFieldByName("Icon_1" , out Icon_1);
			exlData.GetFieldByName("Special" , out Special);
			exlData.GetFieldByName("IconQuality_1" , out IconQuality_1);
			exlData.GetFieldByName("Icon_2" , out Icon_2);
			exlData.GetFieldByName("Special_2" , out Special_2);
			exlData.GetFieldByName("IconQuality_2" , out IconQuality_2);
			exlData.GetFieldByName("Icon_3" , out Icon_3);
			exlData.GetFieldByName("Special_3" , out Special_3);
			exlData.GetFieldByName("IconQuality_3" , out IconQuality_3);

			// CVDescription comes from the "Description" column.
			exlData.GetFieldByName("Description" , out CVDescription);

			// Same column name as the Special lookup above, so CVSpecial ends up holding the same
			// index as Special; the _2 and _3 pairs below repeat this.
			exlData.GetFieldByName("Special" , out CVSpecial);
			exlData.GetFieldByName("Special_Icon_1" , out Special_Icon_1);
			exlData.GetFieldByName("Special_2" , out CVSpecial_2);
			exlData.GetFieldByName("Special_Icon_2" , out Special_Icon_2);
			exlData.GetFieldByName("Special_3" , out CVSpecial_3);
			exlData.GetFieldByName("Special_Icon_3" , out Special_Icon_3);
			exlData.GetFieldByName("SpecialBoostID_1" , out SpecialBoostID_1);
			// The three boost values come from the columns Num_1, Num_2 and Num_3.
			exlData.GetFieldByName("Num_1" , out SpecialBoostVal_1);
			exlData.GetFieldByName("SpecialBoostID_2" , out SpecialBoostID_2);
			exlData.GetFieldByName("Num_2" , out SpecialBoostVal_2);
			exlData.GetFieldByName("SpecialBoostID_3" , out SpecialBoostID_3);
			exlData.GetFieldByName("Num_3" , out SpecialBoostVal_3);
			exlData.GetFieldByName("CVQuality" , out CVQuality);
			// CVCountry is filled from the "PlaneCountry" column.
			exlData.GetFieldByName("PlaneCountry" , out CVCountry);
			exlData.GetFieldByName("QualityPre" , out QualityPre);

			exlData.GetFieldByName("CV_HP_A" , out CV_HP_A);
			exlData.GetFieldByName("CV_HP_B" , out CV_HP_B);
			exlData.GetFieldByName("CV_HP_C" , out CV_HP_C);
			exlData.GetFieldByName("CV_HP_Z" , out CV_HP_Z);
			exlData.GetFieldByName("CVDef_X" , out CVDef_X);
			exlData.GetFieldByName("CVDef_J" , out CVDef_J);
			exlData.GetFieldByName("CVDef_Z" , out CVDef_Z);
			exlData.GetFieldByName("Command_X" , out Command_X);
			exlData.GetFieldByName("Command_J" , out Command_J);
			exlData.GetFieldByName("Command_Z" , out Command_Z);
			exlData.GetFieldByName("Speed_X" , out Speed_X);
			exlData.GetFieldByName("Speed_J" , out Speed_J);
			exlData.GetFieldByName("Speed_Z" , out Speed_Z);
			exlData.GetFieldByName("Cargo_X" , out Cargo_X);
			exlData.GetFieldByName("Cargo_J" , out Cargo_J);
			exlData.GetFieldByName("Cargo_Z" , out Cargo_Z);
			exlData.GetFieldByName("Gather_X" , out Gather_X);
			exlData.GetFieldByName("Gather_J" , out Gather_J);
			exlData.GetFieldByName("Gather_Z" , out Gather_Z);

			exlData.GetFieldByName("AnimResMaked" , out AnimResMaked);                      
			exlData.GetFieldByName("AnimResArgs" , out AnimResArgs);                      

			exlData.GetFieldByName("BuyWay" , out BuyWay);
			exlData.GetFieldByName("GoldPrice" , out GoldPrice);
			exlData.GetFieldByName("Goods_ID" , out Goods_ID);
            exlData.GetFieldByName("GetNum", out GetNum);
			exlData.GetFieldByName("BaseLevel" , out BaseLevel);
			exlData.GetFieldByName("NextCVItemID" , out NextCVItemID);
			exlData.GetFieldByName("NextCVItemNum" , out NextCVItemNum);
			exlData.GetFieldByName("sort" , out sort);

			exlData.GetFieldByName("Goods_ID_IOS" , out Goods_ID_IOS);

			exlData.GetFieldByName("Button" , out Button);
			exlData.GetFieldByName("text_1" , out text_1);

			exlData.GetFieldByName("Show_time" , out Show_time);

			exlData.GetFieldByName("IfInvisible" , out IfInvisible);

			exlData.GetFieldByName("3DACRes" , out _3DACRes);

			exlData.GetFieldByName("IfResolve",out IfResolve);

			exlData.GetFieldByName("Plane_Profile_1",out Plane_Profile_1);
			exlData.GetFieldByName("Plane_Profile_Des_1",out Plane_Profile_Des_1);
			exlData.GetFieldByName("Plane_Profile_2",out Plane_Profile_2);
			exlData.GetFieldByName("Plane_Profile_Des_2",out Plane_Profile_Des_2);
			exlData.GetFieldByName("Ship_Profile_1",out Ship_Profile_1);
			exlData.GetFieldByName("Ship_Profile_Des_1",out Ship_Profile_Des_1);
			exlData.GetFieldByName("Ship_Profile_2",out Ship_Profile_2);
			exlData.GetFieldByName("Ship_Profile_Des_2",out Ship_Profile_Des_2);

			exlData.GetFieldByName("CVQuality_New",out CVQuality_New);

			exlData.GetFieldByName("PossessNumber",out PossessNumber);

			exlData.GetFieldByName("IfShow", out IfShow);

			exlData.GetFieldByName("ResolveServer", out ResolveServer);

			exlData.GetFieldByName("CaptainName", out CaptainName);

			exlData.GetFieldByName("EvolutionaryQuality", out EvolutionaryQuality);

        }
    }

    /// <summary>
    /// Members carry explicit values with gaps (no 0, 1 or 6 to 10), so a new member needs its own
    /// explicit value rather than the next auto-assigned number.
    /// </summary>
    public enum CVBuffer
    {
        DefendBuffer = 2,

        HealthBuffer = 3,

        SpeedBuffer = 4,

        LoadBuffer = 5,


        Commondbuffer = 11,

        GatherBuffer = 12
    }

    /// <summary>
    /// Scans rows in index order and stops at the first row whose BodyRes cell parses to the given
    /// value, returning that row's CVImageID. One variable carries the parsed BodyRes during the
    /// scan and the found id after the break. Example: if row 3 has BodyRes 1201 and CVImageID 57,
    /// GetCVImageID(1201) stops at row 3 and returns 57.
    /// </summary>
    public static int GetCVImageID(int BodyRes)
    {
        int nBodyRes = -1;
        int count = ExlDataMgr.CVData.GetRowCount();
        ExlRow TempRow;
        for (int i = 0; i < count; i++)
        {

            TempRow = ExlDataMgr.CVData.GetRowByIndex(i);

            if (TempRow != null)
            {
                // int.Parse throws if a BodyRes cell is not a whole number, so every row before
                // the match must hold a numeric BodyRes.
                nBodyRes = int.Parse(TempRow.GetRowField(ExlField_CVData.BodyRes).ToString());
            }

            if (nBodyRes == BodyRes)
            {

                nBodyRes = int.Parse(TempRow.GetRowField(ExlField_CVData.CVImageID).ToString());
                break;
            }
        }

        return nBodyRes;
    }

    /// <summary>
    /// Same linear scan as GetCVImageID, keyed on the CVImageID cell: returns the
    /// EvolutionaryQuality cell of the first row whose CVImageID equals ID.
    /// </summary>
    public static int GetEvolutionaryQualityID(int ID)
    {
        int nCVImageID = -1;
        int count = ExlDataMgr.CVData.GetRowCount();

        ExlRow TempRow;
        for (int i = 0; i < count; i++)
        {

            TempRow = ExlDataMgr.CVData.GetRowByIndex(i);

            if (TempRow != null)
            {
                nCVImageID = int.Parse(TempRow.GetRowField(ExlField_CVData.CVImageID).ToString());
            }


            if (nCVImageID == ID)
            {

                nCVImageID = int.Parse(TempRow.GetRowField(ExlField_CVData.EvolutionaryQuality).ToString());
                break;
            }
        }

        return nCVImageID;
    }


    /// <summary>
    /// Returns the HeadRes cell as text, or an empty string when no row has that id; GetBodyRes
    /// follows the same pattern with BodyRes.
    /// </summary>
    public static string GetHeadRes(int CVid)
    {
        string strHeadRes = string.Empty;

        ExlRow row = ExlDataMgr.CVData.GetRowById(CVid);

        if (row != null)
        {
            strHeadRes = row.GetRowField(ExlField_CVData.HeadRes).ToString();
        }

        return strHeadRes;
    }

    public static string GetBodyRes(int CVid)
    {
        string str = string.Empty;

        ExlRow row = ExlDataMgr.CVData.GetRowById(CVid);

        if (row != null)
        {
            str = row.GetRowField(ExlField_CVData.BodyRes).ToString();


        }

        return str;
    }

    /// <summary>
    /// Returns 0 for an unknown id; a non-numeric SquareRes cell makes int.Parse throw.
    /// </summary>
    public static int GetSquareResId(int CVid)
    {
        int nSquareResId = 0;
        ExlRow row = ExlDataMgr.CVData.GetRowById(CVid);

        if (row != null)
        {
            nSquareResId = int.Parse(row.GetRowField(ExlField_CVData.SquareResId).ToString());

        }

        return nSquareResId;
    }

    /// <summary>
    /// The CVName cell holds a key that ExlDataMgr.GetTranslation turns into the displayed name; an
    /// unknown id yields an empty string.
    /// </summary>
    public static string GetName(int CVID)
    {
        string strName = string.Empty;

        ExlRow row = ExlDataMgr.CVData.GetRowById(CVID);

        if (row != null)
        {
            strName = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVData.CVName).ToString());
        }

        return strName;
    }

    /// <summary>
    /// Reads CVQuality_New rather than CVQuality, and returns -1 for an unknown id.
    /// </summary>
    public static int GetQuality(int CVID)
    {
        int nQuality = -1;

        ExlRow row = ExlDataMgr.CVData.GetRowById(CVID);

        if (row != null)
        {
            nQuality = (int)row.GetRowField(ExlField_CVData.CVQuality_New);
        }

        return nQuality;
    }

    /// <summary>
    /// Falls back to the string "0" rather than an empty string when the id is unknown.
    /// </summary>
    public static string Get3DACRes(int CVID)
    {
        string str_3DAC = "0";

        ExlRow row = ExlDataMgr.CVData.GetRowById(CVID);

        if (row != null)
        {
            str_3DAC = row.GetRowField(ExlField_CVData._3DACRes).ToString();
        }

        return str_3DAC;

    }

    /// <summary>
    /// True only when the row exists, its IfResolve cell is 1, and the current server id lies
    /// inside one of the inclusive ranges in ResolveServer, written as start,end pairs joined by
    /// '|'. Example: with "1,10|20,30", server 25 matches the second pair and returns true, while
    /// server 15 falls between them and returns false. Segments that do not split into exactly two
    /// parts are skipped, and a non-numeric bound makes int.Parse throw.
    /// </summary>
    public static bool JudgeIfDecompose(int CVID)
    {
        ExlRow row = ExlDataMgr.CVData.GetRowById(CVID);
        if (row != null && (int)row.GetRowField(ExlField_CVData.IfResolve) == 1)
        {
            var id = Singleton<Game>.Instance.CurrentServerId;
            var serverStr = row.GetRowField(ExlField_CVData.ResolveServer).ToString();
            string[] strs = serverStr.Split('|');
            for (int i = 0; i < strs.Length; i++)
            {
                string[] idstr = strs[i].Split(',');
                if (idstr.Length == 2)
                {
                    int startID = int.Parse(idstr[0]);
                    int endID = int.Parse(idstr[1]);
                    if (id >= startID && id <= endID)
                    {
                        return true;
                    }
                    
                }
            }
        }
        return false;
        
    }

    /// <summary>
    /// 计算法 血量
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetHpRealValue(int id, int lv)
    {
        int plantUpgradedvalue = 0;

        ExlRow tmpRow_CV = ExlDataMgr.CVData.GetRowById(id);
        
        // An unknown id yields 0, as in every stat getter below.
        if (tmpRow_CV == null) 
        {
            return 0;
        }
        
        float fUpFactor = float.Parse(tmpRow_CV.GetRowField(ExlField_CVData.QualityPre).ToString(), CultureInfo.InvariantCulture);	
        
        int aHp = int.Parse(tmpRow_CV.GetRowField(ExlField_CVData.CV_HP_A).ToString());
        int bHp = int.Parse(tmpRow_CV.GetRowField(ExlField_CVData.CV_HP_B).ToString());
        int cHp = int.Parse( tmpRow_CV.GetRowField(ExlField_CVData.CV_HP_C ).ToString() );

        // Up to level 50, HP is a*lv² - b*lv + c; above it, the level-50 value grows linearly by
        // 50a - 5b per extra level. Example with a=2, b=3, c=100: level 10 gives 200 - 30 + 100 =
        // 270. Level 60 gives 5000 - 150 + 100 = 4950, plus 10 * (100 - 15) = 850, so 5800.
        if (lv <= 50)
        {
            plantUpgradedvalue = aHp * lv * lv - bHp * lv + cHp;
            
        }
        else if (lv > 50)
        {
            
           plantUpgradedvalue = 2500 * aHp  - 50 * bHp + cHp + (lv - 50)*(50 * aHp - 5 * bHp);
            
        }

        return plantUpgradedvalue;

    }

    /// <summary>
    /// 防御力
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetDefRealValue(int id, int lv)
    {
        float plantUpgradedvalue = 0;

        ExlRow tmpRow_CV = ExlDataMgr.CVData.GetRowById(id);

        if (tmpRow_CV == null)
        {
            return 0;
        }

        float fUpFactor = float.Parse(tmpRow_CV.GetRowField(ExlField_CVData.QualityPre).ToString(), CultureInfo.InvariantCulture);

        float fCVDef_X = float.Parse(tmpRow_CV.GetRowField(ExlField_CVData.CVDef_X).ToString(), CultureInfo.InvariantCulture);
        int iCVDef_J = int.Parse(tmpRow_CV.GetRowField(ExlField_CVData.CVDef_J).ToString());


        // Up to level 50, defence is J + X * lv² * QualityPre; above 50 it starts from the
        // level-50 value and adds X * 70 per extra level, without QualityPre. Example with X=0.5,
        // J=10, QualityPre=1.2: level 10 gives 10 + 0.5 * 100 * 1.2 = 70. Level 52 gives 1500 + 10
        // + 2 * 35 = 1580.
        if (lv <= 50)
        {
            plantUpgradedvalue = iCVDef_J + fCVDef_X * lv * lv * fUpFactor;
        }
        else if (lv > 50)
        {
            plantUpgradedvalue = 2500 * fCVDef_X  * fUpFactor + iCVDef_J + (lv - 50)*fCVDef_X*70;
        }

        // The cast truncates toward zero, so 70.9 becomes 70.
        return (int)plantUpgradedvalue;
    }

    /// <summary>
    /// 统率
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetCommandRealValue(int id, int lv)
    {
        float plantUpgradedvalue = 0f;

        ExlRow tmpRow_CV = ExlDataMgr.CVData.GetRowById(id);

        if (tmpRow_CV == null)
        {
            return 0;
        }

        float fUpFactor = float.Parse(tmpRow_CV.GetRowField(ExlField_CVData.QualityPre).ToString(), CultureInfo.InvariantCulture);

        float  Upgradedvalue_X = float.Parse(tmpRow_CV.GetRowField(ExlField_CVData.Command_X).ToString(), CultureInfo.InvariantCulture);
        int  iCVDef_J = int.Parse(tmpRow_CV.GetRowField(ExlField_CVData.Command_J).ToString());

        // Command grows linearly as J + X * lv * QualityPre, with no break at level 50. Example
        // with J=100, X=2.5, QualityPre=1.1, lv=9: 100 + 24.75 = 124.75, returned as 124.
        plantUpgradedvalue = iCVDef_J + Upgradedvalue_X * lv  * fUpFactor;

        // FloorToInt rounds down; it gives a different result from the int casts in the other
        // getters only for negative values.
        return UnityEngine.Mathf.FloorToInt(plantUpgradedvalue);
    }

    /// <summary>
    /// 速度
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetSpeedRealValue(int id, int lv)
    {

        float plantUpgradedvalue = 0f;

        ExlRow tmpRow_CV = ExlDataMgr.CVData.GetRowById(id);

        if (tmpRow_CV == null)
        {
            return 0;
        }

        float fUpFactor = float.Parse(tmpRow_CV.GetRowField(ExlField_CVData.QualityPre).ToString(), CultureInfo.InvariantCulture);

        int speed_X = int.Parse(tmpRow_CV.GetRowField(ExlField_CVData.Speed_X).ToString());
        int speed_J = int.Parse(tmpRow_CV.GetRowField(ExlField_CVData.Speed_J).ToString());

        // speed_X * lv is computed as an int first and then multiplied by the float QualityPre.
        // Example: J=100, X=3, QualityPre=1.5, lv=7 gives 100 + 31.5 = 131.5, truncated to 131.
        plantUpgradedvalue = speed_J  + speed_X * lv* fUpFactor;


        return (int)plantUpgradedvalue;
    }

    /// <summary>
    /// 载重
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetLoadRealValue(int id, int lv)
    {

        float plantUpgradedvalue = 0f;

        ExlRow tmpRow_CV = ExlDataMgr.CVData.GetRowById(id);

        if (tmpRow_CV == null)
        {
            return 0;
        }

        float fUpFactor = float.Parse(tmpRow_CV.GetRowField(ExlField_CVData.QualityPre).ToString(), CultureInfo.InvariantCulture);

        int def_X = int.Parse(tmpRow_CV.GetRowField(ExlField_CVData.Cargo_X).ToString());
        int def_J = int.Parse(tmpRow_CV.GetRowField(ExlField_CVData.Cargo_J).ToString());

        // Same linear form as speed, over the Cargo_X and Cargo_J cells, truncated by the cast.
        plantUpgradedvalue = def_J + def_X * lv * fUpFactor;

        return (int)plantUpgradedvalue;
    }


    /// <summary>
    /// 采集
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static int GetGatherRealValue(int id, int lv)
    {
        float plantUpgradedvalue = 0f;

        ExlRow tmpRow_CV = ExlDataMgr.CVData.GetRowById(id);

        if (tmpRow_CV == null)
        {
            return 0;
        }

        float fUpFactor = float.Parse(tmpRow_CV.GetRowField(ExlField_CVData.QualityPre).ToString(), CultureInfo.InvariantCulture);

        int def_X = int.Parse(tmpRow_CV.GetRowField(ExlField_CVData.Gather_X).ToString());
        int def_J = int.Parse(tmpRow_CV.GetRowField(ExlField_CVData.Gather_J).ToString());

        // Same linear form as speed, over the Gather_X and Gather_J cells.
        plantUpgradedvalue = def_J + def_X * lv * fUpFactor;

        return (int)plantUpgradedvalue;
    }

    public static int GetAddBuffer(int id, int boostId)
    {
        return 0;
        
    }

    /// <summary>
    /// Returns the PossessNumber cell, or -1 for an unknown id.
    /// </summary>
    public static int GetCanBuyNum(int infoid)
    {
        ExlRow row = ExlDataMgr.CVData.GetRowById(infoid);
        if (row != null)
        {
            return (int)row.GetRowField(ExlField_CVData.PossessNumber);
        }
        return -1;
    }

    /// <summary>
    /// Returns display text for the price. BuyWay 1 formats GoldPrice through
    /// GameCoinUtil.ToQianFenHaoString. BuyWay 2 looks up the goods id for the running client and
    /// asks ExlField_PayReward.GetPay for its price. Any other BuyWay, or an unknown id, gives an
    /// empty string.
    /// </summary>
    public static string GetReceiveCVPrice(int  infoId)
    {
        string CVPrice = string.Empty;
        ExlRow TmpRow = ExlDataMgr.CVData.GetRowById(infoId);
        if (TmpRow != null)
        {
            int nBuyway = int.Parse(TmpRow.GetRowField(ExlField_CVData.BuyWay).ToString());
            if (nBuyway == 1)
            {
                CVPrice = GameCoinUtil.ToQianFenHaoString( int.Parse(TmpRow.GetRowField(ExlField_CVData.GoldPrice).ToString()));
            }
            else if (nBuyway == 2)
            {

                // Channel 1 reads Goods_ID_IOS and channel 2 reads Goods_ID. Any other channel
                // overwrites index with a column named from channel and platform; for example,
                // channel 3 on platform 5 resolves "ClientChannel_3_5".
                int index = ExlField_CVData.Goods_ID;
                if (GamePlayerConfig.ClientChannel == 1)
                {
                    index = ExlField_CVData.Goods_ID_IOS;
                }
                else if (GamePlayerConfig.ClientChannel == 2)
                {
                    index = ExlField_CVData.Goods_ID;
                }
                else
                {
                    ExlDataMgr.CVData.GetFieldByName(string.Format("ClientChannel_{0}_{1}", GamePlayerConfig.ClientChannel, GamePlayerConfig.Platform), out index);
                }
                string goods_id =  TmpRow.GetRowField(index).ToString();

                GameDebug.Log("Field_CVData .GetReceiveCVPrice goodsId : " + goods_id);

                CVPrice = ExlField_PayReward.GetPay (goods_id);

                GameDebug.Log("Field_CVData .GetReceiveCVPrice money : " + CVPrice);
            }
        }
        return CVPrice;
    }


    /// <summary>
    /// Chooses the goods column the same way as GetReceiveCVPrice but ignores BuyWay, returning the
    /// raw goods id text, or an empty string for an unknown id.
    /// </summary>
    public static string GetPayIDbyCVID(int infoId)
    {
        string payId = string.Empty;
        ExlRow TmpRow = ExlDataMgr.CVData.GetRowById(infoId);
        if (TmpRow != null)
        {

            int index = ExlField_CVData.Goods_ID;
            if (GamePlayerConfig.ClientChannel == 1)
            {
                index = ExlField_CVData.Goods_ID_IOS;
            }
            else if (GamePlayerConfig.ClientChannel == 2)
            {
                index = ExlField_CVData.Goods_ID;
            }
            else
            {
                ExlDataMgr.CVData.GetFieldByName(string.Format("ClientChannel_{0}_{1}", GamePlayerConfig.ClientChannel, GamePlayerConfig.Platform), out index);
            }
            payId = TmpRow.GetRowField(index).ToString();
        }

        return payId;
    }

    //折扣前价格
    public static int GetReceiveCVPriceGold(int infoId)
    {
        // GoldPrice is returned only for BuyWay 1; other buy modes and unknown ids give 0.
        int money = 0;
        ExlRow TmpRow = ExlDataMgr.CVData.GetRowById(infoId);
        if (TmpRow != null)
        {
            int nBuyway = int.Parse(TmpRow.GetRowField(ExlField_CVData.BuyWay).ToString());
            if (nBuyway == 1)
            {
                money = int.Parse(TmpRow.GetRowField(ExlField_CVData.GoldPrice).ToString());
            }
         
        }
        return money;
    }
    /// <summary>
    /// Returns the raw BuyWay cell, or 0 when the id is unknown.
    /// </summary>
    public static int GetCvBuyWay(int CVID)
    {
        int beidou = 0;
        ExlRow TmpRow = ExlDataMgr.CVData.GetRowById (CVID);
        if (TmpRow != null) {
            beidou = int.Parse (TmpRow.GetRowField (ExlField_CVData.BuyWay).ToString ());
        }
        return beidou;
    }
    /// <summary>
    /// Returns the CVImageID of the first row, in index order, whose BuyWay is 6, or 0 when no row
    /// has it. A non-numeric BuyWay cell in an earlier row makes int.Parse throw before the match
    /// is reached.
    /// </summary>
    public static int GetHolidayPromotionCV()
    {
        int Count = ExlDataMgr.CVData.GetRowCount();
        ExlRow tmpRow;
        for(int i=0;i<Count;i++)
        {
            tmpRow = ExlDataMgr.CVData.GetRowByIndex(i);
            if (tmpRow != null)
            {
                int nBuyway = int.Parse(tmpRow.GetRowField(ExlField_CVData.BuyWay).ToString());
                if (nBuyway == 6)
                {
                    return (int)tmpRow.GetRowField(ExlField_CVData.CVImageID);
                }

            }


        }

        return 0;
    }

    /// <summary>
    /// A row counts as visible unless IfInvisible is exactly 1; an unknown id also counts as
    /// visible.
    /// </summary>
    public static bool GetIfVisable(int CVID)
    {
        ExlRow TmpRow = ExlDataMgr.CVData.GetRowById(CVID);
        if (TmpRow != null)
        {
            return (int)TmpRow.GetRowField(ExlField_CVData.IfInvisible) != 1;
        }

        return true;
    }

    public static ExlRow GetCVRowByTypeIdAndQuality(int planetypeid, int quality)
    {
        ExlRow tmprow = null;
        for (int i = 0; i < ExlDataMgr.AirPlane.GetRowCount(); i++)
        {
            tmprow = ExlDataMgr.AirPlane.GetRowByIndex(i);
            if (tmprow != null)
            { 
            }
        }
        return null;
    }
}
