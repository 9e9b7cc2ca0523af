/*
 * Holds the client-side state of one league battlefield building. Fixed values come from its
 * distribution row and the matching battle-building row; the owning alliance, occupy timers and
 * map position come from server messages. The constructor subscribes to language changes so the
 * name can be translated again, and Release must be called to unsubscribe. SetBermudaBuilding and
 * SetDefault move the building between alliances by calling SetOccupyBuildBean on the alliances
 * found in the parent DuelFieldBean. Times are kept as server-clock milliseconds, and
 * ProductionIntergal pays alliance points at most once per elapsed minute.
 */
using UnityEngine;
using net_pb;
using System;

/// <summary>
/// 联赛战场建筑节点
/// </summary>
public class BuildingBean
{
    private int buildingType;
    private int buildingId;
    private long allianceId;
    private long roleId;
    /// <summary>
    /// Set only while still false and only for a building owned by the player's alliance; nothing
    /// here sets it back.
    /// </summary>
    private bool transferState=false;
    private float occupyTime=0;
    /// <summary>
    /// Starts at now plus the occupy total in milliseconds, then moves to the payout time on each
    /// payout.
    /// </summary>
    private long occupyTimeStamp;
    private int isOccupyed=0;
    private long occupyCurTime=0;
    private long occupyTargetTime=0;
    private long interactiveTime=0;
    private int firstIntergal = 0;
    private string buildName;
    private int perMinPersonalPoint;
    private int perMinAlliancePoint;
    private ExlRow buildingInfo;
    /// <summary>
    /// rowXuanShiTime comes from the table's FirstTime field and beanXuanShiTime from the last
    /// message's occupyTargetTime; GetXuanShi compares them.
    /// </summary>
    private int rowXuanShiTime;
    private int beanXuanShiTime;
    private WorldUnit landPoint;
    private WorldUnit viewUnit;
    private DuelFieldBean dfBean;
    /// <summary>
    /// Stays true until Init runs, and becomes true again after SetDefault.
    /// </summary>
    private bool isDefault=true;
    /// <summary>
    /// One minute in milliseconds.
    /// </summary>
    private static int oneMinute = 60000;
    /// <summary>
    /// Reads the building id, then Init loads the type and table values; the language handler added
    /// here must be removed through Release.
    /// </summary>
    public BuildingBean(ExlRow buildingInfo,DuelFieldBean dfBean)
    {
        this.buildingInfo = buildingInfo;
        buildingId = int.Parse(buildingInfo.GetRowField(ExlField_BuildingDistribution.Building).ToString());
        this.dfBean = dfBean;
        Init();
        Game.Instance.ChangeLanguageEvt += RefreshLanguage;
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Release()
    {
        Game.Instance.ChangeLanguageEvt -= RefreshLanguage;
    }

    private void RefreshLanguage()
    {
        buildName = ExlDataMgr.GetTranslation(buildingInfo.GetRowField(ExlField_BuildingDistribution.BuildingName).ToString());
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        buildingType = int.Parse(buildingInfo.GetRowField(ExlField_BuildingDistribution.BuildingType).ToString());
        buildName = ExlDataMgr.GetTranslation(buildingInfo.GetRowField(ExlField_BuildingDistribution.BuildingName).ToString());
        // The battle-building row is looked up by building type. Without it, both point rates fall
        // back to 100, while the interactive and claim times stay 0.
        ExlRow row = ExlDataMgr.BattleBuilding.GetRowById(buildingType);
        if (row!=null)
        {
            perMinPersonalPoint=int.Parse(row.GetRowField(ExlField_BattleBuilding.PerMinPersonalPoint).ToString());
            perMinAlliancePoint=int.Parse(row.GetRowField(ExlField_BattleBuilding.PerMinAlliancePoint).ToString());
            interactiveTime = int.Parse(row.GetRowField(ExlField_BattleBuilding.InteractiveTime).ToString());
            // Table seconds are scaled to milliseconds and added to the field's start time; for
            // example, 300 becomes 300,000 plus the start.
            interactiveTime = interactiveTime*1000+dfBean.GetStartTime();
            firstIntergal = int.Parse(row.GetRowField(ExlField_BattleBuilding.FirstPersonalPoint).ToString());
            rowXuanShiTime = int.Parse(row.GetRowField(ExlField_BattleBuilding.FirstTime).ToString());
        }
        else
        {
            perMinAlliancePoint = 100;
            perMinPersonalPoint = 100;
        }
        isDefault = false;
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="landPB"></param>
    public void SetLandPoint(PBPoint landPB)
    {
        // landPoint keeps unit coordinates, while viewUnit converts them one step further into
        // view units for ContainPoint.
        landPoint=World.TransformLandToUnit(landPB.x,landPB.y);
        viewUnit=World.TransformLandToUnit(landPB.x,landPB.y);
        viewUnit=World.TransformUnitToViewUnit(viewUnit.x, viewUnit.y);
        isDefault = false;
    }

    /// <summary>
    /// 设置传送状态
    /// </summary>
    /// <param name="isTransferd"></param>
    public void SetTransferState(bool isTransferd)
    {
        if (!transferState&&allianceId==Game.AlliancesMgr.AllianceInfo.id)
        {
            transferState = isTransferd;
        }
    }

    /// <summary>
    /// 设置联盟
    /// </summary>
    /// <param name="buildingPB"></param>
    public void SetBermudaBuilding(S2CBermudaBuilding buildingPB)
    {
        // Calls the previous owner's SetOccupyBuildBean with true before allianceId changes, then
        // the new owner's with false. The second call is skipped when the server claim time equals
        // the table value, unless the type is 300.
        BattleAllianceBean bBean = dfBean.Find(allianceId);
        if (bBean != null)
        {
            bBean.SetOccupyBuildBean(this, true);
        }
        allianceId = buildingPB.allianceId;
        bBean = dfBean.Find(allianceId);
        if (bBean!=null)
        {
            if (buildingPB.occupyTargetTime != rowXuanShiTime || buildingType == 300)
            {
                bBean.SetOccupyBuildBean(this, false);
            }
        }
        isOccupyed = buildingPB.isOccupyed;
        occupyTime = buildingPB.occupyTotalTime;
        // occupyTotalTime is scaled by 1000, so 30 puts the stamp 30,000 ms after now.
        occupyTimeStamp = (long)(occupyTime * 1000 + Game.GetServerTimeMilliseconds());
        SetLandPoint(buildingPB.point);
        roleId = buildingPB.roleId;
        occupyCurTime = Game.GetServerTimeMilliseconds();
        // The remaining time is target minus current, in seconds, rebased onto the server clock;
        // for example, target 600 and current 540 give now + 60,000 ms.
        occupyTargetTime = (buildingPB.occupyTargetTime - buildingPB.occupyCurTime) * 1000 + Game.GetServerTimeMilliseconds();
        beanXuanShiTime = buildingPB.occupyTargetTime;
    }

    /// <summary>
    /// 设置默认建筑点
    /// </summary>
    public void SetDefault()
    {
        // Notifies the current owner, then clears the owner and role, so OnUpdate stops counting.
        isDefault = true;
        BattleAllianceBean bBean = dfBean.Find(allianceId);
        if (bBean != null)
        {
            bBean.SetOccupyBuildBean(this, true);
        }
        allianceId = 0;
        roleId = 0;
    }
    /// <summary>
    /// 倒计时更新
    /// </summary>
    public void OnUpdate()
    {
        // Counting runs only for an owned building that has had a server update; occupyTime grows
        // by frame time in seconds.
        if (allianceId == 0)
        {
            return;
        }
        if (occupyCurTime != 0)
        {
            occupyTime += Time.deltaTime;
        }
    }
    
    /// <summary>
    /// 获取建筑宣示状态
    /// </summary>
    /// <returns></returns>
    public bool GetXuanShi()
    {
        // Type 300 never reports this state.
        return (rowXuanShiTime == beanXuanShiTime) && (buildingType != 300);
    }

    /// <summary>
    /// 是否传送圈内
    /// </summary>
    /// <param name="tempLandPoint"></param>
    /// <param name="transferDis"></param>
    /// <returns></returns>
    public bool ContainPoint(WorldUnit tempLandPoint,int transferDis)
    {
        // The point is converted from land to unit coordinates and compared against viewUnit. The
        // distance is the sum of absolute offsets, the square root of a square being the absolute
        // value, and it must be strictly below transferDis. For example, transferDis 3 becomes 4
        // and a positive x offset grows by one, so offset (2,1) gives 3+1 = 4, which is not
        // inside.
        tempLandPoint = World.TransformLandToUnit(tempLandPoint.x, tempLandPoint.y);
        int x = tempLandPoint.x - viewUnit.x;
        int y = tempLandPoint.y - viewUnit.y;
        if (transferDis % 2 == 1)
        {
            transferDis++;
            if (x>0)
            {
                x++;
            }
        }
        int xx = (int)Math.Sqrt(Math.Pow(x, 2));
        int yy = (int)Math.Sqrt(Math.Pow(y, 2));
        int alldis = xx + yy;
        if (alldis < transferDis)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获取建筑Id
    /// </summary>
    /// <returns></returns>
    public int GetBuildId()
    {
        return buildingId;
    }
    /// <summary>
    /// 获取传送状态
    /// </summary>
    /// <returns></returns>
    public bool GetFreeTransfer()
    {
        // Free transfer requires the player's alliance to own the building, GetXuanShi to be false
        // and no transfer used yet.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo!=null)
        {
            return !GetXuanShi() && Game.AlliancesMgr.AllianceInfo.id == allianceId && transferState==false; 
        }
        return false;
    }
    /// <summary>
    /// 获取每分钟联盟积分产量
    /// </summary>
    /// <returns></returns>
    public int ProductionIntergal(long serverTime)
    {
        // Pays perMinAlliancePoint once more than a minute has passed since the stamp, and moves
        // the stamp to serverTime; otherwise returns 0. For example, with the stamp at 0, a call
        // at 60,000 pays nothing, while one at 60,001 pays.
        if (serverTime - occupyTimeStamp > oneMinute)
        {
            this.occupyTimeStamp = serverTime;
            return perMinAlliancePoint;
        }
        return 0;
    }
    /// <summary>
    /// 获取积分速度
    /// </summary>
    /// <returns></returns>
    public int GetAllianceIntergalSpeed()
    {
        return perMinAlliancePoint;
    }
    /// <summary>
    /// 获取位置
    /// </summary>
    /// <returns></returns>
    public WorldUnit GetLandUnit()
    {
        return landPoint;
    }
    /// <summary>
    /// 获取建筑Excel信息
    /// </summary>
    /// <returns></returns>
    public ExlRow GetBuildingRow()
    {
        return buildingInfo;
    }
    /// <summary>
    /// 获取建筑类型
    /// </summary>
    /// <returns></returns>
    public int GetBuildType()
    {
        return buildingType;
    }
    /// <summary>
    /// 是否是第一次占领的
    /// </summary>
    /// <returns></returns>
    public bool IsFirstOccupy()
    {
        // True only when the server's isOccupyed flag is 1.
        return isOccupyed==1;
    }
    /// <summary>
    /// 获取可以占领建筑的时间
    /// </summary>
    /// <returns></returns>
    public Int64 GetTartgetOpenTime()
    {
        return interactiveTime;
    }
    /// <summary>
    /// 获取占领结束时间
    /// </summary>
    /// <returns></returns>
    public Int64 GetOccupyCDTime()
    {
        return occupyTargetTime;
    }
    /// <summary>
    /// 获取首次占领建筑奖励积分
    /// </summary>
    /// <returns></returns>
    public int GetFirstIntergal()
    {
        return firstIntergal;
    }
    /// <summary>
    /// 获取建筑名称
    /// </summary>
    /// <returns></returns>
    public string GetBuildName()
    {
        return buildName;
    }
    /// <summary>
    /// 是否是默认
    /// </summary>
    /// <returns></returns>
    public bool GetDefault()
    {
        return isDefault;
    }
    /// <summary>
    /// 获取建筑颜色
    /// </summary>
    /// <returns></returns>
    public Color GetBuildColor(LeagueColorType type)
    {
        // The color is decided by the parent field for this building and the requested type.
        return dfBean.GetBuildColor(this,type);
    }

    public long GetAllianceId()
    {
        return allianceId;
    }
}
