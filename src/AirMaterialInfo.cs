/*
 * Runs the material combine dialog. Init shows the chosen material next to the material it
 * combines into, and the player picks how many combines to perform with buttons or a slider. The
 * pick is capped at half the owned count, and the amounts shown scale with two arguments from a
 * game config row. ClickOK sends the request and stores the resulting material id in
 * AirMaterialList.MateraiID and AirPlaneUI.CB.AirCombleId. The next item update then plays the
 * combine animation; two seconds later it closes the window and asks the parent panel to play its
 * effect.
 */
using net_pb;
using UnityEngine;

public class AirMaterialInfo : ComponentBase
{
    public UILabel titie;
    public UITexture Icon;
    public UITexture nextIcon;
    public UILabel Quality1;
    public UILabel Quality2;
    public UITexture[] QualityKT;
    public UISprite QualityStr;
    public UISprite NextQualityStr;
    public UISlider ChooseSlider;
    public UILabel ChooseNumLabel;
    public UILabel Num1;
    public UILabel Num2;
    public UIButton OKBtn;
    public UILabel OKBtnLabel;
    public GameObject Back;
    public GameObject Front;
    public GameObject AnimationBack;
    public GameObject LineEffect;
    private Color ColorS = new Color(216f / 255, 149f / 255, 43f / 255, 255f / 255);
    private Color ColorA = new Color(201f / 255, 15f / 255, 218f / 255, 255f / 255);
    private Color ColorB = new Color(15f / 255, 135f / 255, 218f / 255, 255f / 255);
    private Color ColorC = new Color(0 / 255, 201f / 255, 19f / 255, 255f / 255);
    private Color ColorD = Color.gray;
   
    private int MaterialID;
    private int ChooseNum;
    /// <summary>
    /// Upper bound for ChooseNum, set by Init from the owned count.
    /// </summary>
    private int AllCanChoose;
    /// <summary>
    /// Set by ClickOK and consumed by PlayAnimation, so only the item update that follows this
    /// dialog's own request starts the animation.
    /// </summary>
    private bool ClickDown;
    private AirPlaneUI AirPlaneUIPanel;
    private string _materiaName;
    private string _materiaNextName;
    private int _Itemnum;
    private int _nextId;
    private string qualitysprname;
    private string nextqualitysprname;
    private void Awake()
    {

    }

