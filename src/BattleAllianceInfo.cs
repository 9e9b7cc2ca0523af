/*
 * Shows one alliance's icon and score labels from a BattleAllianceBean. Init fills the labels once
 * and starts loading the icon. OnUpdate takes a show/hide flag, toggles the label group, moves the
 * icon according to colour type and refreshes the values from the same bean.
 */
using System;
using UnityEngine;

public class BattleAllianceInfo : MonoBehaviour {
    public UITexture IconTex;
    public GameObject LabelArrayObj;
    public UILabel NameLabel;
    public UILabel IntergalLabel;
    public UILabel TransferLabel;
    public UILabel PersonLabel;
    public UILabel IntergalSpeed;

    private String iconStr;
    private BattleAllianceBean baBean;
    /// <summary>
    /// Icon offsets: colour 3 uses the pair without the Left suffix and colour 2 uses the mirrored
    /// Left pair, one position for labels shown and one for labels hidden.
    /// </summary>
    private Vector2 showLabelPos = new Vector2(-107, 0);
    private Vector2 showLabelPosLeft = new Vector2(107, 0);
    private Vector2 hideLabelPos = new Vector2(11, 0);
    private Vector2 hideLabelPosLeft = new Vector2(-11, 0);
    /// <summary>
    /// Keeps its last value when the bean is null or its colour type is neither 2 nor 3, so the
    /// icon stays where it was, at the zero vector before any assignment.
    /// </summary>
    private Vector2 tempIconTexPos;

    public void Init(BattleAllianceBean baBean)
    {
        this.baBean = baBean;
        if(baBean!=null)
        {
            if (!LabelArrayObj.activeSelf) LabelArrayObj.SetActive(true);
            iconStr = baBean.GetIconStr();
            NameLabel.text = String.Format("{0}(#{1})",baBean.GetName(),IdTools.GetAllServerId(baBean.GetAllianceId()));
            IntergalLabel.text = baBean.GetAllIntergal().ToString();
            TransferLabel.text = String.Format("{0}/{1}", baBean.GetCurrentTransferCount(), baBean.GetMaxTransferCount());
            PersonLabel.text = baBean.GetPersonCount().ToString();
            IntergalSpeed.text = String.Format("+{0}/{1}", baBean.GetIntergalSpeed(), ExlDataMgr.GetTranslation("{1211133}"));
        }
        else
        {
            // With no bean, the labels are hidden and the loader is called with an empty name.
            iconStr = String.Empty;
            if (LabelArrayObj.activeSelf) LabelArrayObj.SetActive(false);
        }
        // The callback lets a texture that finishes downloading later replace the one LoadTexture
        // returns now.
        IconTex.mainTexture = GameAssetCache.LoadTexture(iconStr,true,true,true,true,true,null, DownLoadAssetCallback);
    }

    public void OnUpdate(bool isLabelShow)
    {
        if (LabelArrayObj.activeSelf != isLabelShow) LabelArrayObj.SetActive(isLabelShow);
        if (baBean!=null && baBean.GetColorType()==3)
        {
            if (isLabelShow) tempIconTexPos = showLabelPos;
            else tempIconTexPos = hideLabelPos;
        }
        else if (baBean!=null && baBean.GetColorType()==2)
        {
            if (isLabelShow) tempIconTexPos = showLabelPosLeft;
            else tempIconTexPos = hideLabelPosLeft;
        }
        if (!IconTex.transform.localPosition.Equals(tempIconTexPos)) IconTex.transform.localPosition = tempIconTexPos;
        if (baBean == null)
        {
            return;
        }
        IntergalLabel.text = baBean.GetAllIntergal().ToString();
        TransferLabel.text = String.Format("{0}/{1}", baBean.GetCurrentTransferCount(), baBean.GetMaxTransferCount());
        PersonLabel.text = baBean.GetPersonCount().ToString();
        IntergalSpeed.text = String.Format("+{0}/{1}", baBean.GetIntergalSpeed(), ExlDataMgr.GetTranslation("{1211133}"));
    }

    void DownLoadAssetCallback(String assetName)
    {
        // Names are compared case-insensitively. The reload happens only while the player is
        // running and only if the finished asset is still this widget's current icon, so a late
        // download for an earlier bean is ignored.
        if(!String.IsNullOrEmpty(assetName) && iconStr.ToLower() == assetName.ToLower() && Application.isPlaying)
        {
            IconTex.mainTexture = GameAssetCache.LoadTexture(iconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
}
