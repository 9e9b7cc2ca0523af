/*
 * Caches, once, the column index of each AcademyUP column named below, so a row's building
 * requirements, resource costs, time and research-speed cells can be read by index. The class has
 * no lookup methods of its own.
 */
using UnityEngine;

/// <summary>
/// 　　功能： 保存 ExcelRow 某些列的索引；
/// 　效果：　将Excelrow中要读取的列名直接改为索引值读取，避免每次运行时从列名开始搜索，影响性能
/// </summary>

public class ExlField_AcademyUP  
{
    public static readonly int ID;
    public static readonly int NeedBuilding_1 ;
    public static readonly int NeedBuilding_1_1v ;
    public static readonly int NeedBuilding_2 ;
    public static readonly int NeedBuilding_2_1v ;
    public static readonly int NeedStone ;
    public static readonly int NeedWood ;
    public static readonly int NeedOre ;
    public static readonly int NeedFood ;
    public static readonly int HeroXp ;
    public static readonly int Power ;
    public static readonly int OriginalTime ;
    public static readonly int Res	 ;
    public static readonly int ResearchSpeed ;
    public static readonly int ResearchSpeedText;
    
    
    
    /// <summary>
    /// Runs on first use of any field; if ExlDataMgr.AcademyUP is null at that point, every index
    /// keeps its default of 0. The name strings are passed to GetFieldByName exactly as written,
    /// including the spellings NeedBuilding_1_1v and NeedBuilding_2_1v.
    /// </summary>
    static ExlField_AcademyUP()
    {
        ExlData excelData = ExlDataMgr.AcademyUP;
        if( excelData != null)
        {
            
            excelData.GetFieldByName("ID", out ID);
            excelData.GetFieldByName("NeedBuilding_1",out NeedBuilding_1);
            excelData.GetFieldByName("NeedBuilding_1_1v",out NeedBuilding_1_1v);
            excelData.GetFieldByName("NeedBuilding_2",out NeedBuilding_2);
            excelData.GetFieldByName("NeedBuilding_2_1v",out NeedBuilding_2_1v);
            excelData.GetFieldByName("NeedStone",out NeedStone);
            excelData.GetFieldByName("NeedWood",out NeedWood);
            excelData.GetFieldByName("NeedOre",out NeedOre);
            excelData.GetFieldByName("NeedFood",out NeedFood);
            excelData.GetFieldByName("HeroXp",out HeroXp);
            excelData.GetFieldByName("Power",out Power);
            excelData.GetFieldByName("OriginalTime",out OriginalTime);
            excelData.GetFieldByName("Res",out Res);
            excelData.GetFieldByName("ResearchSpeed",out ResearchSpeed);
            excelData.GetFieldByName("ResearchSpeedText", out ResearchSpeedText);
            
        }
        
    }
}
