/*
 * Data holder for one plane evolution entry: target plane, prices, cost item and count, level and
 * limit requirements, and display texts; it has no behaviour.
 */
using UnityEngine;
using net_pb;
/// <summary>
/// PlanEvolution【飞机进化信息类】
/// </summary>
public class PlaneEvolutionItem {
    public int Id;
    public int PlaneId;
    public string STitle;
    public int price;
    public string Itemprice;
    public int CostItem;
    public int CostItemCount;
    public int needid;
    public int needlv;
    public string limintgroup;
    public int limitnum;
    public string Slogan;
    public string Acquire;
    public int IfReplenish;
    public int GoldNum;
    public string BuyNum;
}
