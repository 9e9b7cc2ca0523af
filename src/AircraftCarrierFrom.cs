/*
 * Builds one star-level block: a row of star icons matching the level, a formatted title, and one
 * pooled line item per data row. Stars and line items are not destroyed here but kept in lists.
 * Init hides every pooled line before reactivating as many as it needs, so repeated calls reuse
 * the same objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class AircraftCarrierFrom : MonoBehaviour
{
    public GameObject ItemParent;
    public UILabel Title;
    public GameObject StartParent;
    /// <summary>
    /// Loaded on the first Init and kept for later calls.
    /// </summary>
    private GameObject _StarPrefab;
    private GameObject ChildItem;

    private List<GameObject> StarList = new List<GameObject>();

    private List<FromLineInfo> fromLineInfos = new List<FromLineInfo>();
    public void Init(List<ExlRow> rows, int level, bool isGreatMiracle = false)
    {
        if (_StarPrefab == null)
            _StarPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab") as GameObject;

        SetStar(level);

        Title.text = string.Format(ExlDataMgr.GetText(2001369), level);

        // Hiding every pooled line first lets GetFreeItem hand them out again. With null or empty
        // rows, the block ends up showing only its stars and title.
        for (int i = 0; i < fromLineInfos.Count; i++)
        {
            fromLineInfos[i].gameObject.SetActive(false);
        }
        if (null == rows || rows.Count <= 0)
            return;

        if (ChildItem == null)
            ChildItem = GameAssetCache.LoadPrefab("Prefabs/Miracle/AircraftCarrierFormLine") as GameObject;

        for (int i = 0; i < rows.Count; i++)
        {
            FromLineInfo temp = GetFreeItem();
            temp.gameObject.SetActive(true);
            // Only the final row gets isLastLine true; for example, with 3 rows that is index 2.
            temp.InitAircraftCarrierFrom(rows[i], i == rows.Count - 1, isGreatMiracle);
        }

        ItemParent.GetComponent<UIGrid>().Reposition();
    }

    private void SetStar(int Starlevel)
    {
        for (int i = 0; i < StarList.Count; i++)
        {
            StarList[i].SetActive(false);
        }

        // Example: with 5 pooled stars and level 3, stars 0 to 2 are turned on. With level 7, all
        // 5 are turned on and two more are added from the prefab.
        if (Starlevel <= StarList.Count)
        {
            for (int i = 0; i < Starlevel; i++)
            {
                StarList[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < StarList.Count; i++)
            {
                StarList[i].SetActive(true);
            }
            for (int i = StarList.Count; i < Starlevel; i++)
            {
                GameObject tempGameObject = NGUITools.AddChild(StartParent, _StarPrefab);
                StarList.Add(tempGameObject);
            }
        }
        StartParent.GetComponent<UIGrid>().Reposition();
    }


    /// <summary>
    /// Returns the first inactive line in list order, or else instantiates one under ItemParent.
    /// The caller activates it, and that is what marks it as taken for the next search.
    /// </summary>
    FromLineInfo GetFreeItem()
    {
        for (int i = 0; i < fromLineInfos.Count; i++)
        {
            if (fromLineInfos[i] != null && !fromLineInfos[i].gameObject.activeSelf)
            {
                return fromLineInfos[i];
            }
        }
        GameObject tempGameObject = NGUITools.AddChild(ItemParent, ChildItem);
        FromLineInfo temp = tempGameObject.GetComponent<FromLineInfo>();
        fromLineInfos.Add(temp);
        return temp;

    }

}
