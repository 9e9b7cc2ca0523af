/*
 * Cure confirmation box. Init shows the gold price after any boost reduction, along with the
 * carrier's quality badge and head texture. The OK button checks gold and sends C2SCureByMoney,
 * and the box closes itself when the server's carrier update event arrives. The handler is
 * attached in Start and removed in OnDestroy, so a destroyed box no longer receives the event.
 */
using UnityEngine;

public class CVCureBox : ComponentBase
{
    public UILabel NeedNumLabel;            //消耗金币数
    public UISprite CVPinzhiSpr;            //空军航母品质
    public UITexture CVHeadTexture;         //空军航母头像
    public UITexture CVCountryBanner;       //空军航母国家旗子

    private int curNeed;
    private int curCVProduceId = -1;
    private void Start()
    {
        Game.Instance.S2CCVInfoUpdateEvent += CloseThis;
    }

    private void OnDestroy()
    {
        Game.Instance.S2CCVInfoUpdateEvent -= CloseThis;
    }

    public void Init(int CVProduceId, int price, ExlRow line)
    {
        curCVProduceId = CVProduceId;
        curNeed = price;
        // The boost reduction is subtracted and the result clamped at zero: price 1000 with a 300
        // reduction shows 700, and with 1500 it shows 0. A green label marks any active reduction.
        int roleBoostsGold = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostsBufferIndex.CureGoldReduce);
        curNeed = curNeed - roleBoostsGold;
        if (curNeed < 0)
        {
            curNeed = 0;
        }
        NeedNumLabel.text = GameCoinUtil.ToQianFenHaoString(curNeed);
        if (roleBoostsGold > 0)
        {
            NeedNumLabel.color = new Color(155f / 255f, 1f, 124f / 255f);
        }
        else 
        {
            NeedNumLabel.color = Color.white;
        }

        if (line != null)
        {
            int lv = (int)line.GetRowField(ExlField_CVData.CVQuality_New);
            SetLv(lv);
            string CVIcon = line.GetRowField(ExlField_CVData.BodyRes).ToString();
            CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(CVIcon, true, true, true);
            int countryIndex = (int)line.GetRowField(ExlField_CVData.CVCountry);
        }
    }

    /// <summary>
    /// Only 2 to 5 set a sprite; any other value keeps the existing sprite name.
    /// </summary>
    private void SetLv(int lv)
    {
        #region
        if (lv == 2)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_C";
        }
        if (lv == 3)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_B";
        }
        if (lv == 4)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_A";
        }
        if (lv == 5)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_S";
        }
        #endregion
    }

    public void OnClickOkBtn()
    {
        if (curNeed < 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-20004);
            return;
        }
        // Compares against the client's cached gold. When short, message -10100 is shown and
        // nothing is sent.
        if (curNeed > Game.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }
        OnClickOkBtn2(null);
    }

    private void OnClickOkBtn2(object obj)
    {
        // The loading overlay is closed by CloseThis when the update event arrives.
        LittleLoading.Open(10);
        GameSendMsg.C2SCureByMoney(curCVProduceId);
    }

    private void CloseThis(net_pb.S2CAirCraftCarrier info)
    {
        // Inactive boxes ignore the event, so only a visible one shows message 223 and closes a
        // window.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        LittleLoading.Close();
        Singleton<MessageTotalMgr>.Instance.PushMessage(223);
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
