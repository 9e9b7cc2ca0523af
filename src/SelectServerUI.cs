/*
 * Builds the server selection list from Game.Instance.ServerList. Each server gets a ServerList
 * prefab instance under CreatServerParent, which sends its button messages here and is placed in a
 * two-column layout. The background is re-anchored to the bottom of the newest entry. The most
 * recently used server also gets a duplicate entry at a fixed spot. Clicking any entry stores its
 * ID in Game and calls LoginPanelUI.OnClickEnterGame. InitServerList needs the prefab that Start
 * loads.
 */
using UnityEngine;
using net_pb;


public class SelectServerUI : MonoBehaviour {

	public GameObject CreatServerParent;
	public UIRect KeepPanel;
	public UITexture BgSpr;
	public LoginUI LoginPanelUI;
	private GameObject ServerInfoCompayPerfab;
	
	void Start()
	{
		ServerInfoCompayPerfab = GameAssetCache.LoadPrefab("Prefabs/LoginPrefab/ServerList") as GameObject;
	}
	
	public void InitServerList()
	{

		int key = 0;
		foreach (PBServerInfo item in Game.Instance.ServerList) {
			key++;
			GameObject ks= NGUITools.AddChild(CreatServerParent, ServerInfoCompayPerfab);
			ks.name = "Server" + item.server_id;
			UIButtonMessage UIBtn_btn = ks.GetComponent<UIButtonMessage>();
			UIBtn_btn.target = gameObject;
			ServerInfo ser=ks.GetComponent<ServerInfo>();
			ser.InitServerInfo_bw(item);
			
			// For example, key 1 is placed at (-125,-156), key 2 at (125,-156), key 3 at
			// (-125,-231) and key 4 at (125,-231).
			if (key % 2 == 0) {
				ks.transform.localPosition = new Vector3 (125, -156 - 75 * (key / 2 - 1), 0);
			}else{
				ks.transform.localPosition = new Vector3 (-125, -156 - 75 * (key / 2 ), 0);
			}
			// Re-anchoring on every pass leaves the background's bottom edge at the last entry.
			BgSpr.bottomAnchor.target=ks.transform;
			BgSpr.ResetAnchors();
			BgSpr.UpdateAnchors();

			//上次登录区服

			int RecentlyLandedServer=Singleton<CacheDataManager>.Instance.GetCacheIntData("RecentlyLandedServer");
			
			// -1 means the cache has no value; PlayerPrefs gives 0 if the key was never saved, and
			// that value is then cached.
			if (RecentlyLandedServer == -1)
			{
				RecentlyLandedServer= PlayerPrefs.GetInt("RecentlyLandedServer");
				Singleton<CacheDataManager>.Instance.SaveCacheIntData("RecentlyLandedServer",RecentlyLandedServer);
			}
			
			if(item.server_id==RecentlyLandedServer)
			{
				// The duplicate is parented to this object, not to the list, so it stays at its
				// fixed position above the columns.
				GameObject ks2= NGUITools.AddChild(gameObject, ServerInfoCompayPerfab);
				UIButtonMessage UIBtn_btn2 = ks2.GetComponent<UIButtonMessage>();
				UIBtn_btn2.target = gameObject;
				ServerInfo ser2=ks2.GetComponent<ServerInfo>();
				ser2.InitServerInfo_bw(item);
				ks2.transform.localPosition = new Vector3(-125, 50, 0);
			}
		}
	}
	
	public void OnClickServer(GameObject serverInfo)
	{
		ServerInfo ser=serverInfo.GetComponent<ServerInfo>();
		// serverId comes from InitServerInfo_bw, which fills it from the entry's PBServerInfo.
		Game.Instance._ServerID = ser.serverId;
		Debug.Log("Game.Instance._ServerID = " + Game.Instance._ServerID);
		LoginPanelUI.OnClickEnterGame();
	}

}
