/*
 * Fills one cost entry in an equipment recipe: a material row or a silver amount, with a name, an
 * icon and a tick or cross sprite. Init and InitMaterial show a material row, with a tick or a
 * cross. InitSilver shows a silver cost and compares it with the player's local silver.
 * BtnMaterialProperty opens a material detail window only for material entries, and stricon tells
 * the two kinds apart.
 */
using UnityEngine;

public class EquipMentItemUI : MonoBehaviour 
{
    /// <summary>
    /// 材料信息
    /// </summary>
    public UILabel NameLab;
    public UITexture Icon;
    public UISprite gouchaSprite;
    private const string gouStr = "TY-gouxuan";
    private const string chaStr = "TY-cuo";


    private ExlRow Line;
    /// <summary>
    /// This is non-null only after InitSilver. BtnMaterialProperty uses it to refuse to open
    /// details for the silver entry.
    /// </summary>
    private string stricon; //判断是否是银币


    /// <summary>
    /// 装备材料
    /// </summary>
    /// <param name="line"></param>
    public void Init(ExlRow line)
    {
        Line = line;
        stricon = null;
        // Material entries set up through Init always show the tick.
        gouchaSprite.spriteName = gouStr;
        NameLab.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());
        string res = line.GetRowField(ExlField_EquipMaterial.Res).ToString();
        Icon.mainTexture = GameAssetCache.LoadTexture(res);
    }
    /// <summary>
    /// 装备费用
    /// </summary>
    /// <param name="silverCount"></param>
    public void InitSilver(string silverCount)
    {
        stricon = "Textures/CommonIcons/TY-yinbi-da";
        // silverCount must be a numeric string, or int.Parse throws.
        NameLab.text = GameCoinUtil.ToQianFenHaoString(int.Parse(silverCount));
        Icon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/TY-yinbi-da");

        long yibi = Game.LocalResMgr.GetLocalSilver();
        // The tick shows when the cost fits the local silver. For example, a cost of 1500 with
        // 1200 silver shows the cross.
        if(int.Parse(silverCount) <= yibi)
        {
            gouchaSprite.spriteName = gouStr;
        }
        else
        {
            gouchaSprite.spriteName = chaStr;
        }
    }
    /// <summary>
    /// 初始化材料信息
    /// </summary>
    /// <param name="line"></param>
    public void InitMaterial(ExlRow line)
    {
        Line = line;
        stricon = null;
        // Same as Init, except the entry always starts with the cross sprite.
        gouchaSprite.spriteName = chaStr;
        NameLab.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());
        string res = line.GetRowField(ExlField_EquipMaterial.Res).ToString();
        Icon.mainTexture = GameAssetCache.LoadTexture(res);
    }


    /// <summary>
    /// 打开材料的属性界面
    /// </summary>
    public void BtnMaterialProperty()
    {
        string des = string.Empty;
        // Line is kept by InitSilver, so the stricon check is what stops a silver entry from
        // opening details.
        if (Line != null && stricon == null)
        {
            des = Line.GetRowField(ExlField_EquipMaterial.Describe).ToString();
            ComponentBase UI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/GemMaterial/GemMateralInformation", 0, 0);
            // Stops quietly if the window could not be opened.
            if (UI == null) return;
            ((GemMateralInformation)UI).InitGemMateralInformation(Icon.mainTexture, ExlDataMgr.GetText(3202), NameLab.text,
                string.Empty, des, Icon.color, 1);
        }
    }
}
