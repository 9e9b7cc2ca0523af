/*
 * Fills one entry of the carrier scroll row: DockSelectAC.AddAC instantiates it and calls
 * InitACList with the carrier and its 1-based position, then later reads Index and ThisInfo back
 * from the centered entry.
 */
using UnityEngine;
using System;
using net_pb;

public class DockSelectACList : MonoBehaviour {

    public UITexture Icon;                  //航母图标
    public GameObject NoAc;                 //没有航母的标志
    public UITexture Flag;                  //旗帜图标
    public UITexture Quality;               //品质图标
    public UISprite  Class;                 //航母等级背景
    public UISprite FormationNum;           //左下角的编组情况

    [HideInInspector]
    public int Index;                       //当前航母的序列号
    public S2CAirCraftCarrier ThisInfo;     //当前航母的信息
    private DockSelectAC ThisDockSelectAC;

    /////初始化滑动条组件信息
    public void InitACList(DockSelectAC DockselectAC,S2CAirCraftCarrier info,int index)
    {
        Index = index;
        ThisDockSelectAC = DockselectAC;
        ThisInfo = info; //初始化当前航母的信息
        // A null carrier shows the empty marker and clears the icons.
        if (info == null)
        {
            Icon.mainTexture = null;
            NoAc.SetActive(true);
            Flag.mainTexture = null;
            Quality.mainTexture = null;
            Class.gameObject.SetActive(false);
            FormationNum.spriteName = string.Empty;
        }
        else
        {
            int infoID = ThisInfo.infoId;
            ExlRow CurLine = ExlDataMgr.CVData.GetRowById(infoID);
            // Without a CVData row, the entry's visuals are left untouched.
            if (CurLine != null)
            {
                NoAc.SetActive(false);
                string temp = CurLine.GetRowField(ExlField_CVData.BodyRes).ToString();
                Icon.mainTexture = GameAssetCache.LoadTexture(temp);
                int quality = ExlField_CVData.GetQuality(infoID);
                Class.gameObject.SetActive(true);
                Class.spriteName = Game.DockMgr.GetqualityIcon(quality);
                Quality.mainTexture = Game.DockMgr.GetqualityBg(quality);
                // The sprite name is built from formationId: 2 gives TY-biandui_2, and an unformed
                // carrier uses TY-biandui_0.
                FormationNum.spriteName = "TY-biandui_" + ThisInfo.formationId;
            }
        }
    }
}
