/*
 * Fills an aircraft info panel from a table row: a translated attack-type description, a grid of
 * enemy and friendly target cells, and a stacked list of buff entries. Init must get a non-null
 * row. It stores the plane info and draws the attack area, then runs SetBuff. SetBuff hides every
 * pooled buff object, then takes them back one at a time through GetFreeBufferItem. That method
 * reparents each object under the attack or add column and bumps that column's counter, which
 * SetBuff then reads to place the object. AirRemakeClick passes the stored item, row and flag on
 * to the remake window.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirInfo : ComponentBase
{

    public UILabel PlaneAtkAreaLabel;

    private net_pb.PBPlaneInfo curPlaneInfo;

    private ExlRow AirInfo_Row;

    public GameObject AtkAreaParent;

    public GameObject AtkBufferParent;

    public GameObject AddBufferParent;

    private net_pb.PBItem airItem;

    /// <summary>
    /// Pool of buff item instances that is kept across Init calls. An inactive entry counts as free
    /// for reuse.
    /// </summary>
    List<GameObject> BuffetItemList = new List<GameObject>();

    private bool IsOnAC;

    private List<int> qualitylist = new List<int>();

    GameObject BufferItem;

    /// <summary>
    /// These count the items placed in each column during the current SetBuff. GetFreeBufferItem
    /// increments them before SetBuff computes a position, so the first item gets a count of 1 and
    /// y 0, and the second gets y -50.
    /// </summary>
    private int AtkBufferNum=0;
    private int AddBufferNum = 0;

    private void OnEnable()
    {
        // The handler is removed in OnDisable with an equal delegate, so it is subscribed only
        // while the component is enabled.
        Singleton<Game>.Instance.QueueTimeFinish += new Game.OnQueueTimeFinish(QueueFinish);
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= new Game.OnQueueTimeFinish(QueueFinish);
    }

    private void QueueFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_FORGING)
        {

        }
    }

    public void Init(net_pb.PBItem airItem, net_pb.PBPlaneInfo planeinfo, ExlRow row, bool IsOnAC = false)
    {
        this.IsOnAC = IsOnAC;
        // A null row returns early. The stored row, item and visuals stay as they were, but IsOnAC
        // has already been updated.
        if (null == row)
        {
            return;
        }
        this.curPlaneInfo = planeinfo;
        int type = (int)row.GetRowField(ExlField_AirPlane.AttackWay);
        ExlRow atkrow = ExlDataMgr.AttackType.GetRowById(type);
        string PlaneAtkArea = ExlDataMgr.GetTranslation(atkrow.GetRowField(ExlField_AttackType.Info).ToString());
        PlaneAtkAreaLabel.text = PlaneAtkArea;
        AttackAreaShow((int)row.GetRowField(ExlField_AirPlane.AttackWay));
        AirInfo_Row = row;
        // SetBuff reads AirInfo_Row, so the row must be assigned before this call.
        SetBuff();
        this.airItem = airItem;
    }

    private void SetBuff()
    {
        foreach (GameObject item in BuffetItemList)
        {
            item.SetActive(false);
        }
        AtkBufferNum = 0;
        AddBufferNum = 0;

        // The three comma lists are parallel by index, and the activate list sets the loop count.
        // For Buff_DataID "101,102", Buff_Activate "1,0" and Buff_Quality "0,3", entry 101 is
        // shown active with quality 0, and entry 102 is shown inactive with quality 3 and name
        // mode 3.
        string Buffers = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_DataID).ToString();
        string[] buffer = Buffers.Split(',');
        string activates = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_Activate).ToString();
        string[] activate = activates.Split(',');
        string qualitys = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_Quality).ToString();
        string[] quality = qualitys.Split(',');

        for (int i = 0; i < activate.Length; i++)
        {
            if (int.Parse(activate[i]) == 1)
            {
                // A buff object value of 1 sends the entry to the attack column (type 1). Any
                // other value sends it to the add column.
                if (ExlField_BuffData.GetBufferObjById(int.Parse(buffer[i])) == 1)
                {
                    GameObject item = GetFreeBufferItem(1);
                    // The counter has already been incremented by GetFreeBufferItem, so (count -
                    // 1) is this item's zero-based slot.
                    item.transform.localPosition = new Vector3(0, 50 * (AtkBufferNum - 1) *-1, 0);
                    AirBufferItem atkbuffer = item.GetComponent<AirBufferItem>();
                    atkbuffer.InitAirBufferItem(int.Parse(buffer[i]), true, 0, false, 0);
                    atkbuffer.showName(1);
                }
                else
                {
                    GameObject item = GetFreeBufferItem(2);
                    item.transform.localPosition = new Vector3(0, 50 * (AddBufferNum - 1) * -1, 0);
                    AirBufferItem atkbuffer = item.GetComponent<AirBufferItem>();
                    atkbuffer.InitAirBufferItem(int.Parse(buffer[i]), true, 0, false, 0);
                    atkbuffer.showName(2);
                }
            }
            else
            {
                // Inactive entries pass their parsed quality and use name mode 3 in both columns.
                if (ExlField_BuffData.GetBufferObjById(int.Parse(buffer[i])) == 1)
                {
                    GameObject item = GetFreeBufferItem(1);
                    item.transform.localPosition = new Vector3(0, 50 * (AtkBufferNum - 1) * -1, 0);
                    AirBufferItem atkbuffer = item.GetComponent<AirBufferItem>();
                    atkbuffer.InitAirBufferItem(int.Parse(buffer[i]), false, int.Parse(quality[i]), false, 0);
                    atkbuffer.showName(3);
                }
                else
                {
                    GameObject item = GetFreeBufferItem(2);
                    item.transform.localPosition = new Vector3(0, 50 * (AddBufferNum - 1) * -1, 0);
                    AirBufferItem atkbuffer = item.GetComponent<AirBufferItem>();
                    atkbuffer.InitAirBufferItem(int.Parse(buffer[i]), false, int.Parse(quality[i]), false, 0);
                    atkbuffer.showName(3);
                }
            }
        }
    }

    /// <summary>
    /// Reuses the first inactive pooled object, activating it and moving it under the parent for
    /// its type. If none is free, it instantiates the prefab, which is loaded once and cached in
    /// BufferItem. Type 1 means the attack column, and any other value means the add column.
    /// </summary>
    GameObject GetFreeBufferItem(int type)
    {
        if (null == BufferItem)
        {
            BufferItem = GameAssetCache.LoadPrefab("Prefabs/Factory/AirBufferItem", false, true) as GameObject;
        }
        GameObject realNewObject = null;
        foreach (GameObject item in BuffetItemList)
        {
            if (!item.activeSelf)
            {
                item.SetActive(true);
                if (type == 1)
                {
                    item.transform.parent = AtkBufferParent.transform;
                    AtkBufferNum++;
                }
                else
                {
                    item.transform.parent = AddBufferParent.transform;
                    AddBufferNum++;
                }
                return item;
            }
        }
        if (type == 1)
        {
            realNewObject = NGUITools.AddChild(AtkBufferParent, BufferItem);
            AtkBufferNum++;
        }
        else
        {
            realNewObject = NGUITools.AddChild(AddBufferParent, BufferItem);
            AddBufferNum++;
        }
        // Only new instances are added, so the pool grows to the largest number of buffs shown so
        // far.
        BuffetItemList.Add(realNewObject);
        return realNewObject;
    }

    public void GetqualityIcon(int quality)
    {
        qualitylist.Add(quality);
    }


    /// <summary>
    /// Orders in descending order: QualitySort(5, 3) returns -1, so 5 sorts before 3.
    /// </summary>
    private int QualitySort(int x, int y)
    {
        if (x > y)
        {
            return -1;
        }
        else if (x < y)
        {
            return 1;
        }
        return 0;
    }

    GameObject attackAreaGridPre;

    private void AttackAreaShow(int typeId)
    {
        // Removes the cells from any earlier call before drawing, since Init can run again on the
        // same panel.
        NGUITools.ClearChildren(AtkAreaParent.transform, false);
        ExlRow row = ExlDataMgr.AttackType.GetRowById(typeId);
        if (null != row)
        {
            // An Eff field of "-1" turns off drawing for that side.
            if (row.GetRowField(ExlField_AttackType.Enemy_Eff).ToString() != "-1")
            {
                // The Show field holds semicolon-separated "x,y" cell pairs. Each cell is placed
                // at (78*(x-1), -34*y), so "1,1;2,1" gives cells at (0,-34) and (78,-34).
                string[] enemyMap = row.GetRowField(ExlField_AttackType.Enemy_Show).ToString().Split(';');
                for (int n = 0, count = enemyMap.Length; n < count; n++)
                {
                    string[] onemap = enemyMap[n].Split(',');
                    int cellid_x = int.Parse(onemap[0]);
                    int cellid_y = int.Parse(onemap[1]);
                    if (null == attackAreaGridPre)
                    {
                        attackAreaGridPre = GameAssetCache.LoadPrefab("Prefabs/Factory/AttackAreaGrid", false, true) as GameObject;
                    }
                    GameObject gb = NGUITools.AddChild(AtkAreaParent, attackAreaGridPre);
                    gb.GetComponent<UISprite>().spriteName = "TY_bushu_dongji";
                    gb.GetComponent<UISprite>().MakePixelPerfect();
                    gb.name = "EnemyGrid" + n;
                    gb.transform.localPosition = new Vector3(78 * (cellid_x - 1), -34 * (cellid_y), 0);
                }
            }

            // Friendly cells use the same prefab and parent as enemy cells but a different sprite,
            // so both sets overlay one grid.
            if (row.GetRowField(ExlField_AttackType.Friend_Eff).ToString() != "-1")
            {
                string[] friendMap = row.GetRowField(ExlField_AttackType.Friend_Show).ToString().Split(';');
                for (int m = 0, count = friendMap.Length; m < count; m++)
                {
                    string[] onemap = friendMap[m].Split(',');
                    int cellid_x = int.Parse(onemap[0]);
                    int cellid_y = int.Parse(onemap[1]);
                    if (null == attackAreaGridPre)
                    {
                        attackAreaGridPre = GameAssetCache.LoadPrefab("Prefabs/Factory/AttackAreaGrid", false, true) as GameObject;
                    }
                    GameObject gb = NGUITools.AddChild(AtkAreaParent, attackAreaGridPre);
                    gb.GetComponent<UISprite>().spriteName = "TY_bushu_zhiliao";
                    gb.GetComponent<UISprite>().MakePixelPerfect();
                    gb.name = "FriendGrid" + m;
                    gb.transform.localPosition = new Vector3(78 * (cellid_x - 1), -34 * (cellid_y), 0);
                }
            }
        }
    }

    public void OnClickAsk()
    {
    }

    public void AirRemakeClick()
    {
        // The cast assumes the opened window is an AirRemakeUI. The item and row passed on are the
        // ones stored by the last Init that had a non-null row.
        ComponentBase com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirRemakeUI");
        AirRemakeUI remake=(AirRemakeUI)com;
        remake.InitAirRemakeUI(airItem, AirInfo_Row, IsOnAC);
    }
}
