/*
 * Shows one floating resource-change label: a signed amount that slides up or down over one second
 * and then hides. Types 1 to 3 use the ResCount label at three horizontal slots. Types 4 and 5 use
 * GoldDouboCount with an icon and an arrow. Init sets the layout, text and colour and starts the
 * tween. OnTPFinish hides the item, marks it usable and schedules FinishClose, which the next Init
 * cancels.
 */
using UnityEngine;

public class GetResNumItem : MonoBehaviour
{
    public GameObject ResObj;
    public UILabel ResCount;
    public GameObject GoldDouboObj;
    public UILabel GoldDouboCount;
    public UITexture ResIcon;
    public UISprite ResArrow;
    public TweenAlpha TA;
    public TweenPosition TP;
    /// <summary>
    /// Starts at 0, so the first Init of any type from 1 to 5 sets the layout. Later calls with the
    /// same type keep the existing positions and icon.
    /// </summary>
    private int _resType;

    /// <summary>
    /// Tween endpoints chosen per type in Init. A gain runs from fromPosY to toPosY, and a loss
    /// runs the reverse.
    /// </summary>
    private float posX;
    private float fromPosY;
    private float toPosY;

    private string resIconPath = "Textures/CommonIcons/";
    private string resChipIconPath = "Textures/Item/";

    private bool _canUse;
    Color curGreen = new Color(160f / 255f, 1f, 131 / 255f);
    Color curRed = new Color(1f, 93f / 255f, 93f / 255f);

    public bool CanUse
    {
        get
        {
            return _canUse;
        }
    }

    void Start()
    {
    }

    public void InitNull()
    {
        SetGoActive(false);
    }

    public void Init(int type,long count,bool isUp)
    {
        CancelInvoke("FinishClose");
        // Stays false while the label animates and becomes true in OnTPFinish.
        _canUse = false;
        SetGoActive(false);
        ResCount.text = string.Empty;
        GoldDouboCount.text = string.Empty;
        // Types outside 1 to 5 match no branch and keep the previous layout.
        if (_resType!=type)
        {
            _resType = type;
            if (_resType == 1)
            {
                ResObj.SetActive(true);
                GoldDouboObj.SetActive(false);
                posX = -10f;
                fromPosY = -128f;
                toPosY = -70f;
            }
            else if (_resType == 2)
            {
                ResObj.SetActive(true);
                GoldDouboObj.SetActive(false);
                posX = 78f;
                fromPosY = -128f;
                toPosY = -70f;
            }
            else if (_resType == 3)
            {
                ResObj.SetActive(true);
                GoldDouboObj.SetActive(false);
                posX = 162f;
                fromPosY = -128f;
                toPosY = -70f;
            }
            else if (_resType == 4)
            {
                ResObj.SetActive(false);
                GoldDouboObj.SetActive(true);
                ResIcon.mainTexture = GameAssetCache.LoadTexture(resIconPath + "ANicom-jinbi");
                posX = 0f;
                fromPosY = 0f;
                toPosY = 100f;
            }
            else if (_resType == 5)
            {
                ResObj.SetActive(false);
                GoldDouboObj.SetActive(true);
                ResIcon.mainTexture = GameAssetCache.LoadTexture(resChipIconPath + "ICON-DJ-dubobi");
                posX = 0f;
                fromPosY = 0f;
                toPosY = 100f;
            }
        }
        // isUp alone picks the sign, colour and direction, because the count is shown as an
        // absolute value. Example: Init(2, -500, true) shows "+" with 500 formatted by
        // ToQianFenHaoString, in green.
        if (isUp)
        {
            SetGoActive(true);
            // Only types 4 and 5 have an arrow sprite to switch.
            if (_resType == 4 || _resType == 5)
            {
                GoldDouboCount.text = "+" + GameCoinUtil.ToQianFenHaoString((long)Mathf.Abs(count));
                GoldDouboCount.color = curGreen;
                ResArrow.spriteName = "TY-xiaolvjiantou";
            }
            else
            {
                ResCount.text = "+" + GameCoinUtil.ToQianFenHaoString((long)Mathf.Abs(count));
                ResCount.color = curGreen;
            }
            AddTweenBegin();
        }
        else
        {
            SetGoActive(true);
            if (_resType == 4 || _resType == 5)
            {
                GoldDouboCount.text = "-" + GameCoinUtil.ToQianFenHaoString((long)Mathf.Abs(count));
                GoldDouboCount.color = curRed;
                ResArrow.spriteName = "TY-xiaohongjiantou";
            }
            else
            {
                ResCount.text = "-" + GameCoinUtil.ToQianFenHaoString((long)Mathf.Abs(count));
                ResCount.color = curRed;
            }
            CutDownTweenBegin();
        }
    }

    private void AddTweenBegin()
    {
        // Example: type 1 rises from (-10, -128) to (-10, -70).
        TP.from = new Vector3(posX, fromPosY, 0f);
        TP.to = new Vector3(posX, toPosY, 0f);
        TP.duration = 1f;
        TP.SetOnFinished(new EventDelegate(OnTPFinish));
        TP.ResetToBeginning();
        TP.PlayForward();
    }

    private void CutDownTweenBegin()
    {
        // A loss starts at the raised position and drops, e.g. type 1 moves from (-10, -70) to
        // (-10, -128).
        TP.from = new Vector3(posX, toPosY, 0f);
        TP.to = new Vector3(posX, fromPosY, 0f);
        TP.duration = 1f;
        TP.SetOnFinished(new EventDelegate(OnTPFinish));
        TP.ResetToBeginning();
        TP.PlayForward();
    }

    private void OnTPFinish()
    {
        _canUse = true;
        SetGoActive(false);
        // Only ResCount is cleared here; Init clears GoldDouboCount on the next use.
        ResCount.text = string.Empty;
        // Hidden now; after 3 s it is destroyed only if something reactivated it without a new
        // Init (Init cancels this), otherwise it stays pooled.
        Invoke("FinishClose", 3.0f);
    }

    private void FinishClose()
    {
        if (gameObject.activeSelf)
        {
            Destroy(gameObject);
        }
    }

    public void SetGoActive(bool active)
    {
        // Skips SetActive when the state already matches.
        if (gameObject.activeSelf!=active)
        {
            gameObject.SetActive(active);
        }
    }
}
