//权限界面中的单个权限
using UnityEngine;

public class AllianceViewPermissionsList : MonoBehaviour
{
    public UILabel ViewName;
    public UISprite ViewState;
    public UISprite ViewBg;
   

    /// <summary>
    /// 设置权限界面单个权限
    /// </summary>
    /// <param name="line">ExlRow</param>
    /// <param name="limintLevel">职位权限等级</param>
    /// <param name="index">单数数据索引</param>
    /// 职位权限等级为0时为X,不为0时为√
    /// </summary>
    public void InitViewPermissions(ExlRow line, int limintLevel,int index=0)
    {
        //设置单数数据颜色作为急个标志
        if (index % 2 == 0)
        {
            // Both branches use the same sprite and differ only in alpha. Even indices (0, 2, ...)
            // are fully transparent and odd ones half opaque, which gives alternating row stripes.
            ViewBg.spriteName = "TY_wenzidi1";
            ViewBg.alpha = 0;
        }
        else
        {
            ViewBg.spriteName = "TY_wenzidi1";
            ViewBg.alpha = 0.5f;
        }
        // The row's LimitsName field is a translation key and is turned into display text here.
        ViewName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceLimit.LimitsName).ToString());
        if (limintLevel == 0)
        {
            ViewState.spriteName = "TY-cuo";
        }
        else
        {
            ViewState.spriteName = "TY_duihao";
        }
    }


}
