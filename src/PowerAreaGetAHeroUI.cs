/*
 * Reveals one member with a spin, grow and delayed burst effect, fills its labels and three buffer
 * slots from the genius table, and then shrinks and fades it out on close. InitCurrentHero starts
 * the tweens. CloseThisGameObject only proceeds after the reveal tweens have finished, and its
 * scale tween calls CloseOver. CloseOver either hands control back to the PowerAreaOperationHeroUI
 * passed in, or closes the window and unloads its prefab when no such UI was given.
 */
using UnityEngine;
using net_pb;

public class PowerAreaGetAHeroUI : ComponentBase
{
    public GameObject Position;                               //主体的位置
    public UITexture HeroIcon;                                //神将左侧大图标 
    public UISprite QualityBackLeft;                          //神将左侧Logo    
    public UILabel HeroName;                                  //神将左侧名字   
    public UILabel HeroLevel;                                 //等级
    public UILabel HeroTalent;                                //天赋
    public UILabel HeroOrigin;                                //来源
    public GameObject Bomb;                                   //爆炸效果 
    public TweenRotation TR;                                  //转动         
    public TweenScale TS;                                     //缩放
    public TweenAlpha TA;                                     // 透明度
    public UIPanel Panel;                                     //整体面板 
    public GameObject GetSuccess;                             //领取成功 
    public GameObject ObjAppraise;                            //品阶差提示
    public PowerAreaHeroBuffer[] HeroBuffer;                  //神将buffer
    private string DackBlue = "[46717D]";
    /// <summary>
    /// Asset name of the requested icon; download callbacks are matched against it.
    /// </summary>
    private string _CurrHeroIcon = string.Empty;              //当前神将的形象ID
    /// <summary>
    /// Null means the window stands alone; this decides where CloseOver goes.
    /// </summary>
    private PowerAreaOperationHeroUI GetHeroUI;               //操作神将ui
    /// <summary>
    /// Length of the reveal spin and grow.
    /// </summary>
    private float TweenTime = 1f;                             // 旋把的过度时间

    /// <summary>
    /// 初始化当前神将 
    /// </summary>
    /// <param name="info"></param>
    public void InitCurrentHero(PBPeculiarMemberInfo info, PowerAreaOperationHeroUI ui = null,bool showText=false)
    {
        Panel.alpha = 1;
        GetSuccess.SetActive(showText);
        ObjAppraise.SetActive(false);
        GetHeroUI = ui;
        // Without an operation UI the body is moved up to (0, 120, 0).
        if (ui == null)
        {
            if (Position != null)
            {
                Position.transform.localPosition = new Vector3(0, 120, 0);
            }
        }
        Bomb.SetActive(false);

        _CurrHeroIcon = ExlField_Genius.GetGeniusIconBYID(info.geniusId);
        /// 头像
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        HeroName.text = ExlDataMgr.GetTranslation(ExlField_Genius.GetGeniusNameBYID(info.geniusId));  //神将名字 
        int quality = ExlField_GeniusLevel.GetQuality(info.level, info.talent);
        //等级
        HeroLevel.text = DackBlue + ExlDataMgr.GetText(2000487) + "[-]" + ExlDataMgr.GetText(1619) + info.level;
        //天赋
        HeroTalent.text = ((int)info.talent).ToString();
        //获取方式
        HeroOrigin.text = DackBlue + ExlDataMgr.GetText(2000485) + "[-]" + Game.PowerAreaMgr.GetQualityText(quality);
        //左上角logo颜色控制
        QualityBackLeft.color = Game.PowerAreaMgr.GetQualityColor(quality);
        // May be null; SetBuffers then clears all slots.
        ExlRow GeniusLine = ExlDataMgr.Genius.GetRowById(info.geniusId);  
        TR.from = new Vector3(0, 0, 0);
        // 1440 degrees is four full turns around Y in TweenTime seconds.
        TR.to = new Vector3(0, 1440f, 0);
        TR.duration = TweenTime;
        TR.ResetToBeginning();
        TR.PlayForward();
        // Holding alpha at 1 undoes the fade to 0 left by a previous close.
        TA.from = 1;
        TA.to = 1;
        TA.duration = 0.5f;
        TA.ResetToBeginning();
        TA.PlayForward();
        TS.from = new Vector3(1f, 1f, 1f);
        TS.to = new Vector3(1.2f, 1.2f, 1.2f);
        TS.duration = TweenTime;
        TS.ResetToBeginning();
        TS.PlayForward();
        // The burst appears 0.4 seconds into the one-second spin.
        Invoke("PlayBomb", 0.4f);
        SetBuffers(GeniusLine, info);
    }

