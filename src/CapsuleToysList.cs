/*
 * Shows one prize slot of the capsule machine. Init takes a PBGashapon and stores its egg, order
 * and item ids. It then sets the count text, picks an icon and its size by item group, and sets
 * scale and background colours from the egg item config row. While enabled, the slot listens to
 * the open-capsule server event. When an entry with the same egg and order id arrives, it
 * refreshes the count, plays a short particle burst and hides itself once the count reaches zero.
 * OnClickList opens a plane window, the CVDesPanel window or an item tooltip, chosen by the same
 * item group.
 */
using UnityEngine;
using net_pb;

public class CapsuleToysList : MonoBehaviour
{
    public const float ItemIconWidth = 75.0f;
    public const float ItemIconheight = 75.0f;
    public UITexture ItemIcon;                //物品图片

    public UILabel CountLab;                        //出现次数

    public UISprite BgSpr;
    public UISprite BgDiSpr;                        //品质背景

    public ParticleSystem ParticleObj;


    /// <summary>
    /// Ids copied from the last PBGashapon given to Init. refreshItemNun matches incoming entries
    /// on egg and order id, and OnClickList uses the item id, with 0 meaning Init has not filled
    /// it.
    /// </summary>
    private int curEggId;
    private int curOrderId;
    private int curItemId;

    /// <summary>
    /// Resource name of the icon being shown, kept so DownLoadAssetCallback can tell whether a
    /// finished download belongs to this slot's current icon.
    /// </summary>
    private string _CurrItemIcon;

