/*
 * Displays one ship type in the fleet card panel. FleetCardMain sets TypeId and calls SetFlags,
 * which reads the ship table row and shows unlocked weapon icons. SetFlags then picks the type
 * group that drives the picture, counts, colours and the shipyard window used on click. Textures
 * are requested through GameAssetCache with DownLoadAssetCallback, which matches a finished asset
 * name against the current picture and weapon names and reloads the matching one. updateUpgradeBtn
 * toggles the repair button from the upgrade check, and OnClickBt opens the group's shipyard if
 * the main city has a matching building.
 */
using UnityEngine;
using net_pb;

public class FleetCardShipItem : MonoBehaviour {

    public GameObject RepairButton;
    public GameObject ShowType;
    public UILabel NumCount;
    public UILabel PrepareCount;
    public UILabel WoundCount;
    public UILabel ShipName;
    public UILabel TypeName;
    public UITexture ShipTexue;
    public UISprite Typeweapon;
    public UIRect UpChangeBG;
    public UIRect UpChangeYinYing;
    /// <summary>
    /// Ship table row id; it must be set before SetFlags, which uses it for the row lookup, the
    /// counts and the upgrade check.
    /// </summary>
    public int TypeId;

  
    public GameObject weaponOne;
    public GameObject weaponTwo;
    public GameObject weaponThree;



    private int _barrackCount = 0;
    private int _shipsCount = 0;
    private int _woundCount = 0;
    private int _prepareCount = 0;

    private GameObject BbshipyardUI;
    private GameObject CcshipyardUI;
    private GameObject DdshipyardUI;

    /// <summary>
    /// Both stay -1 until SetFlags matches a type group. shipYardType then holds the WindowID value
    /// used by OnClickBt, and _shipYardType holds the group code 1, 2 or 3 passed to the upgrade
    /// check.
    /// </summary>
    private int shipYardType = -1;
    private int _shipYardType = -1;

    /// <summary>
    /// Asset names of the last textures requested; DownLoadAssetCallback compares finished
    /// downloads against them to decide what to reload.
    /// </summary>
    private string _CurrShipTexue = string.Empty;
    private string _CurrWeaponOne = string.Empty;
    private string _CurrWeaponTwo = string.Empty;
    private string _CurrWeaponThree = string.Empty;

    private int FleetToShip = -1;

    void OnEnable()
    {
		          
    }

