/*
 * Draws one equipment slot of a carrier in one of three looks (locked, empty or filled), chosen
 * from the slot's item id, its place, the carrier's produce id and the level the slot needs.
 * InitEquip reads the carrier's current level from Game.CVMgr. It keeps LockLevel, the place and
 * the carrier id so that ItemClickBtn can check the same rules again before it opens the equipment
 * selection window. isHaveEquip is set during InitEquip and decides whether a click opens that
 * window. Every texture load passes DownLoadAssetCallback, which puts the slot icon or placeholder
 * back once the named asset has downloaded.
 */
using UnityEngine;
using net_pb;

public class EquipmentColumnItem : ComponentBase
{
    [HideInInspector]
    public int ItemId;
    public UITexture Icon;
    private string IconStr = null;
    public UILabel LevelLab;
    public UISprite Quality;
    public UISprite QualityGround;
    public GameObject LockGO;
    public GameObject DefaultGO;
    public GameObject RedDot;
    /// <summary>
    /// Carrier level the slot needs. With the default 0, the slot never counts as locked for a
    /// non-negative carrier level.
    /// </summary>
    private int LockLevel = 0;
    private int ACLevel = 0;
    private EquipmentOfType equipPlace;
    public int curACproductID = 0;
    private bool isHaveEquip = false; //是否有装备，false：没有，true：有

    /// <summary>
    /// Placeholder texture path for the locked and empty looks, kept so DownLoadAssetCallback can
    /// match it by name.
    /// </summary>
    private string InitEquiment = null;

    public void InitEquip(int infoId,EquipmentOfType place ,int curACid,int isLock = 0)
    {
        ItemId = infoId;
        LockLevel = isLock;
        equipPlace = place;
        curACproductID = curACid;

        // If the carrier is not found, the method returns before touching any widget. The slot
        // then keeps its previous look, although ItemId, LockLevel, place and carrier id are
        // already updated.
        S2CAirCraftCarrier m_info = Game.CVMgr.GetCVInfoByProduceId(curACproductID);
        if(m_info == null)
        {
            return;
        }

        ACLevel = m_info.level;

        // Locked when the needed level is above the carrier's level. For example, LockLevel 10
        // with carrier level 8 is locked, while carrier level 10 is not.
        if(LockLevel > ACLevel)
        {
            if (Icon.gameObject.activeSelf)
            {
                Icon.gameObject.SetActive(false);
            }
            LevelLab.gameObject.SetActive(true);
            // The trailing [-][-] are NGUI markup, each ending one colour change in the label
            // text.
            LevelLab.text = ExlDataMgr.GetText(1619) + LockLevel + "[-][-]";   //锁定：*
            LockGO.SetActive(true);

            Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(0);
            DefaultGO.SetActive(true);
            // The place enum value, not a quality, is passed here to pick the placeholder picture
            // for this kind of slot.
            InitEquiment = EquapQualityAttBgSpr((int)place);
            DefaultGO.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture(InitEquiment, true, true, true, true, true, null, DownLoadAssetCallback);
            
            RedDot.SetActive(false);
        }
        else
        {
            // An unlocked slot with an item id of 0 or less is treated as empty.
            if(infoId <= 0)
            {
                if (Icon.gameObject.activeSelf)
                {
                    Icon.gameObject.SetActive(false);
                }
                LevelLab.gameObject.SetActive(false);
                LockGO.SetActive(false);

                Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(0);
                DefaultGO.SetActive(true);
                InitEquiment = EquapQualityAttBgSpr((int)place);
                DefaultGO.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture(InitEquiment, true, true, true, true, true, null, DownLoadAssetCallback);

                // The red dot and isHaveEquip follow the same check, so an empty slot can only
                // open the list when the manager reports a fitting item for this place at the
                // carrier's level.
                if (Game.CVMgr.EquipRedDotJudgmentByPlaceInAllItem((int)equipPlace,ACLevel))
                {
                    RedDot.SetActive(true);
                    isHaveEquip = true;
                }
                else
                {
                    RedDot.SetActive(false);
                    isHaveEquip = false;
                }
                
            }
            else
            {
                if (!Icon.gameObject.activeSelf)
                {
                    Icon.gameObject.SetActive(true);
                }
                // Filled slot: the icon and the quality frame come from the equipment table by
                // ItemId. IconStr is kept so the download callback can match it.
                IconStr = ExlField_CVEquipment.GetIconById(ItemId);
                Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
                Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(ExlField_CVEquipment.GetQualityById(ItemId));

                if (!Icon.gameObject.activeSelf)
                {
                    Icon.gameObject.SetActive(true);
                }
                LevelLab.gameObject.SetActive(false);
                LockGO.SetActive(false);
                DefaultGO.SetActive(false);
                RedDot.SetActive(false);
                // A filled slot is always clickable, so the player can swap or remove the item.
                isHaveEquip = true;
            }
        }
    }

