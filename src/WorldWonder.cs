/*
 * Builds the world-wonder title list and fills it from the server's title response. Awake adds a
 * small title bar, OnEnable and OnDisable attach and detach the GetTitleInfo handler, and Start
 * shows a loading mask and requests titles. InitRoleTitlePanel creates one WorldWonderItem per
 * title row. S2CGetTitleInfo closes the mask, fills the header from the holder of title 1, and
 * passes each title's data to the item with the same TitleId.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class WorldWonder : ComponentBase
{
    public GameObject RoleTitleListParents;
    private GameObject RoleOtherAttrbuteObj;
    private List<GameObject> TitleList = new List<GameObject>();
    public UILabel RoleName;
    public UILabel RuleLab;
    public UITexture RoleTex;
    /// <summary>
    /// Not set in this file; the rule label shows it for the holder of title 1 rather than a value
    /// from the response.
    /// </summary>
    public string AllianceName;

    void Awake()
    {
        GameObject LargeTitle =
             (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        NGUITools.AddChild(gameObject, LargeTitle).GetComponent<CommonUITitleSmall>().
            Init(ExlDataMgr.GetText(1575),ExlField_StrategyId.GetUIToStrategyId("WorldWonderUI"),true);
    }

    void OnEnable()
    {
        Game.Instance.GetTitleInfo += S2CGetTitleInfo;
    }

    void OnDisable()
    {
        Game.Instance.GetTitleInfo -= S2CGetTitleInfo;
    }

    // Use this for initialization
    void Start()
    {
        LittleLoading.Open();
        GameSendMsg.C2SGetTitles();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitRoleTitlePanel(GameObject attrbuteObj)
    {
        RoleOtherAttrbuteObj = attrbuteObj;
        if (TitleList.Count > 0) TitleList = new List<GameObject>();
        var obj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldWonderItem");
        // The bound is inclusive and null rows are skipped, so only rows that exist produce items.
        for (int i = 0; i <= ExlDataMgr.Title.GetRowCount(); i++)
        {
            var exlRow = ExlDataMgr.Title.GetRowByIndex(i);
            if (exlRow != null)
            {
                var _Obj = NGUITools.AddChild(RoleTitleListParents, obj);
                TitleList.Add(_Obj);

                int TitleId = (int)exlRow.GetRowField(ExlField_Title.TitleID);
                // Each item forwards drags to the scroll view on the list parent's parent, so
                // dragging on an item scrolls the list.
                _Obj.GetComponent<UIDragScrollView>().scrollView = RoleTitleListParents.transform.parent.GetComponent<UIScrollView>();
                WorldWonderItem CRPTitleComponent = _Obj.GetComponent<WorldWonderItem>();
                CRPTitleComponent.InitTitlePanelList(TitleId);
            }
        }
        RoleTitleListParents.GetComponent<UITable>().RepositionLate();
        RoleTitleListParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    void S2CGetTitleInfo(S2CTitles titleInfo)
    {
        LittleLoading.Close();

        // These placeholders stay when the response has no title 1 entry.
        RoleName.text = "--";
        RuleLab.text = ExlDataMgr.GetText(1580) + "--";
        foreach (var tInfo in titleInfo.titles)
        {
            if (tInfo.title == 1)
            {
                RoleName.text = "(" + tInfo.allianceTag + ")" + tInfo.roleName;
                RuleLab.text = ExlDataMgr.GetText(1580) + AllianceName;
                string iconPic = "Textures/HeadIcons/" + tInfo.avatar;
                RoleTex.mainTexture = GameAssetCache.LoadTexture(iconPic);
                GameDebug.Log("===WorldWonder =tInfo.avatarCustom===" + tInfo.avatarCustom);
                // The local head icon is set first, then the head image manager gets the custom
                // avatar value for the same texture.
                Game.HeadImageDownAndLoadMgr.SetImage(RoleTex, iconPic, tInfo.avatarCustom);
            }

            // Items exist only if InitRoleTitlePanel ran before the response arrived; titles with
            // no matching item are ignored.
            foreach (var obj in TitleList)
            {
               var Titlid = obj.GetComponent<WorldWonderItem>().TitleId;
                if (tInfo.title == Titlid)
                {
                    obj.GetComponent<WorldWonderItem>().InitTitleChange(tInfo);
                }
            }
        }
    }

    void OnInformation()
    {
        CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText(1577), ExlDataMgr.GetText(1064));
    }
}
