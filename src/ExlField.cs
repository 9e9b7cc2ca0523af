/*
 * Each class here holds the column indices of one spreadsheet table from ExlDataMgr, plus static
 * helpers that read rows of that table through those indices. A class's static constructor runs
 * once, on the first access to any of its members. It looks up every column index by header name,
 * so the matching ExlDataMgr table must already be loaded by then; if the table is null, every
 * index keeps its default of zero. The helpers scan rows by index or fetch one by id. They compare
 * or convert the cell values, and they return an empty string, zero or null when nothing matches.
 */
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Column indices for the goods table. Each lookup picks the plain or the _oppo column set from
/// GamePlayerConfig.ClientChannel, so the same goodsId string is matched against different columns
/// per channel.
/// </summary>
public class ExlField_GoodsIdData{
	public static readonly int ID;
	public static readonly int Goods_Id;
	public static readonly int Pay;
	public static readonly int Heading;
	public static readonly int Description;
	public static readonly int Pay_virtual;
	/// <summary>
	/// The _oppo columns are read only when the client channel is OppoStore; the plain ones only
	/// for GOOGLEWALLET.
	/// </summary>
	public static readonly int Goods_Id_oppo;
	public static readonly int Pay_oppo;
	public static readonly int Heading_oppo;
	public static readonly int Description_oppo;
	public static readonly int Pay_virtual_oppo;
	/// <summary>
	/// GetFieldByName writes each index through its out parameter. The readonly static fields can
	/// be assigned here only because this is the static constructor.
	/// </summary>
	static ExlField_GoodsIdData(){
		ExlData data = ExlDataMgr.GoosIdData;
		if(data != null){
				data.GetFieldByName("ID",out ID);
				data.GetFieldByName("Goods_Id",out Goods_Id);
				data.GetFieldByName("Pay",out Pay);
				data.GetFieldByName("Heading",out Heading);
				data.GetFieldByName("Description",out Description);
				data.GetFieldByName("Pay_virtual",out Pay_virtual);
				data.GetFieldByName("Goods_Id_oppo",out Goods_Id_oppo);
				data.GetFieldByName("Pay_oppo",out Pay_oppo);
				data.GetFieldByName("Heading_oppo",out Heading_oppo);
				data.GetFieldByName("Description_oppo",out Description_oppo);
				data.GetFieldByName("Pay_virtual_oppo",out Pay_virtual_oppo);
		}
	}
/// <summary>
/// All members are static, so instances carry no state.
/// </summary>
public  ExlField_GoodsIdData(){

}
	/// <summary>
	/// Linear scan that returns the first row whose channel-specific goods id, turned into a
	/// string, equals goodsId ordinally and case-sensitively. If the id appears more than once,
	/// later rows are never reached. For any channel other than the two checked, no row can match
	/// and the result is null.
	/// </summary>
	public static ExlRow GetRowByGoodsId(string goodsId){
		// GetRowCount is called again on every iteration, so the bound follows the table as it
		// stands at each step.
		for(int i=0;i<ExlDataMgr.GoosIdData.GetRowCount();i++){
			ExlRow row = ExlDataMgr.GoosIdData.GetRowByIndex(i);
			if(	row != null){
				if(GamePlayerConfig.ClientChannel == ClientChannel.GOOGLEWALLET){
					if(row.GetRowField(Goods_Id).ToString().Equals(goodsId)){
						return row;
					}
				}else if(GamePlayerConfig.ClientChannel == ClientChannel.OppoStore){
					if(row.GetRowField(Goods_Id_oppo).ToString().Equals(goodsId)){
						return row;
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Same scan as GetRowByGoodsId, but it returns the matched row's price passed through getPay.
	/// A missing row, an unhandled channel, or a zero or negative price all give an empty string.
	/// </summary>
	public static string GetPay(string goodsId){
		for(int i=0;i<ExlDataMgr.GoosIdData.GetRowCount();i++){
			ExlRow row = ExlDataMgr.GoosIdData.GetRowByIndex(i);
			if(	row != null){
				if(GamePlayerConfig.ClientChannel == ClientChannel.GOOGLEWALLET){
					if(row.GetRowField(Goods_Id).ToString().Equals(goodsId)){
						return getPay(row.GetRowField(Pay).ToString());
					}
				}else if(GamePlayerConfig.ClientChannel == ClientChannel.OppoStore){
					if(row.GetRowField(Goods_Id_oppo).ToString().Equals(goodsId)){
						return getPay(row.GetRowField(Pay_oppo).ToString());
					}
				}
			}
		}
		return string.Empty;
	}
	/// <summary>
	/// 这个返回未格式化的金额 是int 
	/// </summary>
	/// <returns>The pay no formt.</returns>
	/// <param name="goodsId">Goods identifier.</param>
	public static string GetPayNoFormt(string goodsId){
		// Returns the raw Pay or Pay_oppo cell text without dividing or formatting. For example, a
		// cell of 499 gives "499", where GetPay would give "4.99".
		for(int i=0;i<ExlDataMgr.GoosIdData.GetRowCount();i++){
			ExlRow row = ExlDataMgr.GoosIdData.GetRowByIndex(i);
			if(	row != null){
				if(GamePlayerConfig.ClientChannel == ClientChannel.GOOGLEWALLET){
					if(row.GetRowField(Goods_Id).ToString().Equals(goodsId)){
						return row.GetRowField(Pay).ToString();
					}
				}else if(GamePlayerConfig.ClientChannel == ClientChannel.OppoStore){
					if(row.GetRowField(Goods_Id_oppo).ToString().Equals(goodsId)){
						return row.GetRowField(Pay_oppo).ToString();
					}
				}
			}
		}
		return string.Empty;
	}
	/// <summary>
	/// Turns a price stored as an integer number of hundredths into a two-decimal display string.
	/// For example, "499" gives 4.99f and then "4.99", and "150000" gives "1,500.00". The group and
	/// decimal separators come from the current culture, since no culture is passed to
	/// string.Format. int.Parse throws on text that is not an integer, such as "4.99".
	/// </summary>
	private static string getPay(string payStr){
		if(string.IsNullOrEmpty(payStr)){
			return string.Empty;
		}
		int payInt = int.Parse(payStr);
		// A price of zero or below is shown as nothing, not as "0.00".
		if(payInt <= 0){
			return string.Empty;
		}
		// The division happens in float. N2 then rounds to two places, so values of a few million
		// hundredths or more can lose precision before formatting.
		string payIntStr = string.Format("{0:N2}",(payInt/100.0f));
		return payIntStr;
	}
	/// <summary>
	/// Same channel-dependent scan, returning the Heading or Heading_oppo cell as text, or an empty
	/// string when no row matches.
	/// </summary>
	public static string GetHeading(string goodsId){
		for(int i=0;i<ExlDataMgr.GoosIdData.GetRowCount();i++){
			ExlRow row = ExlDataMgr.GoosIdData.GetRowByIndex(i);
			if(	row != null){
				if(GamePlayerConfig.ClientChannel == ClientChannel.GOOGLEWALLET){
					if(row.GetRowField(Goods_Id).ToString().Equals(goodsId)){
						return row.GetRowField(Heading).ToString();
					}
				}else if(GamePlayerConfig.ClientChannel == ClientChannel.OppoStore){
					if(row.GetRowField(Goods_Id_oppo).ToString().Equals(goodsId)){
						return row.GetRowField(Heading_oppo).ToString();
					}
				}
			}
		}
		return string.Empty;
	}
}
/// <summary>
/// Column indices for the growth fund table. Its rows are grouped by PromotePayID and identified
/// within a group by ID.
/// </summary>
public class ExlField_GrowthFund{
	public static readonly int ID;
	public static readonly int PromotePayID;
	public static readonly int Level;
	public static readonly int Fund;
	static ExlField_GrowthFund(){
		ExlData data = ExlDataMgr.GrowthFund;
		if(data != null){
				data.GetFieldByName("ID",out ID);
				data.GetFieldByName("PromotePayID",out PromotePayID);
				data.GetFieldByName("Level",out Level);
				data.GetFieldByName("Fund",out Fund);
		}
	}
public  ExlField_GrowthFund(){

}
	/// <summary>
	/// Collects every row whose PromotePayID equals promotePayId, in table order. When nothing
	/// matches it returns an empty list rather than null, so callers can iterate the result
	/// directly.
	/// </summary>
	public static List<ExlRow> GetEntryListsByType(int promotePayId){
		List<ExlRow> list = new List<ExlRow>();
		for(int i=0;i<ExlDataMgr.GrowthFund.GetRowCount();i++){
			ExlRow row = ExlDataMgr.GrowthFund.GetRowByIndex(i);
			if(row == null)
				continue;
			if(promotePayId == (int)row.GetRowField(PromotePayID)){
				list.Add(row);
			}
		}
		return list;
	}
	
	/// <summary>
	/// Returns the first row that matches both the PromotePayID and the ID, or null. Both
	/// conditions are needed because the match is on the pair of values, not on ID alone.
	/// </summary>
	public static ExlRow GetRowByTypeAndId(int promotePayId,int rewardId){
		for(int i=0;i<ExlDataMgr.GrowthFund.GetRowCount();i++){
			ExlRow row = ExlDataMgr.GrowthFund.GetRowByIndex(i);
			if(row == null)
				continue;
			if(promotePayId == (int)row.GetRowField(PromotePayID) && rewardId==(int)row.GetRowField(ID)){
				return row;
			}
		}
		return null;
	}
}
/// <summary>
/// Column indices for the guide table, plus two helpers that read its TouchParam_1 and IfGuide
/// cells as integers.
/// </summary>
public class ExlField_Guide{
	public static readonly int ID;
	public static readonly int TouchType;
	public static readonly int TouchParam_1;
	public static readonly int TouchParam_2;
	public static readonly int TouchCondition;
	public static readonly int TouchConditionParam_1;
	public static readonly int TouchConditionParam_2;
	public static readonly int EnterCity;
	public static readonly int IfGuide;
	static ExlField_Guide(){
		ExlData data = ExlDataMgr.Guide;
		if(data != null){
				data.GetFieldByName("ID",out ID);
				data.GetFieldByName("TouchType",out TouchType);
				data.GetFieldByName("TouchParam_1",out TouchParam_1);
				data.GetFieldByName("TouchParam_2",out TouchParam_2);
				data.GetFieldByName("TouchCondition",out TouchCondition);
				data.GetFieldByName("TouchConditionParam_1",out TouchConditionParam_1);
				data.GetFieldByName("TouchConditionParam_2",out TouchConditionParam_2);
				data.GetFieldByName("EnterCity",out EnterCity);
				data.GetFieldByName("IfGuide",out IfGuide);
		}
	}
    public ExlField_Guide() { }
    /// <summary>
    /// Reads TouchParam_1 of the row whose id is 33 and parses it as an int, giving 0 when that row
    /// is absent. int.Parse throws if the cell text is not an integer.
    /// </summary>
    public static int GetWoundNum()
    {
        ExlRow row = ExlDataMgr.Guide.GetRowById(33);
        if (row != null)
        {
            return int.Parse(row.GetRowField(TouchParam_1).ToString());
        }
        return 0;
    }

    /// <summary>
    /// Finds the first row whose TouchParam_1 parses to _id and returns true only when that row's
    /// IfGuide is 1. If no row matches, guideid stays 0 and the result is false.
    /// </summary>
    public static bool GotoBuild(int _id) {
        int guideid = 0;
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++) {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            // The && short-circuits, so null rows are skipped before parsing. Every row checked
            // before the match is parsed as well, so a non-integer TouchParam_1 in an earlier row
            // throws.
            if(row != null&&int.Parse( row.GetRowField(TouchParam_1).ToString()) == _id)
            {
                guideid = int.Parse(row.GetRowField(IfGuide).ToString());
                break;
            }
        }

        return guideid == 1;
    }
}
/// <summary>
/// Column indices for guide steps, where Guide names the parent guide and Next the following step.
/// Also helpers for step ordering, effect vectors and voice playback.
/// </summary>
public class ExlField_GuideDetail{
	public static readonly int ID;
	public static readonly int Guide;
	public static readonly int Next;
	public static readonly int DetailType;
	public static readonly int Title;
	public static readonly int Text;
	public static readonly int Param_1;
	public static readonly int Param_2;
	public static readonly int Point_X;
	public static readonly int Point_Y;
	public static readonly int Block;
	public static readonly int Skip;
	public static readonly int Xscale;
	public static readonly int Yscale;
	public static readonly int Music;
	public static readonly int QueueTimeType;
	public static readonly int HalfBlackMask_X;
	public static readonly int HalfBlackMask_Y;
	public static readonly int TextPositionY;
	public static readonly int EffectNum;
	public static readonly int EffectNumPos;
	public static readonly int EffectNumBig;
	public static readonly int Delay;
	public static readonly int StartSound;
	public static readonly int OverSound;
	public static readonly int Sound;
	public static readonly int BodyRes;
	public static readonly int BottomBtnID;
	public static readonly int NewGuideDetailID;
	static ExlField_GuideDetail(){
		ExlData data = ExlDataMgr.GuideDetail;
		if(data != null){
				data.GetFieldByName("ID",out ID);
				data.GetFieldByName("Guide",out Guide);
				data.GetFieldByName("Next",out Next);
				data.GetFieldByName("DetailType",out DetailType);
				data.GetFieldByName("Title",out Title);
				data.GetFieldByName("Text",out Text);
				data.GetFieldByName("Param_1",out Param_1);
				data.GetFieldByName("Param_2",out Param_2);
				data.GetFieldByName("Point_X",out Point_X);
				data.GetFieldByName("Point_Y",out Point_Y);
				data.GetFieldByName("Block",out Block);
				data.GetFieldByName("Skip",out Skip);
				data.GetFieldByName("Xscale",out Xscale);
				data.GetFieldByName("Yscale",out Yscale);
				data.GetFieldByName("Music",out Music);
				data.GetFieldByName("QueueTimeType",out QueueTimeType);
				data.GetFieldByName("HalfBlackMask_X",out HalfBlackMask_X);
				data.GetFieldByName("HalfBlackMask_Y",out HalfBlackMask_Y);
				data.GetFieldByName("TextPositionY",out TextPositionY);
				data.GetFieldByName("EffectNum",out EffectNum);
				data.GetFieldByName("EffectNumPos",out EffectNumPos);
				data.GetFieldByName("EffectNumBig",out EffectNumBig);
				data.GetFieldByName("Delay",out Delay);
				data.GetFieldByName("StartSound",out StartSound);
				data.GetFieldByName("OverSound",out OverSound);
				data.GetFieldByName("Sound",out Sound);
				data.GetFieldByName("BodyRes",out BodyRes);
				data.GetFieldByName("BottomBtnID",out BottomBtnID);
                // NewGuideDetailID is filled from the column whose header is "point".
                data.GetFieldByName("point", out NewGuideDetailID);
        }
	}
public  ExlField_GuideDetail(){

}

    public static int GetNewGuideID(int ID) {
        return ID;
    }

	/// <summary>
	/// Parses "x,y,z" into a Vector3 using invariant-culture floats, so "0.5,1,0" gives (0.5, 1, 0)
	/// whatever the device locale. Any count of parts other than three gives Vector3.one. A part
	/// that is not a number makes float.Parse throw.
	/// </summary>
	public static Vector3 getEffectNumPos(string pos){
		Vector3 v;
		string[] strs = pos.Split(',');
		if(strs.Length == 3){
			v = new Vector3(float.Parse(strs[0], CultureInfo.InvariantCulture),float.Parse(strs[1], CultureInfo.InvariantCulture),float.Parse(strs[2], CultureInfo.InvariantCulture));
		}else{
			v = Vector3.one;
		}
		return v;
	}
	/// <summary>
	/// Same parsing as getEffectNumPos, but each part is multiplied by 1000, so "0.001,0.002,0"
	/// gives (1, 2, 0). The fallback Vector3.one is not scaled.
	/// </summary>
	public static Vector3 getEffectNumBig(string pos){
		Vector3 v;
		string[] strs = pos.Split(',');
		if(strs.Length == 3){
			v = new Vector3(float.Parse(strs[0], CultureInfo.InvariantCulture)*1000,float.Parse(strs[1], CultureInfo.InvariantCulture)*1000,float.Parse(strs[2], CultureInfo.InvariantCulture)*1000);
		}else{
			v = Vector3.one;
		}
		return v;
	}

	/// <summary>
	/// Returns the ID of the last step of guide id. This assumes all of a guide's steps sit next to
	/// each other in table order. Each matching row overwrites detail, and the first non-matching
	/// row after a match ends the scan. For example, rows for guides 5, 5, 7 with IDs 101, 102, 103
	/// give 102 for id 5, returned at the third row. With no match the result is 0.
	/// </summary>
	public static int  getLastGuideDetail(int id){
		int detail = 0;
		ExlRow row = null;
		for(int i=0;i<ExlDataMgr.GuideDetail.GetRowCount();i++){
			row = ExlDataMgr.GuideDetail.GetRowByIndex(i);
			if(row!=null){
				// A matching row whose ID is 0 leaves detail at 0, so the early return does not
				// trigger and scanning carries on.
				if((int)row.GetRowField(Guide) == id){
					detail = (int)row.GetRowField(ID);
				}else
				if(detail!=0){
					return detail;
				}
			}
		}
		return detail;
	}

	/// <summary>
	/// Returns the ID of the first row in table order whose Guide equals id, or 0 when the guide
	/// has no steps.
	/// </summary>
	public static int getFristGuideDetail(int id){
		int detail = 0;
		ExlRow row = null;
		for(int i=0;i<ExlDataMgr.GuideDetail.GetRowCount();i++){
			row = ExlDataMgr.GuideDetail.GetRowByIndex(i);
			if(row!=null&&(int)row.GetRowField(Guide) == id){
				return (int)row.GetRowField(ID);
			}
		}
		return detail;
	}
	
	/// <summary>
	/// Returns the step's Param_1 cell as text, or an empty string for an unknown id. Unlike
	/// GetTitleByID and GetNextByID, it does not first check whether GuideDetail is null.
	/// </summary>
	public static string GetBtnsByID(int id){
		
		ExlRow row = ExlDataMgr.GuideDetail.GetRowById(id);
		if(row != null)
			return row.GetRowField(Param_1).ToString();
		return string.Empty;
	}
	/// <summary>
	/// Guards against an unloaded GuideDetail table as well as a missing row; both give an empty
	/// string.
	/// </summary>
	public static string GetTitleByID(int id){
		if(ExlDataMgr.GuideDetail != null){
			ExlRow row = ExlDataMgr.GuideDetail.GetRowById(id);
			if(row != null){
				return row.GetRowField(Title).ToString();
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// The Next cell is returned as text, so callers must parse it themselves to follow the chain
	/// of steps.
	/// </summary>
	public static string  GetNextByID(int id){
		if(ExlDataMgr.GuideDetail != null)
		{
			ExlRow row = ExlDataMgr.GuideDetail.GetRowById(id);
			if(row != null){
				return row.GetRowField(Next).ToString();
			}
		}
		return string.Empty;
	}
	
	
	/// <summary>
	/// The Delay cell is converted to float; an unknown id gives a delay of 0.
	/// </summary>
	public static float GetDelay(int id){
		ExlRow row = ExlDataMgr.GuideDetail.GetRowById(id);
		if(row != null)
		{
			return (float)row.GetRowField(Delay);
		}
		return 0;
		
	}
	
	/// <summary>
	/// Looks up the step by id and delegates to the row overload; an unknown id plays nothing.
	/// </summary>
	public static void PlaySpeak(int id,int index=0)
    {
        ExlRow row = ExlDataMgr.GuideDetail.GetRowById(id);
        if (row != null)
        {
            PlaySpeak(row, index);
        }
	}

    /// <summary>
    /// The Sound cell holds clip names separated by '|', and index picks one of them. An index past
    /// the end, or an entry of "0", plays nothing. For example, with "a|0|c", index 1 is silent and
    /// index 2 plays "c".
    /// </summary>
    public static void PlaySpeak(ExlRow line, int index = 0)
    {
        if (line == null) return;
        string soundName = line.GetRowField(Sound).ToString();
        string[] sounds = soundName.Split('|');
        if (sounds.Length > index && sounds[index] != "0")
        {
            // The language argument comes from ExlField_FunctionSound for the same clip name. A
            // null clip, meaning the load did not return one, skips playback entirely.
            AudioClip audio = GameAssetCache.LoadAudioClip(sounds[index], ExlField_FunctionSound.GetSoundLanguage(sounds[index]), null);
            if (audio != null)
            {
                // The speech source is stopped before the new clip is played on it, and the clip
                // is then handed to ChangSoundEffectSmaller.
                BackSoundMgr.Instance.SpeakSoundRes.Stop();
                BackSoundMgr.Instance.SpeakSoundRes.PlayOneShot(audio);
                BackSoundMgr.Instance.ChangSoundEffectSmaller(audio);
            }
        }
    }
}
/// <summary>
/// Column indices for the Gymnos table, read from ExlDataMgr.GymnosUP. It has no helpers of its
/// own.
/// </summary>
public class ExlField_Gymnos{
	public static readonly int ID;
	public static readonly int HeroXpModifier;
	public static readonly int HeroXpModifierText;
	public static readonly int Extra;
	static ExlField_Gymnos(){
		ExlData data = ExlDataMgr.GymnosUP;
		if(data != null){
				data.GetFieldByName("ID",out ID);
				data.GetFieldByName("HeroXpModifier",out HeroXpModifier);
				data.GetFieldByName("HeroXpModifierText",out HeroXpModifierText);
				data.GetFieldByName("Extra",out Extra);
		}
	}
public  ExlField_Gymnos(){

}
}
/// <summary>
/// Column indices for the hall of war upgrade table, with lookups for its Res and RallyCapacity
/// cells by row id.
/// </summary>
public class ExlField_HallOfWarUP{
	public static readonly int ID;
	public static readonly int NeedBuilding_1;
	public static readonly int NeedBuilding_1_lv;
	public static readonly int NeedBuilding_2;
	public static readonly int NeedBuilding_2_lv;
	public static readonly int NeedStone;
	public static readonly int NeedWood;
	public static readonly int NeedOre;
	public static readonly int NeedFood;
	public static readonly int HeroXp;
	public static readonly int Power;
	public static readonly int OriginalTime;
	public static readonly int Res;
	public static readonly int BookOfWarNum;
	public static readonly int RallyCapacity;
	public static readonly int RallyCapacityText;
	public static readonly int Extra;
	public static readonly int NeedItemID_1;
	public static readonly int NeedItemNum_1;
    public static readonly int NeedItemID_2;
    public static readonly int NeedItemNum_2;
	public static readonly int NeedItemID_3;
	public static readonly int NeedItemNum_3;
	static ExlField_HallOfWarUP(){
		ExlData data = ExlDataMgr.HallofWarUP;
		if(data != null){
				data.GetFieldByName("ID",out ID);
				data.GetFieldByName("NeedBuilding_1",out NeedBuilding_1);
				data.GetFieldByName("NeedBuilding_1_lv",out NeedBuilding_1_lv);
				data.GetFieldByName("NeedBuilding_2",out NeedBuilding_2);
				data.GetFieldByName("NeedBuilding_2_lv",out NeedBuilding_2_lv);
				data.GetFieldByName("NeedStone",out NeedStone);
				data.GetFieldByName("NeedWood",out NeedWood);
				data.GetFieldByName("NeedOre",out NeedOre);
				data.GetFieldByName("NeedFood",out NeedFood);
				data.GetFieldByName("HeroXp",out HeroXp);
				data.GetFieldByName("Power",out Power);
				data.GetFieldByName("OriginalTime",out OriginalTime);
				data.GetFieldByName("Res",out Res);
				data.GetFieldByName("BookOfWarNum",out BookOfWarNum);
				data.GetFieldByName("RallyCapacity",out RallyCapacity);
				data.GetFieldByName("RallyCapacityText",out RallyCapacityText);
				data.GetFieldByName("Extra",out Extra);
				data.GetFieldByName("NeedItemID_1",out NeedItemID_1);
				data.GetFieldByName("NeedItemNum_1",out NeedItemNum_1);
			    // The second and third item fields resolve their own numbered column names.
			    data.GetFieldByName("NeedItemID_2", out NeedItemID_2);
			    data.GetFieldByName("NeedItemNum_2", out NeedItemNum_2);
			    data.GetFieldByName("NeedItemID_3", out NeedItemID_3);
			    data.GetFieldByName("NeedItemNum_3", out NeedItemNum_3);
        }
	}
public  ExlField_HallOfWarUP(){

}
	/// <summary>
	/// Returns the Res cell as text. A missing row gives "0" instead of an empty string, so callers
	/// that test for empty strings will not see the missing case.
	/// </summary>
	public static string GetRes(int Id){
		ExlRow row = ExlDataMgr.HallofWarUP.GetRowById(Id);
		if(row != null){
			return row.GetRowField(Res).ToString();
		}
		return "0";
	}
	
	/// <summary>
	/// RallyCapacity is cast straight to int; an unknown id gives a capacity of 0.
	/// </summary>
	public static int GetRallyCapacity(int Id){
		ExlRow row = ExlDataMgr.HallofWarUP.GetRowById(Id);
		if(row != null){
			return (int)row.GetRowField(RallyCapacity);
		}
		return 0;
	}


}
/// <summary>
/// Column indices for the hero table, whose rows are fetched by level as the row id.
/// </summary>
public class ExlField_Hero{
	public static readonly int Hero_lv;
	public static readonly int ReachExp;
	public static readonly int Power;
	public static readonly int SkillPoint;
	static ExlField_Hero(){
		ExlData data = ExlDataMgr.Hero;
		if(data != null){
				data.GetFieldByName("Hero_lv",out Hero_lv);
				data.GetFieldByName("ReachExp",out ReachExp);
				data.GetFieldByName("Power",out Power);
				data.GetFieldByName("SkillPoint",out SkillPoint);
		}
	}
public  ExlField_Hero(){

}
	/// <summary>
	/// Looks up the row whose id equals level and returns its ReachExp, or 0 when the level has no
	/// row.
	/// </summary>
	public static int GetHeroReachExp(int level){
		ExlRow row = ExlDataMgr.Hero.GetRowById(level);
		if(row != null){
			return (int)row.GetRowField(ReachExp);
		}
		return 0;
	}
}
/// <summary>
/// Column indices for the hero image table. It has no helpers; callers read cells through these
/// indices.
/// </summary>
public class ExlField_HeroImage{
	public static readonly int HeroImageID;
	public static readonly int HeadRes;
	public static readonly int BodyRes;
    public static readonly int HeroName;
	public static readonly int LocalPosition_1;
	public static readonly int LocalPosition_2;
	static ExlField_HeroImage(){
		ExlData data = ExlDataMgr.HeroImage;
		if(data != null){
				data.GetFieldByName("HeroImageID",out HeroImageID);
				data.GetFieldByName("HeadRes",out HeadRes);
				data.GetFieldByName("BodyRes",out BodyRes);
			    data.GetFieldByName("HeroName", out HeroName);
				data.GetFieldByName("LocalPosition_1",out LocalPosition_1);
				data.GetFieldByName("LocalPosition_2",out LocalPosition_2);
		}
	}
public  ExlField_HeroImage(){

}
}
/// <summary>
/// Column indices for the hospital upgrade table. The header strings, including NeedBuilding_1_1v
/// and NeedBuilding_2_1v, must match the sheet's headers exactly for the indices to resolve.
/// </summary>
public class ExlField_HospitalUP{
	public static readonly int ID;
	public static readonly int NeedBuilding_1;
	public static readonly int NeedBuilding_1_1v;
	public static readonly int NeedBuilding_2;
	public static readonly int NeedBuilding_2_1v;
	public static readonly int NeedStone;
	public static readonly int NeedWood;
	public static readonly int NeedOre;
	public static readonly int NeedFood;
	public static readonly int HeroXp;
	public static readonly int Power;
	public static readonly int OriginalTime;
	public static readonly int Res;
	public static readonly int HospitalCapacity;
	public static readonly int HospitalCapacityText;
	public static readonly int Extra;
	static ExlField_HospitalUP(){
		ExlData data = ExlDataMgr.HospitalUP;
		if(data != null){
				data.GetFieldByName("ID",out ID);
				data.GetFieldByName("NeedBuilding_1",out NeedBuilding_1);
				data.GetFieldByName("NeedBuilding_1_1v",out NeedBuilding_1_1v);
				data.GetFieldByName("NeedBuilding_2",out NeedBuilding_2);
				data.GetFieldByName("NeedBuilding_2_1v",out NeedBuilding_2_1v);
				data.GetFieldByName("NeedStone",out NeedStone);
				data.GetFieldByName("NeedWood",out NeedWood);
				data.GetFieldByName("NeedOre",out NeedOre);
				data.GetFieldByName("NeedFood",out NeedFood);
				data.GetFieldByName("HeroXp",out HeroXp);
				data.GetFieldByName("Power",out Power);
				data.GetFieldByName("OriginalTime",out OriginalTime);
				data.GetFieldByName("Res",out Res);
				data.GetFieldByName("HospitalCapacity",out HospitalCapacity);
				data.GetFieldByName("HospitalCapacityText",out HospitalCapacityText);
				data.GetFieldByName("Extra",out Extra);
		}
	}
public  ExlField_HospitalUP(){

}
}
/// <summary>
/// Column indices for the integral table. GetWay, GetWay_1 and _GetWay are three separate headers,
/// each resolved on its own.
/// </summary>
public class ExlField_IntegralData{
	public static readonly int ID;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;
	public static readonly int Arg4;
	public static readonly int _Text;
	public static readonly int GetPt;
	public static readonly int GetPt_1;
	public static readonly int GetWay;
	public static readonly int GetWay_1;
    public static readonly int _GetWay;
	
	
	static ExlField_IntegralData(){
		ExlData data = ExlDataMgr.IntegralData;
		if(data != null){
				data.GetFieldByName("ID",out ID);
				data.GetFieldByName("Arg1",out Arg1);
				data.GetFieldByName("Arg2",out Arg2);
				data.GetFieldByName("Arg3",out Arg3);
				data.GetFieldByName("Arg4",out Arg4);
				data.GetFieldByName("_Text",out _Text);
				data.GetFieldByName("GetPt",out GetPt);
				data.GetFieldByName("GetPt_1",out GetPt_1);
			    data.GetFieldByName("GetWay", out GetWay);
                data.GetFieldByName("GetWay_1", out GetWay_1);
                data.GetFieldByName("_GetWay", out _GetWay);
		}
	}
	public  ExlField_IntegralData(){
	}
}
