/// <summary>
/// The alliance member "more" popup. AllianceHelp is set while it asks for a member's ship help, so that the
/// reply (S2CDefendWarshipFormation) is not taken by the world land info's own support button.
/// </summary>
public class AllianceMemberMore
{
    public static bool AllianceHelp;
}
