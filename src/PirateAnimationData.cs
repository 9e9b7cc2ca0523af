/*
 * Drives one pirate march on the world map from a server S2CPirate message. InitPVEAnimationData
 * copies the message, works out the seconds left in its phase and calls SetLine, which draws a red
 * route line and spawns a march sprite tweened from its current progress to the end point. Update,
 * called each frame by the owner, counts that time down with RealTime.deltaTime. It then advances
 * Type once and reports the new phase to the server with C2SPointAndType, delaying the report by
 * two seconds when the new phase is 2. Type 0 means idle, so Update does nothing until
 * InitPVEAnimationData has run.
 */
using UnityEngine;

public class PirateAnimationData
{
    public net_pb.S2CPirate PVEInfo;
    private GameObject moveLineAnimation;
    private GameObject moveArmAnimation;

    /// <summary>
    /// Fraction of the current leg already travelled, 0 at the start point and 1 at the end; set in
    /// SetAnimation and used to place the march sprite and its depth.
    /// </summary>
    private float per = 0;//进度
    /// <summary>
    /// Current phase, copied from the message and advanced by Update. In SetAnimation, 1 travels
    /// toward the target, 2 sits at it and 3 runs the reversed route. With 0, Update returns at
    /// once and SetLine hides everything.
    /// </summary>
    private int Type = 0;
    /// <summary>
    /// Seconds left in the current phase, counted down by Update; also used as the tween duration,
    /// so the sprite reaches its end point as this reaches zero.
    /// </summary>
    private float CountDown = 0;
    private int PointX = 0;
    private int PointY = 0;
    private int PointLevel = 0;
    private int Pointnum = 0;

    /// <summary>
    /// Must run before Update does anything, since Type stays 0 until it is copied from the message
    /// here.
    /// </summary>
    public void InitPVEAnimationData(net_pb.S2CPirate info)
    {
        // Delay before the phase-2 report is sent; reset on every init, so a new message restarts
        // the full two seconds.
        Type1CountDown = 2f;
        GameDebug.Log("处理海盗攻击我的动画 " + info.type);

        PVEInfo = info;

        Type = PVEInfo.type;
        PointX = info.origin.x;
        PointY = info.origin.y;
        PointLevel = info.level;
        Pointnum = info.num;
        // Clear the per-message flags so Update can advance and report the phase again for this
        // message.
        AttactCountDown = 0;
        HaveSent = false;
        StartAttactCountDown = false;
        
        // Remaining seconds per phase. Take startTime 100 and endTime 160. At server time 130,
        // type 1 gives 30. At 161, type 2 gives 3 - 1 = 2. At 170, type 3 gives 160 + 3 + 60 - 170
        // = 53, a return leg as long as the outbound one that starts AttactTime after arrival.
        if (Type == 1)
            CountDown = info.endTime - Game.GetServerTimeMilliseconds() / 1000;
        else if (Type == 2)
            CountDown = AttactTime - (Game.GetServerTimeMilliseconds() / 1000 - info.endTime);
        else if (Type == 3)
            CountDown = info.endTime + AttactTime + (info.endTime - info.startTime) - Game.GetServerTimeMilliseconds() / 1000;

        GameDebug.Log("倒计时为：" + CountDown + " info.endTime " + info.endTime + " Start:" + info.startTime + " Time " + Game.GetServerTimeMilliseconds() / 1000);

        // A nonzero level records this pirate's origin tile, level and count with the pirate
        // manager.
        if (PVEInfo.level != 0)
            Game.PirateMgr.SavePirateInfo(PointX, PointY, PVEInfo.level, PVEInfo.num, true);

        // The else branch builds the line and sprite immediately; the other branch hands SetLine
        // to Update through StartAttactCountDown.
        if (Type == 3 && AttactCountDown != 0)
        {
            StartAttactCountDown = true;
        }
        else
            SetLine();
    }

    public float GetCountDown()
    {
        return CountDown;
    }
    public int GetType()
    {
        return Type;
    }

    /// <summary>
    /// Seconds spent at the target between arrival and the return leg; it enters both the type 2
    /// and type 3 time formulas.
    /// </summary>
    private float AttactTime = 3f;
    /// <summary>
    /// Per-frame driver. Any attack delay is served first, then the phase countdown. Once that
    /// reaches zero the phase advances a single time per init, because HaveSent is cleared only in
    /// InitPVEAnimationData.
    /// </summary>
    public void Update()
    {
        if (Type == 0)
            return;


        if (StartAttactCountDown)
        {
            if (AttactCountDown > 0)
                AttactCountDown -= RealTime.deltaTime;
            else
            {
                SetLine();
                StartAttactCountDown = false;
            }
        }


        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
        }
        else if (!HaveSent)
        {
            // Advance and report. Going from 1 to 2 is reported two seconds later by
            // SendMsgForType1, while 2 to 3 and 3 to 4 are sent now. After sending 4, Type becomes
            // 0, so later Update calls return at once.
            Type++;
            if (Type > 4)
                return;
            if (Type != 2)
                GameSendMsg.C2SPointAndType(PointX, PointY, PVEInfo.targe.x, PVEInfo.targe.y, PVEInfo.startTime, ExlField_PirateRnd.GetAttackLevel(), Pointnum, Type);
            else
            {
                StartSendForType1 = true;
            }
            if (Type == 4)
            {
                Type = 0;
            }
            HaveSent = true;
        }

