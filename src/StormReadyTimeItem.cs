/*
 * Shows one scheduled clash between two alliances: the parsed start time, each side's icon, name,
 * power and win count, which side won, and an optional progress label. Awake builds the two
 * InfoItem helpers from LeftTran and RightTran. The public Init(S2CBattleTopTime) builds them
 * first if they are missing, fills both sides, and calls SetResult to switch the win badges. Each
 * InfoItem finds its widgets by child name once. It reloads its icon when the download callback
 * reports the same path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 周日决战时间item
/// </summary>
public class StormReadyTimeItem : ComponentBase
{
    public Transform LeftTran;
    public Transform RightTran;
    public UILabel Title;
    public UILabel ProgressLbl;
    private InfoItem _leftItem;
    private InfoItem _rightItem;

    /// <summary>
    /// Set by the private Init. Only the public Init checks it, so data arriving before Awake still
    /// finds both helpers built.
    /// </summary>
    private bool _isInit;

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        _leftItem = new InfoItem(LeftTran);
        _rightItem = new InfoItem(RightTran);
        _isInit = true;
    }

    public void Init(net_pb.S2CBattleTopTime info)
    {
        if (!_isInit)
        {
            Init();
        }
        // DateTime.Parse reads beginTime with the current culture and throws FormatException if
        // the text can't be parsed. The title shows day/month/two-digit year, then 24-hour time.
        DateTime dt = DateTime.Parse(info.beginTime);
        Title.text = dt.ToString("dd/MM/yy") + " " + dt.ToString("HH:mm:ss");
        // Both sides are filled only when at least two alliances are present. A shorter list
        // leaves the previous labels and badges untouched.
        if (info.battleTopAlliances.Count > 1)
        {
            _leftItem.SetInfo(info.battleTopAlliances[0]);
            _rightItem.SetInfo(info.battleTopAlliances[1]);
            int leftWin =  info.battleTopAlliances[0].win;
            int rightWin = info.battleTopAlliances[1].win;
            // Picking the winner: if both counts are zero or below, both badges are cleared.
            // Otherwise the left side wins only with strictly more wins, so 2 against 2 and 1
            // against 3 both take the right-side branch.
            if (leftWin <= 0 && rightWin <= 0)
            {
                SetResult(2);
            }
            else if (leftWin > rightWin)
            {
                SetResult(0);
            }
            else
            {
                SetResult(1);
            }
            // Only the first alliance's rank picks the progress text. Ranks 1 and 3 each show
            // their own text, and any other rank hides the label.
            int rank = info.battleTopAlliances[0].rank;
            if (rank == 1)
            {
                ProgressLbl.text = ExlDataMgr.GetText(2001279);
                ProgressLbl.gameObject.SetActive(true);
            }
            else if (rank == 3)
            {
                ProgressLbl.text = ExlDataMgr.GetText(2001278);
                ProgressLbl.gameObject.SetActive(true);
            }
            else
            {
                ProgressLbl.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The argument selects the outcome as in the note below. Any value other than 0, 1 or 2 leaves
    /// every badge as it was.
    /// </summary>
    private void SetResult(int leftWin)
    {
        //0表示左边胜,1表示右边胜,2表示平
        if (leftWin == 0)
        {
            _leftItem.WinSp.SetActive(true);
            _leftItem.WinBg.SetActive(true);
            _leftItem.Tx.SetActive(true);
            _rightItem.WinSp.SetActive(false);
            _rightItem.WinBg.SetActive(false);
            _rightItem.Tx.SetActive(false);
        }
        else if (leftWin == 1)
        {
            _leftItem.WinSp.SetActive(false);
            _leftItem.WinBg.SetActive(false);
            _leftItem.Tx.SetActive(false);
            _rightItem.WinSp.SetActive(true);
            _rightItem.WinBg.SetActive(true);
            _rightItem.Tx.SetActive(true);
        }
        else if (leftWin == 2)
        {
            _leftItem.WinSp.SetActive(false);
            _leftItem.WinBg.SetActive(false);
            _leftItem.Tx.SetActive(false);
            _rightItem.WinSp.SetActive(false);
            _rightItem.WinBg.SetActive(false);
            _rightItem.Tx.SetActive(false);
        }
    }

    /// <summary>
    /// Wraps one side's widgets, looked up among the direct children of the given transform, and
    /// remembers the icon path last requested for them.
    /// </summary>
    public class InfoItem
    {
        public GameObject WinSp;
        public GameObject Tx;
        public UITexture HeadTex;
        public UILabel LblName;
        public GameObject WinBg;
        public UILabel LblFightPower;
        public UILabel LblScore;
        private List<Transform> childs = new List<Transform>();
        private string _currIconimage;

        /// <summary>
        /// List.Find returns null when a named child is missing. In that case the .gameObject
        /// access or GetComponent call in this constructor throws NullReferenceException.
        /// </summary>
        public InfoItem(Transform tran)
        {
            childs.AddRange(tran.GetChildArray());
            WinSp = childs.Find(x => x.name.Equals("WinSp")).gameObject;
            Tx = childs.Find(x => x.name.Equals("TX")).gameObject;
            HeadTex = GetUIWidget<UITexture>("HeadTexture");
            LblName = GetUIWidget<UILabel>("Name");
            WinBg = childs.Find(x => x.name.Equals("WinBg")).gameObject;
            LblFightPower = GetUIWidget<UILabel>("FightPower");
            LblScore = GetUIWidget<UILabel>("Score");
        }

        private T GetUIWidget<T>(string name)
        {
            return childs.Find(x => x.name.Equals(name)).GetComponent<T>();
        }

        public void SetInfo(net_pb.S2CBattleTopAlliance ranker)
        {
            // The path is kept so DownLoadAssetCallback can tell whether a finished asset is still
            // the icon this side wants.
            _currIconimage = "Textures/AllianceIcon/" + ranker.allianceIcon;
            HeadTex.mainTexture = GameAssetCache.LoadTexture(_currIconimage, true, true, true, true, true, null, DownLoadAssetCallback);
            // A non-empty tag is put in parentheses before the name, so tag AB and name X give
            // (AB)X. An empty or null tag gives just the name.
            LblName.text = (string.IsNullOrEmpty(ranker.allianceTag) ? string.Empty : ("(" + ranker.allianceTag + ")")) + ranker.allianceName;
            LblFightPower.text = ExlDataMgr.GetText(1821) + GameCoinUtil.ToQianFenHaoString(ranker.alliancePower);
            LblScore.text = ExlDataMgr.GetText(2001177) + ":" + ranker.win.ToString();
        }

        /// <summary>
        /// Runs when an asset finishes downloading. It compares paths case-insensitively and
        /// reloads the texture only for the current icon, so a late download for an icon that was
        /// since replaced is ignored.
        /// </summary>
        private void DownLoadAssetCallback(string assetName)
        {
            if (!string.IsNullOrEmpty(assetName) && _currIconimage.ToLower() == assetName.ToLower())
            {
                HeadTex.mainTexture = GameAssetCache.LoadTexture(_currIconimage, true, true, true, true, true, null, DownLoadAssetCallback);
            }
        }
    }
}
