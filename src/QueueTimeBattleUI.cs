/*
 * Builds and manages the fleet march bar. It holds one pooled QueueTimeBattleButtonUI per
 * formation in outList, one extra button grouping the player's marches that belong to no
 * formation, and a single BattlePanelUI detail panel that all buttons share. InitMarchBtns
 * rebuilds the whole bar on enable and whenever the Game singleton reports a formation change, a
 * formation state change or a change to one of the player's own marches. Buttons call back through
 * the static Instance set in Awake. OnClickButton opens the detail panel beside the clicked
 * button, and ShowFormationID records which one is shown: 0 for the special button, -1 for none.
 */
using UnityEngine;
using System.Collections.Generic;

public class QueueTimeBattleUI : MonoBehaviour {

    public GameObject BtnParent;
	public GameObject MarchPanelParent;
    public GameObject LineAndBack;
    public GameObject DownLine;

    GameObject BtnChild;
    QueueTimeBattleButtonUI SpecialMarchBtn;
	BattlePanelUI MarchPanel;
    List<QueueTimeBattleButtonUI> BattleButtonUIList = new List<QueueTimeBattleButtonUI>();
    int ShowFormationID = -1;

    /// <summary>
    /// Snapshot of the special marches taken in InitSpecialMarch; the detail panel reads it when
    /// the special button is clicked or refreshed.
    /// </summary>
    List<net_pb.PBMarchInfo> SpecialMarchList = new List<net_pb.PBMarchInfo>();
    List<GameObject> marchInfoList = new List<GameObject>();

    public static QueueTimeBattleUI Instance;

    UIScrollView SV;

    void Awake()
    {
        Instance = this;
        if (BtnChild == null)
        {
            BtnChild = GameAssetCache.LoadPrefab("Prefabs/WorldUI/QueueTimeBattleButtonUI", false, true, true) as GameObject;
        }

        if (SpecialMarchBtn == null)
        {
            // The special button is a direct child of this object rather than of BtnParent, so it
            // stays out of the pool and is positioned separately.
            SpecialMarchBtn = NGUITools.AddChild(gameObject, BtnChild).GetComponent<QueueTimeBattleButtonUI>();
            SpecialMarchBtn.gameObject.SetActive(false);
        }

		if (MarchPanel == null)
		{
			GameObject obj =  GameAssetCache.LoadPrefab("Prefabs/WorldUI/BattlePanelUI", false, true, true) as GameObject;
			MarchPanel = NGUITools.AddChild(MarchPanelParent, obj).GetComponent<BattlePanelUI>();
			MarchPanel.gameObject.SetActive(false);
		}


		// BtnParent's parent must carry the UIScrollView that InitMarchBtns resets, enables and
		// disables.
		SV = BtnParent.transform.parent.gameObject.GetComponent<UIScrollView>();
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.OneFormation += UpdateOneFormation;
		Singleton<Game>.Instance.OneFormationState += FormationChangState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += MarchChangeEvt;
        InitMarchBtns();
    }

    bool Started = false;

    void Start()
    {
        // InitMarchBtns first runs from OnEnable before Start, so Started keeps that first rebuild
        // from resetting and locking the scroll view.
        Started = true;

        int outCount = BattleButtonUIList.Count;


        for (int i = 0; i < outCount; i++)
        {
            GameObject obj = BattleButtonUIList[i].gameObject;
            PlayTween(obj, i);
        }

        if (SpecialMarchBtn.gameObject.activeSelf)
        {
            PlayTween(SpecialMarchBtn.gameObject, outCount);
        }
    }

    /// <summary>
    /// Slides target in from 100 units right of its current position. Delays grow by 0.1 s per
    /// index starting at 0.1 s, so index 2 starts at 0.3 s and ends at 0.5 s.
    /// </summary>
    void PlayTween(GameObject target, int index)
    {
        TweenPosition delta = target.AddComponent<TweenPosition>();
        delta.from = new Vector3(target.transform.localPosition.x + 100, target.transform.localPosition.y, 0);
        delta.to = target.transform.localPosition;
        delta.delay = 0.1f * index + 0.1f;
        delta.duration = 0.2f;
        delta.ResetToBeginning();
        delta.PlayForward();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OneFormation -= UpdateOneFormation;
		Singleton<Game>.Instance.OneFormationState -= FormationChangState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= MarchChangeEvt;
    }

