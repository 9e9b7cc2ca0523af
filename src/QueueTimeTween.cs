/*
 * Slides a column of queue buttons in or out, one button at a time, when OpenCloseBtn is clicked.
 * OpenClose flips flag between 0 and 1, swaps the two state sprites, resets index and sets
 * isRotation. Update then starts one button's tween every DelayRotationTime seconds until index
 * passes the last slot of RadioBtn. BtnRotation picks the direction from flag and fills the
 * tween's from and to through SetCloseRoatPostion or SetOpenRoatPostion, using the static row
 * heights and the two x values. The static instance lets QueueTimeUI call SetTweenOpen and read
 * flag.
 */
using UnityEngine;

public class QueueTimeTween : MonoBehaviour {
    
    /// <summary>
    /// 第一个父物体队列的位置
    /// </summary>
	public static Vector3 TimeQueueBtOne = new Vector3(0f, -35f, 0f);

    /// <summary>
    /// 第二个父物体队列的位置
    /// </summary>
	public static Vector3 TimeQueueBtTwo = new Vector3(0f, -115f, 0f);

    /// <summary>
    /// 第三个父物体队列的位置
    /// </summary>
	public static Vector3 TimeQueueBtThree = new Vector3(0f, -195f, 0f);

    /// <summary>
    /// 第四个父物体队列的位置
    /// </summary>
    public static Vector3 TimeQueueBtFour = new Vector3(0f, -275f, 0f);

    /// <summary>
    /// 第五个父物体队列的位置
    /// </summary>
    public static Vector3 TimeQueueBtFive = new Vector3(0f, -355f, 0f);

    /// <summary>
    /// 第六个父物体队列的位置
    /// </summary>
    public static Vector3 TimeQueueBtSix = new Vector3(0f, -294f, 0f);

    public GameObject OpenCloseBtn;

    /// <summary>
    /// The five panels below are each hidden by OpenClose when flag returns to 0.
    /// </summary>
    public GameObject BuildingPanel;
    public GameObject SciencePanel;
    public GameObject QuestsPanel;
    public GameObject MakeShipPanel;
    public GameObject MarchPanel;

    /// <summary>
    /// Holds the Time.time after which Update may start the next button. Each step pushes it
    /// forward by DelayRotationTime, so with 0.2 and five buttons the last one starts about 0.8 s
    /// after the first.
    /// </summary>
    private float nextRotationTime = 0.0f;
    public  float DelayRotationTime = 0.2f;

    public static QueueTimeTween instance = null;

    /// <summary>
    /// Holds 0 or 1 and is toggled by OpenClose. After it becomes 1, Update calls BtnRotation with
    /// false; after it becomes 0, with true. QueueTimeUI.BtClose also reads it.
    /// </summary>
    public  int flag;
    private bool isRotation;
    /// <summary>
    /// Buttons are animated in array order. The position setters have cases for slots 0 to 4 only.
    /// </summary>
    public GameObject[] RadioBtn;
    /// <summary>
    /// The next RadioBtn slot Update will animate. OpenClose resets it to 0, so a click in the
    /// middle of a pass restarts the sequence from the first button in the new direction.
    /// </summary>
    private int index;

    /// <summary>
    /// AixX is the x at the end of a SetCloseRoatPostion tween and at the start of a
    /// SetOpenRoatPostion tween; ComAixX is the other end.
    /// </summary>
    private float AixX = 20;
    private float ComAixX = -39;
    /// <summary>
    /// 图片
    /// </summary>
    public UISprite StateSprZuo;
    /// <summary>
    /// StateSprZuo and StateSprYou are shown one at a time; OpenClose and SetIconsChange swap them.
    /// </summary>
    public UISprite StateSprYou;

    void Awake()
    {
        // Static handle used by QueueTimeUI; the last instance to wake replaces any earlier one.
        instance = this;

    }
    
    // Use this for initialization
    void Start ()
    {
        isRotation = false;
        UIEventListener.Get(OpenCloseBtn).onClick = OpenClose;
        InitPosition();
    }

    void InitPosition()
    {
        int cvbaseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        // Once the CVBase building is above the configured level, the panel toggles once at start,
        // so flag starts at 1 and the SetOpenRoatPostion pass runs. int.Parse throws a
        // FormatException if the config value is not an integer.
        if (cvbaseLevel > int.Parse(ExlField_GameConfig.GetArg1(75)))
        {
            OpenClose(OpenCloseBtn);
        }
    }

