/// <summary>
/// Why the VIP experience changed, as LogManager.PushVIPLvLog writes it into vReason.
/// </summary>
public enum Vipexp_Resaon_Type
{
    LoginUpate,
    UseItem
}
