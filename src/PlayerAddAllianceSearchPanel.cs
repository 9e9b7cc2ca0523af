/*
 * Drives a search window with a player tab and an alliance tab. A find button checks the typed
 * text and sends a search request while a loading indicator shows. The server's reply raises a
 * game event. The handlers subscribed in OnEnable then read the results from Game.AlliancesMgr and
 * rebuild the matching list. Rows come from per-tab pools: clearing a list only deactivates its
 * children, and the next rebuild reuses inactive pooled rows before instantiating new prefabs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using net_pb;


public class PlayerAddAllianceSearchPanel : ComponentBase
{
    public UIInput PlayerInput;
    public UIInput AllianceInput;
    public UILabel PlayerInputLabel;
    public UILabel AllianceInputLabel;

    public GameObject PlayerPanel;
    public GameObject PlayerParents;
    public GameObject AlliancePanel;
    public GameObject AllianceParents;
    public UIRadioButton PlayerBtn;
    public UILabel PlayerBtnLab;
    public UIRadioButton AllianceBtn;
    public UILabel AllianceBtnLab;
    public GameObject NoResult;
    public UILabel NoResultlabel;

    GameObject InvitesListPrefab;
    GameObject AllianceListPrefab;
    bool PlayerSearchFirst = true;
    List<playerItem> totalPlayerItem = new List<playerItem>();

    bool AlliancesearchFirst = true;
    List<AllianceItem> totalAllianceItem = new List<AllianceItem>();
    private static readonly int MinInputNum = 3;

    void Awake()
    {
        InvitesListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/PlayerAddAllianceSearchPanel/PlayerItem");
        AllianceListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/PlayerAddAllianceSearchPanel/AllianceItem");
    }

    void OnEnable()
    {
        NoResult.SetActive(false);
        Singleton<Game>.Instance.AllianceList += GetS2CAllicesList;
        Singleton<Game>.Instance.playerList += InitPlayer;

        // Each time the window opens it starts on the player tab with empty inputs and the old
        // rows hidden.
        ClickPlayer();
        Init();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceList -= GetS2CAllicesList;
        Singleton<Game>.Instance.playerList -= InitPlayer;
    }

    void Init()
    {
        PlayerInput.value = string.Empty;
        AllianceInput.value = string.Empty;
        ClearTransform(PlayerParents);
        ClearTransform(AllianceParents);
    }

    void ClickFindPlayerBtn()
    {
        // Empty input only hides the no-result notice. Text shorter than MinInputNum (3), such as
        // "ab", shows a message and hides the current rows instead of searching.
        if (PlayerInput.value != String.Empty)
        {
            if (PlayerInput.value.Length < MinInputNum)
            {

				Singleton<MessageTotalMgr>.Instance.PushMessage (-120003,false);
                ClearTransform(PlayerParents);
            }
            else
            {
                LittleLoading.Open(10);
                GameSendMsg.C2SSearchPlayer(PlayerInput.value);
            }
        }
        NoResult.SetActive(false);
    }

    void ClickFindAllianceBtn()
    {
        if (AllianceInput.value != String.Empty)
		{
			if (AllianceInput.value.Length < MinInputNum)
			{
				MessageCase message = new MessageCase ();
				message.ShowSingleBtn(ExlDataMgr.GetText(1143), null);
				ClearTransform(AllianceParents);
			}
			else
			{
                // Both patterns come from game config. The text is sent if it matches either one;
                // otherwise a message is shown and nothing is sent.
                Regex  Eng  = new  Regex (ExlField_GameConfig.GetArg1(7)); 
                Regex  Number   =   new  Regex (ExlField_GameConfig.GetArg1(8));
                bool EngOnly = Eng.IsMatch(AllianceInput.value);
                bool NumOnly = Number.IsMatch(AllianceInput.value);
                if (EngOnly || NumOnly)
                {
                    LittleLoading.Open(10);
                    GameSendMsg.C2SSearchAlliance(AllianceInput.value);
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120000, false);
                }
			}
		}
        NoResult.SetActive(false);
    }

    void ClickPlayer()
    {
        PlayerBtn.Set(true);
        AllianceBtn.Set(false);
        Singleton<Game>.Instance.ChangeRadioButton(0, PlayerBtn.gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, AllianceBtn.gameObject, 120);
        PlayerPanel.gameObject.SetActive(true);
        AlliancePanel.gameObject.SetActive(false);
        NoResult.SetActive(false);
    }

    void ClickAlliance()
    {
        PlayerBtn.Set(false);
        AllianceBtn.Set(true);
        Singleton<Game>.Instance.ChangeRadioButton(1, PlayerBtn.gameObject,120);
        Singleton<Game>.Instance.ChangeRadioButton(0, AllianceBtn.gameObject,120);
        PlayerPanel.gameObject.SetActive(false);
        AlliancePanel.gameObject.SetActive(true);
        NoResult.SetActive(false);
    }

      /// <summary>
      /// Deactivates rather than destroys the rows, so GetFreePlayerItem and GetFreeAllianceItem
      /// can reuse them. An object with no children is left as it is.
      /// </summary>
      void ClearTransform(GameObject obj)
      {
          if (obj.transform.childCount > 0)
          {
              for (int i = 0; i < obj.transform.childCount; i++)
              {
                  obj.transform.GetChild(i).gameObject.SetActive(false);
              }
          }
      }


	
	#region player list

	void InitPlayer()
	{
		LittleLoading.Close();
		// The event carries no data, so the results are read from the manager's SendInvites list.
		CreatAllianceBlackPlayer(Game.AlliancesMgr.SendInvites, 3);
	}

	//show searched player list
	void CreatAllianceBlackPlayer(List<PBPlayerInfo> PlayerList, int Type)
	{
		ClearTransform(PlayerParents);
		UIScrollView scroll = PlayerParents.transform.parent.GetComponent<UIScrollView>();
		
		foreach (PBPlayerInfo pBPlayerInfo in PlayerList)
		{
			playerItem nameUI = GetFreePlayerItem();
			nameUI.playerItems(pBPlayerInfo);
		}
		
		PlayerParents.GetComponent<UITable>().Reposition();
		
		// The table is shifted 8 units left only on the first build. The flag is never reset, so
		// later searches and reopenings keep the shifted position instead of moving it again.
		if (PlayerSearchFirst)
		{
			Vector3 go = PlayerParents.GetComponent<UITable>().transform.localPosition;
			go.x = go.x - 8;
			
			PlayerSearchFirst = false;
			PlayerParents.GetComponent<UITable>().transform.localPosition = go;
		}
		
		scroll.RepositionLate();

		// An empty result still clears the old rows, then shows the notice built from text 3802
		// and the player input label's text.
		if (PlayerList.Count == 0)
		{
			NoResultlabel.text = FString.Format(ExlDataMgr.GetText(3802),PlayerInputLabel.text);
			NoResult.SetActive(true);
		}
	}

	/// <summary>
	/// Returns the first inactive pooled row and activates it, skipping null entries. A new row is
	/// instantiated under PlayerParents and added to the pool only when none is free, so the pool
	/// grows to the largest result count seen.
	/// </summary>
	playerItem GetFreePlayerItem()
	{
		
		foreach (playerItem item in totalPlayerItem)
		{
			if(item != null)
			{
				if (!item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(true);
					return item;
				}
			}
		}

		GameObject go = NGUITools.AddChild(PlayerParents, InvitesListPrefab);
		playerItem playerita = go.GetComponent<playerItem>();
		totalPlayerItem.Add(playerita);
		return playerita;
	}

	#endregion

	#region alliance list
	/// <summary>
	/// Closes the indicator opened when the request was sent, then rebuilds from the manager's
	/// AllianceList.
	/// </summary>
	void GetS2CAllicesList()		
	{
		LittleLoading.Close();
		CreatAllicesList(Game.AlliancesMgr.AllianceList, 3);
	}

    //show Searched AllianceList
    void CreatAllicesList(List<PBAlliance> AllianceList, int Type)               
    {
        ClearTransform(AllianceParents);
        UIScrollView scroll = AllianceParents.transform.parent.GetComponent<UIScrollView>();

        foreach (PBAlliance pBAlliance in AllianceList)
        {
			AllianceItem allianceItem = GetFreeAllianceItem();
			allianceItem.AllianceItems(pBAlliance);

        }

        AllianceParents.GetComponent<UITable>().Reposition();


        // Same one-time shift as the player list, here 6 units.
        if (AlliancesearchFirst)
        {
            Vector3 go = AllianceParents.GetComponent<UITable>().transform.localPosition;
            go.x = go.x - 6;
            AlliancesearchFirst = false;
            AllianceParents.GetComponent<UITable>().transform.localPosition = go;
        }
        scroll.RepositionLate();

        if (AllianceList.Count == 0)
        {
            NoResultlabel.text = FString.Format(ExlDataMgr.GetText(3802), AllianceInputLabel.text);
            NoResult.SetActive(true);
        }

    }

    /// <summary>
    /// Same reuse rule as GetFreePlayerItem, pooling rows under AllianceParents.
    /// </summary>
    AllianceItem GetFreeAllianceItem()
    {
	
		foreach (AllianceItem item in totalAllianceItem)
		{
			if(item != null)
			{
				if (!item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(true);
					return item;
				}
			}
		}
		
		GameObject go = NGUITools.AddChild(AllianceParents, AllianceListPrefab);
		AllianceItem allianceItem = go.GetComponent<AllianceItem>();
		totalAllianceItem.Add(allianceItem);
		return allianceItem;
    }
	#endregion
	
    public void CloseWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
