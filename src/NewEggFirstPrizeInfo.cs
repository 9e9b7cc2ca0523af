/*
 * Shows one gacha pool's top prize: its item name, count and star row, plus an icon, texture or 3D
 * model chosen by item type. It also shows a marker once the library reports a first-prize draw,
 * and a countdown to the pool's start or end. InitNewEgg must run before anything shows; until
 * then Update hides the countdown and GetEgg does nothing. Start subscribes GetEgg to the
 * game-wide egg event and OnDestroy unsubscribes it, so the marker follows each draw while the
 * object lives. Clicking passes the prize item to the resupply manager.
 */
using net_pb;
using UnityEngine;

public class NewEggFirstPrizeInfo : MonoBehaviour
{
    //蛋池名字
    public UILabel NameLabel;
    //头奖数量
    public UILabel NumLabel;
    //已经抽到
    public GameObject IsGetObj;
    //倒计时
    public UILabel CdLabel;
    //头奖图片
    public GameObject IconTex;
    //头奖图片
    public UITexture TCIconTex;
    public UITexture EquipItemIcon;
    public UITexture FlyItem;
    public UIGrid StarGrid;
    public GameObject CVHeadObj;
    /// <summary>
    /// Loaded in Awake so it exists before InitNewEgg clones one copy per star.
    /// </summary>
    GameObject StarPre;
    private static Color redColor = new Color(1F, 0.3254902F, 0.3254902F);
    private static Color greenColor = new Color(0.60784316F, 1, 0.4862745F);
    /// <summary>
    /// Both beans stay null until InitNewEgg; Update and GetEgg test libBean before using either.
    /// </summary>
    NewEggLibraryBean libBean;
    NewEggBean eggBean;
    /// <summary>
    /// Realtime second at which the countdown next refreshes; it starts at 0, so the first Update
    /// after InitNewEgg refreshes at once.
    /// </summary>
    private float nextTime;
    /// <summary>
    /// Asset name requested for the prize icon; CallBack compares loaded names against it, ignoring
    /// case, and ignores any other asset.
    /// </summary>
    private string iconStr;
    /// <summary>
    /// Created lazily by TextureReplaceModel; _modelHelper is created lazily by setShipShowModel,
    /// so each holds at most one helper.
    /// </summary>
    private CreateModelHelper _shipResMgr;
    private CreateModelHelper _modelHelper;
    void Awake()
    {
        StarPre = GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr", false, true, true, null) as GameObject;
    }
    // Use this for initialization
    void Start()
    {
        Game.Instance.C2CGetEggEvent += GetEgg;
    }

    void OnDestroy()
    {
        Game.Instance.C2CGetEggEvent -= GetEgg;

    }

    /// <summary>
    /// Ignores both arguments and only re-reads the library's first-prize count, so any draw event
    /// refreshes the marker.
    /// </summary>
    private void GetEgg(int clientBoxId, net_pb.S2CExtractGashaponNew pbdata)
    {
        if (libBean != null)
        {
            // Compares before calling SetActive so the marker is only toggled when its state
            // actually changes.
            if (IsGetObj.activeSelf != (libBean.GetFirstPrizeCount() > 0))
            {
                IsGetObj.SetActive(libBean.GetFirstPrizeCount() > 0);
            }
        }

    }
    public void InitNewEgg(NewEggBean eggBean, NewEggLibraryBean libBean)
    {
        this.libBean = libBean;
        this.eggBean = eggBean;
        NameLabel.text = ExlField_Item.GetItemName(eggBean.GetItemId(), 0);
        if (IsGetObj.activeSelf != (libBean.GetFirstPrizeCount() > 0))
        {
            IsGetObj.SetActive(libBean.GetFirstPrizeCount() > 0);
        }

        iconStr = eggBean.GetFirstIconStr();
        NumLabel.text = string.Format("{0}", eggBean.GetItemNum());
        if (StarGrid != null)
        {
            // Clearing first keeps the star count equal to GetStarCount when InitNewEgg is called
            // again on the same object.
            NGUITools.ClearChildren(StarGrid.transform, false);
            for (int i = 0; i < eggBean.GetStarCount(); i++)
            {
                NGUITools.AddChild(StarGrid.gameObject, StarPre);
            }
            StarGrid.Reposition();
        }

        // Gold uses TCIconTex only when it is assigned; Gold without it falls through the chain to
        // the final branch and loads into FlyItem.
        if (eggBean.GetItemType() == (int)S2CGetOpenExtractEggNew.Enum.Gold && TCIconTex != null)
        {
            if (EquipItemIcon != null)
                EquipItemIcon.enabled = false;
            if (TCIconTex != null)
                TCIconTex.mainTexture = GameAssetCache.LoadTexture(iconStr, true, true, true, true, true, null, CallBack);

        }
        else if (eggBean.GetItemType() == (int)S2CGetOpenExtractEggNew.Enum.Soldier)
        {
            // The item's Arg1 is used as the CV data key to get the body resource for the model.
            string bodyId = ExlField_CVData.GetBodyRes(ExlField_Item.GetItemArg1(eggBean.GetItemId()));
            setShipShowModel(bodyId);
        }
        else if (eggBean.GetItemType() == (int)S2CGetOpenExtractEggNew.Enum.Equit ||
            eggBean.GetItemType() == (int)S2CGetOpenExtractEggNew.Enum.EquitMetal)
        {
            if (TCIconTex != null)
            {
                TCIconTex.enabled = false;
            }

            if (EquipItemIcon != null)
            {
                EquipItemIcon.mainTexture = GameAssetCache.LoadTexture(iconStr, true, true, true, true, true, null, CallBack);
            }
        }
        else
        {

            if (FlyItem != null)
            {
                FlyItem.mainTexture = GameAssetCache.LoadTexture(iconStr, true, true, true, true, true, null, CallBack);
            }
        }

        // Separate from the chain above, so an airplane prize also gets its FlyItem texture from
        // the final branch before its stars are added.
        if (eggBean.GetItemType() == (int)S2CGetOpenExtractEggNew.Enum.AirPlane)
        {
            int star = ExlField_AirPlane.GetPlaneStartCount(eggBean.GetItemId());
            PlaneStarsManager.AddPlanStars(star, 28, this.gameObject, new Vector2(145f, 50f), 1f, PlaneStarsManager.AlignType.Center);
        }
    }

