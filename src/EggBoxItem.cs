/*
 * Drives one clickable egg box. InitEggBean stores the box number and egg data, and
 * RefreshOpenState shows or hides a lazily created EggOpenBox child for the opened contents.
 * Clicking an opened box forwards its reward to Game.ResupplyMgr. Clicking a closed one checks
 * gold, egg count and end time against the opened library, then either asks for confirmation or
 * calls OpenBox at once, and OpenBox sends the request. RefreshOpenState(true) then takes the
 * opened egg from the manager.
 */
using UnityEngine;

public class EggBoxItem : MonoBehaviour {

    private int boxId;
    private GameObject EggOpenBoxPre;
    private EggOpenBox eggOpenBox;

    private NewEggBean eggBean;

    private void Awake()
    {
        EggOpenBoxPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Resupply/EggOpenBox");
    }

    public void InitEggBean(int boxId, NewEggBean eggBean)
    {
        this.boxId = boxId;
        this.eggBean = eggBean;
        RefreshOpenState(false);
    }

    public void OnClick()
    {
        if (Game.ResupplyMgr.GetCurrentActivity() == null)
        {
            return;
        }

        // Opened eggs act as reward buttons; only closed ones reach the cost and limit checks.
        if (this.eggBean != null && this.eggBean.IsOpen())
        {
            OnRewardClick(eggBean.GetItemId(), eggBean.GetItemNum());
        }
        else
        {
            NewEggLibraryBean eggLibBean = Game.ResupplyMgr.GetOpenedLib();
            if (eggLibBean != null && eggLibBean.GetConsumeGold() > Singleton<Game>.Instance.ClientRoleInfo.gold)
            {
                //弹出金币不足提示
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
                return;
            }
            // The comparison is strict, so an egg count equal to the maximum still passes.
            if (eggLibBean != null && eggLibBean.GetEggNum() > eggLibBean.GetMaxCount())
            {
                GameDebug.LogError("==超出上限==");
                return;
            }
            if (eggLibBean != null && eggLibBean.GetEndTime() < Game.GetServerTimeMilliseconds())
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127146);
                return;
            }
            // Before any egg of the activity has been opened, the reconfirm panel is shown with
            // OpenBox as its confirm action.
            if (Game.ResupplyMgr.GetCurrentActivity().GetFirstOpen())
            {
                if (eggLibBean == null)
                {
                    return;
                }
                ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Resupply/EggReconfirmPanel", -500);
                EggReconfirmUI towerUI = (EggReconfirmUI)componentBase;
                // This call reads eggLibBean, which is known to be non-null here.
                towerUI.InitEggReconfirmUI(boxId, eggBean, eggLibBean.GetConsumeType(), eggLibBean.GetConsumeGold(), OpenBox);
            }
            else
            {
                // Later opens ask again with the formatted gold cost only when this role data
                // entry is nonzero; otherwise the request is sent straight away.
                if (eggLibBean != null && Singleton<Game>.Instance.RoleData[209] != 0)
                {
                    MessageCase messageCase = new MessageCase();
                    string tipStr = string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(eggLibBean.GetConsumeGold()));
                    messageCase.Show(tipStr, WorldUIMain.Instance.CenterCityUI, OpenBox);
                }
                else
                {
                    OpenBox(null);
                }
            }
        }
    }

    /// <summary>
    /// The argument is ignored; this overload lets OpenBox be passed where a one-argument callback
    /// is taken, and it is also called directly with null.
    /// </summary>
    private void OpenBox(object obj)
    {
        OpenBox();
    }
    private void OpenBox()
    {
        int activityId = Game.ResupplyMgr.GetCurrentActivityId();
        int libId = Game.ResupplyMgr.GetCurrentLibId();
        // Either id is -1 when there is nothing to open; then no loading overlay appears and no
        // request is sent.
        if (activityId != -1 && libId != -1)
        {
            LittleLoading.Open(10f);
            Game.ResupplyMgr.ChangeClickBox(boxId);
            GameSendMsg.C2SGetEgg(activityId, libId, boxId);
        }
    }
    public int GetBoxId()
    {
        return boxId;
    }
    public void RefreshOpenState(bool isNewOpen)
    {
        // A bean is fetched from the manager only on a new open when none is held.
        if (isNewOpen && eggBean == null)
        {
            eggBean = Game.ResupplyMgr.GetOpenedEggBean(boxId);
        }
        //显示开始或里面物品
        if (eggBean != null && eggBean.IsOpen())
        {
            if (eggOpenBox == null)
            {
                GameObject openBox = NGUITools.AddChild(gameObject, EggOpenBoxPre);
                if (openBox != null)
                {
                    eggOpenBox = openBox.GetComponent<EggOpenBox>();
                }
                // EggOpenBox.Awake switches its effect on, so a box that was already open when
                // first shown has the effect hidden at once.
                if (isNewOpen == false && eggOpenBox != null)
                {
                    eggOpenBox.HideEffect();
                }
            }
            if (eggOpenBox != null)
            {
                eggOpenBox.InitItem(eggBean, isNewOpen);
            }
            if (eggOpenBox.gameObject.activeSelf == false)
            {
                eggOpenBox.gameObject.SetActive(true);
            }
        }
        else
        {
            // A closed egg hides the child but keeps it for reuse.
            if (eggOpenBox != null && eggOpenBox.gameObject.activeSelf)
            {
                eggOpenBox.gameObject.SetActive(false);
            }
        }
    }

    private void OnRewardClick(int ItemId,int count)
    {
        Game.ResupplyMgr.ClickItem(ItemId, count, gameObject);
    }
}