    public void SetTweenOpen()
    {
        // Toggles only when flag is 0, so repeated calls leave an already toggled panel alone
        // instead of flipping it back.
        if (flag == 0)
        {
            OpenClose(OpenCloseBtn);
        }
    }

    void Update()
    {
        if (!isRotation)
        {
            return;
        }
        // Stops work once the pass has run past the last button. isRotation itself stays true;
        // this index check is what ends the pass.
        if (index > RadioBtn.Length - 1)
        {
            return;
        }
        // Time.time is scaled game time, so the stagger pauses while Time.timeScale is 0.
        if (Time.time > nextRotationTime)
        {

            nextRotationTime = Time.time + DelayRotationTime;

            if (flag == 0)
            {
                BtnRotation(index, true);
            }
            else if (flag == 1)
            {
                BtnRotation(index, false);
            }
            // index advances by one per step even when BtnRotation animated a different slot.
            index++;
        }
    }

    /// <summary>
    /// 按钮伸、缩
    /// </summary>
    /// <param name="btnIndex"></param>
    /// <param name="flag"></param>
    void BtnRotation(int btnIndex, bool flag)
    {
        // Guards against Update's index running past the array. The flag parameter hides the field
        // and is true when the field flag is 0.
        if (btnIndex > RadioBtn.Length - 1)
        {
            return;
        }
        if (flag)
        {
            // In the SetCloseRoatPostion pass a hidden button is passed over by tweening the next
            // one, so that next button gets this step's tween as well as its own. The cap keeps
            // the index inside cases 0 to 4.
            if (!RadioBtn[btnIndex].gameObject.activeSelf)
            {
                btnIndex++;
            }
            if (btnIndex > 4)
            {
                btnIndex = 4;
            }
        }
        else
        {
            // In the other pass, each button except slot 4 is made active before it moves, and its
            // collider is enabled after the tween is set.
            if (btnIndex != 4) { RadioBtn[btnIndex].gameObject.SetActive(true); }
        }
      
       

        // Begin starts a 0.1 s tween on the button. The from and to it sets are overwritten by the
        // setter called next, so Vector3.zero stays the target only for an index with no switch
        // case.
        TweenPosition _positon = TweenPosition.Begin(RadioBtn[btnIndex], 0.1f, Vector3.zero);
        if (flag)
        {

            SetCloseRoatPostion(_positon, btnIndex);
        }
        else
        {

            SetOpenRoatPostion(_positon, btnIndex);
            RadioBtn[btnIndex].GetComponent<BoxCollider>().enabled = true;
        }
    }
    /// <summary>
    /// 设置缩回的位置
    /// </summary>
    /// <param name="rotation"></param>
    /// <param name="btnIndex"></param>
    void SetCloseRoatPostion(TweenPosition rotation, int btnIndex)
    {
        switch (btnIndex)
        {
            case 0:
                // Each case slides its row from x -39 to x 20 at that row's height. For example,
                // slot 2 goes from (-39, -195) to (20, -195).
                rotation.from = new Vector3(ComAixX, QueueTimeTween.TimeQueueBtOne.y, 0);
                rotation.to = new Vector3(AixX, QueueTimeTween.TimeQueueBtOne.y, 0);
                break;
            case 1:
                rotation.from = new Vector3(ComAixX, QueueTimeTween.TimeQueueBtTwo.y, 0);
                rotation.to = new Vector3(AixX, QueueTimeTween.TimeQueueBtTwo.y, 0);
                break;
            case 2:
                rotation.from = new Vector3(ComAixX, QueueTimeTween.TimeQueueBtThree.y, 0);
                rotation.to = new Vector3(AixX, QueueTimeTween.TimeQueueBtThree.y, 0);
                break;
            case 3:
                rotation.from = new Vector3(ComAixX, QueueTimeTween.TimeQueueBtFour.y, 0);
                rotation.to = new Vector3(AixX, QueueTimeTween.TimeQueueBtFour.y, 0);
                break;
            case 4:
                // Slot 4 starts from +39 instead of -39, so it moves left by 19 units to reach 20
                // rather than right by 59.
                rotation.from = new Vector3(-ComAixX, QueueTimeTween.TimeQueueBtFive.y, 0);
                rotation.to = new Vector3(AixX, QueueTimeTween.TimeQueueBtFive.y, 0);
                break;
        }
    }
    void SetOpenRoatPostion(TweenPosition rotation, int btnIndex)
    {
        // A button already left of AixX gets from and to equal to its current spot, so its tween
        // holds it in place instead of snapping it to 20 first.
        if (rotation.gameObject.transform.localPosition.x < AixX)
        {
            rotation.from = new Vector3(rotation.gameObject.transform.localPosition.x, rotation.gameObject.transform.localPosition.y, 0);
            rotation.to = new Vector3(rotation.gameObject.transform.localPosition.x, rotation.gameObject.transform.localPosition.y, 0);
            return;
        }
        // Otherwise the row slides from x 20 to x -39 at its height, the reverse of
        // SetCloseRoatPostion for slots 0 to 3.
        switch (btnIndex)
        {
            case 0:
                rotation.from = new Vector3(AixX, QueueTimeTween.TimeQueueBtOne.y, 0);
                rotation.to = new Vector3(ComAixX, QueueTimeTween.TimeQueueBtOne.y, 0);
                break;
            case 1:
                rotation.from = new Vector3(AixX, QueueTimeTween.TimeQueueBtTwo.y, 0);
                rotation.to = new Vector3(ComAixX, QueueTimeTween.TimeQueueBtTwo.y, 0);
                break;
            case 2:
                rotation.from = new Vector3(AixX, QueueTimeTween.TimeQueueBtThree.y, 0);
                rotation.to = new Vector3(ComAixX, QueueTimeTween.TimeQueueBtThree.y, 0);
                break;
            case 3:
                rotation.from = new Vector3(AixX, QueueTimeTween.TimeQueueBtFour.y, 0);
                rotation.to = new Vector3(ComAixX, QueueTimeTween.TimeQueueBtFour.y, 0);
                break;
            case 4:
                rotation.from = new Vector3(AixX, QueueTimeTween.TimeQueueBtFive.y, 0);
                rotation.to = new Vector3(ComAixX, QueueTimeTween.TimeQueueBtFive.y, 0);
                break;
        }
    }


