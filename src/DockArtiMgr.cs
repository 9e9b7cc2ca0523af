/*
 * Declares an empty DockArtiMgr and RoleCVEquipment, a data holder for one equipped item, its
 * skill effects and its cooldown start and end.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 船坞中人物系统
/// </summary>
public class DockArtiMgr
{
    
}
public class RoleCVEquipment
{
    public int produceId;
    public int pos;
    public int itemId;
    public List<PBRoleAircraftCVEquipSkillEffect> skillEffects;// 技能效果集合
    public int category;
    public int cdStart;
    public int cdEnd;
}