    /// <summary>
    /// When false, server updates are ignored and the slot keeps the count Init gave it.
    /// </summary>
    public bool isRefreshNum = true;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a hidden slot gets no updates until it
    /// is enabled again, including one hidden because its count hit zero.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.OnS2COpenCapsuleToysEvent += refreshItemNun;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2COpenCapsuleToysEvent -= refreshItemNun;
    }

    void refreshItemNun(S2CExtractGashapon info)
    {
        if (!isRefreshNum)
        {
            return;
        }
        // Only the first entry with a matching egg and order id is applied; the break below ends
        // the scan.
        for (int i = 0; i < info.gashaponList.Count; i++)
        {
            if (info.gashaponList[i].eggId == curEggId && info.gashaponList[i].orderId == curOrderId)
            {
                CountLab.text = info.gashaponList[i].itemNum + string.Empty;
                if (!ParticleObj.gameObject.activeSelf)
                {
                    ParticleObj.gameObject.SetActive(true);
                }
                if (!ParticleObj.isPlaying)
                {
                    ParticleObj.Play();
                }
                // Invoke finds the method by its name string, so renaming setParticleUnActivite
                // breaks this without a compile error; the particle object is switched off 1.5 s
                // later.
                Invoke("setParticleUnActivite", 1.5f);
                // Deactivating the slot also unsubscribes it through OnDisable and leaves it free
                // for CapsuleToysPanel.GetFreeList to reuse.
                if (info.gashaponList[i].itemNum <= 0)
                {
                    gameObject.SetActive(false);
                }
                break;
            }
        }
    }

    private void setParticleUnActivite()
    {
        ParticleObj.gameObject.SetActive(false);
    }

    public void Init(PBGashapon capsuleToys) 
    {
        // A null argument leaves every id, label and colour from the previous Init in place.
        if (capsuleToys == null)
        {
            return;
        }

        curEggId = capsuleToys.eggId;
        curOrderId = capsuleToys.orderId;
        curItemId = capsuleToys.itemId;

        CountLab.text = capsuleToys.itemNum + string.Empty;

        // A count of zero or less hides the icon, but scale and colours below are still set.
        if (capsuleToys.itemNum <= 0)
        {
            ItemIcon.gameObject.SetActive(false);
        }
        else
        {
            ItemIcon.gameObject.SetActive(true);
            int groupId = ExlField_Item.GetItemGroup(capsuleToys.itemId);
            // Each group gets its own icon source and pixel size. Group 10 loads the CV body
            // resource named by the item's first argument at 93×27, group 9 the item resource at
            // 90×57, and anything else the item resource at 55×55.
            if (groupId == 10)//cv
            {
                int bodyId = ExlField_Item.GetItemArg1(capsuleToys.itemId);
                _CurrItemIcon = ExlField_CVData.GetBodyRes(bodyId);
                ItemIcon.width = 93;
                ItemIcon.height = 27;
            }
            else if (groupId == 9)//飞机
            {
                _CurrItemIcon = ExlField_Item.GetItemRes(capsuleToys.itemId);
                ItemIcon.width = 90;
                ItemIcon.height = 57;
            }
            else//道具
            {
                _CurrItemIcon = ExlField_Item.GetItemRes(capsuleToys.itemId);
                ItemIcon.width = 55;
                ItemIcon.height = 55;
            }
            // LoadTexture may return before the asset is downloaded; DownLoadAssetCallback loads
            // the texture again when the download ends.
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true,true,null, new DownLoadEndCallback(DownLoadAssetCallback));   
        }

        ExlRow row = ExlDataMgr.EggItem.GetRowById(capsuleToys.orderId);
        if (row == null)
        {
            return;
        }
        // Size 1, 2 and 3 scale the slot to 1, 1.5 and 1.8. Any other value keeps the object's
        // current scale, which for a reused slot is the one its previous Init set.
        int size = (int)row.GetRowField(ExlField_EggItem.Size);
        if (size == 1)
        {
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (size == 2)
        {
            gameObject.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
        }
        else if (size == 3)
        {
            gameObject.transform.localScale = new Vector3(1.8f,1.8f,1.8f);
        }
        // A Colour of 0 in the egg item row means no override, so the item's own quality picks the
        // colours; any other value is used as the quality. For example, Colour 0 with item quality
        // 3 gives (64,164,255) and (171,215,255).
        int qua = (int)row.GetRowField(ExlField_EggItem.Colour);
        if (qua == 0)
        {
            int itemQua = ExlField_Item.GetItemQua(capsuleToys.itemId);
            BgSpr.color = setBgColor(itemQua);
            BgDiSpr.color = setBgDiColor(itemQua);
        }
        else
        {
            BgSpr.color = setBgColor(qua);
            BgDiSpr.color = setBgDiColor(qua);
        }
    }

    private void DownLoadAssetCallback(string assetName)
    {
        // The name check ignores case and skips callbacks for other assets, or for an icon this
        // slot no longer shows after a later Init.
        if (!string.IsNullOrEmpty(assetName) && _CurrItemIcon.ToLower() == assetName.ToLower())
        {
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }

    }

    void OnClick()
    {
    }

    /// <summary>
    /// Qualities 0 and 1 share light grey; values outside 0 to 5 fall through to white.
    /// </summary>
    Color setBgColor(int qua)
    {
        if (qua == 0 || qua ==1)
        {
            return new Color(210f / 255f,210f / 255f,210f / 255f);
        }
        else if (qua == 2)
        {
            return new Color(76f/255f,251f/255f,20f/255f);
        }
        else if (qua == 3)
        {
            return new Color(64f/255f,164f/255f,255f/255f);
        }
        else if (qua == 4)
        {
            return new Color(255f/255f,71f/255f,242f/255f);
        }
        else if (qua == 5)
        {
            return new Color(255f/255f,154f/255f,1f/255f);
        }
        return Color.white;
    }

    /// <summary>
    /// Lighter counterpart of setBgColor for the bottom sprite, with the same quality cases and the
    /// same white fallback.
    /// </summary>
    Color setBgDiColor(int qua)
    {
        if (qua == 0 || qua ==1)
        {
            return new Color(240f/255f,240f/255f,240f/255f);
        }
        else if (qua == 2)
        {
            return new Color(146f/255f,1f,111f/255f);
        }
        else if (qua == 3)
        {
            return new Color(171f/255f,215f/255f,1f);
        }
        else if (qua == 4)
        {
            return new Color(1f,176/255f,249f/255f);
        }
        else if (qua == 5)
        {
            return new Color(1f,178f/255f,41f/255f);
        }
        return Color.white;
    }

    public void OnClickList()
    {
        // Zero means Init has not set an item, so nothing opens.
        if (curItemId == 0)
        {
            return;
        }
        int groupId = ExlField_Item.GetItemGroup(curItemId);
        // Group 10 opens CVDesPanel with a preview record built from the item's first argument as
        // body id, at level 1 with zero experience.
        if (groupId == 10)//cv
        {
            int bodyId = ExlField_Item.GetItemArg1(curItemId);
            if (curItemId > 0 )
            {
                S2CAirCraftCarrier info = new S2CAirCraftCarrier();
                info.exp = 0;
                info.infoId = bodyId;
                info.level = 1;
                info.colorQuality = 1;
                ComponentBase uc = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesPanel", 0);
                CVDesPanel cv = (CVDesPanel)uc;
                cv.Init(info, true);
            }
             
        }
        else if (groupId == 9)//飞机
        {
            // Group 9 opens the plane info window for a level-1 plane whose id is the item id,
            // passing the AirPlane config row for that id.
            ComponentBase uc = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirItemInfoUI", 0);
            AirInfoUI airInfoUI = (AirInfoUI)uc;
            PBItem item_info = new PBItem();
            PBPlaneInfo plane = new PBPlaneInfo();
            plane.level = 1;
            plane.plane_id = curItemId;
            item_info.item_id = curItemId;
            item_info.plane = plane;
            ExlRow config = ExlDataMgr.AirPlane.GetRowById(curItemId);
            airInfoUI.InitAirInfoState(item_info, config, 0, false, false, false);
            airInfoUI.SetInfoShow();
            airInfoUI.setCheckDecBtn(true);
            WorldUIMain.Instance.HideWeakGuide();
        }
        else
        {
            // The name is built with the count from this slot's egg item row, so the tooltip title
            // can show the amount.
            int itemCount = ExlField_EggItem.GetEggItemCount(curOrderId);
            string itemName = ExlField_Item.GetItemName(curItemId, itemCount);

            string desString = string.Empty;

            string desSpecify = string.Empty;

            ExlRow row = ExlDataMgr.Item.GetRowById(curItemId);
            if (row != null)
            {
                try
                {
                    // Type 63 descriptions have placeholders, filled from the genius name of the
                    // first argument and from the second and third arguments; other types use the
                    // translated text as it is.
                    if (ExlField_Item.GetItemType(curItemId) == 63)
                    {
                        desString = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString()), ExlField_Genius.GetGeniusNameBYID(ExlField_Item.GetItemArg1(curItemId)),
                        ExlField_Item.GetItemArg2(curItemId),
                        ExlField_Item.GetItemArg3(curItemId));
                    }
                    else
                    {
                        desString = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
                    }
                }
                catch
                {
                    // If building the description throws, the unformatted translated text goes
                    // into desSpecify, and desSpecify takes precedence over desString below.
                    GameDebug.Log("有异常了     ItemId: " + curItemId);
                    desSpecify = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
                }
                // A config value of "0" is treated like no text.
                if (desSpecify == "0")
                {
                    desSpecify = string.Empty;
                }
            }
            // Without desSpecify, desString is shown under the name when the name is usable. If
            // desString is "0", the name alone becomes the body, and if both are unusable no tip
            // opens. The fifth argument to OnenTip is false exactly when the name is empty or "0".
            if (desSpecify == string.Empty)
            {
                if (desString != "0")
                {
                    if (!string.IsNullOrEmpty(itemName) && itemName != "0")
                    {
                        DesTipMgr.OnenTip(itemName, desString, transform.parent.gameObject, new Vector3(-45, -100f, 0f), true, true);
                    }
                    else
                    {
                        DesTipMgr.OnenTip(string.Empty, desString, transform.parent.gameObject, new Vector3(-45, -100f, 0f), false, true);
                    }
                }
                else if(!string.IsNullOrEmpty(itemName)&&itemName!="0")
                {
                    DesTipMgr.OnenTip(string.Empty, itemName, transform.parent.gameObject, new Vector3(-45, -100f, 0f), true, true);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(itemName)&&itemName!="0")
                {
                    DesTipMgr.OnenTip(itemName, desSpecify, transform.parent.gameObject, new Vector3(-45, -100f, 0f), true, true);
                }
                else
                {
                    DesTipMgr.OnenTip(string.Empty, desSpecify, transform.parent.gameObject, new Vector3(-45, -100f, 0f), false, true);
                }

            }
            
        }
    }
}