    public void SetFlags()
    {

        // The repair button is hidden first and is shown again only by updateUpgradeBtn. When
        // TypeId has no ship row, the method returns with the labels untouched.
        RepairButton.gameObject.SetActive(false);
        ExlRow data = ExlDataMgr.Ship.GetRowById(TypeId);
        if (data == null)
            return;

        // The weapon field is a comma-separated id list. Slots are processed only when it has more
        // than one entry, and only indexes 0 to 2 map to weaponOne, weaponTwo and weaponThree.
        string testStr = data.GetRowField(ExlField_Ship.ShipWeaponID).ToString();
        string[] arr = testStr.Split(',');
        if (arr != null && arr.Length > 1)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                // Each slot is checked against every unlocked weapon id; ids without an Unlock row
                // are skipped, and only rows with UnlockType 2 take part.
                foreach (int id in Game.WarshipAcademyMgr.UnlockShipWeaponList)
                {
                    ExlRow unlockRow = ExlDataMgr.Unlock.GetRowById(id);
                    if (unlockRow == null)
                        continue;
                    int unlockType = (int)unlockRow.GetRowField(ExlField_Unlock.UnlockType);
                    if (unlockType == 2)
                    {
                        // The background is re-anchored to ShipName whenever any UnlockType 2 row
                        // exists, whether or not it matches this slot.
                        SetBgChange(ShipName.transform);
                        // int.Parse throws FormatException if a list entry is not an integer;
                        // surrounding spaces are accepted.
                        if (int.Parse(arr[i]) == (int)unlockRow.GetRowField(ExlField_Unlock.SorWID))
                        {
                            if (i == 0)
                            {
                                weaponOne.SetActive(true);
                                UISprite[] uis = weaponOne.GetComponentsInChildren<UISprite>();
                                _CurrWeaponOne = unlockRow.GetRowField(ExlField_Unlock.Res).ToString();
                                SetGObjGetTextrue(weaponOne, _CurrWeaponOne);
                            }
                            if (i == 1)
                            {
                                weaponTwo.SetActive(true);
                                UISprite[] uis = weaponOne.GetComponentsInChildren<UISprite>();
                                _CurrWeaponTwo = unlockRow.GetRowField(ExlField_Unlock.Res).ToString();
                                SetGObjGetTextrue(weaponTwo, _CurrWeaponTwo);
                            }

                            if (i == 2)
                            {
                                weaponThree.SetActive(true);
                                UISprite[] uis = weaponOne.GetComponentsInChildren<UISprite>();
                                _CurrWeaponThree = unlockRow.GetRowField(ExlField_Unlock.Res).ToString();
                                SetGObjGetTextrue(weaponThree, _CurrWeaponThree);
                            }
                        }

                    }
                }
            }

        }


        // Each case group sets the same fields with its own window id, group code, weapon sprite
        // and label colour. A TypeId in none of the groups leaves the labels as they were and
        // shipYardType at -1, so clicking does nothing.
        switch (TypeId)
        {
            case (int)ShipType.DreadnoughtWarrior:
            case (int)ShipType.Battlecruiser:
            case (int)ShipType.Battleship:
            case (int)ShipType.Flagship:
            case (int)ShipType.SuperBattleship:
            case (int)ShipType.SuperAirCraftCarrier:
                shipYardType = (int)WindowID.DreadnoughtWarrior;
                _shipYardType = 1;
                _CurrShipTexue = ExlField_Ship.GetResPhotoIcon(TypeId);
                ShipTexue.mainTexture = GameAssetCache.LoadTexture(_CurrShipTexue, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                NumCount.text = Game.FleetCardMgr.GetAllCount(TypeId).ToString();
                // PrepareCount is a single manager value that is not looked up by TypeId, so every
                // group shows the same figure.
                PrepareCount.text = Game.FleetCardMgr.PrepareCount.ToString();
                WoundCount.text = Game.FleetCardMgr.GetShipWound(TypeId).ToString();
                Typeweapon.spriteName = "TY-zhanliejianpao";
                // Colour channels are byte values divided by 255f, so 234 / 255f is about 0.918.
                TypeName.color = new Color(234 / 255f, 79 / 255f, 72 / 255f);
                TypeName.text = ExlDataMgr.GetTranslation(data.GetRowField(ExlField_Ship.ShipTypeName).ToString());
                ShipName.text = ExlDataMgr.GetTranslation(data.GetRowField(ExlField_Ship.ShipName).ToString());

                break;

            case (int)ShipType.Lightcruiser:
            case (int)ShipType.HeavyCruiser:
            case (int)ShipType.UrbanCruiser:
            case (int)ShipType.MarshalCruiser:
            case (int)ShipType.SuperCruiser:
            case (int)ShipType.UpSuperCruiser:
                shipYardType = (int)WindowID.LightWarrior;
                _shipYardType = 2;
                _CurrShipTexue = ExlField_Ship.GetResPhotoIcon(TypeId);
                ShipTexue.mainTexture = GameAssetCache.LoadTexture(_CurrShipTexue, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                NumCount.text = Game.FleetCardMgr.GetAllCount(TypeId).ToString();
                PrepareCount.text = Game.FleetCardMgr.PrepareCount.ToString();
                WoundCount.text = Game.FleetCardMgr.GetShipWound(TypeId).ToString();
                Typeweapon.spriteName = "TY-xunyangjianpao";
                TypeName.color = new Color(83 / 255f, 201 / 255f, 88 / 255f);
                TypeName.text = ExlDataMgr.GetTranslation(data.GetRowField(ExlField_Ship.ShipTypeName).ToString());
                ShipName.text = ExlDataMgr.GetTranslation(data.GetRowField(ExlField_Ship.ShipName).ToString());
                break;

            case (int)ShipType.Lightwarrior:
            case (int)ShipType.Destroyer:
            case (int)ShipType.MissileDestroyer:
            case (int)ShipType.AssaultDestroyer:
            case (int)ShipType.SuperDestroyer:
            case (int)ShipType.UpSuperDestroyer:
                shipYardType = (int)WindowID.DestroyerWarrior;
                _shipYardType = 3;
                _CurrShipTexue = ExlField_Ship.GetResPhotoIcon(TypeId);
                ShipTexue.mainTexture = GameAssetCache.LoadTexture(_CurrShipTexue, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                NumCount.text = Game.FleetCardMgr.GetAllCount(TypeId).ToString();
                PrepareCount.text = Game.FleetCardMgr.PrepareCount.ToString();
                WoundCount.text = Game.FleetCardMgr.GetShipWound(TypeId).ToString();
                Typeweapon.spriteName = "TY-quzhujianpao";
                TypeName.color = new Color(226 / 255f, 194 / 255f, 97 / 255f);
                TypeName.text = ExlDataMgr.GetTranslation(data.GetRowField(ExlField_Ship.ShipTypeName).ToString());
                ShipName.text = ExlDataMgr.GetTranslation(data.GetRowField(ExlField_Ship.ShipName).ToString());
                break;
        }
    }

    void DownLoadAssetCallback(string assetName)
    {
        // Called when a requested asset finishes loading. The name is compared case-insensitively,
        // first with the ship picture and then with the three weapon slots, and only the first
        // match is reloaded. Names requested for an earlier TypeId no longer match and are
        // ignored.
        if (string.IsNullOrEmpty(assetName))
            return;

        assetName = assetName.ToLower();
        if (_CurrShipTexue.ToLower() == assetName)
        {
            ShipTexue.mainTexture = GameAssetCache.LoadTexture(_CurrShipTexue, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
            return;
        }

        if (_CurrWeaponOne.ToLower() == assetName)
        {
            SetGObjGetTextrue(weaponOne, _CurrWeaponOne);
            return;
        }

        if (_CurrWeaponTwo.ToLower() == assetName)
        {
            SetGObjGetTextrue(weaponTwo, _CurrWeaponTwo);
            return;
        }

        if (_CurrWeaponThree.ToLower() == assetName)
        {
            SetGObjGetTextrue(weaponThree, _CurrWeaponThree);
            return;
        }
    }

    void SetGObjGetTextrue(GameObject obj, string assetName)
    {
        // Puts the asset on the first UITexture found on obj or its children, and registers the
        // same callback so a later notification for this name reloads it.
        if (obj == null || string.IsNullOrEmpty(assetName))
            return;

        UITexture _t = obj.GetComponentInChildren<UITexture>();

        if (_t != null)
            _t.mainTexture = GameAssetCache.LoadTexture(assetName, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
    }

    public void updateUpgradeBtn()
    {
        // Depends on _shipYardType from SetFlags; before SetFlags runs, the check receives -1.
        if (ShipFactoryWarShipUnLock.CheckUpgrade(_shipYardType, TypeId))
        {
            RepairButton.gameObject.SetActive(true);
        }
        else
        {
            RepairButton.gameObject.SetActive(false);
        }
    }
	public void SetTypeIconShow(bool setB)
	{
		ShowType.SetActive (setB);
	}

    /// <summary>
    /// 设置背景改变
    /// </summary>
    void SetBgChange(Transform oldTransForm)
    {
        // The bottom of UpChangeBG and the left of UpChangeYinYing are tied to the given
        // transform. ResetAnchors and UpdateAnchors apply the new targets at once instead of on a
        // later update.
        UpChangeBG.bottomAnchor.target = oldTransForm;
        UpChangeBG.ResetAnchors();
        UpChangeBG.UpdateAnchors();

        UpChangeYinYing.leftAnchor.target = oldTransForm;
        UpChangeYinYing.ResetAnchors();
        UpChangeYinYing.UpdateAnchors();

    }



    public void OnClickBt()
    {

        // Acts only after SetFlags has set shipYardType to one of the three window ids, and only
        // when the main city has a building of that type.
        if (shipYardType == (int)WindowID.DreadnoughtWarrior)
        {
            var itemInfo = HasBuildInfo(shipYardType);
            if (itemInfo != null)
            {
                // The panel is hidden through its static instance, which runs its OnDisable. The
                // opened window must be a ShipFactoryUI for the following cast, which starts the
                // upgrade view for this TypeId and building.
                ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/BBShipyardUI");
                FleetCardMain.Intance.gameObject.SetActive(false);
                ((ShipFactoryUI)window).OpenUpgrade(TypeId, itemInfo);
            }

        }

        else if (shipYardType == (int)WindowID.LightWarrior)
        {
            var itemInfo = HasBuildInfo(shipYardType);
            if (itemInfo != null)
            {
                ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/CCShipyardUI");
                FleetCardMain.Intance.gameObject.SetActive(false);
                ((ShipFactoryUI)window).OpenUpgrade(TypeId, itemInfo);
            }
        }
        else if (shipYardType == (int)WindowID.DestroyerWarrior)
        {
            var itemInfo = HasBuildInfo(shipYardType);
            if (itemInfo != null)
            {
                ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/DDShipyardUI");
                FleetCardMain.Intance.gameObject.SetActive(false);
                ((ShipFactoryUI)window).OpenUpgrade(TypeId, itemInfo);
            }

        }
        
    }

    /// <summary>
    /// Scans the main city's buildings in order and returns the first whose type equals the given
    /// WindowID value, or null if none does.
    /// </summary>
    private S2CBuildingInfo HasBuildInfo(int type){
        foreach (var item in Game.CityMgr.MainCityInfo.building_info)
        {
            if (type == item.type)
            {
                return item;
            }
        }
        return null;
    }
}
