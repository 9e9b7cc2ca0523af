/*
 * Detail window for the submarine stored in Game.SubmarineMgr.CurSelectSubItem. Each OnEnable
 * redraws the icon and stars from that item. It also fills the AirBufferItem slots from the item's
 * buff list in order and hides unused slots. Buttons open the refresh window or close this one
 * through WorldUIMain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using net_pb;
using UnityEngine;

/// <summary>
/// 潜艇信息
/// </summary>
public class SubmarineInfo : ComponentBase
{
    public UITexture SubIcon;
    public UISprite SubBg;
    public UIGrid StarGrid;

    private string _currIconimage;

    /// <summary>
    /// Slots are expected to be assigned in the Inspector. The array length caps how many buffs are
    /// shown, so buffs past the third are not displayed.
    /// </summary>
    public AirBufferItem[] _airBufferItems = new AirBufferItem[3];

    private void OnEnable()
    {
        InitInfo();
        InitSkill();
    }

    private void InitInfo()
    {
        SubmarineMgr.SubItem item = Game.SubmarineMgr.CurSelectSubItem;
        _currIconimage = ExlField_Sub.GetResBySubID(item.SubInfo.dataId);
        SubIcon.mainTexture = GameAssetCache.LoadTexture(_currIconimage, true, true, true, true, true, null, DownLoadAssetCallback);
        SetStar(item.SubStar);
    }

    private void SetStar(int num)
    {
        for (int i = 0; i < 5; i++)
        {
            StarGrid.transform.GetChild(i).gameObject.SetActive(i < num);
        }
    }

    private void DownLoadAssetCallback(string assetName)
    {
        // Reloads only when the finished asset matches the current icon path, ignoring case.
        if (!string.IsNullOrEmpty(assetName) && _currIconimage.ToLower() == assetName.ToLower())
        {
            SubIcon.mainTexture = GameAssetCache.LoadTexture(_currIconimage, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    private void InitSkill()
    {
        List<int> buffIdList = new List<int>();
        List<PBRanDataBuff> buffList = Game.SubmarineMgr.CurSelectSubItem.SubInfo.buffDatas;
        for (int i = 0; i < buffList.Count; i++)
        {
            buffIdList.Add(buffList[i].dataId);
        }
        for (int i = 0; i < _airBufferItems.Length; i++)
        {
            // Slot i shows the i-th buff; with two buffs, slots 0 and 1 are filled and slot 2 is
            // hidden.
            if (i < buffIdList.Count)
            {
                _airBufferItems[i].gameObject.SetActive(true);
                _airBufferItems[i].InitAirBufferItem(buffIdList[i], true, 0, false, 0);
                // A GetBufferObjById result of 1 passes 1 to showName; any other value passes 2.
                if (ExlField_BuffData.GetBufferObjById(buffIdList[i]) == 1)
                {
                    _airBufferItems[i].showName(1);
                }
                else
                {
                    _airBufferItems[i].showName(2);
                }
               
            }
            else
            {
                _airBufferItems[i].gameObject.SetActive(false);
            }
        }
    }

    public void ShowFreshPanel()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Submarine/SubmarinePropertyFreshen", 0);
    }

    public void Close()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
