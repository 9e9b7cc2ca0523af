/*
 * Fills one row of the server-wide buff list from an AllBuffData row: the icon texture, the
 * translated boost name from RoleBoosts and the value text. Clicking the icon opens a tip for that
 * boost. Init must run before OnClickIcon and before any download callback, because they use the
 * boost id and icon name that Init stores.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 处理全服增益脚本
/// </summary>
public class AllBuffItem :MonoBehaviour{

	public UILabel m_Attributes;
	public UILabel m_AttributesNum;
	public UITexture m_Icon;

    private int m_AttributesID;
    private string m_IconName;
	private int m_BootsId;
    public void Init(ExlRow line){
        if(line == null){
            return;
        }

		m_BootsId = (int)line.GetRowField(ExlField_AllBuffData.BoostID);
        m_IconName = line.GetRowField(ExlField_AllBuffData.Res).ToString();
        // If the texture is still downloading, DownLoadAssetCallback runs later and loads it again
        // once the asset with this name has arrived.
        m_Icon.mainTexture = GameAssetCache.LoadTexture(m_IconName, true, true, true, true, true, null, DownLoadAssetCallback);

        m_AttributesID = (int)line.GetRowField(ExlField_AllBuffData.BoostID);
        ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(m_AttributesID);

        if((int)line.GetRowField(ExlField_AllBuffData.ValueType) == 0) {
            m_AttributesNum.text = line.GetRowField(ExlField_AllBuffData.NumericalValue).ToString();
        }else{
            // Any non-zero value type is shown as a percentage using integer division, so 1550
            // shows as "15%" and 99 shows as "0%".
            m_AttributesNum.text = ((int)line.GetRowField(ExlField_AllBuffData.NumericalValue) /100).ToString()+ "%";
        }

        m_Attributes.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
    }

	// 下载资源回调
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();

        // Names are compared case-insensitively, and callbacks for other assets are ignored.
        if (m_IconName.ToLower() == assetName)
        {
            m_Icon.mainTexture = GameAssetCache.LoadTexture(m_IconName, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }
	public void OnClickIcon(){
		string name = ExlField_RoleBoosts.GetBoostsName(m_BootsId);
		string info = ExlField_RoleBoosts.GetBoostsTipsInfo(m_BootsId);
		DesTipMgr.OnenTip(name,info,gameObject,new Vector3(80f,-30f,0f),true,true);
	}
}
