/*
 * Draws one row of the bookmark list from a server bookmark record and acts on that row. Init
 * keeps the record and shows its name and underlined view coordinates. It also picks an icon by
 * bookmark type. OnGoto and OnEdit both turn the stored view coordinates back into unit
 * coordinates, for camera movement or for the edit dialog.
 */
using net_pb;
using UnityEngine;

public class WorldCollectItemUI : MonoBehaviour
{
    public UILabel Name;
    public UILabel Position;
    public UITexture Icon;
    int id;

    GameObject parent;
    S2CBookMarkInfo data;

    public void Init(S2CBookMarkInfo info)
    {
        data = info;
        Name.text = info.name;
        Position.text = ": [u] X:" + info.point.x + " Y:" + info.point.y + "[/u]";
        id = info.id;
        // A type that matches none of the three branches loads the bare folder path.
        string path = "Textures/NewCommonIcons/";
        if (info.type == (int)BookMarkType.FavancireTyep)
        {
            path += "SJ-favorite";
        }
        else if(info.type == (int)BookMarkType.FriendlyType)
        {
            path += "SJ-friendly";
        }
        else if (info.type == (int)BookMarkType.HostileType)
        {
            path += "SJ-enemy";
        }
        Icon.mainTexture = GameAssetCache.LoadTexture(path);
        Icon.MakePixelPerfect();

    }

    public void OnDelete()
    {
        GameSendMsg.C2SBookMarkDelete(data.id);
    }

    public void OnGoto()
    {
        // Moving is blocked while cross-server or while joined to a league match; each case only
        // shows its own message.
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            Game.LeagueMatchMgr.ErrorTip(1);
            return;
        }

        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUnit world = World.TransformViewUnitToUnit(data.point.x, data.point.y);
        World.Instance.GotoPositionByUnit(world.x,world.y);
        WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
        // The land data, or its land object, may be absent at that cell, so the blink runs only
        // when both exist.
        if (World.Instance.GetWorldLandData(world.x, world.y)!=null &&                     
            World.Instance.GetWorldLandData(world.x, world.y).worldLandObj!=null)
        {
            World.Instance.GetWorldLandData(world.x, world.y).worldLandObj.SetBlinkEffect(world.x, world.y);
        }
    }

    public void OnEdit()
    {
        ComponentBase worldCollectEUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldCollectEditUI");
        WorldCollectEditUI worldCollectEdit = (WorldCollectEditUI)worldCollectEUI;
        // Unit coordinates are passed because WorldCollectEditUI.Init converts them back to view
        // coordinates itself.
        WorldUnit world = World.TransformViewUnitToUnit(data.point.x, data.point.y);
        worldCollectEdit.Init(world.x, world.y, data.name,id);

    }

}
