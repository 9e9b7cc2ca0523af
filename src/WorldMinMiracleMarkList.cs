/*
 * One entry in a list of marked locations, showing a name, a clickable coordinate, and two markers
 * for the select and attack marks. Players with rank above 3 can send a mark request for it.
 * Markers are set from the alliance's stored mark state on Init, then follow server events while
 * the object is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMinMiracleMarkList : MonoBehaviour
{
    public GameObject SelectMarkSpr;
    public GameObject AttackMarkSpr;
    public UILabel NameLabel;
    public UILabel PositionLabel;
    public GameObject MarkBtn;
    private int worldUnitX = 0;
    private int worldUnitY = 0;
    /// <summary>
    /// Identifies the entry: the panel compares it when hiding entries, and mark events compare it
    /// to decide which markers to show.
    /// </summary>
    private int curWonderId = 0;

    public int CurWonderId
    {
        get { return curWonderId; }
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.S2CMarkStateEvent += MarkStateUpdate;
        Singleton<Game>.Instance.S2CMarkStateInitEvent += MarkStateInit;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CMarkStateEvent -= MarkStateUpdate;
        Singleton<Game>.Instance.S2CMarkStateInitEvent -= MarkStateInit;
    }

    public void Init(net_pb.S2CMinWonderInfo wonderInfo)
    {
        curWonderId = wonderInfo.wonderId;
        NameLabel.text = ExlField_WorldBuilding.GetBuildingNameById(wonderInfo.wonderId);
        // Coordinates are converted to view units for display, and converted back in
        // OnClickPosition before jumping to the position.
        WorldUnit unitInfo = World.TransformLandToViewUnit(wonderInfo.wonderPoint.x, wonderInfo.wonderPoint.y);
        worldUnitX = unitInfo.x;
        worldUnitY = unitInfo.y;
        PositionLabel.text = "[u]X:" + worldUnitX + "  Y:" + worldUnitY + "[/u]";
        AttackMarkSpr.SetActive(false);
        SelectMarkSpr.SetActive(false);
        // Only rank above 3 sees the button, and OnClickMarkBtn repeats the same check.
        if (Game.AlliancesMgr.SelfRank > 3)
            MarkBtn.SetActive(true);
        else
            MarkBtn.SetActive(false);

        MarkStateInit();

    }

    public void OnClickPosition()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        var mViewSceneTypes = new List<int>();
        mViewSceneTypes.Add(1);
        mViewSceneTypes.Add(0);
        WorldUIMain.Instance.OnSceneChange(mViewSceneTypes, true);
        WorldUnit mapUnitInfo = World.TransformViewUnitToUnit(worldUnitX, worldUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(mapUnitInfo.x, mapUnitInfo.y);
    }

    public void OnClickMarkBtn()
    {
        if (Game.AlliancesMgr.SelfRank > 3)
        {
            // Opens the loading indicator before sending the request for this entry's id.
            LittleLoading.Open(20f);
            GameSendMsg.SendSelectMarkState(curWonderId);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120002);
        }
    }


    private void MarkStateInit()
    {
        // Only turns markers on; Init turns both off first, so stale markers do not carry over.
        if (Game.AlliancesMgr.MarkState != null && Game.AlliancesMgr.MarkState.attackId == curWonderId)
        {
            AttackMarkSpr.SetActive(true);
        }
        if (Game.AlliancesMgr.MarkState != null && Game.AlliancesMgr.MarkState.selectId == curWonderId)
        {
            SelectMarkSpr.SetActive(true);
        }
    }

    void MarkStateUpdate(int typeId, int valueId)
    {
        // Type 1 moves the select marker and type 2 the attack marker. Each event hides the
        // marker, then shows it only on the entry whose id matches.
        if (typeId == 1)
        {
            SelectMarkSpr.SetActive(false);
            if (curWonderId == valueId)
            {
                SelectMarkSpr.SetActive(true);
            }
        }
        else if (typeId == 2)
        {
            AttackMarkSpr.SetActive(false);
            if (curWonderId == valueId)
            {
                AttackMarkSpr.SetActive(true);
            }
        }
    }



}
