/*
 * Keeps one alliance's battlefield state for the client. It is filled either from a battlefield
 * alliance message (SetAlliance) or from a league settlement message (SetBattleAlliance), and both
 * overwrite the same shared fields. Occupied buildings passed to SetOccupyBuildBean drive two
 * derived values: the point speed, rebuilt on each change, and the running total, which OnUpdate
 * grows from those buildings on every call. SetMemberList builds a per-member dictionary of
 * BattleRoleBean flags that GetFightState and GetMemberStateDic read, and it writes the member
 * count back into the message kept by SetAlliance. The transfer cap is read once from the battle
 * config table and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using net_pb;

public class BattleAllianceBean
{
    /// <summary>
    /// Shared by every instance; it is set once by the static constructor and never changed
    /// afterwards.
    /// </summary>
    private static int maxTransferCount;//最大迁射次数

    private int colorType;//颜色
    /// <summary>
    /// Despite its name, this holds the count the server reports as already used, since it is
    /// copied from teleportCount; GetCurrentTransferCount subtracts it from the cap.
    /// </summary>
    private int currentTransferCount;//当前能迁射的次数
    /// <summary>
    /// Starts at the server's point value and is then raised locally by UpdateAllIntergal, so it
    /// moves ahead of the server until the next Set call overwrites it.
    /// </summary>
    private double allIntergal;//总积分
    private S2CBattleAlliance panelAlliancePB;//战场参战联盟LIST
    private S2CBattleBermudaAllianceInfo bermudaAlliancePB;//联赛战场结算使用
    private long allianceId;//联盟ID
    private string iconStr;//联盟Icon
    private string allianceName;//联盟名字
    private int personCount;//联盟人数
    private int intergalSpeed;//积分速度
    private string tag;//联盟简称
    private int occupyTime;//战争风暴占领时间
    private int teleportCount;//已使用的迁射次数
    private int zone;
    private long power;
    private Dictionary<long,BattleRoleBean> memberBattleStateDic;//联盟列表战斗状态
    /// <summary>
    /// Created on the first SetOccupyBuildBean call and null until then, which UpdateAllIntergal
    /// checks for.
    /// </summary>
    private List<BuildingBean> occupyBuildList;//参战建筑列表（为了统计出积分速度）本地用

    /// <summary>
    /// Runs before the class is first used. int.Parse throws a FormatException on a non-integer
    /// config value, which surfaces as a TypeInitializationException and leaves the type unusable.
    /// </summary>
    static BattleAllianceBean()
    {
        string manTransferStr = ExlDataMgr.BattleConfig.GetRowById(5).GetRowField(ExlField_BattleConfig.Arg1).ToString();
        maxTransferCount = int.Parse(manTransferStr);
    }

    public BattleAllianceBean(S2CBattleAlliance tempPB,int colorType)
    {
        SetAlliance(tempPB,colorType);
    }

    /// <summary>
    /// Leaves panelAlliancePB null, so both SetMemberList overloads, which write into it, need
    /// SetAlliance to have run first.
    /// </summary>
    public BattleAllianceBean(S2CBattleBermudaAllianceInfo tempAlliance)
    {
        SetBattleAlliance(tempAlliance);
    }

    /// <summary>
    /// 设置战场联盟信息
    /// </summary>
    /// <param name="tempPB"></param>
    /// <param name="colorType"></param>
    public void SetAlliance(S2CBattleAlliance tempPB, int colorType)
    {
        // Keeps a reference to the message so that SetMemberList can later write the member count
        // into it; currentTransferCount, occupyTime and teleportCount are not touched here and
        // keep their earlier values, which are zero on a new instance.
        this.panelAlliancePB = tempPB;
        this.allianceName = tempPB.allianceName;
        this.colorType = colorType;
        this.allianceId = tempPB.allianceId;
        this.iconStr = tempPB.allianceIcon;
        this.personCount = tempPB.memberCount;
        this.tag = tempPB.allianceTag;
        this.zone = tempPB.battleZone;
        this.allIntergal = tempPB.battlePoint;
        this.power = tempPB.alliancePower;
    }

    /// <summary>
    /// 设置战场联盟信息(联赛)
    /// </summary>
    /// <param name="tempAlliance"></param>
    public void SetBattleAlliance(S2CBattleBermudaAllianceInfo tempAlliance)
    {
        // The battle group becomes the colour type, so the icon placement in BattleAllianceInfo
        // for groups 2 and 3 applies here as well; the used and current transfer counts both take
        // the same teleportCount.
        bermudaAlliancePB = tempAlliance;
        allianceId = tempAlliance.allianceId;
        iconStr = tempAlliance.allianceIcon;
        colorType = tempAlliance.battleGroup;
        personCount = tempAlliance.memberCount;
        allianceName = tempAlliance.allianceName;
        currentTransferCount = tempAlliance.teleportCount;
        allIntergal = tempAlliance.point;
        occupyTime = tempAlliance.occupyWonderTime;
        teleportCount = tempAlliance.teleportCount;
        tag = tempAlliance.allianceTag;
        // The message carries no power, so the power set before (SetAlliance, SetPower) is kept.
    }

    /// <summary>
    /// 设置联盟占领建筑
    /// </summary>
    /// <param name="bean"></param>
    /// <param name="isRemove"></param>
    public void SetOccupyBuildBean(BuildingBean bean,bool isRemove)
    {
        // The speed is rebuilt from scratch on every call by summing the current list, so old
        // values never pile up: buildings yielding 5 and 3 give 8, and removing the 3 then gives
        // 5.
        intergalSpeed = 0;
        if (occupyBuildList == null)
        {
            occupyBuildList = new List<BuildingBean>();
        }
        // The Contains checks make a repeated add or remove of the same building a no-op, so each
        // building appears in the list at most once.
        if (isRemove)
        {
            if (occupyBuildList.Contains(bean))
            {
                occupyBuildList.Remove(bean);
            }
        }
        else
        {
            if (!occupyBuildList.Contains(bean))
            {
                occupyBuildList.Add(bean);
            }
        }

        for (int i = 0; i < occupyBuildList.Count; i++)
        {
            this.intergalSpeed += occupyBuildList[i].GetAllianceIntergalSpeed();
        }
    }

    /// <summary>
    /// 设置或更新成员列表
    /// </summary>
    /// <param name="inWarMembers"></param>
    /// <param name="memberReminds"></param>
    public void SetMemberList(List<long> inWarMembers, List<S2CBermudaWarAllianceMember> memberReminds)
    {
        // Only the first list sets the capacity. Later calls reuse the dictionary, and entries are
        // never removed, so members from earlier calls remain.
        if(memberBattleStateDic==null)
        {
            this.memberBattleStateDic = new Dictionary<long,BattleRoleBean>(inWarMembers.Count);
        }
        //更改为所有成员未参与战场
        foreach (long key in memberBattleStateDic.Keys)
        {
            // Only values are changed here, not the key set, so iterating Keys stays valid;
            // reminder flags are cleared too, so only the reminders passed in this call remain
            // set.
            memberBattleStateDic[key].Join(false);
            memberBattleStateDic[key].Remind(0);
        }
        BattleRoleBean tempRole = null;
        // Every listed member ends up joined; a new entry takes the alliance zone it has at
        // creation time.
        for (int i = 0; i < inWarMembers.Count; i++)
        {
            if (!memberBattleStateDic.ContainsKey(inWarMembers[i]))
            {
                tempRole = new BattleRoleBean(inWarMembers[i]);
                tempRole.SetZone(zone);
                memberBattleStateDic.Add(inWarMembers[i], tempRole);
            }
            else
            {
                tempRole = memberBattleStateDic[inWarMembers[i]];
            }
            tempRole.Join(true);
            tempRole = null;
        }

        // Reminders are applied after the join pass, so a member who appears only here is added
        // but stays not joined.
        for (int i = 0; i < memberReminds.Count; i++)
        {
            if (memberBattleStateDic.ContainsKey(memberReminds[i].memberId))
            {
                memberBattleStateDic[memberReminds[i].memberId].Remind(memberReminds[i].isRemind);
            }
            else
            {
                tempRole = new BattleRoleBean(memberReminds[i].memberId);
                tempRole.SetZone(zone);
                memberBattleStateDic.Add(memberReminds[i].memberId, tempRole);
                tempRole.Remind(memberReminds[i].isRemind);
            }
            tempRole = null;
        }
        // Counts every entry, including members kept from earlier calls: with {A,B} stored,
        // inWarMembers [B,C] and a reminder for D, the dictionary holds A, B, C and D, only B and
        // C are joined, and the count becomes 4.
        panelAlliancePB.memberCount = memberBattleStateDic.Count;
    }

    /// <summary>
    /// 设置多战场联盟成员列表
    /// </summary>
    /// <param name="members"></param>
    public void SetMemberList(List<long> members)
    {
        if (memberBattleStateDic == null)
        {
            this.memberBattleStateDic = new Dictionary<long,BattleRoleBean>(members.Count);
        }

        //更改为所有成员未参与战场
        foreach (long key in memberBattleStateDic.Keys)
        {
            // This overload works only on the select flag and leaves the join and reminder flags
            // as they were.
            memberBattleStateDic[key].Select(false);
        }

        BattleRoleBean tempRole = null;
        for (int i = 0; i < members.Count; i++)
        {
            if (!memberBattleStateDic.ContainsKey(members[i]))
            {
                tempRole = new BattleRoleBean(members[i]);
                memberBattleStateDic.Add(members[i], tempRole);
                tempRole.SetZone(zone);
            }
            else
            {
                tempRole = memberBattleStateDic[members[i]];
            }

            tempRole.Select(true);
        }
        // Unlike the other overload, this counts only the list passed in: with {A,B} stored and
        // members [B], only B is selected, A stays as an unselected entry, and the count is 1.
        panelAlliancePB.memberCount = members.Count;
    }

    public List<BuildingBean> GetBuildList()
    {
        return occupyBuildList;
    }

    /// <summary>
    /// 返回战场联盟信息参数pb
    /// </summary>
    /// <returns></returns>
    public S2CBattleAlliance GetPB()
    {
        return panelAlliancePB;
    }

    public long GetAllianceId()
    {
        return allianceId;
    }

    public int GetColorType()
    {
        return colorType;
    }

    public int GetCurrentTransferCount()
    {
        // Returns the transfers left: with a cap of 3 and 1 used, 3 - 1 = 2. After SetAlliance
        // alone the used count is 0, so the full cap is returned.
        return maxTransferCount-currentTransferCount;
    }

    public S2CBattleBermudaAllianceInfo GetBattlePB()
    {
        return bermudaAlliancePB;
    }

    public void OnUpdate()
    {
        UpdateAllIntergal();
    }

    private void UpdateAllIntergal()
    {
        // Buildings are known only after SetOccupyBuildBean; until then the total stays at the
        // server value.
        if(occupyBuildList!=null)
        {
            long serverSec = Game.GetServerTimeMilliseconds();
            for (int i = 0; i < occupyBuildList.Count; i++)
			{
                // Every building is passed the same server time in milliseconds, and whatever it
                // returns is added to the running total on each OnUpdate call.
                int tempInter=occupyBuildList[i].ProductionIntergal(serverSec);
                
                allIntergal += tempInter;
			}
        }
    }

    public double GetAllIntergal()
    {
        return allIntergal;
    }

    public int GetMaxTransferCount()
    {
        return maxTransferCount;
    }

    public string GetIconStr()
    {
        // Adds the resource folder in front of the bare icon name taken from the message.
        return "Textures/AllianceIcon/"+iconStr;
    }

    public string GetName()
    {
        return allianceName;
    }

    public int GetPersonCount()
    {
        return personCount;
    }

    public int GetIntergalSpeed()
    {
        return intergalSpeed;
    }

    public string GetTag()
    {
        return tag;
    }

    public int GetTeleportCount()
    {
        return teleportCount;
    }

    public int GetOccupyTime()
    {
        return occupyTime;
    }

    public bool GetFightState(long role_id)
    {
        if(memberBattleStateDic!=null)
        {
            if (memberBattleStateDic.ContainsKey(role_id))
            {
                // Reads the select flag, which only the single-argument SetMemberList sets; an
                // unknown role and a dictionary not yet built both give false.
                return memberBattleStateDic[role_id].GetSelect();
            }
            return false;
        }
        return false;
    }

    public Dictionary<long,BattleRoleBean> GetMemberStateDic()
    {
        return memberBattleStateDic;
    }

    public int GetZone()
    {
        return zone;
    }

    public void SetPower(long value)
    {
        power = value;
    }

    public long GetPower()
    {
        return power;
    }
}
