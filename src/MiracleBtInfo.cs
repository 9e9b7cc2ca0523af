/*
 * A single action button on the wonder panel. InitRss must run before SetBtnType, because
 * SetBtnType reads the stored resource. SetBtnType turns a slot index plus the IsMyAlline and
 * ifShow flags into a MiracleBtnType and sets the Effect object. SetIcon then loads the icon and
 * label for that type, and a click passes the type to WorldMiralceUI.Single.miracleBt. While the
 * button is enabled, language changes rewrite the label through SetName.
 */
using UnityEngine;

public class MiracleBtInfo : MonoBehaviour
{
    public UISprite IconSp;
    public UITexture IconTexture;
    public UILabel IconLable;
    public GameObject Effect;

    /// <summary>
    /// 该联盟对应的奇迹部队信息
    /// </summary>
    public net_pb.PBMarchInfo myMarchIfno;

    private WorldMiralceUI _worldMiralceUi;
    private net_pb.PBRss _miracleInfo;

    public bool MiraleType;
    public bool IsMyAlline;

    private int _BtType;

    private MiracleBtnType mBtnType;

    public bool ifShow;
    public bool ifUse;

    /// <summary>
    /// Effect starts hidden, and SetBtnType only switches it on in a few war cases.
    /// </summary>
    private void Awake()
    {
        Effect.SetActive(false);
    }

    public void InitRss(net_pb.PBRss miracleInfo)
    {
        _miracleInfo = miracleInfo;
    }

    /// <summary>
    /// A resource state of 3 counts as in war. Type 200 uses a three-slot layout and returns before
    /// any Effect handling, so the Effect keeps its earlier state. Other types use slots 0 to 4. An
    /// index outside these ranges leaves mBtnType unchanged.
    /// </summary>
    public void SetBtnType(int index)
    {
        bool ifInWar = _miracleInfo.state == 3;
        if (_miracleInfo.type == 200)
        {
            if (index == 0)
            {
                mBtnType = MiracleBtnType.Btn_Explanation;
            }
            else if (index == 1)
            {
                mBtnType = MiracleBtnType.Btn_FightInfo;
            }
            else if (index == 2)
            {
                // Slot 2 of a type 200 resource is Defense for the player's own alliance and
                // Attack otherwise.
                mBtnType = IsMyAlline ? MiracleBtnType.Btn_Defense : MiracleBtnType.Btn_Attack;
            }
            return;
        }

        if (index == 0)
        {
            mBtnType = MiracleBtnType.Btn_FightInfo;
        }
        else if (index == 1)
        {
            mBtnType = ifShow ? MiracleBtnType.Btn_Reward : MiracleBtnType.Btn_Explanation;
        }
        else if (index == 2)
        {
            // Worked example: slot 2 with ifShow false, in war, on the player's own alliance gives
            // Defense. The same slot out of war gives Reward.
            if (ifShow)
                mBtnType = MiracleBtnType.Btn_Honhor;
            else
                mBtnType = ifInWar ? (IsMyAlline ? MiracleBtnType.Btn_Defense : MiracleBtnType.Btn_Attack) : MiracleBtnType.Btn_Reward;
        }
        else if (index == 3)
        {
            // 显示排行榜的情况：1，未开战的己方联盟奇观。2，已开战的非己方联盟的奇观。所以这两种情况是显示排行榜，其余情况为战报
            bool ifShowRank = (!ifShow && ifInWar) || (ifShow && !ifInWar);
            // Worked example: with ifShow false and not in war, both terms of ifShowRank are
            // false, so slot 3 becomes Attack or Defense.
            mBtnType = ifShowRank ? MiracleBtnType.Btn_Reward : (IsMyAlline ? MiracleBtnType.Btn_Defense : MiracleBtnType.Btn_Attack);
        }
        else if (index == 4)
        {
            mBtnType = MiracleBtnType.Btn_Explanation;
        }

        if (myMarchIfno == null)
        {
            if (!ifInWar)
            {
                Effect.SetActive(false);
            }
            else
            {
                // Only the war branch reaches here, so showEffect is true only for Attack or Defense.
                bool showEffect = ifInWar ? mBtnType == MiracleBtnType.Btn_Attack || mBtnType == MiracleBtnType.Btn_Defense :
                    mBtnType == MiracleBtnType.Btn_FightInfo;
                Effect.SetActive(showEffect);
            }
        }
        else
        {
            // Only march types 15 and 8 owned by the client role change the Effect. Any other
            // march leaves it as it was.
            if (myMarchIfno.marchType == 15 ||
                myMarchIfno.marchType == 8)
            {
                if (myMarchIfno.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    if (myMarchIfno.state == 1 || myMarchIfno.state == 9)
                    {
                        // 在队列集合中，行军状态开战前不显示按钮
                        if (!ifInWar)
                        {
                            Effect.SetActive(false);
                        }
                        else
                        {
                            // March states 1 and 9 during war put the effect on FightInfo instead
                            // of on Attack or Defense.
                            bool showEffect = ifInWar ? mBtnType == MiracleBtnType.Btn_FightInfo :
               mBtnType == MiracleBtnType.Btn_Attack || mBtnType == MiracleBtnType.Btn_Defense;
                            Effect.SetActive(showEffect);
                        }
                    }
                    else
                    {
                        if (!ifInWar)
                        {
                            Effect.SetActive(false);
                        }
                        else
                        {
                            // Other march states during war put the effect on Attack or Defense,
                            // the same as when there is no march.
                            bool showEffect = ifInWar ? mBtnType == MiracleBtnType.Btn_Attack || mBtnType == MiracleBtnType.Btn_Defense :
              mBtnType == MiracleBtnType.Btn_FightInfo;
                            Effect.SetActive(showEffect);
                        }
                    }
                }
            }
        }
    }

    void OnEnable()
    {
        // OnDisable removes this subscription, so a disabled button is not relabelled.
        Singleton<Game>.Instance.ChangeLanguageEvt += SetName;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= SetName;
    }

    /// <summary>
    /// 根据按钮类型加载对应的图标
    /// </summary>
    public void SetIcon()
    {
        // DownLoadIconCallback re-runs SetIcon when the name it receives matches this button's
        // icon.
        IconTexture.mainTexture = GameAssetCache.LoadTexture(WorldMiralceUI.GetBtIcon(mBtnType),
            true, true, true, true, true, null, DownLoadIconCallback);
        IconTexture.MakePixelPerfect();
        if (mBtnType == MiracleBtnType.Btn_Honhor)
        {
            IconTexture.transform.localPosition = new Vector3(-0f, -0f, 0);
        }
        else if (mBtnType == MiracleBtnType.Btn_Reward)
        {
            IconTexture.transform.localPosition = new Vector3(0f, 0f, 0);
        }
        else
        {
            IconTexture.transform.localPosition = new Vector3(-0f, -0f, 0);
        }
        // The fixed 96×96 size replaces the size that MakePixelPerfect just applied.
        IconTexture.width = 96;
        IconTexture.height = 96;
        SetName();
    }

    void DownLoadIconCallback(string assetName)
    {
        // The names are compared case-insensitively. A callback for an icon of an earlier button
        // type does not match and is ignored.
        if (WorldMiralceUI.GetBtIcon(mBtnType).ToLower() == assetName.ToLower())
            SetIcon();
    }

    void SetName()
    {
        IconLable.text = WorldMiralceUI.GetBtName(mBtnType);
    }

    public void MirBtOnClick()
    {
        WorldMiralceUI.Single.miracleBt(mBtnType);
    }
}
