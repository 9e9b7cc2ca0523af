/*
 * Displays one march on the world map. WorldMarchExecute filters out marches the client may not
 * see, stores the PBMarchInfo and dispatches on its state: states 1, 2, 3 and 6 run
 * ArmAnimationMove and then LineAnimation, while states 4, 5, 7, 8, 9 and 12 deactivate both
 * display objects. ArmAnimationMove works out pixel and unit endpoints and finds where the march
 * line crosses a radius-30 circle around (XX, YY) with GetSpeedDownPoint. If JudgeThroughForest
 * says the path overlaps that chord, it builds a multi-segment path with ThroughForestMove;
 * otherwise it drives a single TweenPosition. GetMoveTotalTime2 applies the same geometry to
 * durations, charging the chord part at speed times a config ratio. Angle and LittleAngle are set
 * by ArmAnimationMove and read by the movement helpers it calls, and CurrentMarchID is static and
 * shared by every instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using net_pb;

public class WorldMarchMgr
{
    //中点      圈八卦边线圆心
    public static int XX = 513;
    /// <summary>
    /// XX and YY are the centre of the radius-30 circle that GetSpeedDownPoint intersects march
    /// lines with; both are public and static, so changing them moves the chord for every march and
    /// for GetMoveTotalTime2.
    /// </summary>
    public static int YY = 1025;

    /// <summary>
    /// marchType and marchState are copied from the march each time WorldMarchExecute passes its
    /// visibility checks; MarchGotoPosition reads marchState to choose between interpolating and
    /// returning the target.
    /// </summary>
    public int marchType;// 下发推送中March--marchType
    public int marchState;// 下发推送中March--state


    /// <summary>
    ///  行军信息
    /// </summary>
    public PBMarchInfo myMarch;
    /// <summary>
    /// Stored by WorldMarchExecute only after a march passes the visibility checks; ShowMarch uses
    /// them as the sign that the manager has been set up at least once.
    /// </summary>
    GameObject LineParent;
    GameObject AnimationParent;

    /// <summary>
    /// The line object comes from World.Instance.AddLine. It is null until the first moving state
    /// and is set back to null by UnDisplay, which makes the next moving state fetch a new one.
    /// </summary>
    private GameObject moveLineAnimation = null;
    /// <summary>
    /// The moving-unit object, which carries WorldMarchItem and TweenPosition; while it is
    /// non-null, its local position is what the position getters report.
    /// </summary>
    private GameObject moveArmAnimation = null;

    /// <summary>
    /// 当前地图正在显示状态的行军ID
    /// </summary>
    public static int CurrentMarchID = 0;

    /// <summary>
    /// line角度
    /// </summary>
    private float Angle = 0f;
    /// <summary>
    /// 整圆内 非22.5倍数 角度
    /// </summary>
    private float LittleAngle = 0f;
    /// <summary>
    /// Pixel offset in y added to the start or end points depending on march state and type;
    /// LineAnimation, ArmAnimationMove and ThroughForestMove all add the same value.
    /// </summary>
    private int MoveDis = 64;
    /// <summary>
    /// Nothing is set here, and myMarch stays null until WorldMarchExecute runs. MarchGotoPosition
    /// and MarchCurrPosition dereference it whenever no animation object exists, so they need that
    /// call first.
    /// </summary>
    public WorldMarchMgr()
    {
    }
    // 军队动效-- 当前位置
    public Vector3 MarchGotoPosition
    {
        // For moving states 1, 2, 3 and 6 this returns the live animation position or, without
        // one, interpolates between origin and target by curTime/targetTime. The ends are
        // exchanged for state 6, so the march runs from target to origin. Other states return the
        // target pixel at z 0. Example: origin pixel (0,0), target (100,200) and curTime 30 of
        // targetTime 60 give (50,100,-200).
        get
        {
            if (marchState == 1 || marchState == 2 || marchState == 3 || marchState == 6)
            {
                if (moveArmAnimation != null)
                {
                    return moveArmAnimation.transform.localPosition;
                }

                WorldUnit pixel = null;
                WorldUnit targetPixel = null;
                // myMarch.state and marchState are assigned together in WorldMarchExecute, so this
                // tests the same value as the outer check.
                if (myMarch.state == 6)
                {
                    pixel = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
                    targetPixel = World.TransformLandToPixel(myMarch.origin.x, myMarch.origin.y);
                }
                else
                {
                    pixel = World.TransformLandToPixel(myMarch.origin.x, myMarch.origin.y);
                    targetPixel = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
                }
                Vector3 pos = new Vector3(pixel.x, pixel.y, -200f);
                Vector3 targetPos = new Vector3(targetPixel.x, targetPixel.y, -200f);
                // Vector3.Lerp clamps per to the range 0 to 1, so a curTime past targetTime stays
                // at the far end.
                float per = myMarch.curTime / myMarch.targetTime;
                return Vector3.Lerp(pos, targetPos, per);
            }
            else
            {
                WorldUnit targetPixel = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
                return new Vector3(targetPixel.x, targetPixel.y, 0f);
            }


        }
    }

    // 军队动效-- 当前位置
    public Vector3 GetAnimationPosition()
    {
        // Vector3.zero also stands for having no animation; callers that must tell it apart from a
        // real position at the origin should check HaveAnimation.
        if (moveArmAnimation != null)
        {
            return moveArmAnimation.transform.localPosition;
        }
        return Vector3.zero;
    }

    // 军队动效-- 当前位置
    public Vector3 MarchCurrPosition
    {
        // Unlike MarchGotoPosition, this ignores the state and falls straight back to the target
        // pixel at z 0 when no animation object exists.
        get
        {
            if (moveArmAnimation != null)
            {
                return moveArmAnimation.transform.localPosition;
            }
            WorldUnit targetPixel = World.TransformLandToPixel(myMarch.target.x, myMarch.target.y);
            return new Vector3(targetPixel.x, targetPixel.y, 0f);
        }
    }



    /// <summary>
    /// Forwards a click to the unit's WorldMarchItem, the same call ArmAnimationMove makes for the
    /// selected march; does nothing while no unit is held.
    /// </summary>
    public void ClickAnimation()
    {
        if (moveArmAnimation != null)
        {
            moveArmAnimation.GetComponent<WorldMarchItem>().OnClickItem();
        }
    }

    /// <summary>
    /// True exactly while a moving-unit object is held; UnDisplay makes it false.
    /// </summary>
    public bool HaveAnimation()
    {
        if (moveArmAnimation != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取行军线及移动 角度
    /// </summary>
    /// <param name="position1"></param>
    /// <param name="position2"></param>
    /// <returns></returns>
    float GetAngle(Vector3 position1, Vector3 position2)
    {
        // Vector3.Angle gives an unsigned angle from 0 to 180 against +x, so a negative y flips it
        // to 360 minus that, giving 0 to 360 counterclockwise. Example: (0,0) to (0,-1) gives 90,
        // flipped to 270; (0,0) to (0,1) stays 90.
        Vector3 from_to = position2 - position1;
        Vector3 from_right = new Vector3(1, 0, 0);
        float angle = Vector3.Angle(from_to, from_right);
        if (from_to.y < 0)
        {
            angle = 360f - angle;
        }
        return angle;
    }

    /// <summary>
    /// Places the march line: the image is stretched to the start-to-end distance, rotated by their
    /// angle and centred on their midpoint, then coloured by SetLineColor. It overwrites Angle, so
    /// after a RunState call the field holds the line's angle rather than the one ArmAnimationMove
    /// gave WorldMarchItem.
    /// </summary>
    private void LineAnimation(PBMarchInfo march)
    {
        // The current line object is reused; a new one is requested only on first use or after
        // UnDisplay has cleared the reference.
        if (moveLineAnimation == null)
        {
            moveLineAnimation = World.Instance.AddLine();
        }

        if (moveLineAnimation != null)
        {
            moveLineAnimation.SetActive(true);
        }

        WorldUnit start = null;
        WorldUnit end = null;
        // In state 6 the line runs from the target back to the origin. A pixelX or pixelY other
        // than -100000000f replaces the target as the start and skips the type-based offsets, but
        // the marchType 11 with scoutType 0 offset below applies either way.
        if (march.state == 6)
        {
            if (march.pixelX != -100000000f || march.pixelY != -100000000f)
            {
                start = new WorldUnit();
                start.x = ((int)march.pixelX);
                start.y = ((int)march.pixelY);
            }
            else
            {
                start = World.TransformLandToPixel(march.target.x, march.target.y);

                // For these types, and for marchType 22 unless oldState is 11 or 9, the start at
                // the target also gets the MoveDis offset.
                if (march.marchType == 3 || march.marchType == 6 || march.marchType == 7 || march.marchType == 10 ||
                    march.marchType == 12 || march.marchType == 25 || march.marchType == 28)
                {
                    start.y += MoveDis;

                }

                if (march.marchType == 22 && march.oldState != 11 && march.oldState != 9)
                {
                    start.y += MoveDis;

                }
            }
            if (march.marchType == 11 && march.scoutType == 0)
            {
                start.y += MoveDis;
            }
            // A returning line always ends at the origin pixel offset by MoveDis in y.
            end = World.TransformLandToPixel(march.origin.x, march.origin.y);
            end.y += MoveDis;
        }
        else
        {
            // Outbound lines always offset the start; the end is offset only for the listed types
            // or for marchType 11 with scoutType 0.
            start = World.TransformLandToPixel(march.origin.x, march.origin.y);
            end = World.TransformLandToPixel(march.target.x, march.target.y);

            start.y += MoveDis;

            if (march.marchType == 3 || march.marchType == 6 || march.marchType == 7 || march.marchType == 10 ||
                    march.marchType == 12 || march.marchType == 22 || march.marchType == 25 || march.marchType == 28)
            {
                end.y += MoveDis;
            }

            // 侦察线 两种
            if (march.marchType == 11 && march.scoutType == 0)
            {
                end.y += MoveDis;
            }
        }

        // The image width becomes the distance from World.GetDistance truncated to an int, and the
        // existing height is kept.
        float dis = World.GetDistance(start.x, start.y, end.x, end.y);
        float height = moveLineAnimation.GetComponent<UITiledRawImage>().rectTransform.sizeDelta.y;
        Vector2 sd = new Vector2((int)dis, (int)height);
        moveLineAnimation.GetComponent<UITiledRawImage>().rectTransform.sizeDelta = sd;

        Vector3 from = new Vector3(start.x, start.y, -2f);
        Vector3 to = new Vector3(end.x, end.y, -2f);

        // Example: start (0,0) and end (300,400) give an angle of about 53.13 degrees and a centre
        // of (150,200,-2). Angle is shared with the moving unit, and this write happens after
        // ArmAnimationMove in each RunState.
        Angle = GetAngle(from, to);
        moveLineAnimation.transform.localEulerAngles = new Vector3(0f, 0f, Angle);
        moveLineAnimation.transform.localPosition = new Vector3((from.x + to.x) / 2, (from.y + to.y) / 2, -2f);

        SetLineColor(march);
    }

    /// <summary>
    /// Only the third argument of GetWorldMarchLineColor varies. It is true when the march targets
    /// the client's own point and its marchType is not 12, 10, 7, 5 or 2, and false when it targets
    /// that point with one of those types. Otherwise it is true only if one of the client's own
    /// marches at the same target, looked up with third argument 1 or 4, is in state 4, or with 2
    /// or 5 is in state 5. Without a line object nothing happens.
    /// </summary>
    public void SetLineColor(PBMarchInfo march)
    {
        if (moveLineAnimation == null)
        {
            return;
        }

        UITiledRawImage img = moveLineAnimation.GetComponent<UITiledRawImage>();
        bool visable = ExlField_CVData.GetIfVisable(march.airCraftId);
        if (visable)
        {
            if (IfIsHideAC(march))
            {
                visable = true;
            }
        }

        if (march.target.x == Singleton<Game>.Instance.ClientRoleInfo.point.x && march.target.y == Singleton<Game>.Instance.ClientRoleInfo.point.y
            && march.marchType != 12 && march.marchType != 10 && march.marchType != 7 &&
            march.marchType != 5 && march.marchType != 2)
        {
            Color c = World.Instance.GetWorldMarchLineColor(march.roleId, false, true, visable);
            img.color = c;
        }
        else if (march.target.x == Singleton<Game>.Instance.ClientRoleInfo.point.x && march.target.y == Singleton<Game>.Instance.ClientRoleInfo.point.y)
        {
            Color c = World.Instance.GetWorldMarchLineColor(march.roleId, false, false, visable);
            img.color = c;
        }
        else
        {
            // These lookups search the client's own march list for the point this march is heading
            // to.
            PBMarchInfo arriveBattleMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(march.target.x, march.target.y, 1, true);
            PBMarchInfo continueBattleMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(march.target.x, march.target.y, 2, true);
            PBMarchInfo arriveResourceMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(march.target.x, march.target.y, 4, true);
            PBMarchInfo arriveCityMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(march.target.x, march.target.y, 5, true);
            if ((arriveBattleMarch != null && arriveBattleMarch.state == 4) || (arriveResourceMarch != null && arriveResourceMarch.state == 4)
               || (continueBattleMarch != null && continueBattleMarch.state == 5) || (arriveCityMarch != null && arriveCityMarch.state == 5))
            {
                Color c = World.Instance.GetWorldMarchLineColor(march.roleId, false, true, visable);
                img.color = c;
            }
            else
            {
                Color c = World.Instance.GetWorldMarchLineColor(march.roleId, false, false, visable);
                img.color = c;
            }
        }

        //定位联盟对战
        if (Game.LeagueMatchMgr.GetJoinState() && Game.LeagueMatchMgr.GetCurrentDuelBean() != null)
        {
            // This runs last, so in an active league duel the colour chosen by the march's origin
            // alliance replaces whatever was picked above.
            img.color = Game.LeagueMatchMgr.GetCurrentDuelBean().GetMarchColorForAllianceId(march.originAllianceId);
        }

    }

    /// <summary>
    /// Maps state and marchType to an animation resource through
    /// ExlField_Direction.GetAnimationRes, passing the id 10001 except for Xingjun cases that use
    /// the march's airCraftId. State 5 gets a fixed teleport prefab, and any state other than 1, 2,
    /// 5 and 6 gets an empty string.
    /// </summary>
    private string GetAnimationRes(PBMarchInfo march, float angle)
    {
        string path = string.Empty;
        if (march.state == 1)
        {
            if (march.marchType == 10 || march.marchType == 26)
            {
                path = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Yunshu, 10001, 0);
            }
            else if (march.marchType == 22 || march.marchType == 12 || march.marchType == 7
                || march.marchType == 999 || march.marchType == 15 || march.marchType == 9
                || march.marchType == 23 || march.marchType == 24)
            {
                path = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Jijie, 10001, 0);
            }
            else
            {
                path = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, march.airCraftId, 0);
            }

        }
        else if (march.state == 2)
        {
            path = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Zhencha, 10001, 0);
        }
        else if (march.state == 5)
        {
            path = "Prefabs/Animation/WorldTeleport";
        }
        else if (march.state == 6)
        {
            if (march.marchType == 11)
            {
                path = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Zhencha, 10001, 0);
            }
            else if (march.marchType == 2 || march.marchType == 5)
            {
                path = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, march.airCraftId, 0);
            }
            else if (march.marchType == 10 || march.marchType == 26)
            {
                path = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Yunshu, 10001, 0);
            }
            else if (march.marchType == 22 || march.marchType == 12 || march.marchType == 7
                || march.marchType == 999 || march.marchType == 15 || march.marchType == 9 || march.marchType == 23 ||
                march.marchType == 24)
            {
                path = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Jijie, 10001, 0);
            }
            else if (march.airCraftId > 10000)
            {
                path = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, march.airCraftId, 0);
            }
            else
            {
                path = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, 10001, 0);
            }
        }

        return path;
    }

    /// <summary>
    /// Adds up the value of every entry; an empty list gives 0.
    /// </summary>
    private int GetTroopCount(List<PBIntKeyValue> troop)
    {
        int count = 0;
        foreach (PBIntKeyValue teroom in troop)
        {
            count += teroom.value;
        }
        return count;
    }

    /// <summary>
    /// Intersects the infinite line through (x1,y1) and (x2,y2) with the circle of radius 30 around
    /// (XX,YY) and writes the two crossings to v1 and v2. Vertical and horizontal lines are solved
    /// directly. Other lines are solved by putting y = m(x - x1) + y1, with m = (y1-y2)/(x1-x2),
    /// into the circle equation and solving p1·x² + q1·x + r1 = 0. When the line misses the circle,
    /// the square root of a negative value is NaN, which JudgeThroughForest treats as no crossing.
    /// Because the whole line is used, a segment that stops short of the circle still yields
    /// points.
    /// </summary>
    public static void GetSpeedDownPoint(float x1, float y1, float x2, float y2, out Vector2 v1, out Vector2 v2)
    {

        // Example: x1 = x2 = 513 gives y = 30, so v1 = (513,1055) and v2 = (513,995).
        if (x1 == x2)
        {
            float y = Mathf.Sqrt(30 * 30 - (x1 - XX) * (x1 - XX));
            v1.x = x1;
            v1.y = y + YY;

            v2.x = x1;
            v2.y = -y + YY;

        }
        else if (y1 == y2)
        {
            // Example: y1 = y2 = 1025 gives x = 30, so v1 = (543,1025) and v2 = (483,1025).
            float x = Mathf.Sqrt(900 - (y1 - YY) * (y1 - YY));
            v1.x = x + XX;
            v1.y = y1;

            v2.x = -x + XX;
            v2.y = y1;
        }
        else
        {
            double p1 = (double)((y1 - y2) * (y1 - y2) / ((x1 - x2) * (x1 - x2)) + 1);

            double q1 = -2 * XX - 2 * x1 * ((y1 - y2) * (y1 - y2)) / ((x1 - x2) * (x1 - x2))
                + 2 * (y1 - YY) * (y1 - y2) / (x1 - x2);

            double r1 = x1 * x1 * ((y1 - y2) * (y1 - y2)) / ((x1 - x2) * (x1 - x2))
                - 2 * x1 * (y1 - YY) * (y1 - y2) / (x1 - x2)
                + y1 * y1 - 2 * YY * y1 + YY * YY + XX * XX - 30 * 30;

            // delta1 is the discriminant. x_temp1 takes the plus root and x_temp2 the minus root,
            // and each y comes back from the same line equation.
            double delta1 = q1 * q1 - 4 * p1 * r1;

            double sqrtValue = System.Math.Sqrt(delta1);

            double x_temp1 = (-q1 + System.Math.Sqrt(delta1)) / (2 * p1);

            double x_temp2 = (-q1 - System.Math.Sqrt(delta1)) / (2 * p1);


            double y_temp1 = ((x_temp1 - x1) * (y1 - y2) / (x1 - x2) + y1);

            double y_temp2 = ((x_temp2 - x1) * (y1 - y2) / (x1 - x2) + y1);


            v1.x = (float)x_temp1;
            v1.y = (float)y_temp1;

            v2.x = (float)x_temp2;
            v2.y = (float)y_temp2;



        }

    }

    /// <summary>
    /// Positions and starts the moving unit. Endpoints get the same state and type offsets as in
    /// LineAnimation, except that in state 6 the start is always the target, because pixelX and
    /// pixelY are not read here. The endpoints are then taken into unit coordinates for the forest
    /// test, while the angle is measured on the pixel points.
    /// </summary>
    private void ArmAnimationMove(PBMarchInfo march)
    {
        WorldUnit start = null;
        WorldUnit end = null;
        if (march.state == 6)
        {
            start = World.TransformLandToPixel(march.target.x, march.target.y);
            end = World.TransformLandToPixel(march.origin.x, march.origin.y);

            end.y += MoveDis;
            if (march.marchType == 3 || march.marchType == 6 || march.marchType == 7 || march.marchType == 10 ||
                   march.marchType == 12 || march.marchType == 25 || march.marchType == 28)
            {
                start.y += MoveDis;
            }

            if (march.marchType == 22 && march.oldState != 11 && march.oldState != 9)
            {
                start.y += MoveDis;

            }


            if (march.marchType == 11 && march.scoutType == 0)
            {
                start.y += MoveDis;
            }
        }
        else
        {
            start = World.TransformLandToPixel(march.origin.x, march.origin.y);
            end = World.TransformLandToPixel(march.target.x, march.target.y);

            start.y += MoveDis;

            if (march.marchType == 3 || march.marchType == 6 || march.marchType == 7 || march.marchType == 10 ||
                    march.marchType == 12 || march.marchType == 22 || march.marchType == 25 || march.marchType == 28)
            {
                end.y += MoveDis;
            }

            if (march.marchType == 11 && march.scoutType == 0)
            {
                end.y += MoveDis;
            }
        }

        // z -200 matches the z of MarchGotoPosition's interpolated position.
        Vector3 from = new Vector3(start.x, start.y, -200f);
        Vector3 to = new Vector3(end.x, end.y, -200f);

        Vector2 v1 = Vector2.zero;
        Vector2 v2 = Vector2.zero;

        WorldUnit unitStart = null;
        // A WorldUnit that already carries unit coordinates is copied instead of being converted
        // again from its pixel position; zero in both fields counts as not set.
        if (start.Unitx > 0 || start.Unity > 0)
        {
            unitStart = new WorldUnit(start.Unitx, start.Unity);
        }
        else
        {
            unitStart = World.TransfromPixelToUnit(start.x, start.y);
        }

        WorldUnit unitEnd = null;
        if (end.Unitx > 0 || end.Unity > 0)
        {
            unitEnd = new WorldUnit(end.Unitx, end.Unity);
        }
        else
        {
            unitEnd = World.TransfromPixelToUnit(end.x, end.y);
        }

        // v1 and v2 are the chord ends in unit space and are NaN when the line misses the circle.
        GetSpeedDownPoint(unitStart.x, unitStart.y, unitEnd.x, unitEnd.y, out v1, out v2);


        //角度计算
        Angle = GetAngle(from, to);
        //获取整圆内 非22.5倍数 角度
        LittleAngle = GetLittleAngle(Angle);


        //军队朝向
        bool isRotation = ExlField_Direction.GetRotation(Angle);

        //动画预制体资源路径
        string animationPath = "Prefabs/Animation/3DMarchAnimation/Hangmujiandui_101";


        //播放动画 创建
        if (moveArmAnimation == null)
        {
            // On first use the unit is created through World.Instance.AddMarchAnimation with the
            // fixed prefab path.
            WorldMarchItem item = World.Instance.AddMarchAnimation(animationPath);
            moveArmAnimation = item.gameObject;
        }

        //播放动画 显示
        if (moveArmAnimation != null)
        {
            // An existing object is kept only if its name equals the path plus "(Clone)"; any
            // other object is deactivated and replaced, and its reference is dropped without being
            // destroyed here.
            if (moveArmAnimation.name == animationPath + "(Clone)")
            {
                moveArmAnimation.SetActive(true);
            }
            else
            {
                moveArmAnimation.SetActive(false);

                WorldMarchItem item = World.Instance.AddMarchAnimation(animationPath);
                moveArmAnimation = item.gameObject;

            }

            //角度
            moveArmAnimation.transform.localEulerAngles = new Vector3(0, 0, Angle);

            // armItem belongs to the object now held, after any replacement above.
            WorldMarchItem armItem = moveArmAnimation.GetComponent<WorldMarchItem>();

            //穿森林
            bool isRun = JudgeThroughForest(v1, v2, unitStart, unitEnd);
            // JudgeThroughForest chooses between one straight tween and the forest node path; both
            // helpers read the Angle and LittleAngle just computed.
            if (!isRun)
            {
                //不穿森林移动
                NoThroughForesAnimationMove(march, armItem, start, end, unitStart, unitEnd, isRotation);
            }
            else
            {
                //穿森林的移动
                ThroughForesAnimationMove(march, armItem, start, end, unitStart, unitEnd, v1, v2, isRotation);
            }

            // If this march is the one selected on the map, the static id is cleared before the
            // click is replayed, so the selection opens once and not on every later update.
            if (CurrentMarchID == march.marchId)
            {
                CurrentMarchID = 0;
                armItem.OnClickItem();
            }
        }

    }

    /// <summary>
    /// 获取整圆内 非22.5倍数 角度
    /// </summary>
    /// <param name="angel"></param>
    /// <returns></returns>
    public static float GetLittleAngle(float angel)
    {
        // Returns how far the angle is from the nearest multiple of 22.5 degrees, from just above
        // -11.25 up to 11.25, where a fraction of exactly 0.5 stays positive. Example: 30 gives
        // 30/22.5 = 1.333 and fraction 0.333, so 7.5; 40 gives 1.778, and its fraction 0.778
        // becomes -0.222, so -5.0. The raw fraction is also written to the debug log.
        float rightAngle = angel / 22.5f;

        float littleAngel = rightAngle - (int)rightAngle;
        if (littleAngel > 0.5)
        {
            littleAngel = littleAngel - 1;
        }
        GameDebug.Log(":::::" + littleAngel);
        littleAngel = littleAngel * 22.5f;

        return littleAngel;
    }
    // isRotation 实际方向或反向

    public void NoThroughForesAnimationMove(PBMarchInfo march, WorldMarchItem item, WorldUnit start, WorldUnit end, WorldUnit unitStart, WorldUnit unitEnd, bool isRotation)
    {
        //行军中位置
        float x = 0f;
        // Moves the unit along one straight segment with its TweenPosition. The current point is
        // pixelX/pixelY when set, otherwise the start-to-end interpolation at curTime/targetTime.
        // The tween runs from that point to where the segment enters a 140-radius circle around
        // the end, over the remaining targetTime - curTime. A march that has not left yet starts
        // from the edge of a 140-radius circle around its start.
        float y = 0f;


        float per = 0f;
        // per stays 0 when targetTime is 0, so the interpolated point is the start.
        if (march.targetTime != 0)
        {
            per = march.curTime / march.targetTime;
        }

        if (march.pixelX != -100000000f || march.pixelY != -100000000f)
        {
            x = march.pixelX;
            y = march.pixelY;
        }
        else
        {
            x = (end.x - start.x) * per + start.x;
            y = (end.y - start.y) * per + start.y;
        }

        // Init receives the Angle and LittleAngle that ArmAnimationMove has just set.
        item.Init(march, isRotation, Angle, LittleAngle);

        var tween = moveArmAnimation.GetComponent<TweenPosition>();

        float from_z = unitStart.y / 5f + 0.2f * unitStart.x + 12f;
        float to_z = unitEnd.y / 5f + 0.2f * unitEnd.x + 12f;

        float curr_z = (to_z - from_z) * per + from_z;
        GameDebug.Log("z1:" + curr_z + " z2:" + to_z);

        if (march.marchType == 11)
        {
            curr_z += 10;
            to_z += 10;
        }

        Vector2 circleIntersection1 = Vector2.zero;
        Vector2 circleIntersection2 = Vector2.zero;
        float circleRadius = 140f;


        Vector2 circlePoint1 = Vector2.zero;
        Vector2 circlePoint2 = Vector2.zero;
        Vector2 circlePoint3 = Vector2.zero;
        Vector2 circlePoint4 = Vector2.zero;

        float distance = Vector2.Distance(new Vector2(end.x, end.y), new Vector2(x, y));
        bool isStop = false;

        bool isBackCircle = false;
        circleIntersection1.x = x;
        circleIntersection1.y = y;
        circleIntersection2.x = end.x;
        circleIntersection2.y = end.y;

        float maxDistance = 1;

        // Within 300 pixels of the end, the unit counts as already at the target circle, and the
        // tween's two ends are collapsed to one point so it stands still.
        if (distance < 300f)
        {
            isBackCircle = true;
        }

        // In state 2 all trimming is skipped and the tween runs from the current point straight to
        // the end.
        if (march.state != 2)
        {
            // curTime of 0 or less marks a march that has not left yet; only then is the start
            // pulled out to its own circle.
            if (march.curTime <= 0f)
            {
                isStop = true;
            }

            if (isBackCircle)
            {
                //只在目标城市行宫
                bool isIntersection = LineInterCircle(new Vector2(x, y), new Vector2(end.x, end.y), new Vector2(end.x, end.y), circleRadius, ref circlePoint3, ref circlePoint4);



                // Both tween ends become the last valid crossing with the end circle. If the line
                // meets the circle but neither crossing lies on the segment, both become the
                // current point. When the current point equals the end, the zero length gives a
                // NaN direction, no crossing passes the on-segment test, and the current point is
                // used.
                if (isIntersection)
                {
                    bool isValue = false;
                    if (!(circlePoint3.x == 65536f && circlePoint3.y == 65536f))
                    {
                        isValue = true;
                        circleIntersection1.x = circleIntersection2.x = circlePoint3.x;
                        circleIntersection1.y = circleIntersection2.y = circlePoint3.y;
                    }

                    if (!(circlePoint4.x == 65536f && circlePoint4.y == 65536f))
                    {
                        isValue = true;
                        circleIntersection1.x = circleIntersection2.x = circlePoint4.x;
                        circleIntersection1.y = circleIntersection2.y = circlePoint4.y;
                    }

                    if (!isValue)
                    {
                        circleIntersection1.x = circleIntersection2.x = x;
                        circleIntersection1.y = circleIntersection2.y = y;
                    }
                }
            }
            else
            {
                if (isStop)
                {
                    //起点和自身城市
                    bool isIntersection1 = LineInterCircle(new Vector2(x, y), new Vector2(end.x, end.y), new Vector2(x, y), circleRadius, ref circlePoint1, ref circlePoint2);

                    // This circle is centred on the current point itself, so only the crossing 140
                    // pixels ahead along the segment lies on it. Example: current (0,0) and end
                    // (1000,0) give a trimmed start of (140,0).
                    if (isIntersection1)
                    {
                        if (!(circlePoint1.x == 65536f && circlePoint1.y == 65536f))
                        {
                            circleIntersection1.x = circlePoint1.x;
                            circleIntersection1.y = circlePoint1.y;
                        }

                        if (!(circlePoint2.x == 65536f && circlePoint2.y == 65536f))
                        {
                            circleIntersection1.x = circlePoint2.x;
                            circleIntersection1.y = circlePoint2.y;
                        }
                    }


                }

                //终点和目标城市行宫
                bool isIntersection2 = LineInterCircle(new Vector2(x, y), new Vector2(end.x, end.y), new Vector2(end.x, end.y), circleRadius, ref circlePoint1, ref circlePoint2);

                // For the end circle the entering crossing is the one on the segment, and the exit
                // past the end keeps the 65536 sentinel. Continuing the example, the end becomes
                // (860,0).
                if (isIntersection2)
                {
                    if (!(circlePoint1.x == 65536f && circlePoint1.y == 65536f))
                    {
                        circleIntersection2.x = circlePoint1.x;
                        circleIntersection2.y = circlePoint1.y;
                    }

                    if (!(circlePoint2.x == 65536f && circlePoint2.y == 65536f))
                    {
                        circleIntersection2.x = circlePoint2.x;
                        circleIntersection2.y = circlePoint2.y;
                    }

                }
            }
            maxDistance = GetDistance(new Vector2(x, y), new Vector2(end.x, end.y)) / GetDistance(circleIntersection1, circleIntersection2);
        }


        tween.from = new Vector3(circleIntersection1.x, circleIntersection1.y, -100);
        tween.to = new Vector3(circleIntersection2.x, circleIntersection2.y, -100);


        // The tween only covers the time left, so a march that is half done plays just its second
        // half.
        tween.duration = march.targetTime - march.curTime;


        // ResetToBeginning puts the object at tween.from before playback, so a reused object jumps
        // to the new start instead of continuing from where it was.
        tween.ResetToBeginning();

        // The speed passed to SetAnimationFrames is the full unit-space start-to-end distance
        // divided by the remaining time, not the trimmed pixel span.
        float v = GetDistance(new Vector2(unitStart.x, unitStart.y), new Vector2(unitEnd.x, unitEnd.y)) / tween.duration;
        item.SetAnimationFrames(v);
        tween.PlayForward();
    }

    /// <summary>
    /// Builds and applies the forest path. ThroughForestMove always returns at least one node. The
    /// first node's start and the last node's end are trimmed against 140-radius circles as in
    /// NoThroughForesAnimationMove. Very short end segments are then merged away, and the list goes
    /// to WorldMarchItem.Init.
    /// </summary>
    public void ThroughForesAnimationMove(PBMarchInfo march, WorldMarchItem item, WorldUnit start, WorldUnit end, WorldUnit unitStart, WorldUnit unitEnd, Vector2 v1, Vector2 v2, bool isRotation)
    {
        WorldUnit wuStart = null;
        if (start.Unitx > 0 || start.Unity > 0)
        {
            // The eight-argument constructor keeps the land, pixel and unit fields, so
            // ThroughForestMove can reuse the stored pixel position instead of converting back
            // from units.
            wuStart = new WorldUnit(start.Unitx, start.Unity, start.Landx, start.Landy, start.Pixelx, start.Pixely, start.Unitx, start.Unity);
        }
        else
        {
            wuStart = World.TransfromPixelToUnit(start.x, start.y);
        }

        WorldUnit wuEnd = null;
        if (end.Unitx > 0 || end.Unity > 0)
        {
            wuEnd = new WorldUnit(end.Unitx, end.Unity, end.Landx, end.Landy, end.Pixelx, end.Pixely, end.Unitx, end.Unity);
        }
        else
        {
            wuEnd = World.TransfromPixelToUnit(end.x, end.y);
        }

        List<WorldMarchItemNode> moveInfo = ThroughForestMove(march, v1, v2, wuStart, wuEnd);




        // The overall path runs from the first node's start to the last node's end; the trimming
        // below moves only these two points.
        Vector2 circleIntersection1 = moveInfo[0].from;
        Vector2 circleIntersection2 = moveInfo[moveInfo.Count - 1].to;

        Vector2 circlePoint1 = Vector2.zero;
        Vector2 circlePoint2 = Vector2.zero;
        float circleRadius = 140f;


        Vector2 circlePoint3 = Vector2.zero;
        Vector2 circlePoint4 = Vector2.zero;

        Vector2 circlePoint5 = Vector2.zero;
        Vector2 circlePoint6 = Vector2.zero;

        // This distance is measured between the path's two ends, unlike
        // NoThroughForesAnimationMove, which measures from the current point.
        float distance = Vector2.Distance(new Vector2(circleIntersection2.x, circleIntersection2.y), new Vector2(circleIntersection1.x, circleIntersection1.y));
        bool isStop = false;
        bool isBackCircle = false;

        circlePoint5.x = circleIntersection1.x;
        circlePoint5.y = circleIntersection1.y;
        circlePoint6.x = circleIntersection2.x;
        circlePoint6.y = circleIntersection2.y;

        float maxDistance = 1;


        if (distance < 300f)
        {
            isBackCircle = true;
        }
        if (march.state != 2)
        {
            if (march.curTime <= 0)
            {
                isStop = true;
            }

            if (isBackCircle)
            {
                bool isIntersection2 = LineInterCircle(new Vector2(circleIntersection1.x, circleIntersection1.y), new Vector2(circleIntersection2.x, circleIntersection2.y), new Vector2(circleIntersection2.x, circleIntersection2.y), circleRadius, ref circlePoint3, ref circlePoint4);
                if (isIntersection2)
                {
                    bool isValue = false;
                    if (!(circlePoint3.x == 65536f && circlePoint3.y == 65536f))
                    {
                        isValue = true;
                        circlePoint5.x = circlePoint6.x = circlePoint3.x;
                        circlePoint5.y = circlePoint6.y = circlePoint3.y;
                    }

                    if (!(circlePoint4.x == 65536f && circlePoint4.y == 65536f))
                    {
                        isValue = true;
                        circlePoint5.x = circlePoint6.x = circlePoint4.x;
                        circlePoint5.y = circlePoint6.y = circlePoint4.y;
                    }
                    if (!isValue)
                    {
                        circlePoint5.x = circlePoint6.x = circleIntersection1.x;
                        circlePoint5.y = circlePoint6.y = circleIntersection1.y;
                    }
                }
            }
            else
            {
                if (isStop)
                {
                    bool isIntersection1 = LineInterCircle(new Vector2(circleIntersection1.x, circleIntersection1.y), new Vector2(circleIntersection2.x, circleIntersection2.y), new Vector2(circleIntersection1.x, circleIntersection1.y), circleRadius, ref circlePoint1, ref circlePoint2);
                    if (isIntersection1)
                    {
                        if (!(circlePoint1.x == 65536f && circlePoint1.y == 65536f))
                        {
                            circlePoint5.x = circlePoint1.x;
                            circlePoint5.y = circlePoint1.y;
                        }

                        if (!(circlePoint2.x == 65536f && circlePoint2.y == 65536f))
                        {
                            circlePoint5.x = circlePoint2.x;
                            circlePoint5.y = circlePoint2.y;
                        }
                    }
                }


                bool isIntersection2 = LineInterCircle(new Vector2(circleIntersection1.x, circleIntersection1.y), new Vector2(circleIntersection2.x, circleIntersection2.y), new Vector2(circleIntersection2.x, circleIntersection2.y), circleRadius, ref circlePoint1, ref circlePoint2);
                if (isIntersection2)
                {
                    if (!(circlePoint1.x == 65536f && circlePoint1.y == 65536f))
                    {
                        circlePoint6.x = circlePoint1.x;
                        circlePoint6.y = circlePoint1.y;
                    }

                    if (!(circlePoint2.x == 65536f && circlePoint2.y == 65536f))
                    {
                        circlePoint6.x = circlePoint2.x;
                        circlePoint6.y = circlePoint2.y;
                    }

                }
            }
        }


        //穿森林移动轨迹
        moveInfo[0].from = circlePoint5;
        // With a single node both writes go to the same node and give it both trimmed ends.
        moveInfo[moveInfo.Count - 1].to = circlePoint6;



        // Near the target every node becomes a zero-length hop at circlePoint5, so the unit stands
        // still. With one node, the two ends were already made equal above whenever
        // LineInterCircle reported a crossing.
        if (isBackCircle)
        {
            if (moveInfo.Count > 1)
            {
                for (int i = 0; i < moveInfo.Count; i++)
                {
                    if (moveInfo[i] != null)
                    {
                        moveInfo[i].from = moveInfo[i].to = circlePoint5;
                    }
                }
            }
        }
        else
        {
            if (moveInfo.Count > 1)
            {
                // A first or last segment shorter than 250 pixels is collapsed by moving the
                // shared joint onto that segment's outer end. State 6 checks the last segment
                // first. With two nodes the order matters: if the last segment is short,
                // moveInfo[0].to and moveInfo[1].from both become moveInfo[1].to, and moveInfo[0]
                // is then measured with that new end.
                if (march.state == 6)
                {
                    float distance2 = Vector2.Distance(moveInfo[moveInfo.Count - 1].from, moveInfo[moveInfo.Count - 1].to);
                    if (distance2 < 250f)
                    {
                        moveInfo[moveInfo.Count - 2].to = moveInfo[moveInfo.Count - 1].from = moveInfo[moveInfo.Count - 1].to;
                    }

                    float distance1 = Vector2.Distance(moveInfo[0].from, moveInfo[0].to);
                    if (distance1 < 250f)
                    {
                        moveInfo[0].to = moveInfo[1].from = moveInfo[0].from;
                    }
                }
                else
                {
                    float distance1 = Vector2.Distance(moveInfo[0].from, moveInfo[0].to);
                    if (distance1 < 250f)
                    {
                        moveInfo[0].to = moveInfo[1].from = moveInfo[0].from;
                    }

                    float distance2 = Vector2.Distance(moveInfo[moveInfo.Count - 1].from, moveInfo[moveInfo.Count - 1].to);
                    if (distance2 < 250f)
                    {
                        moveInfo[moveInfo.Count - 2].to = moveInfo[moveInfo.Count - 1].from = moveInfo[moveInfo.Count - 1].to;
                    }
                }
            }
        }

        // Init gets the unit-space start, the chord ends and the final node list, along with the
        // Angle and LittleAngle set in ArmAnimationMove.
        item.Init(march, new Vector2(wuStart.x, wuStart.y), v1, v2, moveInfo, isRotation, Angle, LittleAngle);
    }


    /// <summary>
    /// 线段与圆 相交判断 返回交点坐标
    /// </summary>
    /// <param name="ptStart">起点</param>
    /// <param name="ptEnd">终点</param>
    /// <param name="ptCenter">圆心</param>
    /// <param name="Radius2"></param>
    /// <param name="ptInter1"></param>
    /// <param name="ptInter2"></param>
    /// <returns></returns>
    protected bool LineInterCircle(Vector2 ptStart, Vector2 ptEnd, Vector2 ptCenter, float Radius2, ref Vector2 ptInter1, ref Vector2 ptInter2)
    {
        // Intersects the segment ptStart-ptEnd with the circle of radius Radius2 around ptCenter.
        // Both outputs start at the sentinel (65536, 65536), which callers test for. The centre is
        // projected onto the segment direction, and Radius2² - |centre - start|² + projection² is
        // the squared half-chord; if that is negative the line misses and false is returned.
        // Otherwise the points at projection ∓ half-chord are written only if they lie on the
        // segment, and true is returned even when neither does.
        Radius2 *= Radius2;     //半径平方
        ptInter1.x = ptInter2.x = 65535 + 1;
        ptInter1.y = ptInter2.y = 65535 + 1;

        float length = (float)Mathf.Sqrt((ptEnd.x - ptStart.x) * (ptEnd.x - ptStart.x) + (ptEnd.y - ptStart.y) * (ptEnd.y - ptStart.y));  //线段总长度
        Vector2 unitVector = new Vector2();
        unitVector.x = (ptEnd.x - ptStart.x) / length;     // 线段的单位向量
        unitVector.y = (ptEnd.y - ptStart.y) / length;


        Vector2 ptCur;
        ptCur = new Vector2();
        ptCur.x = ptCenter.x - ptStart.x;       //线段起点到圆心的向量
        ptCur.y = ptCenter.y - ptStart.y;


        float innerProduct = ((ptCur.x * unitVector.x) + (ptCur.y * unitVector.y));     //圆心到线段起点的向量  在单位向量投影
        float localLen2 = innerProduct * innerProduct;
        float totalLen2 = (ptCur.x * ptCur.x + ptCur.y * ptCur.y);


        float error = 0.00001f;


        if ((Radius2 - totalLen2 + localLen2) < 0)
        {
            return false;
        }


        float sqrtValue = (float)Mathf.Sqrt(Radius2 - totalLen2 + localLen2);
        float tmpLen = innerProduct - sqrtValue;
        // tmpLen is the distance from ptStart along the segment; the 0.00001 tolerance keeps
        // points that land on an end despite rounding.
        if (-error < tmpLen && tmpLen - length < error)  //线段上的点
        {
            ptInter1.x = ptStart.x + tmpLen * unitVector.x;
            ptInter1.y = ptStart.y + tmpLen * unitVector.y;
        }

        tmpLen = innerProduct + sqrtValue;
        if (-error < tmpLen && tmpLen - length < error)
        {
            ptInter2.x = ptStart.x + tmpLen * unitVector.x;
            ptInter2.y = ptStart.y + tmpLen * unitVector.y;
        }

        return true;
    }

    /// <summary>
    /// 穿森林 路径
    /// </summary>
    /// <param name="march"></param>
    /// <param name="v1"></param>
    /// <param name="v2"></param>
    /// <param name="start">大地图坐标</param>
    /// <param name="end">大地图坐标</param>
    /// <returns></returns>
    private List<WorldMarchItemNode> ThroughForestMove(PBMarchInfo march, Vector2 v1, Vector2 v2, WorldUnit start, WorldUnit end)
    {
        // Turns the chord crossing into timed WorldMarchItemNode segments in pixel space. Most
        // node points are the start-to-end pixel interpolation at fraction distance/dm, where dm
        // is march.space and the distances come from the unit coordinates of start, end, v1 and
        // v2. Node times use march.speed off the chord and march.speed times the config ratio on
        // it. The branches split first on whether the start lies inside the chord's bounding box,
        // then on how far the march has already gone.
        int M = 0;
        int N = 0;

        WorldMarchEnum type = (WorldMarchEnum)march.marchType;

        // M and N are the y offsets for the start and end pixels. A state 6 march always offsets
        // its end and an outgoing march always offsets its start; the listed types offset the
        // other end too.
        if (march.state == 6)
        {
            //返回时出发
            N = MoveDis;

            if (type == WorldMarchEnum.AttackCity || type == WorldMarchEnum.CityRally || type == WorldMarchEnum.CityRallyJoin || type == WorldMarchEnum.ResourceHelp ||
                 type == WorldMarchEnum.Scout || type == WorldMarchEnum.Reinforce || type == WorldMarchEnum.LittleWonder || type == WorldMarchEnum.BattleBermuda || type == WorldMarchEnum.BattleBermudaRss)
            {
                M = MoveDis;
            }
        }
        else
        {
            //出发时接近
            M = MoveDis;

            if (type == WorldMarchEnum.AttackCity || type == WorldMarchEnum.AttackRes || type == WorldMarchEnum.CityRally || type == WorldMarchEnum.CityRallyJoin || type == WorldMarchEnum.ResourceHelp ||
                type == WorldMarchEnum.Scout || type == WorldMarchEnum.Reinforce || type == WorldMarchEnum.LittleWonder || type == WorldMarchEnum.BattleBermuda || type == WorldMarchEnum.BattleBermudaRss)
            {
                N = MoveDis;
            }
        }

        List<WorldMarchItemNode> list = new List<WorldMarchItemNode>();

        float hypotenuseX = v2.x - v1.x;//斜边
        float hypotenuseY = v2.y - v1.y;

        WorldUnit startUnitPixel = null;
        // A stored pixel position is reused when either coordinate is positive; otherwise it is
        // converted from the unit coordinates.
        if (start.Pixelx > 0 || start.Pixely > 0)
        {
            startUnitPixel = new WorldUnit(start.Pixelx, start.Pixely, start.Landx, start.Landy, start.Pixelx, start.Pixely, start.Unitx, start.Unity);
        }
        else
        {
            startUnitPixel = World.TransformUnitToPixel(start.x, start.y);
        }

        WorldUnit endUnitPixel = null;
        if (end.Pixelx > 0 || end.Pixely > 0)
        {
            endUnitPixel = new WorldUnit(end.Pixelx, end.Pixely, end.Landx, end.Landy, end.Pixelx, end.Pixely, end.Unitx, end.Unity);
        }
        else
        {
            endUnitPixel = World.TransformUnitToPixel(end.x, end.y);
        }

        startUnitPixel.y += M;

        endUnitPixel.y += N;

        //转为线段像素坐标
        WorldUnit v1PixelPoint = World.TransformUnitToPixel((int)v1.x, (int)v1.y);
        WorldUnit v2PixelPoint = World.TransformUnitToPixel((int)v2.x, (int)v2.y);
        // The midpoint and half-extents of v1-v2 define the chord's axis-aligned bounding box,
        // used by every containment test below.
        Vector2 v1v2PixelCircleCenter = new Vector2(v1.x + hypotenuseX / 2, v1.y + hypotenuseY / 2);

        float dm = march.space;



        // This branch covers a start outside that box, so the march reaches the chord from
        // outside.
        if (start.x < v1v2PixelCircleCenter.x - Mathf.Abs(hypotenuseX / 2) || start.x > v1v2PixelCircleCenter.x + Mathf.Abs(hypotenuseX / 2)
            || start.y < v1v2PixelCircleCenter.y - Mathf.Abs(hypotenuseY / 2) || start.y > v1v2PixelCircleCenter.y + Mathf.Abs(hypotenuseY / 2))
        {
            float x = 0;
            float y = 0;
            float d = 0;

            float distanceStart1 = GetDistance(new Vector2(start.x, start.y), v1);
            float distanceStart2 = GetDistance(new Vector2(start.x, start.y), v2);

            WorldUnit ustart = null;
            if (start.Pixelx > 0 || start.Pixely > 0)
            {
                ustart = new WorldUnit(start.Unitx, start.Unity, start.Landx, start.Landy, start.Pixelx, start.Pixely, start.Unitx, start.Unity);
            }
            else
            {
                ustart = World.TransformUnitToPixel(start.x, start.y);
            }


            float distanceU1 = GetDistance(new Vector2(ustart.x, ustart.y), v1);
            float distanceU2 = GetDistance(new Vector2(ustart.x, ustart.y), v2);
            // v1 is made the chord end nearer ustart, and distanceStart1 and distanceStart2 are
            // exchanged with it so that distanceStart1 stays the distance from start to v1.
            if (distanceU1 > distanceU2)
            {
                Vector2 temp = v1;
                v1 = v2;
                v2 = temp;

                float temp2 = distanceStart1;
                distanceStart1 = distanceStart2;
                distanceStart2 = temp2;
            }


            // d1 is how far the march has already travelled and d2 how far it still is from v1.
            float d1 = march.speed * march.curTime;      //march已移动
            float d2 = distanceStart1 - d1;            //march距离v1


            // ratio, read from config entry 48, scales march.speed on the chord. It is forced to 1
            // on a cross-server battlefield or while in a league match, so there the chord costs
            // the same as open ground.
            float ratio = float.Parse(ExlField_GameConfig.GetArg1(48).ToString());

            if (Game.CrossServerMgr.IsCrossServer)
            {
                //原始坐标为499边长矩形 在跨服战场内 森林绘制失效
                ratio = 1;
            }
            //--------------联盟对战-----------------------------
            if (Game.LeagueMatchMgr.GetJoinState())
            {
                ratio = 1;
            }
            // The end lies inside the box, so the path finishes on the chord.
            if (end.x >= v1v2PixelCircleCenter.x - Mathf.Abs(hypotenuseX / 2) && end.x <= v1v2PixelCircleCenter.x + Mathf.Abs(hypotenuseX / 2)
             && end.y >= v1v2PixelCircleCenter.y - Mathf.Abs(hypotenuseY / 2) && end.y <= v1v2PixelCircleCenter.y + Mathf.Abs(hypotenuseY / 2))
            {
                // Still short of v1: one node reaches the v1 point in d2/speed, then a second runs
                // from there to the end for the rest of targetTime - curTime.
                if (d2 > 0)
                {
                    WorldMarchItemNode node = new WorldMarchItemNode();

                    node.time = d2 / march.speed;

                    d = distanceStart1 / dm;
                    x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                    y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                    node.to = new Vector2(x, y);

                    d = d1 / dm;
                    x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                    y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                    node.from = new Vector2(x, y);

                    list.Add(node);


                    WorldMarchItemNode node2 = new WorldMarchItemNode(node.to, new Vector2(endUnitPixel.x, endUnitPixel.y), march.targetTime - march.curTime - node.time);
                    list.Add(node2);

                }
                else
                {
                    // Already on the chord: one node to the end, starting d4 = remaining time ×
                    // speed × ratio back from it. Example: dm 1000, 10 time left, speed 5 and
                    // ratio 2 give d4 = 100 and d = 0.9, so the node starts at 90% of the pixel
                    // segment.
                    WorldMarchItemNode node = new WorldMarchItemNode();

                    node.time = march.targetTime - march.curTime;

                    float d3 = march.speed * ratio;
                    float d4 = node.time * d3;

                    node.to = new Vector2(endUnitPixel.x, endUnitPixel.y);

                    d = (dm - d4) / dm;
                    x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                    y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                    node.from = new Vector2(x, y);

                    list.Add(node);
                }

                return list;
            }



            //两点距离
            float lengthV1V2 = GetDistance(v1, v2);

            //march移动到v1点所用时间
            float d5 = distanceStart1 / march.speed;

            //D5 > 当前行军时间，march出发或从第二个点出发
            if (d5 > march.curTime)
            {
                // v1 is still ahead, since d5, the time to reach it, exceeds curTime. The path has
                // three nodes: current point to v1, v1 to v2 at speed × ratio, and v2 to the end
                // for the remaining time. Example: distanceStart1 100, speed 2 and curTime 20 give
                // d5 = 50 and a node1 time of 30; a chord of 60 with ratio 0.5 gives node2 60;
                // with targetTime 200, node3 gets 200 - 20 - 30 - 60 = 90.
                WorldMarchItemNode node1 = new WorldMarchItemNode();

                node1.time = d5 - march.curTime;

                d = distanceStart1 / dm;
                x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                node1.to = new Vector2(x, y);

                d = d1 / dm;
                x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                node1.from = new Vector2(x, y);

                list.Add(node1);


                WorldMarchItemNode node2 = new WorldMarchItemNode();
                node2.time = lengthV1V2 / (march.speed * ratio);
                node2.from = node1.to;
                d = distanceStart2 / dm;
                x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;

                node2.to = new Vector2(x, y);
                list.Add(node2);

                WorldMarchItemNode node3 = new WorldMarchItemNode(node2.to, new Vector2(endUnitPixel.x, endUnitPixel.y), march.targetTime - march.curTime - node1.time - node2.time);
                list.Add(node3);

                return list;
            }

            //穿过森林花费时间
            float d6 = lengthV1V2 / (march.speed * ratio);
            //D5 + D6 > 当前行军时间 , march从第二点出发
            if (d5 + d6 > march.curTime)
            {
                // On the chord now: the start is distanceStart1 plus the distance covered at speed
                // × ratio since d5. The first node runs to v2 for the chord time still left, and a
                // second goes on to the end.
                WorldMarchItemNode node1 = new WorldMarchItemNode();

                node1.time = d6 - (march.curTime - d5);

                d = distanceStart2 / dm;
                x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                node1.to = new Vector2(x, y);

                d1 = distanceStart1 + (march.curTime - d5) * march.speed * ratio;

                d = d1 / dm;
                x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                node1.from = new Vector2(x, y);

                list.Add(node1);

                WorldMarchItemNode node2 = new WorldMarchItemNode(node1.to, new Vector2(endUnitPixel.x, endUnitPixel.y), march.targetTime - march.curTime - node1.time);
                list.Add(node2);



                return list;
            }
            // Past the chord, a single node goes to the end.
            WorldMarchItemNode node4 = new WorldMarchItemNode();
            node4.time = march.targetTime - march.curTime;

            if (march.pixelX != -100000000f || march.pixelY != -100000000f)
            {
                x = march.pixelX;
                y = march.pixelY;
            }
            else
            {
                // The start is placed so that the remaining time at normal speed covers the rest
                // of dm. When curTime exceeds targetTime this would pass dm, so the start is held
                // 64 back from the end instead.
                d1 = dm - (march.targetTime - march.curTime) * march.speed;
                if (d1 > dm) d1 = dm - 64f;
                d = d1 / dm;
                x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
            }


            node4.from = new Vector2(x, y);

            node4.to = new Vector2(endUnitPixel.x, endUnitPixel.y);
            list.Add(node4);
            return list;



        }
        else
        {

            ////目标点在移动线段上时 march起点 做速度及时间的压缩
            if ((end.x >= v1v2PixelCircleCenter.x - Mathf.Abs(hypotenuseX / 2) && end.x <= v1v2PixelCircleCenter.x + Mathf.Abs(hypotenuseX / 2))
                || (end.y >= v1v2PixelCircleCenter.y - Mathf.Abs(hypotenuseY / 2) && end.y <= v1v2PixelCircleCenter.y + Mathf.Abs(hypotenuseY / 2)))
            {

                // Start inside the box, with the end in the box's x range or its y range; either
                // is enough here, unlike the test that needs both. One node runs from the
                // curTime/targetTime point to the end over the remaining time.
                WorldMarchItemNode node1 = new WorldMarchItemNode();

                node1.time = march.targetTime - march.curTime;


                float x, y;
                float d = march.curTime / march.targetTime;
                x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                node1.from = new Vector2(x, y);



                node1.to = new Vector2(endUnitPixel.x, endUnitPixel.y);


                list.Add(node1);
                return list;
            }



            //否则 march起点和两点连线做交点 b1

            if (start.x < end.x)
            {
                if (v1.x < v2.x)
                {
                    Vector2 temp = v1;
                    v1 = v2;
                    v2 = v1;
                }
            }
            else if (start.x > end.x)
            {
                if (v1.x > v2.x)
                {
                    Vector2 temp = v1;
                    v1 = v2;
                    v2 = v1;
                }
            }
            else
            {
                if (start.y > end.y)
                {
                    if (v1.y > v2.y)
                    {
                        Vector2 temp = v1;
                        v1 = v2;
                        v2 = v1;
                    }
                }
                else if (start.y < end.y)
                {
                    if (v1.y < v2.y)
                    {
                        Vector2 temp = v1;
                        v1 = v2;
                        v2 = v1;
                    }
                }
            }




            //march起点距离v1
            float b1 = GetDistance(v1, new Vector2(start.x, start.y));
            //march终点距离v1
            float e1 = GetDistance(new Vector2(end.x, end.y), v1);

            // b1 and e1 are the distances from start and end to v1, and d1 is the time from v1 to
            // the end at normal speed.
            float d1 = e1 / march.speed;

            // If that leg fits in the time left, the stretch up to v1 gets the rest. Node1 runs
            // from the point reached at the compressed pace b1/(targetTime - d1) to the v1 point,
            // and node2 covers v1 to the end in d1.
            if (d1 < march.targetTime - march.curTime)
            {

                WorldMarchItemNode node1 = new WorldMarchItemNode();

                node1.time = march.targetTime - d1 - march.curTime;

                float x, y;
                float d = (march.curTime * (b1 / (march.targetTime - d1))) / dm;
                x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                node1.from = new Vector2(x, y);

                d = b1 / dm;
                x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                node1.to = new Vector2(x, y);

                list.Add(node1);


                WorldMarchItemNode node2 = new WorldMarchItemNode(node1.to, new Vector2(endUnitPixel.x, endUnitPixel.y), d1);
                list.Add(node2);
            }
            else
            {
                //没有移动到线段时 加速

                WorldMarchItemNode node1 = new WorldMarchItemNode();

                // Otherwise a single node runs to the end, starting where the remaining time at
                // normal speed would leave the march.
                node1.time = march.targetTime - march.curTime;
                node1.to = new Vector2(endUnitPixel.x, endUnitPixel.y);
                float d2 = dm - node1.time * march.speed;
                float x, y;
                float d = d2 / dm;
                x = (endUnitPixel.x - startUnitPixel.x) * d + startUnitPixel.x;
                y = (endUnitPixel.y - startUnitPixel.y) * d + startUnitPixel.y;
                node1.from = new Vector2(x, y);
                list.Add(node1);
            }
            return list;
        }
    }
    /// <summary>
    /// 获取两点间行军总时间
    /// </summary>
    /// <param name="unitStart"></param>
    /// <param name="unitEnd"></param>
    /// <param name="speed"></param>
    /// <returns></returns>
    public static float GetMoveTotalTime(Vector2 unitStart, Vector2 unitEnd, float speed)
    {
        // Both unit points are rounded to integers and converted with
        // World.TransformUnitToViewUnit, and GetMoveTotalTime2 computes the time on the results.
        WorldUnit start = World.TransformUnitToViewUnit(Mathf.RoundToInt(unitStart.x), Mathf.RoundToInt(unitStart.y));
        WorldUnit end = World.TransformUnitToViewUnit(Mathf.RoundToInt(unitEnd.x), Mathf.RoundToInt(unitEnd.y));
        return GetMoveTotalTime2(new Vector2(start.x, start.y), new Vector2(end.x, end.y), speed);
    }

    /// <summary>
    /// Travel time is distance/speed, except that when the path overlaps the radius-30 chord
    /// through (XX,YY), part of the distance is charged at speed × ratio. A non-positive speed,
    /// identical points or both points at the origin return 0.
    /// </summary>
    public static float GetMoveTotalTime2(Vector2 unitStart, Vector2 unitEnd, float speed)
    {
        if (speed <= 0 || (unitStart.x == unitEnd.x && unitStart.y == unitEnd.y) || (unitStart.x == 0 && unitStart.y == 0 && unitEnd.x == 0 && unitEnd.y == 0))
        {
            return 0;
        }

        Vector2 v1 = Vector2.zero;
        Vector2 v2 = Vector2.zero;
        GetSpeedDownPoint(unitStart.x, unitStart.y, unitEnd.x, unitEnd.y, out v1, out v2);
        // The distance is truncated to an int, so 199.9 counts as 199.
        int distance = (int)GetDistance(unitStart, unitEnd);
        //穿过森林的计算
        if (JudgeThroughForest(v1, v2, new WorldUnit((int)unitStart.x, (int)unitStart.y), new WorldUnit((int)unitEnd.x, (int)unitEnd.y)))
        {
            //森林内速度缩放比例
            float ratio = float.Parse(ExlField_GameConfig.GetArg1(48).ToString());
            if (Game.CrossServerMgr.IsCrossServer)
            {
                //原始坐标为499边长矩形 在跨服战场内 森林绘制失效
                ratio = 1;
            }
            //--------------联盟对战-----------------------------
            if (Game.LeagueMatchMgr.GetJoinState())
            {
                ratio = 1;
            }
            float hypotenuseX = v2.x - v1.x;//斜边
            float hypotenuseY = v2.y - v1.y;

            Vector2 v1v2CircleCenter = new Vector2(v1.x + hypotenuseX / 2, v1.y + hypotenuseY / 2);




            // Start outside the chord's box.
            if (unitStart.x < v1v2CircleCenter.x - Mathf.Abs(hypotenuseX / 2) || unitStart.x > v1v2CircleCenter.x + Mathf.Abs(hypotenuseX / 2)
                || unitStart.y < v1v2CircleCenter.y - Mathf.Abs(hypotenuseY / 2) || unitStart.y > v1v2CircleCenter.y + Mathf.Abs(hypotenuseY / 2))
            {

                float distanceStart1 = GetDistance(unitStart, v1);
                float distanceStart2 = GetDistance(unitStart, v2);



                float distanceU1 = GetDistance(unitStart, v1);
                float distanceU2 = GetDistance(unitStart, v2);
                // v1 is made the chord end nearer the start, as in ThroughForestMove.
                if (distanceU1 > distanceU2)
                {
                    Vector2 temp = v1;
                    v1 = v2;
                    v2 = temp;

                    float temp2 = distanceStart1;
                    distanceStart1 = distanceStart2;
                    distanceStart2 = temp2;
                }



                //march终点在移动线段上时 整段压缩
                float x1 = v1v2CircleCenter.x + Mathf.Abs(hypotenuseX / 2);
                float x2 = v1v2CircleCenter.x - Mathf.Abs(hypotenuseX / 2);
                float y1 = v1v2CircleCenter.y + Mathf.Abs(hypotenuseY / 2);
                float y2 = v1v2CircleCenter.y - Mathf.Abs(hypotenuseY / 2);

                // With the end inside the box, only the stretch from v1 to the end is charged at
                // chord speed; if the end is exactly v1, that stretch is set to 0.5 instead of 0.
                if (unitEnd.x >= x2 && unitEnd.x <= x1
                && unitEnd.y >= y2 && unitEnd.y <= y1)
                {
                    float d2 = GetDistance(v1, unitEnd);

                    if (v1.x == unitEnd.x && v1.y == unitEnd.y)
                    {
                        d2 = 0.5f;
                    }

                    return ((distance - d2) / speed) + (d2 / (speed * ratio));

                }


                // Otherwise the whole chord is crossed. Example: distance 200, chord 60, speed 2
                // and ratio 0.5 give 140/2 + 60/(2 × 0.5) = 70 + 60 = 130.
                float d1 = GetDistance(v1, v2);

                float d2_1 = distance - d1;

                return (d2_1 / speed) + (d1 / (speed * ratio));


            }
            else
            {

                float x1 = v1v2CircleCenter.x + Mathf.Abs(hypotenuseX / 2);
                float x2 = v1v2CircleCenter.x - Mathf.Abs(hypotenuseX / 2);
                float y1 = v1v2CircleCenter.y + Mathf.Abs(hypotenuseY / 2);
                float y2 = v1v2CircleCenter.y - Mathf.Abs(hypotenuseY / 2);

                // With the start inside the box, an end also inside puts the whole distance at
                // chord speed.
                if (unitEnd.x >= x2 && unitEnd.x <= x1
                && unitEnd.y >= y2 && unitEnd.y <= y1)
                {
                    return distance / (speed * ratio);
                }




                if (unitStart.x < unitEnd.x)
                {
                    if (v1.x < v2.x)
                    {
                        Vector2 temp = v1;
                        v1 = v2;
                        v2 = v1;
                    }
                }
                else if (unitStart.x > unitEnd.x)
                {
                    if (v1.x > v2.x)
                    {
                        Vector2 temp = v1;
                        v1 = v2;
                        v2 = v1;
                    }
                }
                else
                {
                    if (unitStart.y > unitEnd.y)
                    {
                        if (v1.y > v2.y)
                        {
                            Vector2 temp = v1;
                            v1 = v2;
                            v2 = v1;
                        }
                    }
                    else if (unitStart.y < unitEnd.y)
                    {
                        if (v1.y < v2.y)
                        {
                            Vector2 temp = v1;
                            v1 = v2;
                            v2 = v1;
                        }
                    }
                }


                // Otherwise the distance from the start to v1 is charged at chord speed and the
                // rest at normal speed.
                float b1 = GetDistance(unitStart, v1);

                float d2 = distance - b1;

                return (d2 / speed) + (b1 / (speed * ratio));
            }
        }

        return distance / speed;
    }

    /// <summary>
    /// 获取两点距离
    /// </summary>
    /// <param name="v1"></param>
    /// <param name="v2"></param>
    /// <returns></returns>
    public static float GetDistance(Vector2 v1, Vector2 v2)
    {
        // Euclidean distance; the order of the arguments makes no difference.
        float x = v2.x - v1.x;
        float y = v2.y - v1.y;
        return Mathf.Sqrt(x * x + y * y);
    }
    /// <summary>
    /// 判断是否穿过森林
    /// </summary>
    /// <param name="v1"></param>
    /// <param name="v2"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <returns></returns>
    public static bool JudgeThroughForest(Vector2 v1, Vector2 v2, WorldUnit start, WorldUnit end)
    {
        // Tests whether the axis-aligned bounding boxes of the start-end segment and the v1-v2
        // chord overlap: they do when the distance between their centres on each axis is at most
        // the sum of the half-extents. NaN chord ends, from a line missing the circle, or ends
        // beyond ±100000000 give false. Example: start (400,1025), end (600,1025) and chord
        // (483,1025)-(543,1025) have centres (500,1025) and (513,1025); dx 13 ≤ 100 + 30 and dy 0
        // ≤ 0, so true. Because boxes are compared, a diagonal segment can pass without touching
        // the chord.
        float minValue = float.MaxValue;
        float maxValue = float.MinValue;

        if (float.IsNaN(v1.x) || float.IsNaN(v1.y) || float.IsNaN(v2.x) || float.IsNaN(v2.y))
        {
            return false;
        }

        if (v1.x < -100000000f || v1.x > 100000000f || v1.y < -100000000f || v1.y > 100000000f || v2.x < -100000000f || v2.x > 100000000f || v2.y < -100000000f || v2.y > 100000000f)
        {
            return false;
        }

        float hypotenuse1X = end.x - start.x;
        float hypotenuse1Y = end.y - start.y;

        float hypotenuse2X = v2.x - v1.x;//斜边
        float hypotenuse2Y = v2.y - v1.y;





        Vector2 point1 = new Vector2(start.x + hypotenuse1X / 2, start.y + hypotenuse1Y / 2);
        Vector2 point2 = new Vector2(v1.x + hypotenuse2X / 2, v1.y + hypotenuse2Y / 2);





        float pointDistanceX = Mathf.Abs(point2.x - point1.x);
        float pointDistanceY = Mathf.Abs(point2.y - point1.y);


        float tWidth = Mathf.Abs(hypotenuse1X / 2) + Mathf.Abs(hypotenuse2X / 2);
        float tHeight = Mathf.Abs(hypotenuse1Y / 2) + Mathf.Abs(hypotenuse2Y / 2);



        //边界 
        if (pointDistanceX == 0 && pointDistanceY > tHeight)
        {
            return false;

        }


        if (pointDistanceY == 0 && pointDistanceX > tWidth)
        {
            return false;

        }


        if (pointDistanceX > tWidth || pointDistanceY > tHeight)
        {
            return false;

        }


        // Boxes that only touch, with a centre distance equal to the half-extent sum, still count
        // as crossing.
        return true;
    }




    /// <summary>
    /// States 1, 2, 3 and 6 share this sequence. ArmAnimationMove must run first: it hands its
    /// angle to WorldMarchItem.Init, and LineAnimation then overwrites Angle with the line's angle.
    /// </summary>
    private void RunState1(PBMarchInfo march)
    {
        ArmAnimationMove(march);
        LineAnimation(march);



    }

    private void RunState2(PBMarchInfo march)
    {
        ArmAnimationMove(march);
        LineAnimation(march);
    }

    private void RunState3(PBMarchInfo march)
    {
        ArmAnimationMove(march);
        LineAnimation(march);
    }

    /// <summary>
    /// States 4, 5 and 7 stop through WolrdMarchStop, which only calls UnDisplay; states 8, 9 and
    /// 12 call UnDisplay directly.
    /// </summary>
    private void RunState4(PBMarchInfo march)
    {
        WolrdMarchStop();
    }

    private void RunState5(PBMarchInfo march)
    {
        WolrdMarchStop();
    }

    private void RunState6(PBMarchInfo march)
    {
        ArmAnimationMove(march);
        LineAnimation(march);
    }

    private void RunState7(PBMarchInfo march)
    {
        WolrdMarchStop();
    }
    private void RunState8(PBMarchInfo march)
    {
        UnDisplay();
    }
    private void RunState9(PBMarchInfo march)
    {
        UnDisplay();
    }
    private void RunState12(PBMarchInfo march)
    {
        UnDisplay();
    }

    /// <summary>
    /// Entry point for each march update. A march is hidden when its aircraft is not visible and it
    /// belongs neither to the client's role nor to a role in the watch list. It is also hidden when
    /// the hide flag is set on another player's march. A state outside 1 to 9 and 12 changes
    /// nothing on screen but still updates marchType, marchState and myMarch.
    /// </summary>
    public void WorldMarchExecute(GameObject lineparent, GameObject animationparent, PBMarchInfo march)
    {
        if (!ExlField_CVData.GetIfVisable(march.airCraftId) && march.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id
                && !Game.MyMarchListMgr.IfInMyWatchAnimationList(march.roleId))
        {
            UnDisplay();
            return;
        }

        //神秘人隐藏ac且不是自己的march不显示行军
        if (IfIsHideAC(march) && march.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            UnDisplay();
            return;
        }

        // The parents are stored only after the visibility checks pass, so ShowMarch does nothing
        // until one visible update has arrived.
        LineParent = lineparent;
        AnimationParent = animationparent;


        marchType = march.marchType;
        marchState = march.state;

        myMarch = march;
        if (march.state == 1)
        {
            RunState1(march);


        }
        else if (march.state == 2)
        {
            RunState2(march);
        }
        else if (march.state == 3)
        {
            RunState3(march);
        }

        else if (march.state == 4)
        {
            RunState4(march);
        }
        else if (march.state == 5)
        {
            RunState5(march);

        }
        else if (march.state == 6)
        {
            RunState6(march);
        }
        else if (march.state == 7)
        {
            RunState7(march);
        }
        else if (march.state == 8)
        {
            RunState8(march);

        }
        else if (march.state == 9)
        {
            RunState9(march);
        }
        else if (march.state == 12)
        {
            RunState12(march);

        }

    }

    /// <summary>
    /// Only hide == 1 counts as hidden; a null march counts as not hidden.
    /// </summary>
    private bool IfIsHideAC(PBMarchInfo march)
    {
        if (march != null && march.hide == 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Redraws a march with the parents from the last WorldMarchExecute that passed the visibility
    /// checks, and returns at once if none has.
    /// </summary>
    public void ShowMarch(PBMarchInfo march)
    {
        if (LineParent == null)
        {
            return;
        }
        if (AnimationParent == null)
        {
            return;
        }
        WorldMarchExecute(LineParent, AnimationParent, march);
    }

    /// <summary>
    /// Forwards to WorldMarchItem.SetBattleAnimation; nothing happens while no unit is held.
    /// </summary>
    public void PlayBattleAnimation()
    {
        if (moveArmAnimation != null)
        {
            moveArmAnimation.GetComponent<WorldMarchItem>().SetBattleAnimation();
        }
    }
    /// <summary>
    /// Deactivates the line and the unit and drops both references. HaveAnimation then turns false,
    /// the position getters fall back to computed values, and the next moving state gets fresh
    /// objects. Nothing is destroyed here.
    /// </summary>
    private void UnDisplay()
    {
        if (moveLineAnimation != null)
        {
            moveLineAnimation.SetActive(false);
            moveLineAnimation = null;
        }
        if (moveArmAnimation != null)
        {
            moveArmAnimation.SetActive(false);
            moveArmAnimation = null;
        }
    }
    public void WolrdMarchStop()
    {
        UnDisplay();
    }



}
