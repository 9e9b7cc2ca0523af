/// <summary>
/// Assigns the BoxGacha column indices as fixed positions 0 through 8 in declaration order instead
/// of looking them up by name, so these indices assume that column order.
/// </summary>
public class ExlField_BoxGacha
{
	public static readonly int ID;

	public static readonly int Order;

	public static readonly int StartTime;

	public static readonly int ContentId;

	public static readonly int WorkServer;

	public static readonly int Startdown;

	public static readonly int ContinueTime;

	public static readonly int Show;

	public static readonly int IfBoxGacha;
    static ExlField_BoxGacha()
    {
        ID = 0;
        Order = 1;
        StartTime = 2;
        ContentId = 3;
        WorkServer = 4;
        Startdown = 5;
        ContinueTime = 6;
        Show = 7;
        IfBoxGacha = 8;
    }
}
