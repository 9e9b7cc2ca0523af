/*
 * Shows only the special-attribute slots that the next quality row configures and spaces the
 * visible ones evenly around a centre x. InitSpecialAttribute decides visibility and fills each
 * slot, then SetPost positions the slots that ended up active.
 */
using UnityEngine;

public class CVBaseAttributeMgrUI : MonoBehaviour
{
    public CVBaseAttributeUI[] CVBaseAttributeList;

    public float SPECIAL_ATTR_CERTEN_POS = 3;

    public float SPECIAL_ATTR_INTERVAL_POS = 163;
    /// <summary>
    /// 实例化机库gui面板
    /// </summary>
    public void InitSpecialAttribute(net_pb.S2CAirCraftCarrier info, ExlRow currQualityRow, ExlRow nextQualityRow)
    {
        int attCount = 0;
        int tempInt;
        // 特殊属性
        for (int i = 0; i < CVBaseAttributeList.Length; i++)
        {
            // The column index for SpecialBoostID_1, _2, ... is looked up by name for slot i. With
            // no next quality row, every slot reads 0 and is hidden.
            ExlDataMgr.CVQualityNew.GetFieldByName("SpecialBoostID_" + (i + 1).ToString(), out tempInt);
            int attriIndex = 0;
            if (nextQualityRow != null)
            {
                attriIndex = (int)nextQualityRow.GetRowField(tempInt);
            }
            if (attriIndex < 1)
            {
                if (CVBaseAttributeList[i].gameObject.activeSelf)
                {
                    CVBaseAttributeList[i].gameObject.SetActive(false);
                }
                continue;
            }
            attCount++;
            CVBaseAttributeList[i].InitSpecialAttribute(i + 1, info, currQualityRow, nextQualityRow);
            if (!CVBaseAttributeList[i].gameObject.activeSelf)
            {
                CVBaseAttributeList[i].gameObject.SetActive(true);
            }
        }
        SetPost(attCount, CVBaseAttributeList);
    }

    /// <summary>
    /// 设置现实位置
    /// </summary>
    public void SetPost(int attCount, CVBaseAttributeUI[] AttributeList)
    {
        // With no active slot, positions are left unchanged.
        if (attCount < 1)
        {
            return;
        }
        // The first x sits half the total span left of centre. With centre 3, interval 163 and
        // three active slots, start is 3 - 81.5 * 2 = -160, giving x values of -160, 3 and 166.
        float startPostX = SPECIAL_ATTR_CERTEN_POS - SPECIAL_ATTR_INTERVAL_POS / 2 * (attCount - 1);

        int attCount2 = 0;
        Vector3 postemp;
        for (int i = 0; i < CVBaseAttributeList.Length; i++)
        {
            if (!CVBaseAttributeList[i].gameObject.activeSelf)
            {
                continue;
            }
            postemp = CVBaseAttributeList[i].transform.localPosition;
            postemp.x = startPostX + SPECIAL_ATTR_INTERVAL_POS * attCount2;
            CVBaseAttributeList[i].transform.localPosition = postemp;
            attCount2++;
        }
    }
}