    /// <summary>
    /// Runs when an asset finishes loading. It re-requests the icon for the same target InitNewEgg
    /// picked, using the same type rules, including Gold falling back to FlyItem without TCIconTex.
    /// Soldier has no texture target, so nothing is assigned for it.
    /// </summary>
    private void CallBack(string assetName)
    {
        if (!string.IsNullOrEmpty(assetName))
        {
            if (iconStr.ToLower() == assetName.ToLower())
            {
                int type = eggBean.GetItemType();
                UITexture target;
                if (type == (int)S2CGetOpenExtractEggNew.Enum.Gold && TCIconTex != null)
                    target = TCIconTex;
                else if (type == (int)S2CGetOpenExtractEggNew.Enum.Soldier)
                    target = null;
                else if (type == (int)S2CGetOpenExtractEggNew.Enum.Equit || type == (int)S2CGetOpenExtractEggNew.Enum.EquitMetal)
                    target = EquipItemIcon;
                else
                    target = FlyItem;
                if (target != null)
                    target.mainTexture = GameAssetCache.LoadTexture(iconStr, true, true, true, true, true, null, CallBack);
            }
        }
    }
    public void OnClick()
    {
        if (eggBean != null)
        {
            Game.ResupplyMgr.ClickItem(eggBean.GetItemId(), eggBean.GetItemNum(), this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (libBean == null)
        {
            if (CdLabel.gameObject.activeSelf)
            {
                CdLabel.gameObject.SetActive(false);
            }
            return;
        }

        // Throttles the countdown to once per real-time second, whatever the time scale.
        if (Time.realtimeSinceStartup > nextTime)
        {
            nextTime = Time.realtimeSinceStartup + 1;
            // Whole seconds until start, truncated; for example a start 90,500 ms ahead gives t =
            // 90.
            int t = (int)((libBean.GetStartTime() - Game.GetServerTimeMilliseconds()) / 1000L);
            if (t > 0)
            {
                if (CdLabel.gameObject.activeSelf != (t > 0))
                {
                    CdLabel.gameObject.SetActive(t > 0);
                }
                if (CdLabel.color != redColor)
                {
                    CdLabel.color = redColor;
                }
                CdLabel.text = string.Format(ExlDataMgr.GetText(2001043), DateTimeExtend.ToDayHourMinuteSecondString(t));
            }
            else
            {
                // Once started, t becomes whole seconds until the end; at zero or below the label
                // is hidden and its text is left unchanged.
                t = (int)((libBean.GetEndTime() - Game.GetServerTimeMilliseconds()) / 1000L);
                if (CdLabel.gameObject.activeSelf != (t > 0))
                {
                    CdLabel.gameObject.SetActive(t > 0);
                }
                if (CdLabel.color != greenColor)
                {
                    CdLabel.color = greenColor;
                }

                if (t > 0)
                {
                    CdLabel.text = string.Format("{0}{1}", ExlDataMgr.GetText(1036), DateTimeExtend.ToDayHourMinuteSecondString(t));
                }
            }
        }
    }

    /// <summary>
    /// Adds the model helper under the given object on first use, then reuses it for each later id.
    /// </summary>
    private void TextureReplaceModel(GameObject texture,string id)
    {

        if (null == _shipResMgr)
        {
            GameObject resMgrIns = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false, true, true, null) as GameObject;
            GameObject resMgrObj = NGUITools.AddChild(texture, resMgrIns);
            _shipResMgr = resMgrObj.GetComponent<CreateModelHelper>();
        }

        _shipResMgr.CreateOrRefresh(id);

    }
    /// <summary>
    /// When CVHeadObj is unassigned, no helper is created, _modelHelper stays null and no model is
    /// shown.
    /// </summary>
    private void setShipShowModel(string resId)
    {
        if (_modelHelper == null)
        {
            GameObject resMgrIns = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false, true, true, null) as GameObject;
            if (CVHeadObj != null)
            {
                GameObject resMgrObj = NGUITools.AddChild(CVHeadObj, resMgrIns);
                _modelHelper = resMgrObj.GetComponent<CreateModelHelper>();
                // The modifier on CVHeadObj is initialised only after the helper has been added
                // beneath it.
                RenderQueueModifier mf = CVHeadObj.GetComponent<RenderQueueModifier>();
                if (mf != null)
                {
                    mf.Initial();
                }
            }
        }
        if (_modelHelper != null)
        {
            _modelHelper.CreateOrRefresh(resId);
        }
    }
}
