/*
 * Lists every GM command type as a GMTypeInfoUI row created from the GmTypeInfoUIPre prefab in
 * Init. The add button runs each row's selected commands and then closes the panel, which destroys
 * its rows and then itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class GMPanel : MonoBehaviour
{
  
    public GameObject GmTypeInfoUIPre;
    public UITable GmTypeInfoUITable;
    public UIScrollView scrollView;
    public List<GMTypeInfoUI> tpList;

    public void AddBtnClick()
    {
        for (int i = 0; i < tpList.Count; i++)
        {
            tpList[i].AddGm();
        }

        CloseBtnClick();
    }

    public void CloseBtnClick()
    {
        List<Transform> childList = GmTypeInfoUITable.GetChildList();
        for (int i = 0; i < childList.Count; i++)
        {
            // Rows are removed immediately, while Destroy on the panel itself takes effect at the
            // end of the frame.
            DestroyImmediate(childList[i].gameObject);
        }
        Destroy(base.gameObject);
    }

    public void Init()
    {
        tpList = new List<GMTypeInfoUI>();
        Dictionary<GMCmdEnum, GmTypeBean> allBeanDic = ExlField_GmCmd.GetAllTypeBean();
        foreach(GMCmdEnum key in allBeanDic.Keys)
        {
            GameObject typeObj = NGUITools.AddChild(GmTypeInfoUITable.gameObject, GmTypeInfoUIPre);
            typeObj.SetActive(true);
            GMTypeInfoUI ui = typeObj.GetComponent<GMTypeInfoUI>();
            ui.SetGmTypeBean(allBeanDic[key]);
            tpList.Add(ui);
        }
        // Layout is refreshed once after all rows are added, and the scroll view is reset to its
        // start.
        GmTypeInfoUITable.RepositionLate();
        scrollView.ResetPosition();
    }
}
