/*
 * Registers itself with CVBaseUI on Awake. On its first Start it adds four instances of the
 * CVResearchList prefab under CVResearchListParent and lets the parent's UIWrapContent reorder
 * them.
 */
using UnityEngine;

public class ResearchPanel : MonoBehaviour
{
	public GameObject CVResearchPanel;	
	
	public GameObject CVResearchListParent;

	public GameObject CVResearchListPre;
    /// <summary>
    /// Set after the first CreateChild so that a later Start call does not build the children
    /// again.
    /// </summary>
    bool isFirst = false;
    private void Awake()
    {
        CVBaseUI.Instane.SetCVResearchInfo(this);
    }
    private void Start()
    {
        if (!this.isFirst)
        {
            this.CreateChild();
            isFirst = true;

        }
    }
    void CreateChild()
    {
        if (this.CVResearchListPre == null)
        {
            this.CVResearchListPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVResearchList", false, true,true,null);
        }
        // The parent receives four item objects, which are what the wrap content recycles across
        // every row.
        for (int i = 0; i < 4; i++)
        {
            ExtendTransformTools.GetOrCreateChild(this.CVResearchListParent.transform, i, this.CVResearchListPre);
        }
        this.CVResearchListParent.GetComponent<UIWrapContent>().SortBasedOnScrollMovement();
    }
}
