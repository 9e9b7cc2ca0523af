/*
 * Shows one selectable skill slot. InitSkill stores the skill id and slot position, loads the icon
 * and quality frame textures from the skill table, and keeps the click callback. A click reports
 * position and skill id to that callback, then marks this slot as chosen.
 */
using UnityEngine;

public delegate void ClickSkillItem(int position,int skillId);
public class EquipmentSkillChooseList : MonoBehaviour
{
    private string IconStr;
    public GameObject ClickObj;

    public UITexture SkillIcon;
    public UITexture SkillQuality;

    private int _curSkillId;
    public int CurSkillId
    {
        get { return this._curSkillId; }
    }

    private int position;
    public ClickSkillItem OnClickSkillItemEvent;
    /// <summary>
    /// 设置技能图标数据
    /// </summary>
    /// <param name="skillid"></param>
    public void InitSkill(int skillid, int position, ClickSkillItem OnClickEvent)
    {
        this._curSkillId = skillid;
        this.position = position;

        IconStr = ExlField_EquipmentSkill.GetIconById(skillid);
        SkillIcon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);

        int quality = ExlField_EquipmentSkill.GetQualityById(skillid);
        SkillQuality.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(quality), true, true, true, true, true, null, null);
        OnClickSkillItemEvent = OnClickEvent;
    }

    /// <summary>
    /// Download callback for the icon. When the finished asset matches IconStr, compared
    /// case-insensitively, it reloads the texture so that a download still running during InitSkill
    /// replaces the icon. It passes itself again as the callback.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(IconStr) && IconStr.ToLower() == assetName.ToLower())
        {
            SkillIcon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        } 
    }

    /// <summary>
    /// 选择状态
    /// </summary>
    /// <param name="isActive"></param>
    public void setChoose(bool isActive)
    {
        if (isActive)
        {
            ClickObj.gameObject.SetActive(true);
        }
        else
        {
            ClickObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 单击技能按钮
    /// </summary>
    public void OnClickSkillList()
    {
        // The listener runs before the highlight, so this slot ends up chosen even if the listener
        // cleared the other slots.
        if (OnClickSkillItemEvent != null)
            OnClickSkillItemEvent(position, _curSkillId);
        setChoose(true);
    }

}
