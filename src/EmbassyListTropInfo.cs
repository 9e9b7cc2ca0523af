using UnityEngine;
using LitJson;
using net_pb;

public class EmbassyListTropInfo : MonoBehaviour {


    public UILabel TroopsName;      //部队名字
    public UILabel TroopsNum;       //部队数量
	public UISprite XianSpr;        //底线  
    
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// 部队信息初始化
    /// </summary>
    /// <param name="keyValue"></param>
    public void InitTropInfo(PBIntKeyValue keyValue)
    {

        TroopsName.text = ExlField_Troop.GetTroopName(keyValue.key);
        TroopsNum.text = GameCoinUtil.ToQianFenHaoString(keyValue.value);
    }


}
