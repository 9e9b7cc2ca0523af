/*
 * Shows one selectable march icon in a grid. Init takes a MarchIcon table row and the march, shows
 * the row's texture or the alliance symbol, and decides whether this icon is the march's current
 * one. Start copies that choice into the UIToggle, so Init must run before Start. Clicking sends
 * the chosen icon to the server.
 */
using UnityEngine;
using net_pb;

public class WorldMyMarchSelectItem : MonoBehaviour {
    public UITexture image;
    public UISprite checkedSprite;
    private ExlRow row;
    private PBMarchInfo march;
    private bool isChecked = false;

    public void Init(ExlRow row, PBMarchInfo myMarch) {
        this.row = row;
        march = myMarch;
        if (row != null) {
            if (myMarch != null && !string.IsNullOrEmpty(myMarch.originAllianceTag)) {
                // Rows flagged IfAlliance 1 show the alliance symbol, but only for marches that
                // have an alliance tag.
                image.mainTexture = GameAssetCache.LoadTexture(int.Parse(row.GetRowField(ExlField_MarchIcon.IfAlliance).ToString()).Equals(1)
                    ? "Textures/AllianceIcon/" + Game.AlliancesMgr.AllianceInfo.symbol : row.GetRowField(ExlField_MarchIcon.Res).ToString());
            }
            else {
                image.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_MarchIcon.Res).ToString());
            }
        }
        if (myMarch != null && row != null) {
            //行军图标设置为空，则默认选中行军泄气图标
            if (int.Parse(row.GetRowField(ExlField_MarchIcon.IconID).ToString()) == 2 && myMarch.icon == string.Empty) {
                isChecked = true;
            }
            int iconId;
            // A numeric icon is matched against IconID; any other value, an empty string included,
            // marks the row with IfAlliance 1 as checked.
            if (int.TryParse(myMarch.icon, out iconId)) {
                if (int.Parse(row.GetRowField(ExlField_MarchIcon.IconID).ToString()).Equals(iconId)) {
                    isChecked = true;
                }
            }
            else {
                //如果字符串转换为int失败，则表示数据为联盟图标
                if (int.Parse(row.GetRowField(ExlField_MarchIcon.IfAlliance).ToString()).Equals(1)) {
                    isChecked = true;
                }
            }
        }
    }

    void Start() {
        GetComponent<UIToggle>().value = isChecked;
    }

    public void OnClick() {
        // Alliance rows send the alliance symbol as the icon; other rows send their IconID.
        GameSendMsg.C2SSETMARCHICON(march.marchId.ToString(), int.Parse(row.GetRowField(ExlField_MarchIcon.IfAlliance).ToString()).Equals(1)
            ? Game.AlliancesMgr.AllianceInfo.symbol
            : row.GetRowField(ExlField_MarchIcon.IconID).ToString());

        // Looks three levels up the hierarchy for a WorldResInfo to close; if none is found, the
        // click only sends the message.
        WorldResInfo sender = gameObject.transform.parent.parent.parent.gameObject.GetComponent<WorldResInfo>();
        if (sender != null) {
            sender.CloseWorldResAndFalse();
        }
    }
}
