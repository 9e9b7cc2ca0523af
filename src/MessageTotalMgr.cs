/*
 * Filters game cue messages by id and routes each one to a display. PushMessage looks the id up in
 * the Cue table and stops when the row is missing. It also stops when the row's LevelLimit is set
 * and the CVBase building is below it, or when the id is in a fixed list of muted ids. A message
 * that passes goes either to PushNotice as a scrolling notice or to ProcessMsg. ProcessMsg reads
 * the row's Priority, turns the parameters into strings and hands them to ActivityTipBox,
 * TipMessageMgr or ErrorBox.
 */
using System;
using System.Collections.Generic;

public class MessageItem
{
	public int MsgId;

	public EMsgPriority EMsgPriority;

	public object[] paramsList;
}

public class MessageTotalMgr : Singleton<MessageTotalMgr>
{
	private List<MessageItem> _List = new List<MessageItem>();

	/// <summary>提示 id（Cue 表）</summary>
	public static class MSGTYPE
	{
		public const int CITY_OUT_BOXCOLLIDER = 1;
		public const int CVBASE_GETNEWSHIP = 2;
	}

	/// <summary>
	/// The level gate and the muted-id list run before isNotice is checked, so they silence notices
	/// too. For example, a row with LevelLimit 5 while CVBase is at level 3 returns at once, and a
	/// LevelLimit of -1 turns the gate off.
	/// </summary>
	public void PushMessage(int msgId, bool isNotice = false, params object[] paramsList)
	{
		ExlRow byId = ExlDataMgr.Cue.GetRowById(msgId);
		int cvBaseLevel = 0;
		int levelLimit = 0;
		if (byId != null)
		{
			levelLimit = (int)byId.GetRowField(ExlField_Cue.LevelLimit);
			if (levelLimit != -1)
			{
				cvBaseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
				if (cvBaseLevel < levelLimit)
				{
					return;
				}
			}
		}
		else
		{
			return;
		}
		// These ids are dropped silently even when their row exists and the level gate passes.
		if (msgId == 40 || msgId == 44 || msgId == 60 || msgId == 61 || msgId == 62 || msgId == 63 || msgId == 68 || msgId == 69 || msgId == 74 || msgId == 77 || msgId == 78 || msgId == 79 || msgId == 80 || msgId == 82 || msgId == 86 || msgId == 87 || msgId == 88 || msgId == 90 || msgId == 92 || msgId == 100 || msgId == 101 || msgId == 102 || msgId == 103 || msgId == 107 || msgId == 108 || msgId == 120 || msgId == 123 || msgId == 125 || msgId == 130 || msgId == 135 || msgId == 136 || msgId == 137 || msgId == 138 || msgId == 139 || msgId == 140 || msgId == 141 || msgId == 142 || msgId == 143 || msgId == 145 || msgId == 150 || msgId == 152 || msgId == 153 || msgId == 154 || msgId == 155 || msgId == 38 || msgId == 39)
		{
			return;
		}
		if (isNotice)
		{
			PushNotice(paramsList);
			return;
		}
		EMsgPriority eMsgPriority = EMsgPriority.ErrorCueMild;
		if (byId != null)
		{
			// Priority is parsed from the field's text, so a non-numeric value throws
			// FormatException.
			eMsgPriority = (EMsgPriority)int.Parse(byId.GetRowField(ExlField_Cue.Priority).ToString());
		}
		else
		{
			ErrorBox.InitErrorBoxMild("No Error MsgId ===" + msgId, false, 0);
		}
		ProcessMsg(msgId, byId, eMsgPriority, paramsList);
	}

	/// <summary>
	/// Expects text, play count and interval, in that order, each parsed from its ToString; with
	/// fewer than three items nothing is shown. For example, ("Maintenance", 2, 0.5f) becomes
	/// ShowNotice("Maintenance", 2, 0.5).
	/// </summary>
	public void PushNotice(params object[] paramsList)
	{
		if (paramsList.Length < 3)
		{
			return;
		}
		Singleton<TipMessageMgr>.Instance.ShowNotice(paramsList[0].ToString(), int.Parse(paramsList[1].ToString()), float.Parse(paramsList[2].ToString()));
	}

