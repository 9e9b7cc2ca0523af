/*
 * Root of the strategy window. Awake adds the small common title and keeps its close button. Init
 * rebuilds the list, resets the detail pane and can open one entry. Start calls Init with
 * defaults. With isMainTo true, closing goes to the More panel; otherwise the next panel is
 * cleared.
 */
using UnityEngine;

public class StrategyUI : MonoBehaviour {

    public StrategyItemMgr strategyItemMgr;
    public StrategyDetailsMgr strategyDetailsMgr;

    private UICloseButton closeButton;

    void Awake()
    {
        GameObject titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true) as GameObject;
        GameObject titleObj = NGUITools.AddChild(gameObject, titlePrefab);
        titleObj.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3701), 0);
        closeButton = titleObj.GetComponentInChildren<UICloseButton>();
       
    }

    void Start()
    {
		Init ();
    }

    public void Init(int strategyId=0,bool isMainTo=false)
    {
        if (isMainTo)
        {
            if (closeButton != null)
            {
                closeButton.NextPanel = "Prefabs/More/MorePanel";
            }
        }
        else
        {
            if (closeButton != null)
            {
                closeButton.NextPanel = string.Empty;
            }
        }
        strategyItemMgr.Init(strategyId);
        // The details Init shows the placeholder, so ShowTheDetail must come after it to replace
        // the placeholder with the chosen entry.
        strategyDetailsMgr.Init();
        if (strategyId != 0) strategyDetailsMgr.ShowTheDetail(strategyId, ExlField_StrategyId.GetStrategyName(strategyId));
    }
}