    /// <summary>
    /// Receives the name of a downloaded asset and compares it without regard to case, first with
    /// IconStr and then with InitEquiment. On a match it loads that texture onto its widget again.
    /// A name that matches neither does nothing.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(IconStr) && IconStr.ToLower() == assetName.ToLower())
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        else if (!string.IsNullOrEmpty(InitEquiment) && InitEquiment.ToLower() == assetName.ToLower())
        {
            DefaultGO.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture(InitEquiment, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
    /// <summary>
    /// Maps a slot place from 1 to 6 to a placeholder texture path. Any other value, 0 included,
    /// gets the same path as 1.
    /// </summary>
    public string EquapQualityAttBgSpr(int qualityId)
    {
        string str = null;
        switch (qualityId)
        {
            case 1:
                str = "Textures/Item/Equip/HM-zb-fangkongdaodan";
                break;
            case 2:
                str = "Textures/Item/Equip/HM-zb-dongli";
                break;
            case 3:
                str = "Textures/Item/Equip/HM-zb-yulei";
                break;
            case 4:
                str = "Textures/Item/Equip/HM-zb-daohangleida";
                break;
            case 5:
                str = "Textures/Item/Equip/HM-zb-mijizhen";
                break;
            case 6:
                str = "Textures/Item/Equip/HM-zb-leida";
                break;
            default:
                str = "Textures/Item/Equip/HM-zb-fangkongdaodan";
                break;
        }
        return str;
    }

    /// <summary>
    /// The checks run in this order: the carrier exists, the slot is unlocked, the carrier is in
    /// the Stop or SupplyLine state, and there is something to equip. Each failed check pushes its
    /// own message and stops.
    /// </summary>
    public void ItemClickBtn()
    {
        if (Game.CVMgr.GetCVInfoByProduceId(curACproductID) == null)
        {
            return;
        }
        if(LockLevel > Game.CVMgr.GetCVInfoByProduceId(curACproductID).level)//装备预留格子，根据预留等级判断是否解锁
        {
            // The message is given LockLevel as its argument, so it can show the level needed.
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127093, false, LockLevel);
            return;
        }

        if (Game.CVMgr.GetCVInfoByProduceId(curACproductID).state != (int)CarrierState.Stop && Game.CVMgr.GetCVInfoByProduceId(curACproductID).state != (int)CarrierState.SupplyLine)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127094, false); //航母工作中无法管理装备
            return;   
        }

        if (!isHaveEquip)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127092, false); //noEquipment       没有装备
            return;
        }

        // The red dot is cleared once the player opens the list.
        if (RedDot.activeSelf)
        {
            RedDot.SetActive(false);
        }

        // A null result means no window was opened, so the list is not filled.
        ComponentBase m_ComponentBase =  WorldUIMain.Instance.OpenWindowsBase("Prefabs/Equipment/SelectEquipUI", -300);

        if (m_ComponentBase == null)
        {
            return;
        }

        // ItemId is passed through even when it is 0 or less, which is the empty-slot case,
        // together with the place and the carrier id.
        m_ComponentBase.GetComponent<EquipmentInfoList>().InitAllEquip(ItemId, equipPlace, curACproductID);
    }
}