    void MarchChangeEvt(net_pb.PBMarchInfo info)
    {
        if (info.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            InitMarchBtns();
        }
    }

	void FormationChangState(net_pb.PBIntKeyValue info)
	{
		InitMarchBtns();
	}
    void UpdateOneFormation(net_pb.S2CWarShipFormation info)
    {
        InitMarchBtns();
    }


    /// <summary>
    /// 申请新的按钮资源
    /// </summary>
    /// <returns></returns>
    public QueueTimeBattleButtonUI GetOneMarchBtnUI()
    {
        // Reuses the first inactive pooled button. The pool only grows, because InitMarchBtns
        // hides buttons rather than destroying them.
        for (int i = 0; i < BattleButtonUIList.Count; i++)
        {
            if (!BattleButtonUIList[i].gameObject.activeSelf)
            {
                BattleButtonUIList[i].gameObject.SetActive(true);
                return BattleButtonUIList[i];
            }
        }

        GameObject obj = NGUITools.AddChild(BtnParent, BtnChild);
        QueueTimeBattleButtonUI btnUI = obj.GetComponent<QueueTimeBattleButtonUI>();
        BattleButtonUIList.Add(btnUI);
        return btnUI;
    }

    void InitMarchBtns()
    {

        // Every pooled button is hidden and reset first, so buttons left over from a longer
        // previous list stay hidden.
        for (int i = 0; i < BattleButtonUIList.Count; i++)
        {
            BattleButtonUIList[i].gameObject.SetActive(false);
            BattleButtonUIList[i].ResetBtn();
        }

        // outList is a property that refilters and resorts the formations on every access,
        // including the later reads in this method.
        int count = outList.Count;//需要显示的舰队按钮数量


        LineAndBack.SetActive((count > 0));

        // Example: 3 fleets put DownLine at -(3 * 80) - 198 = -438; from 5 fleets on, the value
        // passes -565 and is clamped there.
        float _Height = -(count * 80) - 198;

        if (_Height < -565)
            _Height = -565;

        DownLine.transform.localPosition = new Vector3(0, _Height, 0);


        for (int k = 0; k < count; k++)
        {
            InitFormation(outList[k], k);
        }

        // Once Start has run, four or fewer fleets reset the list to the top and switch scrolling
        // off; otherwise scrolling is switched back on if it was off.
        if (Started && count <= 4)
        {
            SV.ResetPosition();
            SV.enabled = false;
        }
        else if (SV.enabled == false)
        {
            SV.enabled = true;
        }

        List<net_pb.PBMarchInfo> sortList = MarchSort();
        if (sortList.Count != 0)
        {
            SpecialMarchBtn.gameObject.SetActive(true);
            // The special button takes the slot below the last fleet button, and its label shows
            // how many special marches exist.
            SpecialMarchBtn.gameObject.transform.localPosition = GetPosition(outList.Count, true);
            SpecialMarchBtn._FormationText.text = sortList.Count.ToString();

            InitSpecialMarch(sortList, outList.Count);
        }
        else
        {
            // With no special marches the snapshot is cleared too, so a later panel refresh cannot
            // show stale entries.
            if (SpecialMarchList.Count != 0)
            {
                SpecialMarchList.Clear();
            }
            SpecialMarchBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fleet buttons sit at y = -80 * index - 234, so index 2 gives -394. The special button sits
    /// 40 units left at -80 * index - 243, clamped at -613; from index 5 on (-643) it stays at
    /// -613.
    /// </summary>
    Vector3 GetPosition(int index, bool specialMarch = false)
    {
        if (specialMarch)
        {
            int height = -80 * index - 243;
            if (height < -613)
                height = -613;
            return new Vector3(-40, height, 0);
        }
        else
            return new Vector3(0, -80 * index - 234, 0);
    }


    /// <summary>
    /// 获取有行军队列的战争舰列表 （带排序 仅限本人）
    /// </summary>
    public static List<net_pb.S2CWarShipFormation> outList
    {
        get
        {
            // A formation is kept only if one of the player's marches shares its formationId and
            // state and march agree: state 4 with a GoOut march, or state 5 with a GoRally march.
            List<net_pb.S2CWarShipFormation> outList = Game.DockMgr.WarShipFormation.FindAll(delegate(net_pb.S2CWarShipFormation item)
            {
                if (item == null) return false;

                foreach (KeyValuePair<int, net_pb.PBMarchInfo> march in Game.MyMarchListMgr.MyBattleMarchInfoList)
                {
                    if (march.Value.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        if (item.formationId == march.Value.formationId)
                        {
                            if ((item.state == 4 && GoOut(march)) || (item.state == 5 && GoRally(march)))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            });

            // Ascending marchId of the march that GetMarchByID returns for each formationId, so
            // button order follows marchId.
            outList.Sort(delegate(net_pb.S2CWarShipFormation item1, net_pb.S2CWarShipFormation item2)
            {
                net_pb.PBMarchInfo march1 = Game.MyMarchListMgr.GetMarchByID(item1.formationId); ;
                net_pb.PBMarchInfo march2 = Game.MyMarchListMgr.GetMarchByID(item2.formationId);

                if (march1.marchId > march2.marchId)
                    return 1;
                else if (march1.marchId < march2.marchId)
                    return -1;
                else
                    return 0;
            });

            return outList;
        }
    }
    public static bool GoOut(KeyValuePair<int, net_pb.PBMarchInfo> march)
    {
        // A march counts only when both its state and its marchType are in these sets. Some
        // values, such as state 6 or marchType 8, also pass GoRally; the formation's state decides
        // which test outList applies.
        if (march.Value.state == 1 || march.Value.state == 6
            || march.Value.state == 9 ||
            march.Value.state == 2 || march.Value.state == 3 ||
            march.Value.state == 4 || march.Value.state == 5)
        {
            if (march.Value.marchType == 3
                || march.Value.marchType == 5
                || march.Value.marchType == 4
                || march.Value.marchType == 1 ||
                march.Value.marchType == 2 ||
                march.Value.marchType == 20 ||
                march.Value.marchType == 8 ||
                march.Value.marchType == 25 ||
                march.Value.marchType == 27 || march.Value.marchType == 30
                || march.Value.marchType == 28 || march.Value.marchType == 29)
            {
                return true;
            }
        }
        return false;
    }

    public static bool GoRally(KeyValuePair<int, net_pb.PBMarchInfo> march)
    {
        if (march.Value.state == 7 || march.Value.state == 6 || march.Value.state == 1 ||
            march.Value.state == 9 || march.Value.state == 12)
        {
            if (march.Value.marchType == 6 || march.Value.marchType == 7
                || march.Value.marchType == 8 || march.Value.marchType == 9
                || march.Value.marchType == 21)
            {
                return true;
            }
        }

        return false;
    }



    public static int GetOrderByShipFormation(net_pb.S2CWarShipFormation formation)
    {
        // Gives the formation's index in a freshly built outList, which is also its button slot
        // from InitMarchBtns; FindIndex gives -1 when the formation is not listed.
        return outList.FindIndex(delegate(net_pb.S2CWarShipFormation item)
        {
            return item.formationId == formation.formationId;
        });
    }

    public static int GetOrderByShipFormationID(int formationID)
    {
        return outList.FindIndex(delegate(net_pb.S2CWarShipFormation item)
        {
            return item.formationId == formationID;
        });
    }


    /// <summary>
    /// 获取特殊行军队列并入列
    /// </summary>
    /// <returns></returns>
    List<net_pb.PBMarchInfo> MarchSort()
    {
        // Groups the player's special marches as marchType 11, then 7, 9, 12 or 15, then 10, 22 or
        // 23. The sets do not overlap, so each march lands in at most one group; InitSpecialMarch
        // later re-sorts the result by remaining time.
        List<net_pb.PBMarchInfo> outList = new List<net_pb.PBMarchInfo>();
        List<net_pb.PBMarchInfo> recList = new List<net_pb.PBMarchInfo>();
        List<net_pb.PBMarchInfo> scoutList = new List<net_pb.PBMarchInfo>();
        List<net_pb.PBMarchInfo> returnList = new List<net_pb.PBMarchInfo>();
        
        foreach (KeyValuePair<int, net_pb.PBMarchInfo> march in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            if (march.Value.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                if (march.Value.marchType == 11)
                {
                    recList.Add(march.Value);
                }
                if (march.Value.marchType == 7 ||
                    march.Value.marchType == 9 ||
                    march.Value.marchType == 12 ||
                    march.Value.marchType == 15)
                {
                    returnList.Add(march.Value);
                }
                if (march.Value.marchType == 10 ||
                    march.Value.marchType == 22 || 
                    march.Value.marchType == 23)
                {
                    scoutList.Add(march.Value);
                }
            }
        }
        outList.AddRange(recList);
        outList.AddRange(returnList);
        outList.AddRange(scoutList);

        return outList;
    }

	public void ResetClickSpecialMarchBtn()
	{
		// Refreshes the open detail panel from the current special snapshot, passing false where a
		// click in OnClickButton passes true; if the special button is hidden, the panel closes
		// and all highlights clear.
		if(SpecialMarchBtn.gameObject.activeSelf)
		{
            MarchPanel.InitBattlePanelUI(SpecialMarchList, SpecialMarchBtn.queueType, GetHeight(SpecialMarchBtn.gameObject), false);
		}
		else
		{
			MarchPanel.gameObject.SetActive(false);
			ResetMarchBtnPosition();
		}
	}
	public void OnClickButton(int formationID)
    {
		// Clicking the button whose panel is recorded as shown hides the panel without changing
		// ShowFormationID.
		if (ShowFormationID == formationID)
        {
            MarchPanel.gameObject.SetActive(false);
            return;
        }
        ShowFormationID = formationID;
        QueueTimeBattleButtonUI ClickBtn = null;
        if (formationID == 0)
        {
            ClickBtn = SpecialMarchBtn;

            for (int i = 0; i < BattleButtonUIList.Count; i++)
            {
				BattleButtonUIList[i].IsClickIcon.SetActive(false);
            }

			if (ClickBtn.gameObject.activeSelf)
			{
				MarchPanel.InitBattlePanelUI(SpecialMarchList, ClickBtn.queueType, GetHeight(ClickBtn.gameObject), true);
			}
			else
			{
				MarchPanel.gameObject.SetActive(false);
				ResetMarchBtnPosition();
			}
        }
        else
        {
            SpecialMarchBtn.IsClickIcon.SetActive(false);
            
            // All highlights are cleared here; the clicked button sets its own afterwards in its
            // OnClick.
            for (int i = 0; i < BattleButtonUIList.Count; i++)
            {
                BattleButtonUIList[i].IsClickIcon.SetActive(false);
                if (BattleButtonUIList[i].FormationID == formationID)
                {
                    ClickBtn = BattleButtonUIList[i];
                }
            }

            if (ClickBtn.gameObject.activeSelf)
            {
                MarchPanel.InitBattlePanelUI(ClickBtn.timeInfo, ClickBtn.queueType, GetHeight(ClickBtn.gameObject), ClickBtn.WarShipFormation);
            }
            else
            {
                MarchPanel.gameObject.SetActive(false);
                ResetMarchBtnPosition();
            }
        }
    }

    public void InitFormation(net_pb.S2CWarShipFormation warShipFormation,int index)
    {
        // A null formation is skipped before any pooled button is taken, so no empty button
        // appears.
        if (warShipFormation == null)
        {
            return;
        }
		
        QueueTimeBattleButtonUI queueBtn = GetOneMarchBtnUI();
        queueBtn.gameObject.transform.localPosition = GetPosition(index);
        queueBtn.InitQueueTimeBattleButtonUI(warShipFormation);

    }

    public void InitSpecialMarch(List<net_pb.PBMarchInfo> march,int index, int i = 0)
    {
        // Sorting changes the caller's list in place. Afterwards the first entry is the march with
        // the least remaining time, and it drives the special button's slider and icon.
        march.Sort(MarchListSort);
        if (SpecialMarchList.Count != 0)
        {
            SpecialMarchList.Clear();
        }
        if (march != null)
        {
            SpecialMarchList.AddRange(march);
			SpecialMarchBtn.SetSpecialQueue(march[0]);
            net_pb.PBMarchInfo marchInfo = march[0];
			// The icon checks run in order, and a later match overwrites an earlier one; marchType
			// 7, 12 or 22 always ends on DL-zhiyuan, whatever the state.
			if (marchInfo.state == 1 || marchInfo.state == 6 || marchInfo.state == 2)
			{
				if (marchInfo.marchType == 11)
				{
					SpecialMarchBtn.SpriteIcon.spriteName = "DL-zhencha";
				}
			}
			if (marchInfo.state == 1 || marchInfo.state == 6 || marchInfo.state == 8 || marchInfo.state == 4 || marchInfo.state == 5 || marchInfo.state == 12)
			{
				if (marchInfo.marchType == 9)
				{
					SpecialMarchBtn.SpriteIcon.spriteName = "DL-fangbaozhongxin";
				}
			}
			if (marchInfo.state == 1 || marchInfo.state == 6 || marchInfo.state == 3)
            {
                if (marchInfo.marchType == 10)
                {
                    SpecialMarchBtn.SpriteIcon.spriteName = "DL-yunshu";
                }
            }
            if (marchInfo.marchType == 7 || marchInfo.marchType == 22 ||
                marchInfo.marchType == 12)
            {
				SpecialMarchBtn.SpriteIcon.spriteName = "DL-zhiyuan";
            }
        }
    }
	private int MarchListSort(net_pb.PBMarchInfo x, net_pb.PBMarchInfo y)
	{
		// Orders by remaining time, ascending: x with 30 left and y with 50 left gives -1, so x
		// comes first.
		if ((x.targetTime - x.curTime) > (y.targetTime - y.curTime))
			return 1;
		else if ((x.targetTime - x.curTime) < (y.targetTime - y.curTime))
			return -1;
		else
			return 0;
	}

	public float getBattleTipsHeight(int FormationId = 0)
	{
		// 0 asks for the special button, and a FormationID with no button falls back to 253;
		// otherwise the result is that button's GetHeight minus 20.
		if(FormationId == 0)
		{
			return GetHeight(SpecialMarchBtn.gameObject) - 20;
		}

        for (int i = 0; i < BattleButtonUIList.Count; i++)
		{
			if(BattleButtonUIList[i].FormationID == FormationId)
			{
				return GetHeight(BattleButtonUIList[i].gameObject) - 20;
			}
		}
		return 253;
	}
	
	private float GetHeight(GameObject obj)
	{
		if(obj!=null)
		{
			float _Height;

			// Adds the object's y to its grandparent's, which for fleet buttons is the scroll view
			// object; for example -394 + 50 = -344. A sum of exactly 0 or a null object gives
			// -235.
			_Height = obj.transform.localPosition.y + obj.transform.parent.parent.localPosition.y;

			if(_Height == 0)
			{
				return -235;
			}
			else
			{
				return _Height;
			}
		}
		return -235;
	}

    void SendGuide()
    {
		Game.C2CGuide();
    }

	//上面行军队列被点击的时候 取消所有舰队底下各自的队列被点击状态（特殊队列 和 上面行军队列那部分）
    public void ResetMarchBtnPosition()
    {
        // -1 makes the next click on any button open its panel instead of hiding it, and
        // SetClick() with its default false clears every highlight.
        ShowFormationID = -1;
		if(SpecialMarchBtn!=null)
		{
        	SpecialMarchBtn.SetClick();
		}
        for (int i = 0; i < BattleButtonUIList.Count; i++)
        {
            BattleButtonUIList[i].SetClick();
        }
    }
}
