/*
 * Holds one egg slot built from a row of the egg table: item type, item id, quantity, level,
 * content id and icon paths, plus whether it has been opened. OpenedEgg reloads the row when given
 * a different egg id, can start the plane-card animation, and marks the egg open; ResetData closes
 * it again. The static helpers read first-prize status and icon paths without a bean.
 */
using UnityEngine;

public class NewEggBean
{
    private ExlRow eggLine;

    private int itemType; //1-兵种卡,2-飞机卡,3-兵种,4-卡牌,5-金币
    private int eggId;
    private int itemId;
    private int itemNum;
    private int limitNum;
    private int eggLevel;
    private int contentId;
    private bool isFirstPrize;

    private string firstPrizeIconStr;
    private string itemIconStr;

    private int starCount;
    private bool isOpen;

    public NewEggBean(ExlRow line)
    {
        UpdateConfig(line);
    }

    /// <summary>
    /// Every field is read as text and parsed with int.Parse, so a non-numeric cell throws
    /// FormatException; eggLevel 1 marks the first prize.
    /// </summary>
    private void UpdateConfig(ExlRow line)
    {
        eggLine = line;
        eggId = int.Parse(line.GetRowField(ExlField_Egg.ID).ToString());
        itemType = int.Parse(line.GetRowField(ExlField_Egg.ItemType).ToString());
        itemId = int.Parse(line.GetRowField(ExlField_Egg.ItemId).ToString());
        itemNum = int.Parse(line.GetRowField(ExlField_Egg.Quantity).ToString());
        limitNum = int.Parse(line.GetRowField(ExlField_Egg.limitNum).ToString());
        eggLevel = int.Parse(line.GetRowField(ExlField_Egg.EggLevel).ToString());
        isFirstPrize = eggLevel == 1;
        contentId = int.Parse(line.GetRowField(ExlField_Egg.ContentId).ToString());
        itemIconStr = ExlField_Item.GetItemRes(itemId);


        firstPrizeIconStr = GetIconStr(itemType, itemId);

        InitStarCount();
    }
    

    private void InitStarCount()
    {
        // Only type 1 sets starCount, from the quality of the CV data row named by the item's
        // first argument; for other types it keeps its previous value, 0 on a new bean.
        if (itemType == 1)
        {
            int cvId = ExlField_Item.GetItemArg1(itemId);

            starCount = ExlField_CVData.GetQuality(cvId);
        }
    }

    public bool IsFirstPrize()
    {
        return isFirstPrize;
    }

    public void ResetData()
    {
        isOpen = false;
    }

    public void OpenedEgg(int eggId,bool isShowAnim,bool isClose = true)
    {
        // A different egg id replaces the whole configuration with that egg's row before the egg
        // is marked open.
        if (this.eggId != eggId)
        {
            ExlRow row = ExlDataMgr.Egg.GetRowById(eggId);
            UpdateConfig(row);
        }
        //是飞机卡需要播放动画
        if (isShowAnim && itemType == 2)
        {

            // The animation runs only when isShowAnim is set and the item is type 2; with isClose
            // true, every UI panel is closed before it starts.
            if (isClose)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
            }

            if (isClose == false)
            {
                PlayAirAnim1();
            }
            else
            {
                PlayAirAnim1();
            }

        }

        isOpen = true;

    }
    public void PlayAirAnim1()
    {
        net_pb.PBHavePlaneInfo havePlaneInfo = new net_pb.PBHavePlaneInfo();
        net_pb.PBPlaneInfo pBPlaneInfo = new net_pb.PBPlaneInfo();
        pBPlaneInfo.level = 1;
        pBPlaneInfo.plane_id = itemId;
        havePlaneInfo.info = pBPlaneInfo;

        // Nothing is shown while an air effect is already flagged as playing; otherwise an
        // AirEffect is added under the center city UI with a level 1 plane of this item id.
        if (Game.AirPlaneMgr.ISPlayAirEffect)
        {
            return;
        }
        GameObject loadPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect");
        GameObject airGameObj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, loadPrefab);
        AirEffect airEffect = airGameObj.GetComponent<AirEffect>();
        airEffect.InitAirEffect(havePlaneInfo);
    }

    public int GetItemId()
    {
        return itemId;
    }
    public int GetItemType()
    {
        return itemType;
    }
    public string GetFirstIconStr()
    {
        return firstPrizeIconStr;
    }

    public string GetItemIconStr()
    {
        return itemIconStr;
    }
    public int GetItemNum()
    {
        return itemNum;
    }

    public int GetStarCount()
    {
        return starCount;
    }

    public int GetEggId()
    {
        return eggId;
    }

    public bool IsOpen()
    {
        return isOpen;
    }

    public int GetContentId()
    {
        return contentId;
    }

    public int GetLimitNum()
    {
        return limitNum;
    }
    public static bool IsFirstPrize(ExlRow line)
    {
        int level = int.Parse(line.GetRowField(ExlField_Egg.EggLevel).ToString());
        bool isFirst = level == 1;
        return isFirst;
    }

    public static string GetIconStr(int itemType, int itemId)
    {
        string iconStr = null;
        // Type 1 takes the body resource of the CV data row, or null if that row is missing; types
        // 2 to 5 use the item resource; any other type returns null.
        switch (itemType)
        {
            case 1:
                ExlRow cvRow = ExlDataMgr.CVData.GetRowById(ExlField_Item.GetItemArg1(itemId));
                if (cvRow != null)
                {
                    iconStr = cvRow.GetRowField(ExlField_CVData.BodyRes).ToString();
                }
                break;

            case 2:
            case 3:
            case 4:
            case 5:
                iconStr = ExlField_Item.GetItemRes(itemId);
                break;

            default:
                break;



        }
        return iconStr;
    }

}
