/// <summary>
/// 游戏内所有公共资源ID表(FL_ResourcesDetailed)
/// </summary>
public class ExlField_ResourcesDetail
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :资源ID
    /// </summary>
    public static readonly int ResourcesId;
    /// <summary>
    /// 3 :特效资源状态
    /// </summary>
    public static readonly int ResourcesState;
    /// <summary>
    /// 4 :层级关系
    /// </summary>
    public static readonly int SortingLayerName;
    /// <summary>
    /// 5 :类型
    /// </summary>
    public static readonly int ResourcesType;
    /// <summary>
    /// 6 :图集名字。如修改了表中此处，需要同步修改UIPoolManager里的cAtlasPath
    /// </summary>
    public static readonly int Atlas;
    /// <summary>
    /// 7 :图集内图片名字
    /// </summary>
    public static readonly int SpriteName;
    /// <summary>
    /// 8 :是否启用加色
    /// </summary>
    public static readonly int AllowRenderAdditive;
    /// <summary>
    /// 9 :设置编号
    /// </summary>
    public static readonly int Frame;
    /// <summary>
    /// 10 :localPosition。特效的 localPosition,角色的需要世界坐标的像下面这样写：X,Y/X,Y
    /// </summary>
    public static readonly int LocalPosition;
    /// <summary>
    /// 11 :localRotation
    /// </summary>
    public static readonly int LocalRotation;
    /// <summary>
    /// 12 :规格
    /// </summary>
    public static readonly int Size;
    /// <summary>
    /// 13 :颜色
    /// </summary>
    public static readonly int SetColor;
    /// <summary>
    /// 14 :文件名前缀修改
    /// </summary>
    public static readonly int NamePrefix;
    /// <summary>
    /// 18 :js用的速度。-1 是一次播放完，1是一直循环，2代表是循环3遍。
    /// </summary>
    public static readonly int Loop;
    /// <summary>
    /// 19 :js用的渲染盒深度。
    /// </summary>
    public static readonly int Depth;
    /// <summary>
    /// 20 :设置空物体坐标。
    /// </summary>
    public static readonly int Anchor;
    /// <summary>
    /// 21 :对象状态。
    /// </summary>
    public static readonly int Hide;
    /// <summary>
    /// 22 :旧数据。
    /// </summary>
    public static readonly int IfOldData;

    /// <summary>
    /// Resolves all nineteen column indices from ExlDataMgr.ResourcesDetail by name before the
    /// class is first used. With a null table, they stay 0.
    /// </summary>
    static ExlField_ResourcesDetail()
    {
        ExlData exlData = ExlDataMgr.ResourcesDetail;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("ResourcesId", out ResourcesId);
            exlData.GetFieldByName("ResourcesState", out ResourcesState);
            exlData.GetFieldByName("SortingLayerName", out SortingLayerName);
            exlData.GetFieldByName("ResourcesType", out ResourcesType);
            exlData.GetFieldByName("Atlas", out Atlas);
            exlData.GetFieldByName("SpriteName", out SpriteName);
            exlData.GetFieldByName("AllowRenderAdditive", out AllowRenderAdditive);
            exlData.GetFieldByName("Frame", out Frame);
            exlData.GetFieldByName("LocalPosition", out LocalPosition);
            exlData.GetFieldByName("LocalRotation", out LocalRotation);
            exlData.GetFieldByName("Size", out Size);
            exlData.GetFieldByName("SetColor", out SetColor);
            exlData.GetFieldByName("NamePrefix", out NamePrefix);
            exlData.GetFieldByName("Loop", out Loop);
            exlData.GetFieldByName("Depth", out Depth);
            exlData.GetFieldByName("Anchor", out Anchor);
            exlData.GetFieldByName("Hide", out Hide);
            exlData.GetFieldByName("IfOldData", out IfOldData);
        }
    }

    /// <summary>
    /// 根据资源Id－－　如modle
    /// </summary>
    public static string GetAtlasName(int detailId)
    {
        // Ids of 0 or below return null without a lookup.
        if (detailId <= 0)
            return null;

        // A missing row also gives null. Otherwise, the Atlas cell is returned as text.
        ExlRow row = ExlDataMgr.ResourcesDetail.GetRowById(detailId);
        if (row == null)
            return null;
        return row.GetRowField(Atlas).ToString();
    }
    /// <summary>
    /// 根据资源Id－－　如modle
    /// </summary>
    public static string GetSpriteNameByResId(string resId)
    {
        // A null or empty resId gives an empty string, and so does a scan that finds no match.
        if (string.IsNullOrEmpty(resId))
            return string.Empty;

        for (int i = 0; i < ExlDataMgr.ResourcesDetail.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.ResourcesDetail.GetRowByIndex(i);
            // A null row ends the whole scan and returns null, so rows after it are never checked.
            if (row == null)
                return null;
            // ResourcesId is compared as text, so resId must equal the cell's ToString form
            // exactly. The first matching row wins.
            if (resId == row.GetRowField(ResourcesId).ToString())
            {
                // Rows whose ResourcesType equals ResourceType.E_alone answer with their Atlas
                // name, and all other rows answer with SpriteName. The type cell goes through
                // int.Parse, so non-numeric text throws FormatException.
                if (int.Parse(row.GetRowField(ResourcesType).ToString()) == (int)ResourceType.E_alone)
                    return row.GetRowField(Atlas).ToString();

                return row.GetRowField(SpriteName).ToString();
            }
        }
        return string.Empty;
    }
}