    /// <summary>
    /// The appraisal hint and the success label replace each other.
    /// </summary>
    public void ShowAppraise(bool showAppraise)
    {
        ObjAppraise.SetActive(showAppraise);
        GetSuccess.SetActive(!showAppraise); 
    }
    private void DownLoadHeroIconIconCallback(string assetName)
    {

        // Case-insensitive match; callbacks for any other asset, such as an icon requested for an
        // earlier member, are ignored.
        if (!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconIconCallback);
        }
    }
    /// <summary>
    /// 添加神将Buff
    /// </summary>
    /// <param name="GeniusLine"></param>
    private void SetBuffers(ExlRow GeniusLine, PBPeculiarMemberInfo info)
    {
        // Every slot is reset first. A non-null row then fills indexes 0 to 2 from the table
        // columns suffixed _1, _2 and _3, so HeroBuffer needs at least three entries.
        for (int i = 0; i < HeroBuffer.Length; i++)
        {
            HeroBuffer[i].ResetBuffer();
        }
        if (GeniusLine != null)
        {
            HeroBuffer[0].InitPowerAreaHeroBuffer(GeniusLine.GetRowField(ExlField_Genius.Res_1).ToString(), (int)GeniusLine.GetRowField(ExlField_Genius.BonusID_1), (int)GeniusLine.GetRowField(ExlField_Genius.ValueID_1), (int)info.talent, info.level, (float)GeniusLine.GetRowField(ExlField_Genius.Arg_1), (int)GeniusLine.GetRowField(ExlField_Genius.ResQua_1));
            HeroBuffer[1].InitPowerAreaHeroBuffer(GeniusLine.GetRowField(ExlField_Genius.Res_2).ToString(), (int)GeniusLine.GetRowField(ExlField_Genius.BonusID_2), (int)GeniusLine.GetRowField(ExlField_Genius.ValueID_2), (int)info.talent, info.level, (float)GeniusLine.GetRowField(ExlField_Genius.Arg_2), (int)GeniusLine.GetRowField(ExlField_Genius.ResQua_2));
            HeroBuffer[2].InitPowerAreaHeroBuffer(GeniusLine.GetRowField(ExlField_Genius.Res_3).ToString(), (int)GeniusLine.GetRowField(ExlField_Genius.BonusID_3), (int)GeniusLine.GetRowField(ExlField_Genius.ValueID_3), (int)info.talent, info.level, (float)GeniusLine.GetRowField(ExlField_Genius.Arg_3), (int)GeniusLine.GetRowField(ExlField_Genius.ResQua_3));
        }
        else
        {
            HeroBuffer[0].ResetBuffer();
            HeroBuffer[1].ResetBuffer();
            HeroBuffer[2].ResetBuffer();
        }
       
    }
    /// <summary>
    /// 播放光芒动画
    /// </summary>
    private void PlayBomb()
    { 
        Bomb.SetActive(true);
    }
    /// <summary>
    /// 关闭当前对象
    /// </summary>
    public void CloseThisGameObject()
    { 
        // The tweens stay enabled while playing, so a close request during the reveal is ignored.
        if (TS.enabled)
            return;
        if (TR.enabled)
            return; 
        TS.from = new Vector3(1.2f, 1.2f, 1.2f);
        TS.to = Vector3.zero;
        TS.duration = 0.5f;
        // CloseOver is invoked by name on this object when the shrink finishes.
        TS.eventReceiver = this.gameObject;
        TS.callWhenFinished = "CloseOver";
        TA.from = 1;
        TA.to = 0;
        TA.duration = 0.5f;
        TA.ResetToBeginning();
        TA.PlayForward();
        TS.ResetToBeginning();
        TS.PlayForward();
    }
  
    private void CloseOver()
    {
        // The receiver set on close remains on TS, so the next reveal ending at scale 1.2 also
        // calls CloseOver; this check lets only the shrink toward zero act.
        if (TS.transform.localScale.x < 0.4f)
        {
            if (GetHeroUI != null)
            {
                GetHeroUI.ShowCurrentHero();
                this.gameObject.SetActive(false); 
            }
            else
            { 
                WorldUIMain.Instance.CloseWindowsBase(null);
                
                // A standalone window unloads its own prefab and unused assets after closing.
                GameAssetCache.DestroyAndUnloadPrefag("Prefabs/PowerArea/PowerAreaGetAHeroUI");
                Resources.UnloadUnusedAssets();
            }
        }
    }
}
