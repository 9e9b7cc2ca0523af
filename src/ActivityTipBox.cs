/*
 * Shows a single activity tip popup under the MyUI camera. OpenTipBox drops calls made before the
 * game state is entered, during the guide, or while the stronghold level is below the cue row's
 * limit. It then replaces any earlier popup with a fresh prefab instance and passes the id and
 * strings to InitActivityTip. InitActivityTip plays the row's sound and formats the row's
 * translated text into the label.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityTipBox : MonoBehaviour
{
	public UILabel ActivityDesc;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// The arguments fill the row's format string. For ids 1021 and 1022 only arrayStr[0] is used,
	/// read as comma-separated building ids, and an empty list throws. Id 1020 shows the text
	/// without formatting. Any other id passes the whole list as format arguments.
	/// </summary>
	public void InitActivityTip(int tipId,List<string> arrayStr)
	{
		ExlRow eRow = ExlDataMgr.Cue.GetRowById(tipId);
		if(eRow == null)
			return ;
		
		string voiceString = eRow.GetRowField(ExlField_Cue.Music).ToString();
		// A Music value of "-1" means the row has no sound.
		if(voiceString != "-1")
		{
			AudioClip tipTexture = Resources.Load(voiceString) as AudioClip;
			BackSoundMgr.Instance.SoundRes.PlayOneShot(tipTexture);
		}			
		
		if(tipId == 1022 || tipId==1021)
		{
			string strArray=null;
			string arrString=arrayStr[0];
			// Example: "3,5" gives ",Name3,Name5", because appending to a null string starts from
			// empty, so the leading comma stays. Each part must parse as an int, or int.Parse
			// throws.
			string[] arr2=arrString.Split(',');
			if(arr2.Length>0)
			{
				for(int i=0;i<arr2.Length;i++)
				{
					strArray+=","+ExlField_WorldBuilding.GetBuildingNameById(int.Parse(arr2[i]));
				}
			}
			string sTxt = ExlDataMgr.GetTranslation(eRow.GetRowField(ExlField_Cue.CueText).ToString());
			ActivityDesc.text = string.Format(sTxt, strArray);				
		}
		else if(tipId==1020)
		{
			string sTxt = ExlDataMgr.GetTranslation(eRow.GetRowField(ExlField_Cue.CueText).ToString());
			ActivityDesc.text = sTxt;				
		}
		else
		{
			string sTxt = ExlDataMgr.GetTranslation(eRow.GetRowField(ExlField_Cue.CueText).ToString());
			ActivityDesc.text = string.Format(sTxt,arrayStr.ToArray());				
		}	

	}
	
	
	/// <summary>
	/// Shared by all calls, so at most one popup opened by OpenTipBox exists at a time.
	/// </summary>
	static GameObject ActivityObj=null;
	
	static public void OpenTipBox(int tipId,List<string> arrayStr)
	{
		if(!Game.Instance.EnterGameState)
		{
			return;
		}
		ExlRow eRow = ExlDataMgr.Cue.GetRowById(tipId);
		if(eRow != null)
		{
			GameDebug.Log("Tips消息ID:"+(int)eRow.GetRowField(ExlField_Cue.CueID));
			//添加等级限制
			int LevelLimit=(int)eRow.GetRowField(ExlField_Cue.LevelLimit);
			CityBuildingMgr bMgr = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.Stronghold);
			if(bMgr!=null &&bMgr.BuildingInfo.level<LevelLimit)
			{
				return;
			}
			//新手引导过程中不让弹出活动提示框
			if(UIGuideMgr.gettype())
			{
				return;
			}
		}
		
		
		
		Camera Mycamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI"));
		if (Mycamera!=null)
		{
			GameObject myGameObject=Mycamera.gameObject;
			if(myGameObject!=null)
			{
				GameObject child    = GameAssetCache.LoadPrefab("Prefabs/TipBox/ActivityTipBox", false, true, true, null) as GameObject;							
				if(ActivityObj!=null)
				{
					DestroyImmediate(ActivityObj);
				}
				ActivityObj = NGUITools.AddChild(myGameObject,child);
				ActivityObj.transform.localPosition=child.transform.localPosition;
				ActivityTipBox atb = ActivityObj.GetComponent<ActivityTipBox>();
				atb.InitActivityTip(tipId,arrayStr);
			}		
		}		
	}

	
}
