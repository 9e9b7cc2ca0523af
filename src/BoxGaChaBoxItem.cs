/*
 * Shows one box slot in a gacha panel. It loads a box icon and shakes the box when tapped. It
 * checks cost, egg limit and end time against the library that Game.BoxGaChaMgr has open, then
 * opens an ItemCostUI window with OpenBox as the callback that sends the open-box request.
 * InitEggBean must run first, because it stores the box id and the opened-egg data that OnClick
 * and RefreshOpenState read. RefreshOpenState adds or shows an EggOpenBox child for an opened box.
 * Tapping an opened box sends its item id and count to Game.ResupplyMgr.
 */
using System;
using UnityEngine;
using net_pb;

/// <summary>
/// 1级奖励的界面中的宝箱item
/// </summary>
public class BoxGaChaBoxItem : MonoBehaviour
{
    private int boxId;//在箱子bean中的id；
    /// <summary>
    /// Loaded once in Awake and used as the template for the EggOpenBox child that RefreshOpenState
    /// creates.
    /// </summary>
    private GameObject EggOpenBoxPre;
    /// <summary>
    /// Created the first time this slot is shown as opened, then reused; it is hidden rather than
    /// destroyed when the slot is not open.
    /// </summary>
    private EggOpenBox eggOpenBox;
    public UITexture BaoxiangIcon;
    public TweenRotation doudongTween;
    private string BaoxiangIconStr;
    /// <summary>
    /// Null means this slot has no opened-egg data yet; RefreshOpenState(true) can fill it later
    /// from the manager.
    /// </summary>
    private NewEggBean eggBean;

