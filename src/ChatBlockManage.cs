/*
 * Shows the player's block list as a pooled set of ChatBlockList rows under ListPatent, rebuilt
 * from Game.FriendMgr.BlockList whenever Init runs. While enabled it listens for the block-added
 * and block-deleted events of the Game singleton and rebuilds in response. Rows are never
 * destroyed here: Init hides every child, then GetFreeBlockList reactivates hidden rows from
 * totalList or instantiates new ones, so the pool only grows to the largest list seen.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class ChatBlockManage : ComponentBase
{
    public GameObject ListPatent;
    public UIScrollView ParentParent;
    public GameObject NoPlayerTipLab;
    GameObject ChatBlockListPrefab;
    /// <summary>
    /// Maps roleId to its row for the current build; it is cleared on every Init, and
    /// Dictionary.Add throws if BlockList holds the same roleId twice.
    /// </summary>
    Dictionary<long, GameObject> BlocksList = new Dictionary<long, GameObject>();
    List<ChatBlockList> totalList = new List<ChatBlockList>();

    void Awake()
    {
        ChatBlockListPrefab = GameAssetCache.LoadPrefab("Prefabs/Chat/ChatBlockList", false, true) as GameObject;
    }

	void OnEnable()
	{
        Singleton<Game>.Instance.FriendBlockAdd += AddBlock;
        Singleton<Game>.Instance.FriendBlockDelete += DeleteBlock;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.FriendBlockAdd -= AddBlock;
        Singleton<Game>.Instance.FriendBlockDelete -= DeleteBlock;
    }

    void Start()
    {
   
    }

    void AddBlock(S2CFriendBlock friend)
    {
        Init();
   }

    /// <summary>
    /// Closes the loading overlay that ChatBlockUser opens when it sends the unblock request, then
    /// rebuilds the list.
    /// </summary>
    void DeleteBlock(long info)
    {
        LittleLoading.Close();
        Init();
        ListPatent.GetComponent<UITable>().Reposition();
        ParentParent.ResetPosition();
        if (Game.FriendMgr.BlockList.Count == 0)
        {
            NoPlayerTipLab.SetActive(true);
        }
    }

    public void Init()
    {
        if (Game.FriendMgr.BlockList.Count == 0)
        {
            NoPlayerTipLab.SetActive(true);
        }
        else
        {
            NoPlayerTipLab.SetActive(false);
        }
        if (BlocksList != null && BlocksList.Count > 0)
        {
            BlocksList.Clear();
        }

        // Every child must be inactive before the loop below, because GetFreeBlockList treats
        // inactive rows as free; e.g. with 5 rows shown and 3 blocks left, three rows are reused
        // and two stay hidden.
        if (ListPatent.transform.childCount > 0)
        {
            for (int i = 0; i < ListPatent.transform.childCount; i++)
            {
                ListPatent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        foreach (S2CFriendBlock info in Game.FriendMgr.BlockList)
        {
            ChatBlockList ListItem = GetFreeBlockList();
            BlocksList.Add(info.roleId, ListItem.gameObject);
            ListItem.Init(info);
        }

        ListPatent.GetComponent<UITable>().Reposition();
        ParentParent.ResetPosition();
    }

    ChatBlockList GetFreeBlockList()
    {
        for (int i = 0; i < totalList.Count; i++)
        {
            if (totalList[i] != null
                    && !totalList[i].gameObject.activeSelf)
            {
                totalList[i].gameObject.SetActive(true);
                return totalList[i];
            }
        }

        GameObject CopyObj = NGUITools.AddChild(ListPatent, ChatBlockListPrefab);
        ChatBlockList NewItem = CopyObj.GetComponent<ChatBlockList>();
        totalList.Add(NewItem);
        return NewItem;
    }
}
