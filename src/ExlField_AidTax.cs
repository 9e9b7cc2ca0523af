/*
 * Caches the column indices of the AidTax table, which pairs a building grade with a tax rate,
 * resolving them once on first use; a null table leaves them at 0.
 */
using UnityEngine;

public class ExlField_AidTax  
{
    public static readonly int OrderId;
    public static readonly int BuildingGrade;
    public static readonly int TaxRate;

    static ExlField_AidTax()
    {
        ExlData buildingexceldata = ExlDataMgr.AidTax;
        if (buildingexceldata != null)
        {
            buildingexceldata.GetFieldByName("OrderId", out OrderId);
            buildingexceldata.GetFieldByName("BuildingGrade", out BuildingGrade);
            buildingexceldata.GetFieldByName("TaxRate", out TaxRate);
            
        }

    }
}
