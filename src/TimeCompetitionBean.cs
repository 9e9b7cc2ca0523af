/*
 * Models one competition round: its time window, the alliances signed up for it, the duel fields
 * they are grouped into, and the local alliance's sign-up and confirmation progress. A constructor
 * fixes the window and, when a config row exists, the progress thresholds. A SetAllianceList
 * overload then loads server data and rebuilds the per-zone duel fields and counters through
 * InitDuelFieldDic. The callbacks and S2CBattleConfirm handlers adjust the counters and flags in
 * place without a rebuild, so a later rebuild recounts them from the alliance states. Lookups
 * rebuild the duel field dictionary lazily when it is empty.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class TimeCompetitionBean
{
    private int battleTimeId;
    /// <summary>
    /// Start and end are millisecond timestamps: they are compared with server milliseconds and
    /// divided by 1000 to get seconds.
    /// </summary>
    private long startTime;
    private long endTime;
    /// <summary>
    /// Kept as text because each DuelFieldBean is built with it alongside the numeric times.
    /// </summary>
    private string startTimeStr;

    private ExlRow battleTimeRow;

    //交战时间索引
    private int dayId;
    //报名联盟列表
    private List<S2CBattleAlliance> allianceList;
    //决斗场字典
    private Dictionary<int, DuelFieldBean> duelFieldDic;

    //确认人数
    private int confirmCount;
    private int signCount;

    //报名成功人数进度条显示配置
    private int redCount;
    private int yellowCount;
    private int greenCount;
    //报名确认人数配置
    private int signUpCount;

    //是否报名
    private bool isSign;
    //是否报名成功
    private bool isSignSuccess;

    private List<BattleConfirmMember> memberList;

    /// <summary>
    /// Takes the round id from the row's Rank field instead of from a lookup.
    /// </summary>
    public TimeCompetitionBean(ExlRow row)
    {
        battleTimeRow = row;
        battleTimeId = int.Parse(row.GetRowField(ExlField_BattleTime.Rank).ToString());
        ReadTime();
    }
    /// <summary>
    /// 初始化海选 总决赛 时间
    /// </summary>
    /// <param name="timeId"></param>
    public TimeCompetitionBean(int timeId)
    {
        battleTimeId = timeId;
        battleTimeRow = ExlDataMgr.BattleTime.GetRowById(timeId);
        ReadTime();
    }

    //初始化模拟竞赛时间
    public TimeCompetitionBean(int battleTimeId, string startTimeStr, string endTimeStr)
    {
        // Builds a round without a config row, so ReadTime is skipped. dayId, maxProcess and all
        // thresholds stay 0, so any member count meets signUpCount and GetSignStr returns the red
        // sprite for any nonnegative confirmCount.
        this.battleTimeId = battleTimeId;
        startTime = DateTimeExtend.ToTimeStamp(startTimeStr);
        this.startTimeStr = startTimeStr;
        endTime = DateTimeExtend.ToTimeStamp(endTimeStr);
    }

    private static float oneDay = 60 * 60 * 24 * 1000;

    /// <summary>
    /// Needs battleTimeRow to be set; both row-based constructors assign it before calling.
    /// </summary>
    private void ReadTime()
    {
        startTimeStr = battleTimeRow.GetRowField(ExlField_BattleTime.StarTime).ToString();
        startTime = DateTimeExtend.ToTimeStamp(startTimeStr);
        endTime = DateTimeExtend.ToTimeStamp(battleTimeRow.GetRowField(ExlField_BattleTime.EndTime).ToString());
        string[] placeArr = battleTimeRow.GetRowField(ExlField_BattleTime.PlaceId).ToString().Split(new[] { ',' });
        // Two steps per place, so a PlaceId of "1,2,3" gives maxProcess 6.
        maxProcess = placeArr.Length * 2;
        // Converts the start to seconds, passes it through DateTimeExtend.ToYearMontyDay and back
        // to a timestamp, and stores that result in seconds.
        dayId = (int)(DateTimeExtend.ToTimeStamp(DateTimeExtend.ToYearMontyDay((int)(startTime / 1000), 1)) / 1000);

        // All thresholds come from the SignSucMemberCount config entry: Arg4 red, Arg3 yellow,
        // Arg2 green, and Arg1 the number of members needed to confirm.
        redCount = ExlField_BattleConfig.GetArgInt(BattleConfigEnum.SignSucMemberCount, ExlField_BattleConfig.Arg4);
        yellowCount = ExlField_BattleConfig.GetArgInt(BattleConfigEnum.SignSucMemberCount, ExlField_BattleConfig.Arg3);
        greenCount = ExlField_BattleConfig.GetArgInt(BattleConfigEnum.SignSucMemberCount, ExlField_BattleConfig.Arg2);
        signUpCount = ExlField_BattleConfig.GetArgInt(BattleConfigEnum.SignSucMemberCount, ExlField_BattleConfig.Arg1);
    }

    /// <summary>
    /// Keeps the server's list object itself. The flags are reset, then set from the local
    /// alliance's entry, where state 0 marks sign-up success.
    /// </summary>
    public void SetAllianceList(S2CBattleTime s2CBattleTime)
    {
        allianceList = s2CBattleTime.battleAlliances;

        isSign = false;
        isSignSuccess = false;
        if (allianceList != null && Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            for (int i = 0; i < allianceList.Count; i++)
            {
                if (allianceList[i].allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    isSign = true;
                    isSignSuccess = allianceList[i].state == 0;
                    break;
                }
            }
        }

        // Rebuilds the duel fields and recounts signCount and confirmCount from the new list.
        InitDuelFieldDic();
    }

    public void SetAllianceList(S2CBattleTopTime s2CBattleTime)
    {
        // Reuses the existing list; if it is the object taken from an S2CBattleTime message,
        // clearing it also empties that message's list.
        if (allianceList == null)
        {
            allianceList = new List<S2CBattleAlliance>();
        }
        if (allianceList.Count > 0)
        {
            allianceList.Clear();
        }

        for (int i = 0; i < s2CBattleTime.battleTopAlliances.Count; i++)
        {
            allianceList.Add(GetBattleAlliance(s2CBattleTime.battleTopAlliances[i]));
        }
        
        isSign = false;
        isSignSuccess = false;
        if (allianceList != null && Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            for (int i = 0; i < allianceList.Count; i++)
            {
                if (allianceList[i].allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    isSign = true;
                    isSignSuccess = allianceList[i].state == 0;
                    break;
                }
            }
        }

        InitDuelFieldDic();
    }

    /// <summary>
    /// Copies each top-entry field into the common alliance type so both overloads share the lookup
    /// and rebuild code.
    /// </summary>
    private S2CBattleAlliance GetBattleAlliance(S2CBattleTopAlliance topAlliance)
    {
        return new S2CBattleAlliance
        {
            allianceId = topAlliance.allianceId,
            allianceName = topAlliance.allianceName,
            allianceTag = topAlliance.allianceTag,
            allianceIcon = topAlliance.allianceIcon,
            alliancePower = topAlliance.alliancePower,
            battleZone = topAlliance.battleZone,
            battlePoint = topAlliance.battlePoint,
            memberCount = topAlliance.memberCount,
            battleGroup = topAlliance.battleGroup,
            state = topAlliance.state,
        };
    }

    #region Event_CallBack
    /// <summary>
    /// Appends the local alliance with state 1 and zone 0, so it joins no duel field on a later
    /// rebuild; needs allianceList already set by SetAllianceList.
    /// </summary>
    public void SignCallBack()
    {
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            S2CBattleAlliance battleAlliance = new S2CBattleAlliance();
            battleAlliance.allianceId = Game.AlliancesMgr.AllianceInfo.id;
            battleAlliance.allianceName = Game.AlliancesMgr.AllianceInfo.name;
            battleAlliance.alliancePower = Game.AlliancesMgr.AllianceInfo.power;
            battleAlliance.allianceTag = Game.AlliancesMgr.AllianceInfo.tag;
            battleAlliance.battlePoint = 0;
            battleAlliance.battleZone = 0;
            battleAlliance.state = 1;
            confirmCount++;
            Debug.Log("confirmCount "+ confirmCount);
            allianceList.Add(battleAlliance);
            isSign = true;
        }
    }

   

    /// <summary>
    /// Removes the local alliance's entry and undoes its counter: a state 0 entry was counted in
    /// signCount, any other state in confirmCount.
    /// </summary>
    public void CancelSignCallBack()
    {
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            S2CBattleAlliance battleAlliance = allianceList.Find(p => p.allianceId == Game.AlliancesMgr.AllianceInfo.id);
            if (battleAlliance != null)
            {
                allianceList.Remove(battleAlliance);
                if (battleAlliance.state == 0)
                {
                    signCount--;
                }
                else
                {
                    confirmCount--;
                }
            }

            isSign = false;
            isSignSuccess = false;
        }
    }
    #endregion

    public DuelFieldBean GetDFBeanForZone(int battleZoneId)
    {
        DuelFieldBean dFBean = null;
        // Rebuilds when the dictionary was never made, or is empty while alliance data exists;
        // returns null for a zone with no alliances.
        if (duelFieldDic == null || (duelFieldDic.Count < 1 && allianceList != null))
        {
            InitDuelFieldDic();
        }

        if (duelFieldDic != null && duelFieldDic.ContainsKey(battleZoneId))
        {
            dFBean =  duelFieldDic[battleZoneId];
        }

        return dFBean;
    }

    /// <summary>
    /// 联盟在哪个场，并没有判断 是否报名成功
    /// </summary>
    /// <param name="allianceId"></param>
    /// <returns></returns>
    public DuelFieldBean GetDFBeanForAlliance(long allianceId)
    {
        if (duelFieldDic == null || (duelFieldDic.Count < 1 && allianceList != null))
        {
            InitDuelFieldDic();
        }

        // Returns the first field whose Find gives a non-null result, so dictionary order decides
        // if several match.
        foreach (var key in duelFieldDic.Keys)
        {
            if (duelFieldDic[key].Find(allianceId)!=null)
            {
               return duelFieldDic[key];
            }
        }

        return null;
    }


    /// <summary>
    /// Groups alliances into one DuelFieldBean per positive battleZone, each built with this
    /// round's id and times; alliances in zone 0 or below are only counted. State 0 adds to
    /// signCount, state 2 to confirmCount, and other states to neither. For example, states 0, 2, 1
    /// in zones 3, 3, 0 give one field for zone 3 holding two alliances, with signCount 1 and
    /// confirmCount 1.
    /// </summary>
    private void InitDuelFieldDic()
    {
        if (duelFieldDic == null)
        {
            duelFieldDic = new Dictionary<int, DuelFieldBean>();
        }
        // Cleared instead of replaced, so callers holding the dictionary from GetDuelFieldDic see
        // the rebuilt contents.
        duelFieldDic.Clear();

        S2CBattleAlliance battleAlliance = null;
        DuelFieldBean dFBean = null;

        signCount = 0;
        confirmCount = 0;

        if (allianceList != null)
        {
            for (int i = 0; i < allianceList.Count; i++)
            {
                battleAlliance = allianceList[i];
                if (battleAlliance.battleZone > 0)
                {
                    if (duelFieldDic.ContainsKey(battleAlliance.battleZone))
                    {
                        dFBean = duelFieldDic[battleAlliance.battleZone];
                    }
                    else
                    {
                        dFBean = new DuelFieldBean(battleTimeId, startTime, endTime, startTimeStr);
                        duelFieldDic.Add(battleAlliance.battleZone, dFBean);
                    }
                    if (dFBean != null)
                    {

                        dFBean.SetAllianceInfo(battleAlliance);
                    }
                }
                if (battleAlliance.state == 0)
                {
                    
                    signCount++;

                    Debug.Log("signCount " + signCount);
                }
                else if (battleAlliance.state == 2)
                {
                    confirmCount++;
                    Debug.Log("confirmCount " + confirmCount );
                }
                dFBean = null;
                battleAlliance = null;
            }
        }
    }

    /// <summary>
    /// Releases every duel field but leaves the entries in the dictionary.
    /// </summary>
    public void Release()
    {
        if (duelFieldDic != null)
        {
            foreach (var key in duelFieldDic.Keys)
            {
                if (duelFieldDic[key] != null)
                {
                    duelFieldDic[key].Release();
                }
            }
        }
    }
    public List<S2CBattleAlliance> GetAllianceList()
    {
        return allianceList;
    }

    public Dictionary<int, DuelFieldBean> GetDuelFieldDic()
    {
        // Unlike the other lookups, this rebuilds whenever the dictionary is empty, even without
        // an alliance list, and then returns an empty dictionary.
        if (duelFieldDic == null || duelFieldDic.Count < 1)
        {
            InitDuelFieldDic();
        }
        return duelFieldDic;
    }

    public int GetId()
    {
        return battleTimeId;
    }

    public bool GetSignState()
    {
        return isSign;
    }

    public bool GetSignedState()
    {
        return isSignSuccess;
    }

    public bool IsCurrentDuel()
    {
        // Strict on both ends: at exactly startTime or endTime the round is not current.
        if (Game.GetServerTimeMilliseconds() > startTime && Game.GetServerTimeMilliseconds() < endTime)
        {
            return true;
        }

        return false;
    }

    //已报名进度
    public int GetSignProcess()
    {
        return signCount;
    }

    //已确认进度
    public int GetSignCount()
    {
        return confirmCount;
    }


    public int GetExlSignCount()
    {
        return signUpCount;
    }

    /// <summary>
    /// Picks the highest threshold met, checking red, then yellow, then green. With thresholds 30,
    /// 20 and 10 and confirmCount 25 it returns the yellow sprite name; below green it returns an
    /// empty string.
    /// </summary>
    public string GetSignStr()
    {
        if (confirmCount >= redCount)
        {
            return "TY-shengjitiaojia_hong";
        }
        if (confirmCount >= yellowCount)
        {
            return "TY-shengjitiaojia_huang";
        }
        if (confirmCount >= greenCount)
        {
            return "TY-shengjitiaojia_lv";
        }
        return string.Empty;
    }

    //最大进度
    private int maxProcess;

    public int GetMaxProcess()
    {
        return maxProcess;
    }

    public long GetStartTime()
    {
        return startTime;
    }

    public long GetEndTime()
    {
        return endTime;
    }

    /// <summary>
    /// Returns a freshly initialised field for this round that is not stored in the dictionary.
    /// </summary>
    public DuelFieldBean GetNullDFBean()
    {
        DuelFieldBean dFBean = new DuelFieldBean(battleTimeId, startTime, endTime, startTimeStr);
        dFBean.Init();
        return dFBean;
    }

    /// <summary>
    /// Returns 0 when the player has no alliance or the alliance is not in the list, the same value
    /// as an alliance not yet placed in a zone.
    /// </summary>
    public int GetSelfAllianceZone()
    {
        if (allianceList != null && Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            for (int i = 0; i < allianceList.Count; i++)
            {
                if (allianceList[i].allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    return allianceList[i].battleZone;
                }
            }
        }
        return 0;
    }
    public int GetDayId()
    {
        return dayId;
    }

    /// <summary>
    /// True when the local role is not among the confirmed members yet, including before any member
    /// data has arrived.
    /// </summary>
    public bool GetConfirmedBtn()
    {
        if (memberList == null)
        {
            return true;
        }

        if(memberList.Find(p =>p.member.memberId == Game.Instance.ClientRoleInfo.role_id)==null )
        {
            return true;
        }

        return false;
    }

    public void S2CBattleConfirm(PBInt ays)
    {
        if(memberList==null)
        {
            memberList =new List<BattleConfirmMember>();
        }

        // Adds the local player, built from client role data, only once, so repeated calls don't
        // duplicate it.
        if (memberList.Find(p => p.member.memberId == Game.Instance.ClientRoleInfo.role_id) == null)
        {
            BattleConfirmMember member = new BattleConfirmMember();
            member.member = new S2CBattleConfirmMember();
            member.member.memberId = Game.Instance.ClientRoleInfo.role_id;
            member.member.memberName = Game.Instance.ClientRoleInfo.city_name;
            member.member.memberPower = Game.Instance.GetTotalPower();

            member.avatar = Game.Instance.ClientRoleInfo.avatar;
            member.customAvatar = Game.Instance.ClientRoleInfo.avatarCustom;

            memberList.Add(member);
        }
        
        // Once members reach the configured count, the alliance moves from the confirm counter to
        // the sign counter; isSignSuccess makes this happen at most once until SetAllianceList
        // resets the flag.
        if (!isSignSuccess && memberList.Count >= signUpCount)
        {
            confirmCount--;
            Debug.Log("confirmCount " + confirmCount); 
            signCount++;
            Debug.Log("signCount " + signCount); 
            isSignSuccess = true;
        }
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            // Marks the local alliance's entry as state 0 so a later rebuild counts it in
            // signCount; needs allianceList to be set.
            S2CBattleAlliance battleAlliance = allianceList.Find(p => p.allianceId == Game.AlliancesMgr.AllianceInfo.id);
            if (battleAlliance != null)
            {
                battleAlliance.state = 0;
            }
        }
    }

    /// <summary>
    /// Replaces the member list with the server's members; their avatar fields stay unset until
    /// SetBattleConfirmedAvatars fills them from the photo request sent below.
    /// </summary>
    public void S2CBattleConfirmMembers(S2CBattleConfirmMembers ays)
    {
        if (memberList == null)
        {
            memberList = new List<BattleConfirmMember>();
        }
        memberList.Clear();
        List<long> uploadPhotoRoleId = new List<long>();
        for (int i = 0; i < ays.members.Count; i++)
        {
            BattleConfirmMember member = new BattleConfirmMember();
            member.member = ays.members[i];
            memberList.Add(member);
            uploadPhotoRoleId.Add(ays.members[i].memberId);

        }

        // Same one-time threshold move as in S2CBattleConfirm, applied to the server's member
        // count.
        if (!isSignSuccess && memberList.Count >= signUpCount)
        {
            confirmCount--;
            Debug.Log("confirmCount " + confirmCount); 
            signCount++;
            Debug.Log("signCount " + signCount); 

            isSignSuccess = true;
        }

        if(uploadPhotoRoleId.Count>0)
        {
            // Skipped in audit service mode; otherwise asks for the photos of every listed member
            // on behalf of the local role.
            if (!Game.Instance.IfInAuditService())
            {    

                long k = Game.Instance.ClientRoleInfo.role_id;

                
                GameSendMsg.C2SGetUploadPhotos(5, k, uploadPhotoRoleId);
            }
            
        }
    }


    //获取竞赛报名已经确认的联盟的玩家的头像
    public void SetBattleConfirmedAvatars(S2CRoleAvatars ays)
    {
        if(memberList==null)
        {
            return;
        }
        for (int i = 0; i < ays.showAvatars.Count; i++)
        {   
            // Matches avatars to members by role id; avatars for roles not in the list are
            // ignored.
            BattleConfirmMember member =  memberList.Find(p =>p.member.memberId==ays.showAvatars[i].roleId);
            if(member!=null)
            {
                member.avatar = ays.showAvatars[i].avatar;
                member.customAvatar = ays.showAvatars[i].avatarCustom;
            }
        }
    }

    public List<BattleConfirmMember> GetConfirmedMembers()
    {
        return memberList;
    }

    /// <summary>
    /// A round in progress sorts first; other rounds sort by start time. Equal start times return 0.
    /// </summary>
    public static int Sort(TimeCompetitionBean x, TimeCompetitionBean y)
    {
        // Read once so both rounds are judged against the same instant.
        long now = Game.GetServerTimeMilliseconds();
        bool xCurrent = x.startTime < now && x.endTime > now;
        bool yCurrent = y.startTime < now && y.endTime > now;
        if (xCurrent != yCurrent)
        {
            return xCurrent ? -1 : 1;
        }
        return x.startTime.CompareTo(y.startTime);
    }
}
