/// <summary>
/// 原先自定义AllianceInfo
/// </summary>
public class PBAllianceInfo
{
    // 联盟排名
    private int rank;
    /// <summary>
    /// 联盟排名
    /// </summary>
    public int Rank
    {
        get
        {
            return rank;
        }
        set
        {
            rank = value;
        }
    }

    // 联盟标志
    private string symbol;
    /// <summary>
    /// 联盟标志
    /// </summary>
    public string Symbol
    {
        get
        {
            return symbol;
        }
        set
        {
            symbol = value;
        }
    }

    // 缩写
    private string abbreviation;
    /// <summary>
    /// 缩写
    /// </summary>
    public string Abbreviation
    {
        get
        {
            return abbreviation;
        }
        set
        {
            abbreviation = value;
        }
    }

    // 名字
    private string name;
    /// <summary>
    /// 名字
    /// </summary>
    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    // 积分
    private int integral;
    /// <summary>
    /// 积分
    /// </summary>
    public int Integral
    {
        get
        {
            return integral;
        }
        set
        {
            integral = value;
        }
    }

    // 联盟id
    private long allianceId;
    /// <summary>
    /// 联盟id
    /// </summary>
    public long AllianceId
    {
        get
        {
            // Reads add the id of the current alliance from the alliance manager to the stored
            // value, so a value set here reads back unchanged only when that id is 0.
            return Game.AlliancesMgr.AllianceInfo.id + allianceId;
        }
        set
        {
            // The setter stores the raw value; the offset is applied only when reading.
            allianceId = value;
        }
    }
}