    public void SetIconsChange()
    {
        // Puts the sprites in the state OpenClose shows when it turns flag to 1, without changing
        // flag or starting a pass.
        StateSprZuo.gameObject.SetActive(false);
        StateSprYou.gameObject.SetActive(true);
    }
    void OpenClose(GameObject btn)
    {
        // 统计任务队列
        if (GameFps.GetInstance() != null)
        {
            // Logs an event with the role id, the fixed code "7" and the server time in
            // milliseconds each time the toggle runs, in either direction.
            GameFps.GetInstance().logPost(Singleton<Game>.Instance.ClientRoleInfo.role_id.ToString(), "7", Game.GetServerTimeMilliseconds().ToString());
        }

        // 在打开点击进去任意界面收起任务队列 
        if (QueueTimeUI.Instance != null)
        {
            // Any open queue panel is collapsed before the buttons move, in both directions.
            QueueTimeUI.Instance.PanleClose();
        }
        // flag 0 goes to 1 and flag 1 goes to 0. Any other value changes nothing beyond the log
        // and PanleClose above.
        if (flag == 0)
        {
            StateSprZuo.gameObject.SetActive(false);
            StateSprYou.gameObject.SetActive(true);

            index = 0;
            isRotation = true;
            flag = 1;
        }
        else if (flag == 1)
        {
            StateSprZuo.gameObject.SetActive(true);
            StateSprYou.gameObject.SetActive(false);

            index = 0;
            isRotation = true;
            flag = 0;


            if (QueueTimeUI.Instance != null)
            {
                // Going back to flag 0 also resets the city timer button positions, hides each
                // open detail panel and clears QueueTimeUI's click flags 1 to 5.
                QueueTimeUI.Instance.CityTimeBT.AllResetPostion();

            }


            if (BuildingPanel.gameObject.activeSelf)
            {
                BuildingPanel.gameObject.SetActive(false);
            }
            if (SciencePanel.gameObject.activeSelf)
            {
                SciencePanel.gameObject.SetActive(false);
            }
            if (QuestsPanel.gameObject.activeSelf)
            {
                QuestsPanel.gameObject.SetActive(false);
            }
            if (MakeShipPanel.gameObject.activeSelf)
            {
                MakeShipPanel.gameObject.SetActive(false);
            }
            if (MarchPanel.gameObject.activeSelf)
            {
                MarchPanel.gameObject.SetActive(false);
            }
            if (QueueTimeUI.Instance != null)
            {
                QueueTimeUI.Instance.isClick1 = false;
                QueueTimeUI.Instance.isClick2 = false;
                QueueTimeUI.Instance.isClick3 = false;
                QueueTimeUI.Instance.isClick4 = false;
                QueueTimeUI.Instance.isClick5 = false;
            }

        }

    }
}
