/*
 * Fills a resource info panel for a resource type and level from the RescouseInfo and Material
 * tables. The panel shows a footer text, three description lines, and three material names and
 * icons.
 */
using UnityEngine;

public class RescouseInfoUI : ComponentBase
{
    public UILabel DownInfo;
    public UITexture Icon1;
    public UITexture Icon2;
    public UITexture Icon3;
    public UILabel Name1;
    public UILabel Name2;
    public UILabel Name3;
    public UILabel Des1;
    public UILabel Des2;
    public UILabel Des3;
    void Start () {
	
	}
	
	void Update () {
	
	}

    public void InitRescouse(int type,int level,string downinfotext)
    {
        DownInfo.text = downinfotext;
        // Scans the rows for the first one matching both type and level; with no match, every
        // label except the footer keeps its earlier value.
        for (int i = 0; i < ExlDataMgr.RescouseInfo.GetRowCount(); i++ )
        {
            ExlRow row = ExlDataMgr.RescouseInfo.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_ResourceInfo.ResourceID) == type &&
                    (int)row.GetRowField(ExlField_ResourceInfo.ResourceLevel) == level)
                {
                    // Descriptions are shown as stored, while material names pass through the
                    // translation lookup.
                    Des1.text = row.GetRowField(ExlField_ResourceInfo.Describe_1).ToString();
                    Des2.text = row.GetRowField(ExlField_ResourceInfo.Describe_2).ToString();
                    Des3.text = row.GetRowField(ExlField_ResourceInfo.Describe_3).ToString();

                    int id1 = (int)row.GetRowField(ExlField_ResourceInfo.MaterialID_1);
                    int id2 = (int)row.GetRowField(ExlField_ResourceInfo.MaterialID_2);
                    int id3 = (int)row.GetRowField(ExlField_ResourceInfo.MaterialID_3);
                    setIconAndName(id1, Name1, Icon1);
                    setIconAndName(id2, Name2, Icon2);
                    setIconAndName(id3, Name3, Icon3);
                    return;
                }
            }
        }
    }

    private void setIconAndName(int id, UILabel Name, UITexture icon)
    {
        // The scan does not stop at a match, so with duplicate ids the last row wins. An id with
        // no row leaves the slot unchanged.
        for (int i = 0; i < ExlDataMgr.Material.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Material.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_Material.MaterialID) == id )
                {
                    Name.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Material.Name).ToString());
                    string path = row.GetRowField(ExlField_Material.Res).ToString();
                    icon.mainTexture = GameAssetCache.LoadTexture(path, true, true, true, true, true, null, null);
                }
            }
        }
    }
}
