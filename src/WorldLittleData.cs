/*
 * Drives a world-map marker for a league building. SetBuildBean attaches a BuildingBean, caches
 * the league open time and the name, and stacks each label's depth above the sprite. On every
 * frame, Update then hides the marker for default beans and shows an opening countdown for
 * LeagueDiLie. It also shows an occupy-CD or points-rate label and a first-occupy points label,
 * and tints the sprite during a league match. Awake starts with all labels hidden, and the name is
 * refreshed on language change.
 */
using UnityEngine;

public class WorldLittleData : MonoBehaviour
{
    public string name = string.Empty;

    public string iconPath = string.Empty;

    public net_pb.PBPoint point;

    public UISprite sprite;

    public UILabel NameLabel;

    public UILabel CDLabel;

    public UILabel OccupyCDLabel;

    public UILabel IntergalLabel;

    public UISprite NameSprite;

    public UISprite CDSprite;

    public UISprite OccCDSprite;

    /// <summary>
    /// Null until SetBuildBean runs. While it is null, Update only reads the server time.
    /// </summary>
    private BuildingBean bbBean;

    private int cdTime = 0;

    private int occupyTime = 0;

    /// <summary>
    /// Milliseconds, compared against serverTime to drive the LeagueDiLie countdown.
    /// </summary>
    private long targetOpenTime;

    private long serverTime;


    void Awake()
    {
        NameLabel.gameObject.SetActive(false);
        CDLabel.gameObject.SetActive(false);
        OccupyCDLabel.gameObject.SetActive(false);
        IntergalLabel.gameObject.SetActive(false);
        Game.Instance.ChangeLanguageEvt += RefreshLanguage;
    }


    void OnDestroy()
    {
        Game.Instance.ChangeLanguageEvt -= RefreshLanguage;
    }

    private void RefreshLanguage()
    {
        if (bbBean != null)
            NameLabel.text = bbBean.GetBuildName();
    }

    public void SetBuildBean(BuildingBean bbBean)
    {
        this.bbBean = bbBean;
        if (bbBean != null)
        {
            targetOpenTime = Game.LeagueMatchMgr.GetBuildOpenTime(LeagueLandType.LeagueBermuda);
            NameLabel.text = bbBean.GetBuildName();
        }
        // LeagueDitu buildings never show a name, and they are also excluded from the occupy label
        // in Update.
        if (bbBean.GetBuildType() == EM_BuildingType.LeagueDitu)
        {
            NameLabel.gameObject.SetActive(false);
        }
        else
        {
            NameLabel.gameObject.SetActive(true);
        }
        // Each background sprite sits one depth below its label. With a sprite depth of 10, the
        // name pair gets 12/11, CD 14/13, occupy 16/15 and points 18.
        NameLabel.depth = sprite.depth + 2;
        NameSprite.depth = NameLabel.depth - 1;
        CDLabel.depth = sprite.depth + 4;
        CDSprite.depth = CDLabel.depth - 1;
        OccupyCDLabel.depth = sprite.depth + 6;
        OccCDSprite.depth = OccupyCDLabel.depth - 1;
        IntergalLabel.depth = sprite.depth + 8;
    }

    public void Update()
    {
        serverTime = Game.GetServerTimeMilliseconds();
        if (bbBean != null)
        {
            // Default beans deactivate the whole marker. Unity stops calling Update on inactive
            // objects, so it stays hidden until something else reactivates it.
            if (bbBean.GetDefault())
            {
                gameObject.SetActive(false);
                return;
            }
            //cd时间的更新 针对200的开启地裂
            if (bbBean.GetBuildType() == EM_BuildingType.LeagueDiLie)
            {
                if (targetOpenTime > serverTime)
                {
                    // Whole seconds to opening: 125,000 ms left becomes 125 and is shown as
                    // minutes and seconds.
                    int cdT = (int)((targetOpenTime - serverTime) / 1000L);
                    CDLabel.text = DateTimeExtend.ToMinuteSecondString(cdT);
                    SetObjActive(CDLabel.gameObject, true);
                }
                else
                {
                    SetObjActive(CDLabel.gameObject, false);
                }
            }
            else
            {
                SetObjActive(CDLabel.gameObject, false);
            }

            if (bbBean.GetXuanShi())
            {
                // Shows the seconds until the occupy CD ends, wrapped in NGUI color markup. The
                // other branch shows the alliance points rate per translated unit.
                OccupyCDLabel.text = string.Format("[FF5353FF]{0}S[-]", ((bbBean.GetOccupyCDTime() - serverTime) / 1000L));
            }
            else
            {
                // 200 的才有
                OccupyCDLabel.text = string.Format("[FD9530FF]+{0}[-][CEE9FFFF]/{1}[-]", bbBean.GetAllianceIntergalSpeed(), ExlDataMgr.GetTranslation("{1211133}"));
            }
            //占领cd显示
            SetObjActive(OccupyCDLabel.gameObject, bbBean.GetAllianceId() != 0 && bbBean.GetBuildType() != EM_BuildingType.LeagueDitu);
            //首次占领获得积分
            SetObjActive(IntergalLabel.gameObject, !bbBean.IsFirstOccupy() && bbBean.GetFirstIntergal() > 0);
            // Uses the same condition as the visibility line above, so the text is set only while
            // the label is shown.
            if (!bbBean.IsFirstOccupy() && bbBean.GetFirstIntergal() > 0)
            {
                IntergalLabel.text = string.Format("[{0}]", bbBean.GetFirstIntergal());
            }
            //养蛊颜色变化
            if (Game.LeagueMatchMgr.GetJoinState() && sprite != null)
            {
                // The color is assigned only when it differs, so an unchanged marker is not
                // touched on every frame.
                if (sprite.color != bbBean.GetBuildColor(LeagueColorType.LittleDitu))
                {
                    sprite.color = bbBean.GetBuildColor(LeagueColorType.LittleDitu);
                }
            }
            else
            {
                if (sprite.color != Color.white)
                {
                    sprite.color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// 设置对象的显示
    /// </summary>
    private void SetObjActive(GameObject obj, bool active)
    {
        // SetActive is called only on an actual change of state.
        if (obj.activeSelf != active)
        {
            obj.SetActive(active);
        }
    }
}
