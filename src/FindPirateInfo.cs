/// <summary>
/// One wanted-pirate search slot (PirateMgr.FindPirateList): which pirate and level it wants, how many matches
/// to skip (count, from OldCount), and the cell found once Geted.
/// </summary>
public class FindPirateInfo
{
    public int Index;
    public int PirateFindId;
    public int FindPirateLevel;
    public int num;
    public int count;
    public int OldCount;
    public bool Geted;
    public WorldUnit unit;
}
