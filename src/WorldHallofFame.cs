/*
 * Shows the occupation record list for a wonder, one row per record. WorldHallofFamePanel.Init
 * sets the title and help text, then opens a loading indicator and requests the records for
 * wonderId. While the panel is enabled, the records event calls RefreshList. RefreshList closes
 * the loading indicator, clears the old rows and adds a WorldHallofFameList row for each non-null
 * record in the manager. The help button shows the text stored by Init.
 */
using net_pb;
using UnityEngine;

public class WorldHallofFameList : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel TimeLabel;

    public void Init(S2CWonderOccupyRecord record)
    {
        // A non-empty tag is put before the role name in parentheses; tag ABC with role Hero shows
        // "(ABC)Hero".
        NameLabel.text = string.IsNullOrEmpty(record.allianceTag)
            ? record.roleName
            : "(" + record.allianceTag + ")" + record.roleName;
        TimeLabel.text = DateTimeExtend.ToTimeFormatString(record.occupyTime, 3);
    }
}

public class WorldHallofFamePanel : ComponentBase
{
    public UILabel TitleLabel;
    public UILabel InfoLabel;
    public UITable TableParent;

    private GameObject childPrefab;
    private string helpDesStr = string.Empty;

    void OnEnable()
    {
        Singleton<Game>.Instance.OccupyRecordListEvent += RefreshList;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OccupyRecordListEvent -= RefreshList;
    }	

    void RefreshList()
    {
        LittleLoading.Close();
        // Old rows are removed before rebuilding, so repeated replies do not add duplicate rows.
        NGUITools.ClearChildren(TableParent.transform, false);
        if (childPrefab == null)
        {
            childPrefab = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldHallofFameList") as GameObject;
        }
        for (int i = 0; i < Game.MiracleMgr.WonderOccupyRecords.Count; i++)
        {
            if (Game.MiracleMgr.WonderOccupyRecords[i] != null)
            {
                GameObject child = NGUITools.AddChild(TableParent.gameObject, childPrefab);
                var childctrl = child.GetComponent<WorldHallofFameList>();
                childctrl.Init(Game.MiracleMgr.WonderOccupyRecords[i]);
            }
        }
        TableParent.Reposition();
    }
    public void Init(int type = 0,int wonderId = 0,string tisp = "")
    {
        // Type 1 reads the wonder's name and info text from the building table. Type 0 uses fixed
        // texts. Any other type leaves the title and help text unchanged.
        if (type == 1)
        {
            TitleLabel.text = ExlDataMgr.GetTranslation(ExlField_WorldBuilding.GetBuildingNameById(wonderId));
            helpDesStr = ExlDataMgr.GetText(ExlField_WorldBuilding.GetBuildingInfoTextIdById(wonderId));
        }
        else if (type == 0)
        {
            TitleLabel.text = ExlDataMgr.GetText(3914);
            helpDesStr = ExlDataMgr.GetText(2002065);
        }
        // An empty tisp keeps the label's current text.
        if (!string.IsNullOrEmpty(tisp))
        {
            InfoLabel.text = tisp;
        }
        LittleLoading.Open(20.0f);
        GameSendMsg.RequestWonderOccupyRecord(wonderId);
    }

    public void OnClickHelpBtn()
    {
        DesTipMgr.OnenTip(string.Empty, helpDesStr, TitleLabel.gameObject, new Vector3(-35, -95, 0), false, true);
    }
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
