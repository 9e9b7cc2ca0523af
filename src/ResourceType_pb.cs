/// <summary>
/// The ResourceType_pb values that WorldLandResUIInfo use, resource land types, numbered from 7 (the first resource type) in the order the code names them.
/// </summary>
public static class ResourceType_pb
{
    public const int Food = 7;
    public const int Wood = 8;
    public const int Stone = 9;
    public const int Iron = 10;
    public const int Silver = 11;
    public const int Gold = 12;
}
