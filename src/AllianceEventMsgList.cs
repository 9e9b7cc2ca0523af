/*
 * Renders one alliance event row. Init builds the message from the event id's text template and
 * its string params, remembers the map coordinates carried by four- or six-param events, sets the
 * type icon and stores the creation time. InitTime turns that time into an elapsed-time label, and
 * it runs again when AllianceEvent re-enables. Clicking a row that holds positive coordinates
 * closes the open panels, switches the world scene and moves to the converted unit position.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 这个脚本是为了以后的一条公告的显示和响应事件服务的
/// </summary>
public class AllianceEventMsgList : MonoBehaviour
{
    public UITexture TypeIcon;//公告种类
    public UILabel MessageLabel;//公告内容
    public UILabel TimeLabel;//公告时间
    /// <summary>
    /// Creation time in seconds, compared with server milliseconds divided by 1000. Zero means
    /// unset, and InitTime then does nothing.
    /// </summary>
    private int CreatLeaveTime;
    private string eventName;
    private string eventAttackName;
    /// <summary>
    /// Set only for events with four or six params. OnClick ignores values of zero or below.
    /// </summary>
    private int EnemyWorldUnitX;
    private int EnemyWorldUnitY;
    /// <summary>
    /// 初始化公告
    /// </summary>
    public void Init(PBAllianceEvent events)
    {
        string messageReal = string.Empty;
        // These event ids carry a gift id as their last param, and it is turned into a gift name
        // before formatting. An empty gift id gives an empty gift name.
        if (events.event_id == 10 || events.event_id == 11 || events.event_id == 12 || events.event_id == 24 || events.event_id == 25 || events.event_id == 26)
        {
            // A gift event with any other param count leaves the message empty.
            if (events.@params.Count == 1)
            {
                string giftId = (string.IsNullOrEmpty(events.@params[0])) ? string.Empty : events.@params[0];
                giftId = string.IsNullOrEmpty(giftId) ? string.Empty : ExlField_AllianceGift.GetGiftName(int.Parse(giftId));
                messageReal = string.Format(ExlField_AllianceInfo.GetText(events.event_id), giftId);
            }
            else if (events.@params.Count == 2)
            {
                string giftId = (string.IsNullOrEmpty(events.@params[1])) ? string.Empty : events.@params[1];
                giftId = string.IsNullOrEmpty(giftId) ? string.Empty : ExlField_AllianceGift.GetGiftName(int.Parse(giftId));
                // With two params, the first is passed through unchanged and only the second is
                // turned into a gift name.
                messageReal = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], giftId);
            }
        }
        else if (events.@params.Count == 1)
        {
            // A null param becomes an empty string before formatting.
            string param0 = (string.IsNullOrEmpty(events.@params[0])) ? string.Empty : events.@params[0];

            messageReal = string.Format(ExlField_AllianceInfo.GetText(events.event_id), param0);

        }
        else if (events.@params.Count == 2)
        {

            messageReal = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], events.@params[1]);
        }
        else if (events.@params.Count == 3)
        {
            messageReal = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], events.@params[1], events.@params[2]);
        }
        else if (events.@params.Count == 4)
        {
            messageReal = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], events.@params[1], events.@params[2], events.@params[3]);
        }
        else if (events.@params.Count == 5)
        {
            messageReal = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], events.@params[1], events.@params[2], events.@params[3], events.@params[4]);
        }
        else if (events.@params.Count == 6)
        {
            messageReal = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], events.@params[1], events.@params[2], events.@params[3], events.@params[4], events.@params[5]);
        }
        else
        {
            // Zero params or more than six leave the message empty and log the event id.
            GUIDebugger.AddDebugString("arg num is error:"+events.event_id);
        }
        // The last two params are parsed as coordinates; ["a","b","120","340"] gives X 120 and Y
        // 340. int.Parse throws if they are not numeric.
        if (events.@params.Count == 4)
        {
            EnemyWorldUnitX = int.Parse(events.@params[2]);
            EnemyWorldUnitY = int.Parse(events.@params[3]);
        }
        else if (events.@params.Count == 6)
        {
            EnemyWorldUnitX = int.Parse(events.@params[4]);
            EnemyWorldUnitY = int.Parse(events.@params[5]);
        }

        // The icon resource is looked up per event id. Ids 6 to 9 are also resized to 48 by 50.
        TypeIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_AllianceInfo.GetRes(events.event_id));
        if (events.event_id == 6 || events.event_id == 7 || events.event_id == 8 || events.event_id == 9)
        {
            TypeIcon.height = 50;
            TypeIcon.width = 48;
        }
        switch (events.event_id)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                messageReal = messageReal;
                break;
            case 10:
            case 11:
            case 12:
            case 13:

                messageReal = messageReal;

                break;
            default:
                if (FString.IsAnyArabic(messageReal))
                {
                    messageReal = messageReal;
                }
                else
                {
                    messageReal = messageReal;
                }

                break;
        }
        MessageLabel.text = messageReal;
        // The time is stored first, so InitTime can format it right away.
        CreatLeaveTime = events.create_time;
        InitTime();

    }
    void OnClick()
    {
        // Cross-server state and an active league-match join each block navigation, and each shows
        // its own message instead.
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            Game.LeagueMatchMgr.ErrorTip(1, null);
            return;
        }
        if (EnemyWorldUnitX <= 0 || EnemyWorldUnitY <= 0)
        {
            return;
        }

        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> list = new List<int>();
        list.Add(1);
        list.Add(0);
        WorldUIMain.Instance.OnSceneChange(list, true);
        // The stored values are view coordinates and are converted to a world unit before moving.
        WorldUnit unit = World.TransformViewUnitToUnit(EnemyWorldUnitX, EnemyWorldUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);

    }
    public void InitTime()
    {
        if (CreatLeaveTime == 0) return;
        long nowTime = Game.GetServerTimeMilliseconds();
        // Elapsed seconds are sorted into seconds, minutes, hours or days, using integer division.
        // 4000 s falls in the hour bucket as 4000/3600 = 1, and 7300 s gives 2. Each bucket uses a
        // different text entry when the value is above one.
        long s = nowTime / 1000 - CreatLeaveTime;
        // Exactly 1 s uses text 1812 with the value, and 0 or a negative result (creation later
        // than server time) shows 0 with that same text.
        if (s < 60)
        {
            if (s > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1811), s);
            }
            else if (s == 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1812), s);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1812), 0);
            }
        }
        else if (s < 60 * 60)
        {
            s /= 60;
            if (s > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1813), s);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1814), s);
            }

        }
        else if (s < 60 * 60 * 24)
        {
            s = s / 3600;
            if (s > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1815), s);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1816), s);
            }
        }
        else
        {
            // Dividing 200000 s by 24 and then 3600 gives 2 days.
            s = s / 24 / 3600;
            if (s > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1817), s);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1818), s);
            }
        }
    }
}
