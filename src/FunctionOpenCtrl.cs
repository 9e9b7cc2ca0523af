/*
 * Gates a button or toggle behind a building requirement read from a GameConfig row, where Arg1 is
 * a building type and Arg2 a minimum level. Init checks these against the main city's building
 * list. If the requirement is met, it only recolors labels for configs 89 and 180. Otherwise it
 * tints every child widget, disables the UIToggle and UIButton, and reroutes the child
 * UIButtonMessage to this object's OnClickButton, saving the old target and function.
 * OnClickButton checks again: on failure it shows a message with the required level, and on
 * success it restores colors, components and the saved route, then forwards the click. A finished
 * building queue restores the visuals.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using net_pb;

/// <summary>
/// 控制功能开启
/// </summary>
public class FunctionOpenCtrl : ComponentBase {

    /// <summary>
    /// Id of the GameConfig row to read; zero or negative makes Init do nothing. The values 89 and
    /// 180 also select which click flag drives the label colors.
    /// </summary>
    public int GameConfigId;

    /// <summary>
    /// Tint applied to every child widget while the building requirement is not met.
    /// </summary>
    public Color NoOpenColor;

    /// <summary>
    /// Label color used by RadioBtnState(false).
    /// </summary>
    private Color NoClickColor = new Color(140f / 255f, 166f / 255f, 181f / 255f);

    /// <summary>
    /// Message pushed through MessageTotalMgr when a locked button is clicked, with the required
    /// level as its single argument.
    /// </summary>
    public int MessageId;

    /// <summary>
    /// Saved route of the button message, restored by OnClickButton once the building is open.
    /// </summary>
    private GameObject _TargetGo;

    private string _TargetFunction;

    private int _BuildId;

    private int _level;

    private UIButtonMessage _ButtonMessage;

    // ui 控件列表
    private UIWidget[] _WidgetList;

    private void Start()
    {   
        // On first activation Unity calls OnEnable before Start, so Init runs twice; the route
        // guard in Init's locked branch keeps the second pass harmless.
        Init();
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        Init();
        // Subscribing on every enable and unsubscribing on every disable keeps exactly one handler
        // registered across toggles.
        Game.Instance.QueueTimeFinish += OnQueueTimeFinish;
    }

    private void OnDisable()
    {
        Game.Instance.QueueTimeFinish -= OnQueueTimeFinish;
    }

    private void Init()
    {
        if (GameConfigId <= 0)
        {
            return;
        }

        // Without city building data CheckBuildOpen cannot run, so the control is left untouched.
        if (Game.CityMgr.MainCityInfo.building_info == null)
        {
            return;
        }

        ExlRow row = ExlDataMgr.GameConfig.GetRowById(GameConfigId);
        if (row == null)
        {
            return;
        }
        // int.Parse throws FormatException if Arg1 or Arg2 is not integer text, and that exception
        // leaves Init.
        _BuildId = int.Parse(row.GetRowField(ExlField_GameConfig.Arg1).ToString());
        _level = int.Parse(row.GetRowField(ExlField_GameConfig.Arg2).ToString());
        // The open branch only recolors labels; it does not undo tint or disabled components from
        // an earlier locked Init.
        if (CheckBuildOpen())
        {
            if (CVBaseUI.Instane != null)
            {
                if (GameConfigId == 89)
                {
                    if (CVBaseUI.Instane.IsClickResearchBtn)
                    {
                        RadioBtnState(true);
                    }
                    else
                    {
                        RadioBtnState(false);
                    }
                }
                else if (GameConfigId == 180)
                {
                    if (CVBaseUI.Instane.IsClickSkinBtn)
                    {
                        RadioBtnState(true);
                    }
                    else
                    {
                        RadioBtnState(false);
                    }
                }
            }
            
        }
        else
        {
            SetWidgetsColor(NoOpenColor);
            SetCompontEnable(false);
            _ButtonMessage = GetComponentInChild<UIButtonMessage>(gameObject);
            if (_ButtonMessage == null)
            {
                return;
            }
            // On a repeated Init the message already points here with "OnClickButton"; saving that
            // would lose the real route and make OnClickButton send the click back to itself.
            if (_ButtonMessage.target != gameObject || _ButtonMessage.functionName != "OnClickButton")
            {
                _TargetGo = _ButtonMessage.target;
                _TargetFunction = _ButtonMessage.functionName;
            }
            // From now on every click arrives at OnClickButton on this object instead of the
            // original receiver.
            _ButtonMessage.target = gameObject;
            _ButtonMessage.functionName = "OnClickButton";
        }
    }

    private void OnQueueTimeFinish(QueueTimeType type)
    {
        // Only the building queue restores visuals; the button stays routed through OnClickButton
        // until a click passes CheckBuildOpen.
        if (type == QueueTimeType.QUEUE_BUILDING)
        {
            SetWidgetsColor(Color.white);
            SetCompontEnable(true);
        }
    }
    /// <summary>
    /// 点击单选按钮状态
    /// </summary>
    /// <param name="active"></param>
    private void RadioBtnState(bool active)
    {
        // The widget list is collected once and shared with SetWidgetsColor, so widgets added
        // later are not recolored.
        if (_WidgetList == null)
        {
            _WidgetList = GetComponentsInChild<UIWidget>(gameObject);
        }
        for (int i = 0; i < _WidgetList.Length; i++)
        {
            if (_WidgetList[i] != null)
            {
                // Unity's GetComponentInChildren checks the object itself first, so a widget that
                // is a UILabel finds itself.
                UILabel tmpUILabel = _WidgetList[i].gameObject.GetComponentInChildren<UILabel>();
                UISprite tmpUISprite = _WidgetList[i].gameObject.GetComponentInChildren<UISprite>();
                // Only the label color depends on the state: white when active, NoClickColor
                // otherwise; sprites are set to white either way.
                if (active)
                {
                    if (tmpUILabel != null)
                    {
                        tmpUILabel.color = Color.white;
                    }
                    if (tmpUISprite)
                    {
                        tmpUISprite.color = Color.white;
                    }
                }
                else
                {
                    if (tmpUILabel != null)
                    {
                        tmpUILabel.color = NoClickColor;
                    }
                    if (tmpUISprite != null)
                    {
                        tmpUISprite.color = Color.white;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 设置本身和子节点的颜色
    /// </summary>
    /// <param name="color"></param>
    private void SetWidgetsColor(Color color)
    {
        if (_WidgetList == null)
        {
            _WidgetList = GetComponentsInChild<UIWidget>(gameObject);
        }
        for (int i = 0; i < _WidgetList.Length; i++)
        {
            if (_WidgetList[i] != null)
            {
                _WidgetList[i].color = color;
            }
        }
    }

    /// <summary>
    /// 设置本身组件
    /// </summary>
    private void SetCompontEnable(bool enable)
    {
        // Looks only on this object, not on children, unlike the widget and button-message
        // lookups.
        UIToggle tmpToggle = GetComponent<UIToggle>();
        if (tmpToggle != null)
        {
            tmpToggle.enabled = enable;
        }
        UIButton tmpButton = GetComponent<UIButton>();
        if (tmpButton != null)
        {
            tmpButton.enabled = enable;
        }
    }

    private bool CheckBuildOpen()
    {
        S2CBuildingInfo buildInfo = null;
        bool isOpen = false;
        // Linear scan that stops at the first match; any building of the configured type can
        // satisfy the requirement.
        for (int i = 0; i < Game.CityMgr.MainCityInfo.building_info.Count; i++)
        {
            buildInfo = Game.CityMgr.MainCityInfo.building_info[i];
            // Example: with Arg1 5 and Arg2 3, a type-5 building at level 4 with unlock 1 passes;
            // level 2 or unlock 0 fails.
            if (buildInfo.type == _BuildId && buildInfo.level >= _level && buildInfo.unlock > 0)
            {
                isOpen = true;
                break;
            }
        }
        return isOpen;
    }

    private void OnClickButton()
    {
        if (!CheckBuildOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(MessageId, false, new object[] {_level});
            return;
        }
                
        // If no route was saved, the click is swallowed and the widgets stay tinted even though
        // the building is open.
        if (_ButtonMessage == null || _TargetGo == null || string.IsNullOrEmpty(_TargetFunction))
        {
            return;
        }
        SetWidgetsColor(Color.white);
        SetCompontEnable(true);
        // Restoring the route before forwarding sends later clicks straight to the original
        // receiver.
        _ButtonMessage.target = _TargetGo;
        _ButtonMessage.functionName = _TargetFunction;
        // DontRequireReceiver keeps Unity from logging an error when the target has no method of
        // that name.
        _TargetGo.SendMessage(_TargetFunction,SendMessageOptions.DontRequireReceiver);
    }
}
