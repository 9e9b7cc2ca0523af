/*
 * Drives one node of the academy skill tree. InitAcademySkillList reads a skill-type row and loads
 * the icon and quality background, places the node by its grid cell, lights its own top glow and
 * the bottom glow of its prerequisite nodes, and shapes its connector line. It then calls
 * panduanjiesuo, which checks building and academy requirements into the shared locktype and
 * TemCan fields and ends in S2CInitSkillList, which applies the player's level and colours.
 * Finished downloads come back through DownLoadAssetCallback. A click opens the full-level window
 * or the single-skill window.
 */
using System;
using UnityEngine;

public class StrengthenSkillList : MonoBehaviour
{
// ReSharper disable InconsistentNaming
	#region attributes

	/// <summary>
	/// 技能ID
	/// </summary>
	public int SkillId = 0;
	/// <summary>
	/// 存图片
	/// </summary>
	public UITexture PhotoTexture;
	/// <summary>
	/// 存图片路径
	/// </summary>
	private string PhotoTextureStr;
	public UILabel SkillName;
	/// <summary>
	/// Level
	/// </summary>
	public UILabel Level;
	/// <summary>
	/// 品质背景
	/// </summary>
	public UITexture Bg;
	/// <summary>
	/// 边框
	/// </summary>
	public UISprite BgFrame;
	/// <summary>
	/// 4个光（已经点亮了上，左，右）的技能
	/// </summary>
	public GameObject LightTop;
	/// <summary>
	/// 下面的光，证明被别的点了
	/// </summary>
	public GameObject LightLeft;
	public GameObject LightRight;
	public GameObject LightBottom;
	/// <summary>
	/// 4个线（已经解锁了上，左，右）的技能
	/// </summary>
	public UISprite LineTop1;
	public UISprite LineTop2;
	public UISprite LineLeft;
	public UISprite LineRight;
	/// <summary>
	/// 解锁技能的闪光特效
	/// </summary>
	public GameObject Effect;
	/// <summary>
	/// 满级英雄尊贵的特效
	/// </summary>
	public GameObject SpecialEffect;
	//========================分割线以下是自己写的数据==========
	private float placeX;
	private float placeY;
	private int LinkPlaceX;
	private int LinkPlaceY;
	/// <summary>
	/// 点亮它需要的技能
	/// </summary>
	private string LinkSkillIDs;
	private int LinkSkillID;
	/// <summary>
	/// 技能描述
	/// </summary>
	private string skillTip;
	/// <summary>
	/// 最大等级
	/// </summary>
	private int MaxLevel;
	/// <summary>
	/// 目前等级
	/// </summary>
	private int Thislevel;
	/// <summary>
	/// 技能种类
	/// </summary>
	private int SkillType;
	/// <summary>
	/// 1为点亮，0为没有
	/// </summary>
	private bool locktype;
	/// <summary>
	/// 并列出现要点亮的技能
	/// </summary>
	private bool TemCan;

	/// <summary>
	/// Gray marks the level and name when the skill is not judged ready. Green and Blue, built from
	/// 0-255 channel values divided by 255, colour the level and the name otherwise.
	/// </summary>
	private Color Gray = Color.gray;
	private Color Green = new Color(155f/255, 1f, 124f/255);
	private Color Blue = new Color(206f/255, 233f/255f, 1f);

	private ExlRow Line = null;
	/// <summary>
	/// 技能全加
	/// </summary>
	private bool SkillFull = false;
	private StrengthenAcademyUI AcademyUI;
	private string skillname;

	private static readonly int height = 200;

	#endregion
	// ReSharper restore InconsistentNaming
	
	#region behavious

	private void Start () {

	}

	private void Update()
	{
		
	}
	
	#endregion
	
	#region methods
	