        // Deferred phase-2 report. It keeps running after HaveSent is set and sends whatever Type
        // holds when the two seconds end.
        if (StartSendForType1)
        {
            if (Type1CountDown > 0)
                Type1CountDown -= RealTime.deltaTime;
            else
            {
                StartSendForType1 = false;
                SendMsgForType1();
            }
        }
    }

    /// <summary>
    /// Same request as the one sent in Update, built from the current Type and the stored origin,
    /// target, start time and count.
    /// </summary>
    private void SendMsgForType1()
    {
        GameDebug.Log("延时发送消息！");

        GameSendMsg.C2SPointAndType(PointX, PointY, PVEInfo.targe.x, PVEInfo.targe.y, PVEInfo.startTime, ExlField_PirateRnd.GetAttackLevel(), Pointnum, Type);
    }

    /// <summary>
    /// True once the phase change for this message has been handled; blocks further advances until
    /// the next init.
    /// </summary>
    private bool HaveSent = false;

    /// <summary>
    /// Optional delay, counted down in Update, before SetLine is called.
    /// </summary>
    private bool StartAttactCountDown = false;
    private float AttactCountDown = 0;

    /// <summary>
    /// Set while the phase-2 report waits for Type1CountDown to run out.
    /// </summary>
    private bool StartSendForType1 = false;
    private float Type1CountDown = 0;
    /// <summary>
    /// Draws the route and rebuilds the march sprite for the current phase. The existing line is
    /// hidden first, so an early return leaves no line shown.
    /// </summary>
    public void SetLine()
    {

        if (moveLineAnimation != null)
            moveLineAnimation.SetActive(false);
        if (PVEInfo == null)
            return;
        if (Type == 0 || PVEInfo.type == 4)
        {
            if (moveLineAnimation != null)
                moveLineAnimation.SetActive(false);
            if (moveArmAnimation != null)
                moveArmAnimation.SetActive(false);
            return;
        }
        WorldUnit land1 = null;
        WorldUnit land2 = null;
        // Types 1 and 2 run from the pirate origin to the target and type 3 runs the other way; in
        // each case the target end is raised 64 pixels.
        if (PVEInfo.type == 1)
        {
            land1 = World.TransformLandToPixel(PointX, PointY);//起始点        
            land2 = World.TransformLandToPixel(PVEInfo.targe.x, PVEInfo.targe.y);//目标点
            land2.y += 64;
        }
        else if (PVEInfo.type == 2)
        {
            land1 = World.TransformLandToPixel(PointX, PointY);//起始点        
            land2 = World.TransformLandToPixel(PVEInfo.targe.x, PVEInfo.targe.y);//目标点
            land2.y += 64;
        }
        else if (PVEInfo.type == 3)
        {
            land2 = World.TransformLandToPixel(PointX, PointY);//起始点        
            land1 = World.TransformLandToPixel(PVEInfo.targe.x, PVEInfo.targe.y);//目标点
            land1.y += 64;
        }

        Vector3 position1 = new Vector3(land1.x, land1.y, -2);
        Vector3 position2 = new Vector3(land2.x, land2.y, -2);

        // Kept in the Angle field because SetAnimation also reads it when it sets up the sprite.
        Angle = GetAngle(position1, position2);
        // The line object is created on first use and reused on later calls.
        if (moveLineAnimation == null)
        {
            moveLineAnimation = World.Instance.AddLine();
        }
        if (moveLineAnimation != null)
            moveLineAnimation.SetActive(true);
        // 宽度
        float distance = World.GetDistance(land1.x, land1.y, land2.x, land2.y);
        // 高度
        float height = moveLineAnimation.GetComponent<UnityEngine.UI.Image>().rectTransform.sizeDelta.y;
        // 设置大小
        moveLineAnimation.GetComponent<UnityEngine.UI.Image>().rectTransform.sizeDelta = new Vector2(distance, height);
        // 设置旋转
        moveLineAnimation.transform.localEulerAngles = new Vector3(0, 0, Angle);
        //设置相对坐标
        moveLineAnimation.transform.localPosition = position1;
        //颜色
        moveLineAnimation.GetComponent<UnityEngine.UI.Image>().color = new Color(223f / 255f, 16f / 255f, 0f / 255f);

        SetAnimation(Angle, land1, land2);

    }

    /// <summary>
    /// 延长角度问题
    /// </summary>
    /// <param name="angle"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    private void SetAnimation(float angle, WorldUnit start, WorldUnit end)
    {
        GameDebug.Log("设置动画");

        bool IsMirror = ExlField_Direction.GetRotation(angle);
        string res = GetAnimationRes(angle);

        // The previous sprite is hidden and dropped, so each call creates a fresh sprite rather
        // than moving the old one.
        if (moveArmAnimation != null)
        {
            moveArmAnimation.SetActive(false);
            moveArmAnimation = null;            
        }

        // 创建物体
        WorldMarchItem item = World.Instance.AddMarchAnimation(res);
        if (item == null)
            return;
        moveArmAnimation = item.gameObject;

        // 当前路径上已用时间的百分比，用来显示当前物体所在位置

        if (Type == 1)
            per = (Game.GetServerTimeMilliseconds() / 1000 - PVEInfo.startTime) / (float)(PVEInfo.endTime - PVEInfo.startTime);
        else if (Type == 2)
            per = 1f;
        else if (Type == 3)
            per = (Game.GetServerTimeMilliseconds() / 1000 - PVEInfo.endTime - AttactTime) / (PVEInfo.endTime - PVEInfo.startTime);

        // Progress examples with start 100, end 160 and server time 130: type 1 gives 30 / 60 =
        // 0.5. Type 2 is fixed at 1, already at the end point. Type 3 measures the return leg from
        // endTime + AttactTime.
        GameDebug.Log("当前进度" + per + "\n" + "当前时间：" + Game.GetServerTimeMilliseconds() / 1000 + "\n开始时间：" + PVEInfo.startTime + "\n结束时间：" + PVEInfo.endTime);

        // 物体当前位置
        float x = (end.x - start.x) * per + start.x;
        // Linear interpolation: start x 0, end x 200 and per 0.5 put the sprite at x 100.
        float y = (end.y - start.y) * per + start.y;

        if (moveArmAnimation != null)
        {

            //设置轨迹
            TweenPosition tween = moveArmAnimation.GetComponent<TweenPosition>();
            //设置深度
            WorldUnit w1 = World.TransfromPixelToUnit(start.x, start.y);
            WorldUnit w2 = World.TransfromPixelToUnit(end.x, end.y);
            // Depth key from unit coordinates, y / 10 + x / 100; unit (20, 30) gives 3.2. It is
            // interpolated by per like the position and negated for z, so sprites layer by map
            // position.
            float n1 = (float)w1.y / 10 + 0.01f * w1.x;
            float n2 = (float)w2.y / 10 + 0.01f * w2.x;
            float n3 = (n2 - n1) * per + n1;
            tween.from = new Vector3(x, y, -n3);
            tween.to = new Vector3(end.x, end.y, -n2);
            // The tween lasts the remaining phase time, so the sprite arrives as CountDown runs
            // out.
            tween.duration = (CountDown);
            tween.ResetToBeginning();// 计算重置
            if (item != null)
            {
                float littleAngle = WorldMarchMgr.GetLittleAngle(Angle);//相反方向有空
                item.InitPVEAnimation(PVEInfo, IsMirror, Angle, littleAngle);
                // Types 1 and 2 end in battle. While still travelling, the tween calls
                // SetBattleAnimationForPVE on the sprite when it finishes; when already at the
                // end, battle starts now. Type 3 gets no battle call.
                if (PVEInfo.type <= 2)
                {
                    if (per < 1)
                    {
                        tween.callWhenFinished = "SetBattleAnimationForPVE";//动画播完交战动画
                        tween.eventReceiver = moveArmAnimation;
                    }
                    else
                        item.SetBattleAnimationForPVE();
                }
            }
        }
    }

    //按角度选择动画资源
    private string GetAnimationRes(float angle)
    {
        // Both handled types use the same lookup: the pirate id from num and PointLevel gives a CV
        // id, which together with the angle and the message level picks the march resource. Any
        // other type leaves the empty string.
        string res = string.Empty;
        if (PVEInfo.type == 3 || PVEInfo.type == 1)
        {
            int cv = ExlField_PirateData.GetCVIdByPirateId(ExlField_PirateData.GetPirateID(Pointnum, PointLevel));
            res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, cv, PVEInfo.level);
        }
        else if (PVEInfo.type == 2)
        {
            int cv = ExlField_PirateData.GetCVIdByPirateId(ExlField_PirateData.GetPirateID(Pointnum, PointLevel));
            res = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, cv, PVEInfo.level);
        }
        return res;
    }

    //确定角度
    private float GetAngle(Vector3 position1, Vector3 position2)
    {
        Vector3 linePosition = position2 - position1;
        Vector3 baseline = new Vector3(1, 0, 0);
        float angle = Vector3.Angle(linePosition, baseline);
        // Vector3.Angle is unsigned, 0 to 180, so downward vectors are mirrored to give 0 to 360
        // counterclockwise from +x; for example (0, -1) gives 90, turned into 270.
        if (linePosition.y < 0)
        {
            angle = 360 - angle;
        }
        return angle;
    }
    /// <summary>
    /// Last route angle, shared between SetLine and SetAnimation.
    /// </summary>
    float Angle = 0;
}
