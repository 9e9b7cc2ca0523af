/*
 * Recharge information window: Update shows slider_index on the slider each frame, and
 * Btn_CloseWindow closes the window when its prefab reference is set.
 */
using UnityEngine;
using net_pb;

public class Pay_Information : ComponentBase {

    public GameObject Pay_InformationPrefabs;
    public UILabel GetMoreMoney;
    public UILabel LevelforMoney;
    public UISlider slider;
    private float slider_index;
    private int moneycount;
    void Start()
    {

    }

    void Update()
    {
        slider.value = slider_index;
    }

    void GetGold_ClientRoleInfo()
    {
        // Reads the total charged gold and passes it on to GetGoldForLevel.
        moneycount = (int)Singleton<Game>.Instance.ClientRoleInfo.total_charge_gold;
        GetGoldForLevel(moneycount);
    }
    void GetGoldForLevel(int goldcount)
    {
    }


    public void Btn_CloseWindow()
    {
        if (Pay_InformationPrefabs != null)
        {
            WorldUIMain.Instance.CloseUIWindow(0);
        }
    }



}
