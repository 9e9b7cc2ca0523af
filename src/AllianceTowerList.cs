/*
 * Fills one alliance buff row from an AllianceBuff table row: the icon texture, the translated
 * name and the first description. A null row leaves everything as it was, and BufferDes2 and
 * BufferDes3 are not set here.
 */
using UnityEngine;
using net_pb;

public class AllianceTowerList : MonoBehaviour {
	public UITexture BufferIcon;
	public UILabel BufferName;
	public UILabel BufferDes1;
	public UILabel BufferDes2;
	public UILabel BufferDes3;
	void Start () {
	
	}

	public void InitTowerBuff(ExlRow line) {
		if (line != null) {
			BufferIcon.mainTexture = GameAssetCache.LoadTexture(line.GetRowField(ExlField_AllianceBuff.Res).ToString());
			BufferName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceBuff.AllianceBuffName).ToString());
			BufferDes1.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceBuff.BoostsDes).ToString());
		}
	}
}