	/// <summary>
	/// 解锁technology
	/// </summary>
	private void SkillUnlock()
	{
		
		// Turns the tinted parts white and switches all four connector sprites to the lit variant.
		// Nothing in this class sets them back, so a node keeps this look once it is called.
		Bg.color = Color.white;
		BgFrame.color = Color.white;
		PhotoTexture.color = Color.white;

		LightTop.GetComponent<UISprite>().color = Color.white;
		LightLeft.GetComponent<UISprite>().color = Color.white;
		LightRight.GetComponent<UISprite>().color = Color.white;
		LightBottom.GetComponent<UISprite>().color = Color.white;
		
		LineTop1.spriteName = "TY_qianghua_lianxian2";
		LineTop2.spriteName = "TY_qianghua_lianxian2";
		LineLeft.spriteName = "TY_qianghua_lianxian2";
		LineRight.spriteName = "TY_qianghua_lianxian2";
	}

	private void DownLoadAssetCallback(string assetName)
	{
		// The callback fires for every finished download. This node reloads only when the finished
		// asset name matches its own photo path or quality background path, compared without case.
		if (string.IsNullOrEmpty(assetName))
			return;
		assetName=assetName.ToLower();
		if (PhotoTextureStr.ToLower() == assetName)
		{
			PhotoTexture.mainTexture = GameAssetCache.LoadTexture(PhotoTextureStr, true, true, true, true, true, null, DownLoadAssetCallback);
		}
		else if (Line != null)
		{
			string bgPath = GameAssetCache.GetQualityColorPath((int)Line.GetRowField(ExlField_SkillType.SkillQua));
			if (!string.IsNullOrEmpty(bgPath) && bgPath.ToLower() == assetName)
			{
				// The background path is rebuilt from the row's quality each time, so it matches
				// the path that SetQualityBG requested.
				Bg.mainTexture = GameAssetCache.LoadTexture(bgPath, true, true, true, true, true, null, DownLoadAssetCallback);
			}
		}
	}
	/// <summary>
	/// Inits the academy skill list.
	/// </summary>
	public void InitAcademySkillList(StrengthenAcademyUI AcademyUI, ExlRow line= null)
	{
		this.AcademyUI = AcademyUI;
		Line = line;
		// The row is read at once, so a skill-type row must be passed. AcademyUI is kept for the
		// GetSkill lookups below and for the press and click handlers.
		PhotoTextureStr = line.GetRowField(ExlField_SkillType.Res).ToString();
		PhotoTexture.mainTexture = GameAssetCache.LoadTexture(PhotoTextureStr, true, true, true, true, true, null, DownLoadAssetCallback);
		SkillName.text = skillname =
            ExlDataMgr.GetTranslation(line.GetRowField(ExlField_SkillType.SkillName).ToString());
		SkillId = (int)line.GetRowField (ExlField_SkillType.SkillID);
		skillTip = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_SkillType.SkillTip).ToString());
		SkillType = (int)line.GetRowField (ExlField_SkillType.SkillType);
		MaxLevel = (int)line.GetRowField (ExlField_SkillType.Skill_LvMax);
		// Starts as 0/max in gray. S2CInitSkillList overwrites this when the player already owns
		// the skill.
		Level.text = "0/" + MaxLevel.ToString();
		Level.color = Gray;
		SetQualityBG((int)line.GetRowField(ExlField_SkillType.SkillQua));
		string Place = line.GetRowField(ExlField_SkillType.SkillPlace).ToString();
		string[] SkillXY = Place.Split(',');
		// SkillPlace holds a column and a row separated by a comma. For example, "2,1" puts a type
		// 1 node at (0, 95), since x = 2 * 100 - 200 and y = 275 - 1 * 180. Any other type lands
		// at (0, 175), since y = 275 - 1 * 100.
		placeX = float.Parse(SkillXY[0]);
		placeY = float.Parse(SkillXY[1]);
		//第一排和第二排由于Y的不同需要作出修改
		if (SkillType == 1)
		{
			gameObject.transform.localPosition = new Vector3(placeX * 100 - 200, 275 - placeY * 180, 0);
		}else
		{
			gameObject.transform.localPosition = new Vector3(placeX * 100 - 200, 275 - placeY * 100, 0);
		}
		//判定是否需要画线
		LinkSkillIDs = line.GetRowField(ExlField_SkillType.LinkSkillID).ToString();
		// Several comma-separated IDs mean the node has more than one prerequisite; a single ID is
		// handled in the else branch.
		string[] SkillLinkID = LinkSkillIDs.Split(',');
		//////////如果是第三排这里分这几种情况//////////////////////////
		if (SkillLinkID.Length > 1)
		{
			LightTop.SetActive(true);
			for (int i = 0; i < SkillLinkID.Length;i++)
			{
				// IDs for which GetSkill returns null are skipped, so only prerequisite nodes it
				// can return get their bottom glow lit.
				StrengthenSkillList tl = AcademyUI.GetSkill(int.Parse(SkillLinkID[i]));
				if (tl != null)
				{
					tl.LightBottom.SetActive(true);
				}
			}
		    
			if (SkillType == 2)
			{
			    // showLine is not called in this branch, so LineTop2 stays visible. For type 2,
			    // both lines are shortened to 110 and tilted in opposite directions.
			    LineTop1.height = 110;
			    LineTop2.height = 110;
			    LineTop1.transform.localEulerAngles = new Vector3(0, 0, 75);
			    LineTop2.transform.localEulerAngles = new Vector3(0, 0, -75);
			}
		}else //一排一排按顺序排下来
		{
			LinkSkillID = int.Parse(SkillLinkID[0]);
			if (LinkSkillID != -1)//-1为没有
			{
				LightTop.SetActive(true);
				StrengthenSkillList tl = AcademyUI.GetSkill(LinkSkillID);
				if (tl != null)
				{
					tl.LightBottom.SetActive(true);
				}
			}
			// showLine hides LineTop2 and sets the length and angle of LineTop1 from the node's
			// column.
			showLine();
			if (SkillType == 2 || SkillType == 3)
			{
				// For types 2 and 3, when the linked skill sits in the same column and higher up,
				// the line is straightened and cut to fit the gap. For example, a link at row 1
				// and a node at row 3 give (3 - 1) * 100 - 170 = 30. In every other case the line
				// set by showLine is kept.
				ExlRow line2 = ExlDataMgr.SkillType.GetRowById(LinkSkillID);
				if(line2 != null)
				{
					string Place2 = line2.GetRowField(ExlField_SkillType.SkillPlace).ToString();
					string[] SkillXY2 = Place2.Split(',');
					LinkPlaceX = int.Parse(SkillXY2[0]);
					LinkPlaceY = int.Parse(SkillXY2[1]);
					
					if (placeX - LinkPlaceX == 0 && placeY - LinkPlaceY > 0)
					{
						LineTop1.transform.localEulerAngles = Vector3.zero;
						LineTop1.height = (int)((placeY-LinkPlaceY)*100)-170;
					}
				}
			}
		}
		//判定是否解锁
		panduanjiesuo();
	}

	/// <summary>
	/// Type 1 nodes get a length and an angle for each column 0 to 4, and the centre column is left
	/// unrotated at length 460. Other types use length 200 and tilt only the outer columns, by -80
	/// or 80 degrees. The column is truncated to int, and columns outside 0 to 4 leave the line
	/// unchanged.
	/// </summary>
	private void showLine()
	{
		LineTop2.gameObject.SetActive(false);
		if (SkillType == 1)
		{
			switch ((int)placeX)
			{
			   case 0:
			   LineTop1.height = 200;
			   LineTop1.transform.localEulerAngles = new Vector3(0, 0, 275);
			   break;
			   case 1:
		       LineTop1.height = 215;
			   LineTop1.transform.localEulerAngles = new Vector3(0, 0, 334);
			   break;
			   case 2:
			   LineTop1.height = 460;
			   break;
			   case 3:
			   LineTop1.height = 215;
			   LineTop1.transform.localEulerAngles = new Vector3(0, 0, 26);
			   break;
			   case 4:
			   LineTop1.height = 200;
			   LineTop1.transform.localEulerAngles = new Vector3(0, 0, -275);
			   break;
			}
		}else
		{
		    LineTop1.height = 200;
			switch ((int)placeX)
			{
			case 0:
				LineTop1.transform.localEulerAngles = new Vector3(0, 0, -80);
			    break;
			case 1:
			    break;
			case 2:
			    break;
			case 3:
			    break;
			case 4:
			    LineTop1.transform.localEulerAngles = new Vector3(0, 0, 80);
			    break;
			}
		}
	}
	
	/// <summary>
	/// 设置基于品质的底板
	/// </summary>
	/// <param name="type"></param>
	private void SetQualityBG(int type)
	{
		// Both the background texture and the frame sprite come from the quality value. If the
		// texture is still downloading, DownLoadAssetCallback loads it again when its path is
		// reported.
		Bg.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityColorPath(type), true, true, true, true, true, null, DownLoadAssetCallback);
		BgFrame.spriteName = GameAssetCache.GetQualityFrame(type);
	}

	#region 判定是否解锁
	/// <summary>
	/// 判定此技能是否解锁
	/// </summary>
	public void panduanjiesuo()
	{
	    // locktype starts true, and each requirement slot can clear it. Only Skill rows for this
	    // SkillId at level 1 on the current server are checked. A type 1 slot lists buildings, and
	    // every listed building must reach the level. A type 2 slot lists academy skills and is
	    // checked only while the node is still unlocked: a single ID must reach the level, but
	    // with several IDs any one reaching it is enough, through TemCan. For example, IDs
	    // "101,102" at level 3, with 102 owned at level 4, leave the node unlocked.
	    locktype = true;
		for (int i = 0; i <= ExlDataMgr.Skill.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.Skill.GetRowByIndex(i);//Skill表里一行一行的对象
			if (line != null && (int)line.GetRowField(ExlField_Skill.SkillID) == SkillId && (int)line.GetRowField(ExlField_Skill.Skill_Lv) == 1)
			{//对Skill表里的格子进行同步判断，对应之前Skillid以及等级为1的技能样式

                string ServerType = line.GetRowField(ExlField_Skill.ServerID).ToString();
                if (!ExlDataMgr.IsCurrentServer(ServerType))
                {
                    continue;
                }
				//现在有四种判定方式
				if ((int)line.GetRowField(ExlField_Skill.Necessary1Type) == 1)
				{
					string Necessary1ID = line.GetRowField(ExlField_Skill.Necessary1ID).ToString();
					int Necessary1_Lv = (int)line.GetRowField(ExlField_Skill.Necessary1_Lv);
					string[] Necessary1IDList = Necessary1ID.Split(',');//判断是否有多个建筑
					for (int a = 0; a < Necessary1IDList.Length; a++)
					{
						int TemBuildingID = int.Parse(Necessary1IDList[a]);
						Building_list(TemBuildingID, Necessary1_Lv);
					}
				}else if ((int)line.GetRowField(ExlField_Skill.Necessary1Type ) == 2 && locktype == true)
				{
					string Necessary1ID = line.GetRowField(ExlField_Skill.Necessary1ID).ToString();
					int Necessary1_Lv = (int)line.GetRowField(ExlField_Skill.Necessary1_Lv);
					string[] Necessary1IDList = Necessary1ID.Split(',');
					TemCan = false;
					for (int a = 0; a < Necessary1IDList.Length; a++)
					{
					    if (Necessary1IDList.Length > 1)
					    {
					        int TemBuildingID = int.Parse(Necessary1IDList[a]);
					        Academy_list2(TemBuildingID, Necessary1_Lv);
					    }else
					    {
					        int TemBuildingID = int.Parse(Necessary1IDList[a]);
					        Academy_list(TemBuildingID, Necessary1_Lv);
					    }
					}
					// With several IDs the result is whether any one matched. With one ID,
					// Academy_list has already written locktype directly.
					if (Necessary1IDList.Length > 1)
					{
					    locktype = TemCan;
					}
				}
				if ((int)line.GetRowField(ExlField_Skill.Necessary2Type) == 1)
				{
					string Necessary2ID = line.GetRowField(ExlField_Skill.Necessary2ID).ToString();
					int Necessary2_Lv = (int)line.GetRowField(ExlField_Skill.Necessary2_Lv);
					string[] Necessary2IDList = Necessary2ID.Split(',');
					for (int a = 0; a < Necessary2IDList.Length; a++)
					{
						int TemBuildingID = int.Parse(Necessary2IDList[a]);
						Building_list(TemBuildingID, Necessary2_Lv);
					}
				}else if ((int)line.GetRowField(ExlField_Skill.Necessary2Type) == 2 && locktype == true)
				{
					string Necessary2ID = line.GetRowField(ExlField_Skill.Necessary2ID).ToString();
					int Necessary2_Lv = (int)line.GetRowField(ExlField_Skill.Necessary2_Lv);
					string[] Necessary2IDList = Necessary2ID.Split(',');
					TemCan = false;
					for (int a = 0; a < Necessary2IDList.Length; a++)
					{
					    if (Necessary2IDList.Length > 1)
					    {
					        int TemBuildingID = int.Parse(Necessary2IDList[a]);
					        Academy_list2(TemBuildingID, Necessary2_Lv);
					    }else
					    {
					        int TemBuildingID = int.Parse(Necessary2IDList[a]);
					        Academy_list(TemBuildingID, Necessary2_Lv);
					    }
					}
					if (Necessary2IDList.Length > 1)
					{
					    locktype = TemCan;
					}
				}
				if ((int)line.GetRowField(ExlField_Skill.Necessary3Type) == 1)
				{
					string Necessary3ID = line.GetRowField(ExlField_Skill.Necessary3ID).ToString();
					int Necessary3_Lv = (int)line.GetRowField(ExlField_Skill.Necessary3_Lv);
					string[] Necessary3IDList = Necessary3ID.Split(',');
					for (int a = 0; a < Necessary3IDList.Length; a++)
					{
						int TemBuildingID = int.Parse(Necessary3IDList[a]);
						Building_list(TemBuildingID, Necessary3_Lv);
					}
				}else if ((int)line.GetRowField(ExlField_Skill.Necessary3Type) == 2 && locktype == true)
				{
					string Necessary3ID = line.GetRowField(ExlField_Skill.Necessary3ID).ToString();
					int Necessary3_Lv = (int)line.GetRowField(ExlField_Skill.Necessary3_Lv);
					string[] Necessary3IDList = Necessary3ID.Split(',');
					TemCan = false;
					for (int a = 0; a < Necessary3IDList.Length; a++)
					{
					    if (Necessary3IDList.Length > 1)
					    {
					        int TemBuildingID = int.Parse(Necessary3IDList[a]);
					        Academy_list2(TemBuildingID, Necessary3_Lv);
					    }else
					    {
					        int TemBuildingID = int.Parse(Necessary3IDList[a]);
					        Academy_list(TemBuildingID, Necessary3_Lv);
					    }
					}
					if (Necessary3IDList.Length > 1)
					{
					    locktype = TemCan;
					}
				}
			}
		}
		// Runs after the requirement checks and sets locktype back to true when the player owns
		// this skill at any level. Owned skills therefore show as unlocked even when a requirement
		// now fails.
		S2CInitSkillList();
	}

	#endregion
	/// <summary>
	/// 可能有建筑也有前置
	/// </summary>
	/// <param name="_id"></param>
	/// <param name="_lv"></param>
	private void Building_list(int _id, int _lv)
	{
		// Only clears locktype and never sets it, so a failure in any slot sticks. Every building
		// of the given type must meet the level: one at level 2 among others at level 5 fails a
		// level 3 check.
		bool found = false;
		foreach (var build in Game.CityMgr.MainCityInfo.building_info)
		{
			// A building under the level locks the skill. A building missing from the city counts
			// as level 0.
			if (build.type == _id)
			{
				found = true;
			}
			if (build.type == _id && build.level < _lv)
			{
				locktype = false;
			}
		}
		if (!found && _lv > 0)
		{
			locktype = false;
		}
	}
	
	private void Academy_list(int _id, int _lv)
	{
	    // Does nothing once the node is locked. Otherwise the result is true only if the academy
	    // list holds this ID at or above the level.
	    if (locktype == true)
	    {
			locktype = false;
	        foreach (var academy in Game.AcademyMgr.AcademySkillList)
	        {
	            if (academy.key == _id && academy.value >= _lv)
	            {
	                locktype = true;
	            }
	        }
	    }
	}
	
	private void Academy_list2(int _id, int _lv)
	{
	    foreach (var academy in Game.AcademyMgr.AcademySkillList)
	    {
	        if (academy.key == _id && academy.value >= _lv)
	        {
	            // TemCan is only ever set to true here; the callers reset it to false before each
	            // slot's loop.
	            TemCan = true;
	        }
	    }
	}
	
	#region 读取玩家拥有的技能
	/// <summary>
	/// 初始化玩家拥有的信息
	/// </summary>
	private void S2CInitSkillList()
	{
		// TemLevel stays 0 when the skill is not owned, and it is the level passed to Judge.
		int TemLevel = 0;
		foreach (var item in Game.AcademyMgr.AcademySkillList)
		{
			if (item.key == SkillId && item.value >= 0)
			{
				TemLevel = item.value;
				locktype = true;
				Thislevel = item.value;
				Level.text = item.value.ToString() + "/" + MaxLevel.ToString();
                // SkillFull is set when the level equals MaxLevel and is not cleared here. It also
                // decides which window OnClick opens.
                if (item.value==MaxLevel)
                {
                    SkillFull = true;
                }
			}
		}
	    // The level turns green and the name blue when AcademyMgr.Judge accepts this skill at its
	    // current level or the skill is at max. Both are gray otherwise.
	    if (Game.AcademyMgr.Judge(SkillId, TemLevel) || SkillFull)
		{
			Level.color = Green;
			SkillName.color = Blue;
		}else
		{
			Level.color = Gray;
			SkillName.color = Gray;
		}
		if (locktype == true)
		{
			SkillUnlock();//如果该技能解锁了，点亮它
		}
	}
	#endregion
	#region 事件
	void OnPress()
	{
		AcademyUI.PressBoxPanel();
	}
	/// <summary>
	/// 满级时打开满级技能界面，否则打开单个技能界面
	/// </summary>
	void OnClick()
	{
	    // Both windows get the textures already shown on this node; only the single-skill window
	    // also gets AcademyUI. If the window fails to open, the handler returns without doing
	    // anything more.
	    if (SkillFull)
	    {
			ComponentBase StrengthenFullSkill = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LabImproved/StrengthenFullSkill",0,0);
			if(StrengthenFullSkill == null)
				return;
	        ((StrengthenFullSkill)StrengthenFullSkill).InitFullSkill(skillname, SkillId, Thislevel, PhotoTexture.mainTexture,
	                                                             Bg.mainTexture, BgFrame.spriteName);
	    }
	    else
	    {
			ComponentBase StrengthenOneSkill = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LabImproved/StrengthenOneSkill",0,0);
			if(StrengthenOneSkill == null)
				return;
	        ((StrengthenOneSkill)StrengthenOneSkill).InitOneSkill(AcademyUI, skillname, SkillId, Thislevel, PhotoTexture.mainTexture);
	    }
	}
	#endregion
	#endregion class		
}