	/// <summary>
	/// Each branch turns every parameter into a string with ToString, so a null element throws
	/// NullReferenceException.
	/// </summary>
	private void ProcessMsg(int msgId, ExlRow line, EMsgPriority msgPriority = EMsgPriority.None, params object[] paramsList)
	{
		switch (msgPriority)
		{
		case EMsgPriority.Cue:
		{
			// Cue messages pass two more gates: the game must have entered its game state, and the
			// Stronghold level must not be below LevelLimit. When no Stronghold info is found, the
			// level gate is skipped, and a limit of -1 never blocks a level of 0 or more.
			int levelLimit = (int)line.GetRowField(ExlField_Cue.LevelLimit);
			if (!Singleton<Game>.Instance.EnterGameState)
			{
				break;
			}
			CityBuildingMgr buildingInfoByType = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.Stronghold);
			if (buildingInfoByType != null && buildingInfoByType.BuildingInfo.level < levelLimit)
			{
				break;
			}
			List<string> paramsLiatStr2 = new List<string>();
			for (int j = 0; j < paramsList.Length; j++)
			{
				paramsLiatStr2.Add(paramsList[j].ToString());
			}
			ActivityTipBox.OpenTipBox(msgId, paramsLiatStr2);
			break;
		}
		case EMsgPriority.MessageCue:
		{
			List<string> cueParams = new List<string>();
			for (int m = 0; m < paramsList.Length; m++)
			{
				cueParams.Add(paramsList[m].ToString());
			}
			// Unlike Cue and CueTop, this branch has no game-state or level gate.
			Singleton<TipMessageMgr>.Instance.Show(msgId, cueParams, 0);
			break;
		}
		case EMsgPriority.ErrorCueMild:
		{
			string message2 = string.Empty;
			if (line == null)
			{
				break;
			}
			List<string> mildParams = new List<string>();
			for (int i = 0; i < paramsList.Length; i++)
			{
				mildParams.Add(paramsList[i].ToString());
			}
			if (mildParams != null && mildParams.Count > 0)
			{
				string[] formatArgs = new string[mildParams.Count];
				// For -20012 the first two parameters are Building row ids, shown as translated
				// building names, and the third is used as given; this needs at least three
				// parameters, and fewer throw on indexing.
				if (msgId == -20012)
				{
					ExlRow rowById = ExlDataMgr.Building.GetRowById(int.Parse(mildParams[0]));
					formatArgs[0] = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Building.BuildingName).ToString());
					rowById = ExlDataMgr.Building.GetRowById(int.Parse(mildParams[1]));
					formatArgs[1] = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Building.BuildingName).ToString());
					formatArgs[2] = mildParams[2].ToString();
				}
				else if (msgId == -11021)
				{
					// The special cases fill only the slots they name, and string.Format renders
					// the null slots left over as empty text; for example, -11021 with two
					// parameters formats {1} as "".
					ExlRow rowById2 = ExlDataMgr.EmpireQuest.GetRowById(int.Parse(mildParams[0]));
					formatArgs[0] = ExlDataMgr.GetTranslation((string)rowById2.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
				}
				else if (msgId == -120035 || msgId == -11008)
				{
					ExlRow rowById3 = ExlDataMgr.Building.GetRowById(int.Parse(mildParams[0]));
					formatArgs[0] = ExlDataMgr.GetTranslation(rowById3.GetRowField(ExlField_Building.BuildingName).ToString());
					formatArgs[1] = mildParams[1].ToString();
				}
				else if (msgId == 224 || msgId == 225 || msgId == 226 || msgId == 227)
				{
					ExlRow rowById4 = ExlDataMgr.AirPlane.GetRowById(int.Parse(mildParams[0]));
					formatArgs[0] = ExlDataMgr.GetTranslation(rowById4.GetRowField(ExlField_AirPlane.PlaneName).ToString());
				}
				else if (msgId == -16107)
				{
					formatArgs[0] = ExlField_WorldBuilding.GetBuildingNameById(int.Parse(mildParams[0]));
				}
				else
				{
					// The default case copies parameters in order, so the text "Need {0} gold"
					// with ["500"] gives "Need 500 gold".
					for (int k = 0; k < mildParams.Count; k++)
					{
						formatArgs[k] = mildParams[k];
					}
				}
				string translation = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Cue.CueText).ToString());
				// The text is only formatted when it contains "}". A parameterised call on a text
				// with no placeholder shows the text as it is.
				if (translation.Contains("}"))
				{
					message2 = string.Format(translation, formatArgs);
				}
				else
				{
					message2 = translation;
				}
			}
			else
			{
				message2 = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Cue.CueText).ToString());
			}
			ErrorBox.InitErrorBoxMild(message2);
			break;
		}
		case EMsgPriority.ErrorCue:
		{
			if (line == null)
			{
				break;
			}
			string errorText = string.Empty;
			if (line == null)
			{
				break;
			}
			List<string> errorParams = new List<string>();
			for (int l = 0; l < paramsList.Length; l++)
			{
				errorParams.Add(paramsList[l].ToString());
			}
			if (errorParams != null && errorParams.Count > 0)
			{
				string[] errorArgs = new string[errorParams.Count];
				for (int n = 0; n < errorParams.Count; n++)
				{
					errorArgs[n] = errorParams[n];
				}
				// Here the text is always formatted when parameters exist, with no check for "}",
				// so an unescaped brace in the text throws FormatException.
				errorText = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Cue.CueText).ToString()), errorArgs);
			}
			else
			{
				errorText = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Cue.CueText).ToString());
			}
			// Only -127019 opens the error box, without a lock.
			if (msgId == -127019)
			{
				ErrorBox.InitErrorBox(errorText, needLock: false);
			}
			else
			{
				ErrorBox.InitErrorBox(errorText);
			}
			break;
		}
		case EMsgPriority.CueTop:
		{
			// Same two gates as Cue, then the message is shown through ShowTop.
			int topLevelLimit = (int)line.GetRowField(ExlField_Cue.LevelLimit);
			if (!Singleton<Game>.Instance.EnterGameState)
			{
				break;
			}
			CityBuildingMgr buildingInfoByType = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.Stronghold);
			if (buildingInfoByType != null && buildingInfoByType.BuildingInfo.level < topLevelLimit)
			{
				break;
			}
			List<string> topParams = new List<string>();
			for (int paramIndex = 0; paramIndex < paramsList.Length; paramIndex++)
			{
				topParams.Add(paramsList[paramIndex].ToString());
			}
			Singleton<TipMessageMgr>.Instance.ShowTop(msgId, topParams);
			break;
		}
		case EMsgPriority.Notice:
		{
			int levelLimit = (int)line.GetRowField(ExlField_Cue.LevelLimit);
			if (!Singleton<Game>.Instance.EnterGameState)
			{
				break;
			}
			CityBuildingMgr buildingInfoByType = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.Stronghold);
			if (buildingInfoByType != null && buildingInfoByType.BuildingInfo.level < levelLimit)
			{
				break;
			}
			break;
		}
		}
	}
}
