/*
 * Card for one world boss: shows its name, a state label, a live countdown and a 3D model, and
 * opens the detail window when clicked. InitWorldBossItem sets it up from a table row. It uses the
 * server record from WorldBossMgr when present, otherwise hours of the day from the caller. While
 * enabled, pushes through S2CUpdateWorldBossActivityEve refresh state and countdown. Update counts
 * LeftTime down each frame. When it ends for a dead or escaped boss, the boss is removed from
 * WorldBossMgr. Models are cached per path in BossDic, one shown at a time.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

//世界Boss Item
// 作为世界Boss的Item显示
public class WorldBossItem : ComponentBase
{

	public UILabel BossName;
	public UILabel BossStateLabel;
	public UILabel BossTime;
	public GameObject BossParent;
	public UISprite LeftSpr;
	public UISprite RightSpr;

	public UILabel WorldBossTitle;

	/// <summary>
	/// Null until InitWorldBossItem runs; until then UpdateWorldBossInfo can only match pushes
	/// against an existing BossInfo.
	/// </summary>
	private ExlRow BossLine;
	private Dictionary<string , GameObject> BossDic = new Dictionary<string, GameObject>();
	/// <summary>
	/// The model currently shown; it is hidden before another one is shown.
	/// </summary>
	private GameObject TempBoss;

	private BossState Bossstate;

	/// <summary>
	/// Server record; null when the manager has none, in which case the countdown comes from the
	/// hour arguments.
	/// </summary>
	private PBWorldBoss BossInfo;
	//定时逻辑

	private float LeftTime;

	/// <summary>
	/// Seconds left in the countdown, reduced each frame in SetTime.
	/// </summary>
	private bool StartCountDown;

	private Color Green = new Color(155.0f/255.0f,255.0f/255.0f,124.0f/255.0f);
	private Color Red = new Color(255.0f/255.0f,83.0f/255.0f,83.0f/255.0f);
	private Color GreenSpr = new Color(160.0f/255.0f,255.0f/255.0f,131.0f/255.0f);
	private Color RedSpr = new Color(254.0f/255.0f,93.0f/255.0f,93.0f/255.0f);

    /// <summary>
    /// Seconds added to the end time when the boss is not alive, so the countdown runs past
    /// endTime.
    /// </summary>
    private float Addtime;

    /// <summary>
    /// Last model path requested from GameAssetCache; DownLoadAssetName compares against it.
    /// </summary>
    private string _CurrAssetName;

	private void OnEnable()
	{
		Singleton<Game>.Instance.S2CUpdateWorldBossActivityEve += UpdateWorldBossInfo;
		WorldBossTitle.text = ExlDataMgr.GetText(2000361);
	}
	
	private void OnDisable()
	{
		Singleton<Game>.Instance.S2CUpdateWorldBossActivityEve -= UpdateWorldBossInfo;
	}

	/// <summary>
	/// With no record yet, this adopts a push whose gdId equals the row's ID. After that it acts
	/// only on pushes with the same worldBossId, replacing the record, state label, colors and
	/// countdown.
	/// </summary>
	private void UpdateWorldBossInfo(PBWorldBoss info)
	{
		if (BossInfo == null && BossLine!=null)
		{
			if ((int)BossLine.GetRowField(ExlField_WorldBoss.ID) == info.gdId)
			{
				BossInfo = info;
			}
		}

        if (BossInfo != null && BossInfo.worldBossId == info.worldBossId)
        {
            BossInfo = info;
            Bossstate = (BossState)BossInfo.state;
            int hour = Game.ActivityMgr.GetTime(1);
            int minute = Game.ActivityMgr.GetTime(2);
            int seconds = Game.ActivityMgr.GetTime(3);
            float thistime = hour + minute / 60f + seconds / 3600f;

            // Alive counts to endTime; other states count to endTime plus Addtime. Server time is
            // divided by 1000 to match endTime in seconds: endTime 1000 s ahead of now gives
            // LeftTime 1000.
            if (Bossstate == (int)BossState.Alive)
            {
                LeftTime = BossInfo.endTime - (int)(Game.GetServerTimeMilliseconds() / 1000);
            }
            else
            {
                LeftTime = BossInfo.endTime - (int)(Game.GetServerTimeMilliseconds() / 1000) + Addtime;
            }
            SetBossState();
            SetColor();
            StartCountDown = true;
        }
	}

	void Update()
	{
		SetTime();
	}

	/// <summary>
	/// starttime, endtime and thistime are hours of the day, with thistime fractional; addtime is
	/// in seconds. temp holds the time left in hours until it is converted for LeftTime.
	/// </summary>
	public void InitWorldBossItem(ExlRow line,BossState state,int starttime,int endtime,float addtime ,float thistime)
	{
		BossLine = line;
		Bossstate = state;
        Addtime = addtime;
		BossInfo = Game.WorldBossMgr.GetActivityBossByID((int)BossLine.GetRowField(ExlField_WorldBoss.ID));
		float temp = 0;
		if (BossLine!=null)
		{
            BossName.text = ExlDataMgr.GetTranslation(BossLine.GetRowField(ExlField_WorldBoss.BossName).ToString());
            
            if (BossInfo != null)
			{
				//如果BossInfo存在使用实时数据
				Bossstate = (BossState)BossInfo.state;
			
				if (Bossstate == BossState.Alive)
				{
					
					// With server data: seconds until endTime divided by 3600 to give hours.
					temp = ((float)(BossInfo.endTime  - (int)(Game.GetServerTimeMilliseconds()/1000)))/3600;
			
				}
				else
				{
                    temp = ((float)(BossInfo.endTime - (int)(Game.GetServerTimeMilliseconds() / 1000) + Addtime)) / 3600;
				}

			}
			else
			{

				//当前时间距离下次活动开始时间
				if (Bossstate == BossState.UnStart)
				{
					// Without server data, UnStart counts to starttime, Alive to endtime, and
					// other states to endtime plus Addtime. For example, thistime 14.5 and endtime
					// 20 give 5.5 hours.
					temp = (float)(starttime - thistime);
				}
                else if (Bossstate == BossState.Alive)
				{
					//当前时间距离这次活动结束时间
					temp = (float)(endtime - thistime);
				}
				else
				{
					//当前时间距离下次活动开始时间
                    temp = Addtime / 3600f + ((float)(endtime - thistime));
				}
                // A negative temp means the target hour has passed. Under the conditions below,
                // 168 hours (7 × 24) are added to move it a week ahead.
                if (temp < 0)
                {
                    if (state == BossState.UnStart)
                    {
                        // For UnStart, the week is added only when the row's ShowTime and the
                        // current hour are both past starttime. For other states it is added only
                        // when endtime is before starttime.
                        if ((int)BossLine.GetRowField(ExlField_WorldBoss.ShowTime) > starttime &&thistime > starttime)
                        {
                            temp += 168.0f;
                        }
                    }
                    else
                    {
                        if (endtime < starttime)
                        {
                            temp += 168.0f;
                        }
                    }
                }
			
			}
            SetBossState();
            // The object name is a zero-padded hour count until the end, e.g. 5.7 hours gives
            // "005", so names sort cards by time. Here Addtime, in seconds, is divided by 3600,
            // as in the countdown above.
            float name = ((float)(endtime - thistime)) + Addtime/(3600f);
            // Wraps a negative value by 168 hours: -2.5 becomes 165.5 and the name "165".
            if (name < 0)
            {
                name = 168.0f + name;
            }
            base.gameObject.name = ((int)name).ToString("000");
            // Hours to seconds: 5.5 hours gives 19800.
            LeftTime = temp * 3600f;
            StartCountDown = true;
            SetColor();
            float zoom = (float)BossLine.GetRowField(ExlField_WorldBoss.Zoom);
            string rotaionParent = (string)BossLine.GetRowField(ExlField_WorldBoss.ParentRotation);
            if (BossParent != null)
            {
                BossParent.transform.localEulerAngles = getParentRotation(rotaionParent);
            }
			SetChild(BossLine.GetRowField(ExlField_WorldBoss.BossResources).ToString(),BossLine.GetRowField(ExlField_WorldBoss.Rotation).ToString(),zoom,BossLine.GetRowField(ExlField_WorldBoss.XY_1).ToString());
		}


	}

    /// <summary>
    /// Parses "x,y,z" into Euler angles. Empty, "0", "-1" or anything without exactly three parts
    /// gives zero rotation. float.Parse throws on a part that is not a number.
    /// </summary>
    private Vector3 getParentRotation(string rotation)
    {
        if (string.IsNullOrEmpty(rotation) || rotation == "0" || rotation == "-1")
        {
            return Vector3.zero;
        }
        string[] rotationarray = rotation.Split(new char[] { ',' });
        if (rotationarray.Length == 3)
        {
            return new Vector3(float.Parse(rotationarray[0]), float.Parse(rotationarray[1]), float.Parse(rotationarray[2]));
        }
        return Vector3.zero;
    }
    /// <summary>
    /// Passed to LoadPrefab as a callback with an asset name. When that name equals the last
    /// requested path, ignoring case, SetChild runs again for the current row to retry the load.
    /// </summary>
    private void DownLoadAssetName(string assetName)
    {
        if (!string.IsNullOrEmpty(_CurrAssetName) && _CurrAssetName.ToLower() == assetName.ToLower())
        {
            if (BossLine != null)
            {
                SetChild(BossLine.GetRowField(ExlField_WorldBoss.BossResources).ToString(), BossLine.GetRowField(ExlField_WorldBoss.Rotation).ToString(), (float)BossLine.GetRowField(ExlField_WorldBoss.Zoom), BossLine.GetRowField(ExlField_WorldBoss.XY_1).ToString());
            }
        }
    }
	/// <summary>
	/// Maps Bossstate to its label. Any state other than UnStart, Alive and Dead, Escape among
	/// them, uses text 2000359.
	/// </summary>
	private void SetBossState()
	{
		if (Bossstate == BossState.UnStart)
		{
			BossStateLabel.text = ExlDataMgr.GetText(2000357);	
		}
		else if (Bossstate == BossState.Alive)
		{
			BossStateLabel.text = ExlDataMgr.GetText(2000358);	
		}
		else if (Bossstate == BossState.Dead)
		{
			BossStateLabel.text = ExlDataMgr.GetText(2000360);	
		}
		else
		{
			BossStateLabel.text = ExlDataMgr.GetText(2000359);	
		}
	}

	/// <summary>
	/// Alive uses Green for the labels and GreenSpr for the side sprites. UnStart uses Red and
	/// RedSpr. Other states use Red labels with white sprites.
	/// </summary>
	private void SetColor()
	{
		if (Bossstate == (int)BossState.Alive)
		{
			BossStateLabel.color = Green;
			BossTime.color = Green;
			if (LeftSpr!=null)
			{
				LeftSpr.color = GreenSpr;
			}
			if (RightSpr!=null)
			{
				RightSpr.color = GreenSpr;
			}
		}
		else
		{
			BossStateLabel.color = Red;
			BossTime.color = Red;
			if (Bossstate == BossState.UnStart)
			{
				if (LeftSpr!=null)
				{
					LeftSpr.color = RedSpr;
				}
				if (RightSpr!=null)
				{
					RightSpr.color = RedSpr;
				}
			}
			else
			{
				if (LeftSpr!=null)
				{
					LeftSpr.color = Color.white;
				}
				if (RightSpr!=null)
				{
					RightSpr.color = Color.white;
				}
			}

		}

	}

	/// <summary>
	/// Hides the current model, then shows the cached model for path or loads and places a new one.
	/// Scale is divided by 1.2, so 2.4 becomes 2.0. Rotation needs three comma parts and xy needs
	/// two, otherwise the prefab's own values stay. Only new models get these transforms.
	/// </summary>
	private void SetChild(string path ,string rotation ,float scale ,string xy)
	{
		if (TempBoss!= null && TempBoss.activeSelf)
		{
			TempBoss.SetActive(false);
		}

		if (BossDic.ContainsKey(path))
		{
			BossDic[path].SetActive(true);
			TempBoss = BossDic[path];
		}
		else
		{
            _CurrAssetName = path;
            // If no prefab comes back, nothing is stored in BossDic, so a later SetChild call for
            // the same path lands in this branch again.
            GameObject bossPrefab = GameAssetCache.LoadPrefab(_CurrAssetName, false, true, true, DownLoadAssetName) as GameObject;
            if (bossPrefab != null)
            {
                TempBoss = NGUITools.AddChild(BossParent, bossPrefab);
                scale = scale / 1.2f;
                TempBoss.transform.localScale = new Vector3(scale, scale, scale);
                string[] rotationarray = rotation.Split(new char[] { ',' });
                if (rotationarray.Length == 3)
                {
                    TempBoss.transform.localEulerAngles = new Vector3(float.Parse(rotationarray[0]), float.Parse(rotationarray[1]), float.Parse(rotationarray[2]));
                }
                string[] xyarray = xy.Split(new char[] { ',' });
                if (xyarray.Length == 2)
                {
                    TempBoss.transform.localPosition = new Vector3(float.Parse(xyarray[0]), float.Parse(xyarray[1]), 0);
                }

                BossDic.Add(path, TempBoss);
                // Each material slot is swapped for a material named after it plus "_ui", under
                // the row's MeshRendererRes folder. The name is cut at its first space: "Body
                // (Instance)" loads prefix/Body_ui.
                SkinnedMeshRenderer mesh = this.GetComponentInChild<SkinnedMeshRenderer>(TempBoss); 
                if (mesh != null)
                {
                    string prefix = BossLine.GetRowField(ExlField_WorldBoss.MeshRendererRes).ToString();
                    bool replace = false;
                    // Renderer.materials returns a copy, so the array is built separately and
                    // assigned back as a whole for the change to apply.
                    Material[] mats = new Material[mesh.materials.Length];
                    for (int i = 0; i < mesh.materials.Length; i++)
                    {
                        mats[i] = mesh.materials[i];
                        if (mesh.materials[i] != null)
                        {
                            string matName = mesh.materials[i].name;

                            string[] mats2 = matName.Split(' ');
                            if (mats2.Length > 0) matName = mats2[0];
                            Material material = GameAssetCache.LoadMaterial(prefix + "/" + matName + "_ui");
                            if (material != null)
                            {
                                mats[i] = material;
                                replace = true;
                            }
                        }
                    }
                    // Materials are swapped only if at least one "_ui" variant loaded; slots that
                    // did not load keep their own material.
                    if (replace)
                    {
                        mesh.materials = mats;
                    }
                }
            }
		}
	}
	//计时逻辑
	private void SetTime()
	{
		if (StartCountDown)
		{
			// Shows the remaining whole seconds and subtracts real frame time. Once LeftTime is
			// below zero the countdown stops and the label keeps its last text.
			if (LeftTime >= 0)
			{
				BossTime.text = DateTimeExtend.ToSmartTimeFormatString((int)LeftTime);
				LeftTime -= RealTime.deltaTime;
			}
			else
			{
				StartCountDown = false;
				if (BossInfo !=null)
				{
					// Only a dead or escaped boss with server data is removed from the manager;
					// other states just stop counting.
					if (Bossstate == BossState.Dead || Bossstate == BossState.Escape)
					{
						Game.WorldBossMgr.RemoveWorldBossActivity(BossInfo.worldBossId);
					}
				}
			}

		}
	}



	//请求界面数据 和打开界面
	private void OnClick()
	{
		// Opens the detail window and hands it this card's row, state, record and seconds left.
		var worldbossInfoui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldBoss/WorldBossUI");
		WorldBossUI ui = (WorldBossUI)worldbossInfoui;
        ui.InitWorldBossUI(BossLine,Bossstate,BossInfo,LeftTime);
	}
}
