/*
 * One row in the friend list. Init fills in the name, prefixed with the alliance tag when there is
 * one, along with the power and the online styling. ShowOnline and PaiMing use the zero-based
 * position Paixu to rename the GameObject and to show the rank. While the row is enabled, each
 * ChatUpdate event refreshes the unread badge from Game.ChatMgr.Count. Clicking the row clears
 * that friend's unread count, reports it as read, and opens the private chat panel.
 */
using UnityEngine;
using net_pb;

public class ChatContact : MonoBehaviour {

    public UISprite OnLine;
    public UISprite rankIcon;
    public UILabel _name;
    public UILabel rank;
    public UILabel power;
    public UILabel MessageNum;
    public GameObject messageAll;
    public long id;
    int Weidu;
    /// <summary>
    /// 1 when the friend was online at the last ShowOnline, else 0; passed to the chat panel on
    /// click.
    /// </summary>
    int ZaiXian;
    public UISprite weiduBG;
    GameObject chatroom;
    Color zaixian = new Color(60/255f, 22/255f,14/255f,1);
    Color buzaixian = new Color(120/255f,112/255f,101/255f,1);

	void Start () {
	
	}

    void Awake()
    {
    }

    void Update()
    {

    }

    void OnEnable()
    {
        Singleton<Game>.Instance.ChatUpdate += ChatUpdate;
        ShowWeidu();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ChatUpdate -= ChatUpdate;
    }

    public void Init(GameObject cr, S2CFriendInfo info, int Paixu)
    {
        chatroom = cr;
        ShowOnline(info, Paixu);
        if (info.alliance_Tag == string.Empty || info.alliance_Tag == null)
        {
            _name.text = info.name;
        }
        else
        {
            _name.text = "(" + info.alliance_Tag + ")" + info.name;
        }

        id = info.role_id;
        power.text = GameCoinUtil.ToQianFenHaoString(info.power);
        ShowWeidu();
    }
	
    void ChatUpdate(PBChatMessage info)
    {
        ShowWeidu();
    }

    /// <summary>
    /// Leaves the badge untouched when ChatMgr has no entry for id; a count of zero or less hides
    /// it.
    /// </summary>
    void ShowWeidu()
    {
        if (Game.ChatMgr.Count.ContainsKey(id))
        {
            Weidu = Game.ChatMgr.Count[id];
            MessageNum.text = Weidu.ToString();
            if (Weidu <= 0)
            {
                messageAll.SetActive(false);
            }
            else
            {
                messageAll.SetActive(true);
            }
        }
    }

    public void ShowOnline(S2CFriendInfo info, int Paixu)
	{
        power.text = GameCoinUtil.ToQianFenHaoString(info.power);
        string str;
        // Pads to two digits, so a friend online at Paixu 3 names the object "103" and one offline
        // at Paixu 12 names it "212".
        if (Paixu < 10)
        {
            str = "0" + Paixu;
        }
        else
        {
            str = Paixu.ToString();
        }

		if (info.online)
		{
            weiduBG.spriteName = "TY-biaozhu";
            gameObject.name = "1" + str;
			OnLine.spriteName = "LT-haoyouzaixian";
            ZaiXian = 1;
            _name.color = zaixian;
            rank.color = zaixian;
            power.color = zaixian;
		}
		else
		{
            weiduBG.spriteName = "AN-xianshi01";
            gameObject.name = "2" + str;
			OnLine.spriteName = "LT-haoyouweizaixian";
            ZaiXian = 0;
            _name.color = buzaixian;
            rank.color = buzaixian;
            power.color = buzaixian;
		}

        PaiMing(Paixu);
	}

    /// <summary>
    /// Paixu is zero-based: positions 0 to 2 show the sprites TY-paiming1 to TY-paiming3, and
    /// position 3 onward shows the label instead, e.g. Paixu 3 shows "4".
    /// </summary>
    public void PaiMing(int Paixu)
    {
        if ((Paixu + 1) < 4)
        {
            rank.gameObject.SetActive(false);
            rankIcon.gameObject.SetActive(true);
            rankIcon.spriteName = "TY-paiming" + (Paixu + 1);
            rankIcon.MakePixelPerfect();
        }
        else
        {
            rankIcon.gameObject.SetActive(false);
            rank.gameObject.SetActive(true);
            rank.text = (Paixu + 1).ToString();
        }
    }

	void OnClick()
	{
        // Clicking one's own row does nothing.
        if (id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            return;
        }

        Game.ChatMgr.type = 4;
        Game.ChatMgr.ID = id;

        if (Game.ChatMgr.Count.ContainsKey(id))
        { 
            // Takes this friend's count out of the total before zeroing it, e.g. a total of 7 with
            // 3 here becomes 4; the server and the Game listeners are then told.
            Game.ChatMgr.ContactChatCount -= Game.ChatMgr.Count[id];
            Game.ChatMgr.Count[id] = 0;
            Game.ChatMgr.ChangeMessageNum();
            Weidu = 0;
            MessageNum.text = Weidu.ToString();
            if (Weidu <= 0)
            {
                messageAll.SetActive(false);
            }

            GameSendMsg.C2SReadChating(4, id);

            Game.C2CChangeMessageNum(Game.ChatMgr.ContactChatCount);
        }

        ComponentBase comp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoomChat", 0);
		if (comp == null)
			return;
		ChatRoomChat chatRoomChat = (ChatRoomChat)comp;
		chatRoomChat.InitChatRoom(chatroom, 4, _name.text, id, string.Empty, ZaiXian, string.Empty);
	}
}
