/*
 * Shows one boss part (difficulty grade) in the mode list: grade text, required active points, a
 * grade colour and a progress label. The progress label is empty with an icon for the part in
 * battle, and otherwise follows the manager's part state. ClickThisItem uses the row stored by
 * SetData, so SetData must run first. Clicking the part in battle jumps the world map to the
 * battle. A passed or unlocked part opens the boss info window, and a locked one pushes a message.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceBossModesItem : MonoBehaviour
{
	public GameObject TextureIcon;
	public UITexture TextureActive ;
	public UILabel LabModes ;
	public UILabel LabProgress ;
	public UISprite SprBG ;
	public UITable TableModes ;
	public UITable TablePoint ;
	
	public UILabel LabNeedPointText ;
	
	private ExlRow RowBossPart ;
	
	
	
	public void SetData(ExlRow row)
	{
		if( row == null )  return ;
		
		RowBossPart = row ;
		
		int partId = RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.BossPartID);
		int bossId = RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.BossID);

		string modeStr = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AllianceBossPart.GradeText).ToString()) ;
		
		AllianceBossHelper.SetLableText(LabModes,modeStr) ;
		
		string pointStr = GameCoinUtil.ToQianFenHaoString(row.GetRowFieldInt(ExlField_AllianceBossPart.ActiveValue)) ;
		
		AllianceBossHelper.SetLableText(LabNeedPointText,pointStr);
		
		int grade = row.GetRowFieldInt(ExlField_AllianceBossPart.PartGrade) ;
		// Label and background share the grade colour; a locked part later overrides the
		// background.
		LabModes.color = AllianceBossMgr.GetModesNameColor(grade) ;
		SprBG.color = AllianceBossMgr.GetModesNameColor(grade) ;
		
		int bossId1 = 0 ;
		int partId1 = 0 ;
		if(Game.AlliancesBossMgr.BossBattleInfo != null)
		{
			bossId1 = Game.AlliancesBossMgr.BossBattleInfo.bossId ;
			partId1 = Game.AlliancesBossMgr.BossBattleInfo.partId ;
		}
		
		string progressStr = string.Empty ;
		// The part currently in battle gets the icon, a green label and no progress text.
		if(bossId1 == bossId && partId == partId1)
		{
			progressStr = string.Empty ;
			AllianceBossHelper.SetActiveObject(TextureIcon,true) ;
			LabProgress.color = AllianceBossHelper.ConvertColor(155,255,125);
		}
		else
		{
			AllianceBossHelper.SetActiveObject(TextureIcon,false) ;
			AllianceBossState state = Game.AlliancesBossMgr.GetBossPartState(partId);
			
			// Passed parts show text 2001228 in orange; locked parts show 2001230 in red and grey
			// out the background set above.
			if(state == AllianceBossState.Pass)
			{
				progressStr = ExlDataMgr.GetText(2001228);			// 已通关
				LabProgress.color = AllianceBossHelper.ConvertColor(255,122,0);
			}
			else if(state == AllianceBossState.Lock)
			{
				progressStr = ExlDataMgr.GetText(2001230);			// 未开启
				LabProgress.color = AllianceBossHelper.ConvertColor(235,46,46);
				SprBG.color = AllianceBossHelper.ConvertColor(38,38,38);
			}
			else
			{
				// Any other state leaves the progress text empty.
				progressStr = string.Empty ;	// 进行中
			}
		}
		AllianceBossHelper.SetLableText(LabProgress,progressStr);
	}
	
	
	
	
	public void ClickThisItem()
	{
		int bossId = RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.BossID);
		int partId = RowBossPart.GetRowFieldInt(ExlField_AllianceBossPart.BossPartID);
		
		net_pb.PBAllianceBossBattle bossInfo = Game.AlliancesBossMgr.BossBattleInfo ;
		
		//当前选中的
		if(bossInfo != null && bossInfo.bossId == bossId && bossInfo.partId == partId)
		{
			// Closes all panels and switches to scene layers 1 and 0, then converts the battle
			// point from land to unit coordinates and moves the view there; the return skips the
			// state check below.
			WorldUIMain.Instance.CloseAllUIPanel();
            World.Instance.CloseLandInfoCircle();
			List<int> layerIds = new List<int>() ;
			layerIds.Add(1) ;
			layerIds.Add(0) ;
			WorldUIMain.Instance.OnSceneChange(layerIds, true);
			
			WorldUnit cityUint = World.TransformLandToUnit(bossInfo.point.x,bossInfo.point.y) ;
			WorldUIMain.Instance.GotoPositionByUnit(cityUint.x,cityUint.y) ;
			return ;
		}
		
		AllianceBossState state = Game.AlliancesBossMgr.GetBossPartState(partId) ;
		if(state == AllianceBossState.Pass || state ==AllianceBossState.UnLock)
		{
			ComponentBase cmp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceBossInfoUI", 0);
			// The info window is seeded with the first monster row of the part, so the part needs
			// at least one monster row.
			List<ExlRow> monsterRows = ExlField_AllianceBossMonster.GetDatasForPartId(partId) ;
			(cmp as AllianceBossInfoUI).InitialSummon(monsterRows[0]) ;
		}
		else
		{
			// Any state other than Pass or UnLock only pushes message -127170.
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127170,false) ;
		}
		
		
	}
}
