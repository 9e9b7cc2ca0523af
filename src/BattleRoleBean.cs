/// <summary>
/// 联赛了解参与联赛战斗信息
/// </summary>
public class BattleRoleBean
{
    private bool isJoined;//是否已参战
    private bool isReminded;//是否已提醒
    private bool isSelect;//是否已选择（非怪物博士）
    private long roleId;//角色ID
    /// <summary>
    /// Copied from the alliance zone when BattleAllianceBean creates the entry.
    /// </summary>
    private int zone;

    public BattleRoleBean(long roleId)
    {
        this.roleId = roleId;
    }

    /// <summary>
    /// Only 1 counts as reminded; any other value, including the 0 used for resetting, clears the
    /// flag.
    /// </summary>
    public void Remind(int isremind)
    {
        this.isReminded = isremind == 1 ? true : false;
    }

    public void Join(bool isJoin)
    {
        this.isJoined = isJoin;
    }

    /// <summary>
    /// Set by the multi-battle member list and reported by GetFightState; Join is set by the other
    /// member list.
    /// </summary>
    public void Select(bool isSel)
    {
        this.isSelect = isSel;
    }

    public bool GetJoined()
    {
        return isJoined;
    }

    public bool GetReminded()
    {
        return isReminded;
    }

    public bool GetSelect()
    {
        return isSelect;
    }

    public long GetRoleId()
    {
        return roleId;
    }

    public void SetZone(int zone)
    {
        this.zone = zone;
    }

    public int GetZone()
    {
        return zone;
    }
}
