using System;

public class ExlField_ShipSkin
{

	public static readonly int SkinId;
	public static readonly int SkinSortIndex;
	public static readonly int SkinName;
	public static readonly int SkinDetail;
	public static readonly int SkinLimiTime;
	public static readonly int SkinIconPath; //图标

	public static readonly int SkinPrice;
	public static readonly int CitySkinResPath;
	public static readonly int WorldSkinResPath;
	public static readonly int CitySkinPosOffset;
	public static readonly int WorldSkinPosOffset;
	public static readonly int CitySkinScale;
	public static readonly int WorldSkinScale;
	public static readonly int SpecialOffset;
    public static readonly int SpecialScale;
    public static readonly int IfDisplay;
    public static readonly int Type;


	static ExlField_ShipSkin()
	{
		// If the table is null, all handles stay 0.
		var data = ExlDataMgr.ShipSkin;
		if( data != null )
		{
			data.GetFieldByName("Id", out SkinId);
			data.GetFieldByName("Rank", out SkinSortIndex);
			data.GetFieldByName("Name", out SkinName);
			data.GetFieldByName("Description", out SkinDetail);
			data.GetFieldByName("Term",out SkinLimiTime);
			data.GetFieldByName("Icon", out SkinIconPath);
			data.GetFieldByName("Price",out SkinPrice);
			data.GetFieldByName("CityRes", out CitySkinResPath);
			data.GetFieldByName("WorldRes", out WorldSkinResPath);
			data.GetFieldByName("CityOffset", out CitySkinPosOffset);
			data.GetFieldByName("WorldOffset", out WorldSkinPosOffset);
			data.GetFieldByName("CityScale", out CitySkinScale);
			data.GetFieldByName("WorldScale", out WorldSkinScale);
            data.GetFieldByName("SpecialOffset", out SpecialOffset);
            data.GetFieldByName("SpecialScale", out SpecialScale);
            data.GetFieldByName("IfDisplay", out IfDisplay);
            data.GetFieldByName("Type", out Type);
		}
	}

    public static string GetSkinName(int skinId)
    {
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            // A direct (string) cast, so the cell must hold a string.
            return (string)line.GetRowField(SkinName); ;
        }
        return string.Empty;
    }

    public static string GetSkinDes(int skinId)
    {
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            return (string)line.GetRowField(SkinDetail); ;
        }
        return string.Empty;
    }

    //单位时间秒
    public static int GetSkinTermTime_s(int skinId)
    {
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            // A missing row gives 0.
            return (int)line.GetRowField(SkinLimiTime); ;
        }
        return 0;
    }

    //type==1 城内 type==2 世界地图
    public static string GetSkinResPath(int skinId, int type = 1)
    {
        // A type other than 1 or 2 falls out of both branches and returns string.Empty, just like
        // a missing row.
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            if (type == 1)
            {
                return (string)line.GetRowField(CitySkinResPath);
            }
            else if (type == 2)
            {
                return (string)line.GetRowField(WorldSkinResPath);
            }
        }
        return string.Empty;
    }

    //type==1 城内 type==2 世界地图
    public static string GetSkinOffset(int skinId, int type = 1)
    {
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            if (type == 1)
            {
                return (string)line.GetRowField(CitySkinPosOffset);
            }
            else if (type == 2)
            {
                return (string)line.GetRowField(WorldSkinPosOffset);
            }
        }
        return string.Empty;
    }

    //type==1 城内 type==2 世界地图
    public static float GetSkinScale(int skinId, int type = 1)
    {
        // Returns 1f, which leaves the size unchanged, when the row is missing or type is neither
        // 1 nor 2.
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            if (type == 1)
            {
                return (float)line.GetRowField(CitySkinScale);
            }
            else if (type == 2)
            {
                return (float)line.GetRowField(WorldSkinScale);
            }
        }
        return 1f;
    }

    /// <summary>
    /// The type parameter is never read; the single Icon column serves both contexts.
    /// </summary>
    public static string GetSkinIconPath(int skinId, int type = 1)
    {
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            return (string)line.GetRowField(SkinIconPath);
        }
        return string.Empty;
    }

    //特殊皮肤缩放
    public static int GetSkinSpecialScale(int skinId)
    {
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            // SpecialScale is stored as text and parsed as an integer, so a value such as "1.5"
            // throws FormatException. A missing row gives 1.
            return int.Parse((string)line.GetRowField(SpecialScale));
        }
        return 1;
    }

    //特殊皮肤位置偏移
    public static string GetSkinSpecialOffset(int skinId)
    {
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            // A missing row gives string.Empty.
            return (string)line.GetRowField(SpecialOffset);
        }
        return string.Empty;
    }

    public static int GetSkinType(int skinId)
    {
        ExlRow line = ExlDataMgr.ShipSkin.GetRowById(skinId);
        if (line != null)
        {
            // A missing row gives 0.
            return (int)line.GetRowField(Type);
        }
        return 0;
    }
}
