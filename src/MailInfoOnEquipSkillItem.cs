/*
 * Shows one equipment skill from its id with its name, icon and quality frame, and keeps the name
 * and description for a tooltip that ClickPhotoDown opens at the root object.
 */
using UnityEngine;
using System;

public class MailInfoOnEquipSkillItem : ComponentBase
{
    public UITexture SkillIcon;
    public UILabel SkillName;
    public UITexture SkillQuality;

    private string IconStr;
    private string Title;
    private string Dec;
    /// <summary>
    /// Must run before ClickPhotoDown, which otherwise shows an unset title and text.
    /// </summary>
    public void InitSkill(int skillid)
    {
        SkillName.text =  ExlDataMgr.GetTranslation(ExlField_EquipmentSkill.GetNameById(skillid));
        IconStr =  ExlField_EquipmentSkill.GetIconById(skillid);
        SkillIcon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        SkillQuality.mainTexture = GameAssetCache.LoadTexture(Game.CVMgr.ShowQualityItemBackgroundSpr(ExlField_EquipmentSkill.GetQualityById(skillid)), true, true, true, true, true, null, null);
     
        Title =  ExlDataMgr.GetTranslation( ExlField_EquipmentSkill.GetNameById(skillid));
        Dec = ExlField_EquipmentSkill.GetDescribeById(skillid);
    }

    /// <summary>
    /// Reloads the icon only when the finished download matches the current icon name, ignoring
    /// case.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(IconStr) && IconStr.ToLower() == assetName.ToLower())
        {
            SkillIcon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
    public void ClickPhotoDown()
    {
     
        DesTipMgr.OnenTip(Title, Dec, this.transform.root.gameObject, Vector3.zero);
    }
}
