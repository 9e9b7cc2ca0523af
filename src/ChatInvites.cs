/*
 * Player search panel: ClickSearch sends the input text as a query, and the answer comes back
 * through the SearchFriend event to ShowPlayer while the panel is enabled. Each answer replaces
 * the previous results, and NoResult is shown when the list is empty.
 */
using UnityEngine;
using net_pb;

public class ChatInvites : ComponentBase {

    GameObject chatroom;
    public GameObject chattitle;
    public GameObject ListParent;
    GameObject SearchResult;
    public UIInput input;
    public UIScrollView ParentParent;
    public GameObject NoResult;

	void Start () {
        // The result prefab is loaded in Start, so Start must have run before ShowPlayer receives
        // a result.
        SearchResult = GameAssetCache.LoadPrefab("Prefabs/Chat/ChatSearchResult", false, true) as GameObject;
	}

    void OnEnable()
    {
        Singleton<Game>.Instance.SearchFriend += ShowPlayer;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.SearchFriend -= ShowPlayer;
    }

	void Update () {
	
	}

    public void Init(GameObject obj)
    {
        chatroom = obj;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
    }

    void ShowPlayer(S2CPlayerInfoList info)
    {
        NGUITools.ClearChildren(ListParent.transform, false);
        if (info.players.Count == 0)
        {
            NoResult.SetActive(true);
        }
        else
        {
            NoResult.SetActive(false);
            foreach (PBPlayerInfo pBLong in info.players)
            {
                GameObject Result = NGUITools.AddChild(ListParent, SearchResult);
                // Each row forwards drags to ParentParent, so the list scrolls from any result.
                UIDragScrollView ddsV = Result.GetComponent<UIDragScrollView>();
                ddsV.scrollView = ParentParent;
                ChatSearchResult resultinfo = Result.GetComponent<ChatSearchResult>();
                resultinfo.InitChatsearchresult(pBLong);
            }
            ListParent.GetComponent<UITable>().Reposition();
            ParentParent.RepositionLate();
        }
    }

    void ClickSearch()
    {
        GameSendMsg.GetPlayerListInfo(input.value);
    }
}