    private void OnEnable()
    {
        // Each opening starts at one combine with no pending request; SetNum later clamps the pick
        // to the allowed range.
        ChooseNum = 1;
        ClickDown = false;
        Game.Instance.ItemUpdate += PlayAnimation;
    }
    private void OnDisable()
    {
        Game.Instance.ItemUpdate -= PlayAnimation;
        // Restores the panels that the animation hid, so a dialog closed mid-animation opens
        // normally the next time.
        Back.SetActive(true);
        Front.SetActive(true);
    }
    public void Init(AirPlaneUI panel, ExlRow AirMat_Row, int itemid, int itemnum)
    {
        // The panel is kept for CloseWindowImediately, which calls its PlayEffect.
        AirPlaneUIPanel = panel;
        MaterialID = itemid;
        _Itemnum = itemnum;
        // Integer division: 7 owned allows 3 picks, and 1 owned allows 0.
        AllCanChoose = itemnum / 2;      
        Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Material.GetRes((int)AirMat_Row.GetRowField(ExlField_Material.ID)), true, true, true, true, true, null, null);
        // Both icons start from the current material; nextIcon is replaced below only when the
        // CombineID row exists.
        nextIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Material.GetRes((int)AirMat_Row.GetRowField(ExlField_Material.ID)), true, true, true, true, true, null, null);
        titie.text = ExlDataMgr.GetTranslation(AirMat_Row.GetRowField(ExlField_Material.Name).ToString());
        var m_iexRow=ExlDataMgr.Item.GetRowById(itemid);
        if (m_iexRow!=null)
        {
            // Quality backgrounds come from the Item table, looked up by the same ids as the
            // Material table. If a row is missing, the name keeps the value it had from an earlier
            // Init.
            qualitysprname = GetItemBgName((int)m_iexRow.GetRowField(ExlField_Item.ItemQuality));              
        }
        _materiaName = titie.text;
        _nextId = 0;
       
        // CombineID names the material produced by combining; ClickOK also records this id.
        _nextId = (int)AirMat_Row.GetRowField(ExlField_Material.CombineID);
        var m_next = ExlDataMgr.Material.GetRowById(_nextId);
        if (m_next!=null)
        {
            nextIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Material.GetRes((int)m_next.GetRowField(ExlField_Material.ID)), true, true, true, true, true, null, null);
            _materiaNextName = ExlDataMgr.GetTranslation(m_next.GetRowField(ExlField_Material.Name).ToString());
        }
        m_iexRow = ExlDataMgr.Item.GetRowById(_nextId);
        if (m_iexRow != null)
        {
            nextqualitysprname = GetItemBgName((int)m_iexRow.GetRowField(ExlField_Item.ItemQuality));
        }
        SetItemInfo();
        SetNum();
    }

    /// <summary>
    /// The argument is the item quality that Init passes in; values 1–6 map to a background texture
    /// path, and anything else gives null.
    /// </summary>
    private string GetItemBgName(int itemId)
    {
        string qualityspr=null;
        switch (itemId)
        {
            case 1:
                qualityspr = "Textures/NewCommonIcons/TY_pinzhidi_bai";
                break;
            case 2:
                qualityspr = "Textures/NewCommonIcons/TY_pinzhidi_lv";
           break;
            case 3:
                qualityspr = "Textures/NewCommonIcons/TY_pinzhidi_lan";
                break;
            case 4:
                qualityspr = "Textures/NewCommonIcons/TY_pinzhidi_zi";
                break;
            case 5:
                qualityspr = "Textures/NewCommonIcons/TY_pinzhidi_huang";
                break;
            case 6:
                qualityspr = "Textures/NewCommonIcons/TY_pinzhidi_hong";
                break;
        }
        return qualityspr;
       
    }
    private void SetItemInfo()
    {
        // QualityKT needs at least two entries: index 0 for the current material and index 1 for
        // the result.
        QualityKT[0].mainTexture=GameAssetCache.LoadTexture( qualitysprname, true, true, true, true, true, null, null);
        QualityKT[1].mainTexture = GameAssetCache.LoadTexture(nextqualitysprname, true, true, true, true, true, null, null);
        Quality1.text = _materiaName;
        Quality2.text = _materiaNextName;
    }

    private void ShowQualitySpr(int qualityId = 1)
    {
        string QualitySpr2=null;
        string QualitySpr=null;
        string KTQualitySpr1=null;
        string KTQualitySpr2 = null;
        string QualityBgSpr1 = null;
        string QualityBgSpr2 = null;
        switch (qualityId)
        {
            case 1:
                KTQualitySpr1 = "FJ-baisejiao_01";
                KTQualitySpr2 = "FJ-lvsejiao_01";
                QualitySpr = "D";
                QualitySpr2 = "C";
                QualityBgSpr1 = "Textures/NewCommonIcons/TY_pinzhidi_bai";
                QualityBgSpr2 = "Textures/NewCommonIcons/TY_pinzhidi_lv";
                break;
            case 2:
                KTQualitySpr1 = "FJ-lvsejiao_01";
                KTQualitySpr2 = "FJ-lansejiao_01";
                QualitySpr = "C";
                QualitySpr2 = "B";
                QualityBgSpr1 = "Textures/NewCommonIcons/TY_pinzhidi_lv";
                QualityBgSpr2 = "Textures/NewCommonIcons/TY_pinzhidi_lan";
                break;
            case 3:
                KTQualitySpr1 = "FJ-lansejiao_01";
                KTQualitySpr2 = "FJ-zisejiao_01";
                QualitySpr = "B";
                QualitySpr2 = "A";
                QualityBgSpr1 = "Textures/NewCommonIcons/TY_pinzhidi_lan";
                QualityBgSpr2 = "Textures/NewCommonIcons/TY_pinzhidi_zi";
                break;
            case 4:
                KTQualitySpr1 = "FJ-zisejiao_01";
                KTQualitySpr2 = "FJ-jinsejiao_01";
                QualitySpr = "A";
                QualitySpr2 = "S";
                QualityBgSpr1 = "Textures/NewCommonIcons/TY_pinzhidi_zi";
                QualityBgSpr2 = "Textures/NewCommonIcons/TY_pinzhidi_huang";
                break;
        }
        QualityKT[0].mainTexture = GameAssetCache.LoadTexture(QualityBgSpr1, true, true, true, true, true, null, null);
        QualityKT[1].mainTexture = GameAssetCache.LoadTexture(QualityBgSpr2, true, true, true, true, true, null, null);
        Quality1.text = _materiaName;
        Quality2.text = _materiaNextName;
    }
    private Color SetColor(int quality)
    {
        switch (quality)
        {
            case 1:
                return ColorD;
            case 2:
                return ColorC;
            case 3:
                return ColorB;
            case 4:
                return ColorA;
            case 5:
                return ColorS;
            default:
                return Color.white;

        }
    }

    public void CloseWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
    /// <summary>
    /// 立即关闭窗口
    /// </summary>

    public void CloseWindowImediately()
    {
        // Runs from the Invoke in PlayAnimation. It closes the window, triggers the parent panel's
        // effect and resets the panel objects to their starting visibility.
        Game.C2CShowEffect(true);
        WorldUIMain.Instance.CloseUIWindow(1);
        AirPlaneUIPanel.PlayEffect();
        Back.SetActive(true);
        Front.SetActive(true);
        AnimationBack.SetActive(false);
        LineEffect.SetActive(true);
    }
    public void ClickOK()
    {
        // Sends the material id and the chosen count; the result arrives later as an item update.
        GameSendMsg.C2SSendComBineAll(MaterialID, ChooseNum);
        // The static id lets AirMaterialList.ShowEffect highlight the result, where it is compared
        // with AirCombleId.
        AirMaterialList.MateraiID = _nextId;
        AirPlaneUI.CB.AirCombleId = _nextId;
        ClickDown = true;
    }
    private void PlayAnimation(int id)
    {
        // Invoke calls methods by name, so renaming SetLineFalse or CloseWindowImediately breaks
        // the timed steps: the line effect turns off after one second and the window closes after
        // two.
        if (ClickDown)
        {
            ClickDown = false;
            Front.SetActive(false);
            AnimationBack.SetActive(true);
            Invoke("SetLineFalse", 1f);

            Invoke("CloseWindowImediately", 2f);
        }
    }

    private void SetLineFalse()
    {
        LineEffect.SetActive(false);
    }

    public void ClickAddBtn()
    {
        ChooseNum++;
        SetNum();
    }

    public void ClickCutBtn()
    {
        ChooseNum--;
        SetNum();
    }

    private void SetNum()
    {
        // Clamps ChooseNum to the range 0 to AllCanChoose; for example, with 7 owned, pressing add
        // at 3 stays at 3.
        if (ChooseNum <= 0)
        {
            ChooseNum = 0;
        }

        if (ChooseNum > AllCanChoose)
        {
            ChooseNum = AllCanChoose;
        }

        ChooseNumLabel.text = GameCoinUtil.ToQianFenHaoString(ChooseNum);

        ExlRow _gameConfig = ExlDataMgr.GameConfig.GetRowById(55);

        // With a single item AllCanChoose is 0, so ChooseNum has already been clamped to 0. The
        // labels show x1 and x0, the slider sits at 0 and SetBtn disables OK.
        if (_Itemnum == 1)
        {
            Num1.text = "x" + _Itemnum.ToString();
            Num2.text = "x" + 0;
            ChooseSlider.value = 0;
        }
        else
        {
            // The shown amounts are ChooseNum times Arg1 and Arg2 of the config row; for example,
            // 3 picks with an Arg1 of 2 shows x6. The slider is set to the share of the maximum,
            // so 3 of 6 gives 0.5.
            Num1.text = "x" + ChooseNum * int.Parse(_gameConfig.GetRowField(ExlField_GameConfig.Arg1).ToString());
            Num2.text = "x" + ChooseNum * int.Parse(_gameConfig.GetRowField(ExlField_GameConfig.Arg2).ToString());
            ChooseSlider.value = ChooseNum / (float)AllCanChoose;
        }
        SetBtn();
    }

    public void SliderChange()
    {
        // Converts the slider back to a count, rounding to the nearest whole number: 0.4 of 6 is
        // 2.4, which gives 2. The else branch doesn't write the slider, since the value came from
        // it.
        ChooseNum = Mathf.RoundToInt(ChooseSlider.value * AllCanChoose);
        ChooseNumLabel.text = GameCoinUtil.ToQianFenHaoString(ChooseNum);
        ExlRow _gameConfig = ExlDataMgr.GameConfig.GetRowById(55);

        if (_Itemnum == 1)
        {
            Num1.text = "x" + _Itemnum.ToString();
            Num2.text = "x" + 0;
            ChooseSlider.value = 0;
        }
        else
        {
            Num1.text = "x" + ChooseNum * int.Parse(_gameConfig.GetRowField(ExlField_GameConfig.Arg1).ToString());
            Num2.text = "x" + ChooseNum * int.Parse(_gameConfig.GetRowField(ExlField_GameConfig.Arg2).ToString());
        }
        SetBtn();
    }

    private void SetBtn()
    {
        // OK stays disabled at zero, so no combine request with a count of zero can be sent from
        // the button.
        if (ChooseNum == 0)
        {
            OKBtn.isEnabled = false;
            OKBtnLabel.color = Color.gray;
        }
        else
        {
            OKBtn.isEnabled = true;
            OKBtnLabel.color = Color.white;
        }
    }
}
