/*
 * Shows the city defence bar. Each frame a slider and a title read current/max from
 * Game.DefenceMgr, and a DefencePanel child is shown while defence is below the maximum or the
 * city is burning. Awake requests defence info once behind a loading indicator and instantiates
 * the panel prefab. While the component is enabled, info replies arrive through
 * OnCityDefenceInfoEvent and are written into the manager. isTrans remembers which of the two
 * display states was last applied, so the colour, panel visibility and scroll reposition change
 * once per transition.
 */
using UnityEngine;
using System;

public class DefenceOfCity : ComponentBase
{
    public UISlider Progress;
    public UISprite Progress_view;
    public UILabel Title;
    public GameObject parent;
    public GameObject table;
    private GameObject DefencePanel;
    private GameObject Child;

    public UIScrollView SV;

    /// <summary>
    /// Set when a reply shows immunity, so Update can reposition the scroll view once when immunity
    /// ends.
    /// </summary>
    private bool tempImmuneBurn = false;
    // Use this for initialization
    void OnEnable()
    {
        SV.RepositionLate();
        // Removed in OnDisable by an equal delegate for the same method, so replies reach this
        // object only while it is enabled.
        Singleton<Game>.Instance.OnCityDefenceInfoEvent += new Game.OnCityDefenceInfo(GetInfoFinish);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnCityDefenceInfoEvent -= new Game.OnCityDefenceInfo(GetInfoFinish);
    }

    bool isFirst = true;

    /// <summary>
    /// Chooses the table's y offset when the panel appears: 1 puts it at -765; any other value
    /// moves it less far down.
    /// </summary>
    public int DefenceState = 1;

    void Awake() 
    {
        if (isFirst)
        {
            isFirst = false;
            // The loading indicator is closed by GetInfoFinish when a non-null reply arrives.
            LittleLoading.Open(3);
            GameSendMsg.C2SCityDefence();
        }

        Child = GameAssetCache.LoadPrefab("Prefabs/DefenceCity/DefencePanel", false
        , true, true, null) as GameObject;

        // Guards against division by zero while the limit is still 0; the slider then keeps its
        // previous value.
        if (Game.DefenceMgr.DefenceValue != 0)
        {
            Progress.value = Game.DefenceMgr.Cur_defence_value / Game.DefenceMgr.DefenceValue;
        }
        

        // Builds the panel up front when defence is not full or the city is burning, so the layout
        // is right on the first frame.
        if (Progress.value < 1f || Game.DefenceMgr.IsBurning)
        {
            if (DefencePanel == null)
            {
                DefencePanel = NGUITools.AddChild(parent, Child);
            }

            DefencePanel.transform.localPosition = new Vector3(-10, -460, 0);
            if (DefenceState == 1)
            {
                table.transform.localPosition = new Vector3(0, -765, 0);
            }
            else
            {
                table.transform.localPosition = new Vector3(-3, -630, 0);
            }
        }
    }

    private void GetInfoFinish(net_pb.S2CCityDefenceInfo info)                    //服务器返回数据
    {
        if (info != null)
        {
            LittleLoading.Close();

            Game.DefenceMgr.UpdateDevenceValue(info);

            if (Game.DefenceMgr.IsImmuneBurn)
            {
                tempImmuneBurn = true;
                SV.RepositionLate();
            }
        }
    }

    /// <summary>
    /// True means the next frame in the not-full-or-burning state must show the panel and turn the
    /// bar red; false means the next full, not-burning frame must hide it and turn the bar green.
    /// </summary>
    bool isTrans = true;
    // Update is called once per frame
    void Update()
    {

        if (Game.DefenceMgr != null)
        {
            if (Game.DefenceMgr.DefenceValue != 0)
            {
                Progress.value = Game.DefenceMgr.Cur_defence_value / Game.DefenceMgr.DefenceValue;
            }
        }

        // The current value is cut to an integer, so 799.7 of 1000 shows as 799/1000.
        Title.text = ExlDataMgr.GetText(2000618) + " " + (int)Game.DefenceMgr.Cur_defence_value + "/" + Game.DefenceMgr.DefenceValue;

        if (Progress.value >= 1f && Game.DefenceMgr.IsBurning == false)
        {
            if (isTrans == false)
            {
                if (DefencePanel != null)
                {
                    DefencePanel.SetActive(false);
                }
                isTrans = !isTrans;
                Progress_view.color = Color.green;
                SV.RepositionLate();
            }
        } 
        else
        {
            if (isTrans)
            {
                // The panel may not exist yet if Awake found defence full; it is created here on
                // the first drop.
                if (DefencePanel == null)
                {
                    DefencePanel = NGUITools.AddChild(parent, Child);
                    DefencePanel.transform.localPosition = new Vector3(-10, -460, 0);
                    if (DefenceState == 1)
                    {
                        table.transform.localPosition = new Vector3(0, -765, 0);
                    }
                    else
                    {
                        table.transform.localPosition = new Vector3(0, -625, 0);
                    }
                }
                else
                {
                    DefencePanel.SetActive(true);
                }

                isTrans = !isTrans;
                Progress_view.color = Color.red;
                SV.RepositionLate();
            }
        }

        // Immunity was on at the last reply and has since been cleared by DefencePanel, so the
        // list layout is refreshed once.
        if (tempImmuneBurn && Game.DefenceMgr.IsImmuneBurn == false)
        {
            tempImmuneBurn = false;
            SV.RepositionLate();
        }
    }

    public void TipButtonClick()
    {
        // BurningTime divided by 60 stays a double, so 90 is passed to text 2000617 as 1.5.
        DesTipMgr.OnenTip(string.Empty, string.Format(ExlDataMgr.GetText(2000617), Game.DefenceMgr.BurningTime / 60),
          gameObject, new Vector3(0f, -70f, 0f), false, true);
    }
}
