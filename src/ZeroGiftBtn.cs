/*
 * Shows a zero-gold gift button with a countdown while the zero-gold buy manager reports time
 * left. Awake records the instance, attaches refresh to the server info event for the object's
 * whole life, sets visibility and loads the icon. OnEnable reloads the countdown and Update ticks
 * it, hiding the button at zero. SetZeroGiftBtn lets callers hide the button without touching the
 * Visable flag.
 */
using UnityEngine;

public class ZeroGiftBtn : MonoBehaviour
{
    private static ZeroGiftBtn _Instance;
    public UIGrid Grid;
    public UILabel Times;
    public UITexture Icon;
    private bool Visable;
    private float CountDown = 0f;
    private string IconRes = string.Empty;

    void Awake()
    {
        _Instance = this;
        // Attached in Awake and removed in OnDestroy rather than on enable and disable, so refresh
        // still runs while the button is hidden and can show it again.
        Game.Instance.S2CZeroGoldInfoEve += refresh;
        refresh();
        SetIcon();
    }

    void SetIcon()
    {
        string IconId = ExlField_GameConfig.GetArg1(212);
        string[] iconIds = IconId.Split('|');
        // Split returns at least one element, so the first id is always tried; int.Parse throws if
        // it is not a number.
        if (iconIds.Length > 0)
        {
            int id = int.Parse(iconIds[0]);
            IconRes = ExlField_Item.TryToGetItemRes(id);
            Icon.mainTexture = GameAssetCache.LoadTexture(IconRes, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        // Reloads the texture once the asset with the same name, compared without regard to case,
        // has been downloaded.
        if (IconRes.ToLower() == assetName)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconRes, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }

    void OnEnable()
    {
        // Update does not run while the button is inactive, so the countdown is read again each
        // time the button is shown.
        CountDown = Game.ZeroGoldBuyMgr.GetCountDown();
    }

    public static ZeroGiftBtn Instance
    {
        get { return _Instance; }
    }

    public void SetZeroGiftBtn(bool visable)
    {
        // Shown only when the caller asks and Visable is set; the grid is repositioned only when
        // the state actually changes.
        if (_Instance.gameObject.activeSelf != (visable && Visable))
        {
            _Instance.gameObject.SetActive(visable && Visable);
            Grid.Reposition();
        }
    }

    void Update()
    {
        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
            Times.text = ((int)CountDown).ToSmartTimeFormatString();
        }
        else
        {
            // At zero Visable is cleared, so SetZeroGiftBtn cannot show the button until refresh
            // reports time left.
            Visable = false;
            if (_Instance.gameObject.activeSelf)
            {
                _Instance.gameObject.SetActive(false);
                Grid.Reposition();
            }
        }
    }

    void OnDestroy()
    {
        Game.Instance.S2CZeroGoldInfoEve -= refresh;
    }

    void refresh()
    {
        Visable = Game.ZeroGoldBuyMgr.GetCountDown() > 0;
        if (WorldUIMain.Instance.isInWorld == false)
        {
            // Shown only outside the world view; activating an inactive button runs OnEnable,
            // which reloads CountDown.
            _Instance.gameObject.SetActive(Visable);
        }
        else
        {
            _Instance.gameObject.SetActive(false);
        }
        Grid.Reposition();
    }

    void OnClick()
    {
        // A countdown of exactly 0 still opens the window; only a negative one is ignored.
        if (CountDown < 0)
        {
            return;
        }
        var _ZeroGoldBuyUI =
            WorldUIMain.Instance.OpenWindowsBase("Prefabs/ZeroGoldBuy/ZeroGoldBuyUI") as ZeroGoldBuyUI;
        _ZeroGoldBuyUI.InitZeroGoldBuyUI();
    }
}
