/*
 * Shows one server entry: copies its ID, name and recommend flag from a PBServerInfo, and shows
 * BiaoShiSpr only when roleId is non-zero at that moment.
 */
using UnityEngine;

public class ServerInfo : MonoBehaviour {
	[HideInInspector] public int serverId;
	public long roleId;
	public UILabel serverNameLab;
	public GameObject BiaoShiSpr;
	private int is_recommend;

	public void InitServerInfo_bw(net_pb.PBServerInfo serverInfo){
		serverId = serverInfo.server_id;
		serverNameLab.text = serverInfo.server_name;
		this.is_recommend=serverInfo.is_recommend;
		if(this.roleId!=0)
		{
			BiaoShiSpr.gameObject.SetActive(true);
		}else{
			BiaoShiSpr.gameObject.SetActive(false);
		}
	}

}
