/*
 * Fills one carrier entry of a selection list from an S2CAirCraftCarrier and keeps it current.
 * InitDockChooseACList stores the carrier and index and builds the widgets from the carrier's
 * CVData table row. UpdateCV re-runs it with the stored carrier whenever Game raises
 * S2CCVInfoUpdateEvent; the handler is added in Start and removed in OnDestroy. While the health
 * slider is shown and below full, Update polls Game.CVMgr.CVInfoList about once a second to
 * refresh the health. Move slides the entry between three fixed positions with Tp, and the tween's
 * end callback then shows or hides the entry.
 */
using net_pb;

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DockChooseACList : MonoBehaviour
{
    [HideInInspector]
    public int Index;
    public UILabel ACName;
    public GameObject CVHeadObj;
    public GameObject ACNo;
    public UISprite ACClass;
    public UISprite NemberSpr;
    public UILabel NemberLab;
    public UILabel ACstate;
    public UISprite BloodFront;
    public UISlider BoodSider;
    public UITexture CVPinZhiDi;
    public UITexture CVPinZhiDi1;

    public S2CAirCraftCarrier ThisAC;
    public CVBasicInfoUI BasicInfoUI;
    /// <summary>
    /// Tween endpoints used by Move: 640 units either side of the centre, all at the same depth of
    /// -200.
    /// </summary>
    private Vector3 Left = new Vector3(-640, 0, -200);
    private Vector3 Center = new Vector3(0, 0, -200);
    private Vector3 Right = new Vector3(640, 0, -200);
    private string _CurrACIcon;
    /// <summary>
    /// Seconds left until Update next polls. Starting at 0 makes the first poll happen on the first
    /// frame the slider is shown below full.
    /// </summary>
    private float CountDown = 0f;
    public TweenPosition Tp;
    /// <summary>
    /// Created by setShipShowModel on its first call and reused after that.
    /// </summary>
    CreateModelHelper _modelHelper = null;

    void Awake()
    {
        NemberSpr.gameObject.SetActive(false);
    }

    void Start()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
    }

    void UpdateCV(S2CAirCraftCarrier info)
    {
        // Events that arrive while the entry is hidden are ignored. The entry is rebuilt only on a
        // later event or Init call.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // The event's own carrier is not used; the entry is redrawn from ThisAC and Index.
        if (ThisAC != null)
        {
            InitDockChooseACList(ThisAC, Index);
        }
    }

    public void InitDockChooseACList(S2CAirCraftCarrier AC, int index)
    {
        Index = index;
        ThisAC = AC;
        // A null carrier draws the empty slot. The name, model and health are hidden, the
        // placeholder ACNo is shown, and both frames get the same tint as the blue quality.
        if (AC != null)
        {
            ExlRow row = ExlDataMgr.CVData.GetRowById(AC.infoId);
            // If the carrier's infoId has no CVData row, nothing beyond Index and ThisAC is
            // changed.
            if (row != null)
            {
                ACName.gameObject.SetActive(true);
                // Builds the translated name, a fixed gap, the text with id 2147 and then the
                // level. For example, a level 5 carrier ends with that text followed by "5".
                ACName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVData.CVName).ToString()) + "   " + ExlDataMgr.GetText(2147) + AC.level;  //等级
                ACName.color = Game.DockMgr.GetQualityColor(AC.colorQuality);

                CVHeadObj.gameObject.SetActive(true);
                _CurrACIcon = row.GetRowField(ExlField_CVData.BodyRes).ToString();
                setShipShowModel(_CurrACIcon);

                ACNo.SetActive(false);
                Game.DockMgr.GetState(AC.state, 0, ACstate);
                if (BasicInfoUI != null)
                {
                    BasicInfoUI.SetStarByQualityOld((int)row.GetRowField(ExlField_CVData.CVQuality_New));
                }
                NemberSpr.gameObject.SetActive(true);
                NemberLab.text = AC.formationId.ToString();

                Setquality(AC.colorQuality);
                BoodSider.gameObject.SetActive(true);
                // Current health over the maximum from GetCVHpByCvId, e.g. 300 of 1200 gives 0.25.
                BoodSider.value = AC.currentHp / (float)Game.CVMgr.GetCVHpByCvId(AC);
                if (AC.state == (int)net_pb.EnumCVState.ENUM_CV_DEAD)
                {
                    BloodFront.spriteName = "TY_jindutiao6";
                }
                else
                {
                    BloodFront.spriteName = "TY_jindutiao6";
                }
                // While PVE troops are being sent, the formation number, health and state are
                // hidden. With the slider hidden, Update also stops polling.
                if(PveMissionUI.Instance!=null &&PveMissionUI.Instance.isPveSendArmy)
                {
                    NemberSpr.gameObject.SetActive(false);
                    BoodSider.gameObject.SetActive(false);
                    ACstate.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            ACName.gameObject.SetActive(false);
            CVHeadObj.gameObject.SetActive(false);
            ACNo.SetActive(true);
            BoodSider.gameObject.SetActive(false);
            CVPinZhiDi.color = new Color(132 / 255f, 248 / 255f, 1);
            CVPinZhiDi1.color = new Color(132 / 255f, 248 / 255f, 1);
        }
    }

    void setShipShowModel(string strResId)
    {
        // The helper prefab is instantiated once as a child of CVHeadObj. Later calls only ask it
        // to show the new resource.
        if (_modelHelper == null)
        {
            var shipModelHelperPrefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false, true) as GameObject;
            var go = NGUITools.AddChild(CVHeadObj, shipModelHelperPrefab);
            _modelHelper = go.GetComponent<CreateModelHelper>();
        }

        _modelHelper.CreateOrRefresh(strResId);
    }

    private void Setquality(int quality)
    {
        // Each colour quality gets a fixed tint on both frames. An unlisted value keeps whatever
        // tint the frames had.
        if (quality == (int)EnumColorQuality.COLOR_WHITE)
        {
            CVPinZhiDi.color = Color.white;
            CVPinZhiDi1.color = Color.white;
        }
        else if (quality == (int)EnumColorQuality.COLOR_GREEN)
        {
            CVPinZhiDi.color = new Color(160 / 255f, 1, 131 / 255f);
            CVPinZhiDi1.color = new Color(160 / 255f, 1, 131 / 255f);
        }
        else if (quality == (int)EnumColorQuality.COLOR_BLUE)
        {
            CVPinZhiDi.color = new Color(132 / 255f, 248 / 255f, 1);
            CVPinZhiDi1.color = new Color(132 / 255f, 248 / 255f, 1);
        }
        else if (quality == (int)EnumColorQuality.COLOR_PURPLE)
        {
            CVPinZhiDi.color = new Color(223 / 255f, 153 / 255f, 1);
            CVPinZhiDi1.color = new Color(223 / 255f, 153 / 255f, 1);
        }
        else if (quality == (int)EnumColorQuality.COLOR_ORANGE)
        {
            CVPinZhiDi.color = new Color(1, 239 / 255f, 107 / 255f);
            CVPinZhiDi1.color = new Color(1, 239 / 255f, 107 / 255f);
        }
        else if (quality == (int)EnumColorQuality.COLOR_RED)
        {
            CVPinZhiDi.color = new Color(254 / 255f, 93 / 255f, 93 / 255f);
            CVPinZhiDi1.color = new Color(254 / 255f, 93 / 255f, 93 / 255f);
        }
    }

    void Update()
    {
        if (BoodSider.gameObject.activeSelf)
        {
            // A carrier at full health is not polled. Polling resumes only if a later Init lowers
            // the slider.
            if (BoodSider.value < 1)
            {
                if (CountDown > 0)
                {
                    CountDown -= RealTime.deltaTime;
                }
                else
                {
                    // Replaces ThisAC with the entry of the same produceId from CVInfoList. If
                    // none matches, the old carrier and slider value are kept.
                    CountDown = 1f;
                    if (ThisAC != null)
                    {
                        foreach (var item in Game.CVMgr.CVInfoList)
                        {
                            if (item.produceId == ThisAC.produceId)
                            {
                                ThisAC = item;
                                SetBloodSlider();
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    private void SetBloodSlider()
    {
        if (ThisAC == null)
        {
            return;
        }
        BoodSider.value = ThisAC.currentHp / (float)Game.CVMgr.GetCVHpByCvId(ThisAC);
    }

    void OnClick()
    {
        StartCoroutine(DoInitCurrentAC());
    }

    public IEnumerator DoInitCurrentAC()
    {
        // Yielding a plain value waits one frame before the formation view is asked to reload its
        // current carrier.
        yield return 1;
        if (DockFormationInfo.instatnce != null)
        {
            DockFormationInfo.instatnce.InitCurrentAC();

        }
    }
    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="state"></param>
    public void Move(int state)
    {
        // States 1 and 4 slide in to the centre and end in MoveOver. States 2 and 3 slide out to
        // the right or left and end in MoveOverOther. States 101 and 102 hold at the centre or
        // right. Any other value replays the previous endpoints and callback.
        if (Tp == null) return;
        switch (state)
        {
            case 1:
                Tp.from = Left;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 2:
                Tp.from = Center;
                Tp.to = Right;
                Tp.callWhenFinished = "MoveOverOther";
                break;
            case 3:
                Tp.from = Center;
                Tp.to = Left;
                Tp.callWhenFinished = "MoveOverOther";
                break;
            case 4:
                Tp.from = Right;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 101:
                Tp.from = Center;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 102:
                Tp.from = Right;
                Tp.to = Right;
                Tp.callWhenFinished = "MoveOver";
                break;
            default:
                break;
        }
        // BackPanel stays open for the length of the slide and is closed by whichever callback
        // ends it.
        BackPanel.Open();
        // The tween invokes the method named in callWhenFinished on eventReceiver, so MoveOver or
        // MoveOverOther runs on this object.
        Tp.eventReceiver = this.gameObject;
        // Rewinding first makes every call play the whole slide from its start point.
        Tp.ResetToBeginning();
        Tp.PlayForward();
    }

    void MoveOver()
    {
        BackPanel.Close();
        // The slide-in callback makes sure the entry is active; the slide-out callback deactivates
        // it.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    void MoveOverOther()
    {
        BackPanel.Close();
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
