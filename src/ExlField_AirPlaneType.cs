/*
 * Caches the column indices of the AirPlaneType table's TypeID and Point columns, resolved once on
 * first use of the class; a null table leaves both at 0.
 */
using UnityEngine;

/// <summary>
/// 　　功能： 保存 ExcelRow 某些列的索引；
/// 　效果：　将Excelrow中要读取的列名直接改为索引值读取，避免每次运行时从列名开始搜索，影响性能
/// </summary>

public class ExlField_AirPlaneType  
{
    public static readonly int TypeID;
    public static readonly int Point ;
    
    
    
    
    static ExlField_AirPlaneType()
    {
        ExlData excelData = ExlDataMgr.AirPlaneType;
        if( excelData != null)
        {
            
            excelData.GetFieldByName("TypeID", out TypeID);
            excelData.GetFieldByName("Point",out Point);
            
            
        }
        
    }
}