    void Awake()
    {
        // Loading here means the prefab is ready before InitEggBean calls RefreshOpenState.
        EggOpenBoxPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/ResupplyBoxGaCha/BoxGaChaOpenBox");
    }
    /// <summary>
    /// 初始化宝箱信息
    /// </summary>
    /// <param name="boxId">宝箱id</param>
    /// <param name="eggBean">已打开的宝箱信息</param>
    public void InitEggBean(int boxId, NewEggBean eggBean)
    {

        GameDebug.Log("boxId "+boxId);
        if(eggBean!=null)
            GameDebug.Log("eggBean " + eggBean.IsOpen()+"|"+eggBean.GetContentId());

        this.boxId = boxId;
        this.eggBean = eggBean;

        BaoxiangIconStr = GetBoxIconStr();
        // DownLoadAssetCallback is passed in so the same texture can be loaded again when an asset
        // with this name reports in.
        BaoxiangIcon.mainTexture = GameAssetCache.LoadTexture(BaoxiangIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        // Passing false shows an already-opened egg without its open effect, because a newly
        // created EggOpenBox then gets HideEffect.
        RefreshOpenState(false);
    }

    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
            return;

        // The names are compared after ToLower, so a difference in case still matches. Callbacks
        // for other assets are ignored.
        if (BaoxiangIconStr.ToLower() == assetName.ToLower())
        {
            BaoxiangIcon.mainTexture = GameAssetCache.LoadTexture(BaoxiangIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }

    }
    /// <summary>
    /// 获取宝箱的图标名称；
    /// </summary>
    /// <returns></returns>
    private string GetBoxIconStr()
    {
        return "Textures/Item/ICON-DJ-cailiaoxiangchuanqi";
    }

    #region 点击事件
    /// <summary>
    /// 点击宝箱项
    /// </summary>
    public void OnClick()
    {
        // With no current activity, a tap does nothing.
        if (Game.BoxGaChaMgr.GetCurrentActivity() != null)
        {
            // An opened box shows the details of its reward instead of starting another open.
            if (eggBean != null && eggBean.IsOpen())
            {
                OnRewardClick(eggBean.GetItemId(), eggBean.GetItemNum());
                return;
            }

            NewEggLibraryBean libBean = Game.BoxGaChaMgr.GetOpenedLib();
            // This check runs before the limit and end-time checks, and a failed check pushes its
            // own message.
            if (!CheckConsumeCount(libBean))//验证消耗的道具和元宝；
                return;
            

            // The test is strictly greater than, so a count equal to the maximum still passes. For
            // example, max 10 with 10 eggs passes and 11 is stopped. This case only logs an error
            // and shows the player nothing.
            if (libBean != null && libBean.GetEggNum() > libBean.GetMaxCount())
            {
                GameDebug.LogError("==超出上限==");
                return;
            }
            // Both values are in milliseconds, and a library whose end time is before server time
            // shows message -127146.
            if (libBean != null && libBean.GetEndTime() < Game.GetServerTimeMilliseconds())
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127146);
                return;
            }
            int moneytype = libBean.GetConsumeType();
            int money = libBean.GetConsumeGold();

            // The shake starts before the cost window opens, so it plays on every tap that passes
            // the checks.
            PlayTween();
            // Both branches open the same ItemCostUI window with the same title, cost type, cost
            // and OpenBox callback.
            if(Game.BoxGaChaMgr.GetCurrentActivity().GetFirstOpen())
            {
                ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/MunitionStore/ItemCostUI",ShowMode.NO_ANIMATION,CenterMode.DOUBLE_CENTER);
                ItemCostUI buySkillItem = (ItemCostUI)window;
                string title = ExlDataMgr.GetText(1);
                buySkillItem.InitUI(title, moneytype, money, OpenBox, true);
            }
            else
            {
                ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/MunitionStore/ItemCostUI", ShowMode.NO_ANIMATION, CenterMode.DOUBLE_CENTER);
                ItemCostUI buySkillItem = (ItemCostUI)window;
                string title = ExlDataMgr.GetText(1);
                buySkillItem.InitUI(title, moneytype, money, OpenBox, true);
            }
        }
    }

    void PlayTween()
    {
        // Resetting before PlayForward restarts the shake from its first frame on repeated taps.
        doudongTween.ResetToBeginning();
        doudongTween.PlayForward();
    }


    /// <summary>
    /// 验证 消耗道具和元宝
    /// </summary>
    /// <param name="libBean"></param>
    /// <returns></returns>
    private bool CheckConsumeCount(NewEggLibraryBean libBean)
    {
        //验证元宝
        if (libBean.GetConsumeType() == 1)
        {
            // For consume type 1, the cost from GetConsumeGold is compared with the role's gold,
            // and message -10100 is pushed when gold is short.
            if (libBean != null && libBean.GetConsumeGold() > Game.Instance.ClientRoleInfo.gold)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
                return false;
            }
        }
        else//验证道具；
        {
            // Any other consume type is used as an item id in ItemAllList. A missing item counts
            // as 0, so any positive cost fails. For example, a cost of 3 with 2 held pushes -10106
            // and returns false.
            PBItem pbitem = Game.ItemsMgr.ItemAllList.Find(p => p.item_id == libBean.GetConsumeType());
            int count=0;
            if (pbitem != null)
            {
                count = pbitem.num;
            }
            if (libBean != null && libBean.GetConsumeGold() >count)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10106);
                return false;
            }
        }
        return true;
    }



    /// <summary>
    /// 点击开箱子
    /// </summary>
    private void OpenBox()
    {
        // An id of -1 from the manager means there is no activity or library, and no request is
        // sent.
        int tempActivityId = Game.BoxGaChaMgr.GetCurrentActivityId();
        int tempLibraryId = Game.BoxGaChaMgr.GetCurrentLibId();
        if (tempActivityId != -1 && tempLibraryId != -1)
        {
            // The loading mark opens and the clicked box id is recorded in the manager before the
            // request goes out.
            LittleLoading.Open(10);
            Game.BoxGaChaMgr.ChangeClickBox(boxId);
            GameSendMsg.C2SGetEgg(tempActivityId, tempLibraryId, boxId);
        }
    }
    #endregion


    public int GetBoxId()
    {
        return boxId;
    }

    /// <summary>
    /// 刷新打开状态
    /// </summary>
    public void RefreshOpenState(bool isNewOpen)
    {
        // The manager is asked only for a new open when no data is held, so data passed to
        // InitEggBean is kept.
        if(isNewOpen&&eggBean==null)
        {
            eggBean = Game.BoxGaChaMgr.GetOpenedEggBean(boxId);
        }

        if (eggBean != null && eggBean.IsOpen())
        {
            if (eggOpenBox == null)
            {
                GameObject go = NGUITools.AddChild(gameObject, EggOpenBoxPre);
                if (go != null)
                {
                    eggOpenBox = go.GetComponent<EggOpenBox>();
                }

                // HideEffect runs only when the child is created for a box that was already open
                // at init.
                if (isNewOpen == false && eggOpenBox != null)
                {
                    eggOpenBox.HideEffect();
                }
            }
            if (eggOpenBox != null)
            {
                eggOpenBox.InitItem(eggBean,isNewOpen);
            }

            if (eggOpenBox.gameObject.activeSelf == false)
            {
                eggOpenBox.gameObject.SetActive(true);
            }
        }
        else
        {
            // A slot that is not open keeps its EggOpenBox child but hides it.
            if (eggOpenBox != null && eggOpenBox.gameObject.activeSelf)
            {
                eggOpenBox.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// The reward tap goes to Game.ResupplyMgr.ClickItem with this slot's GameObject.
    /// </summary>
    private void OnRewardClick(int ItemId,int count)
    {
        Game.ResupplyMgr.ClickItem(ItemId, count, gameObject);
    }
}
