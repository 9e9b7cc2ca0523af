/*
 * Turns server marquee messages into display text and stores them for playback. InitMarqueeText
 * looks up the message id in the top-message table, builds the text through GetDetailContent, and
 * routes the result by its handle value: ordinary entries wait in a first-in-first-out queue,
 * while an important one takes a single slot that each later important message overwrites.
 * GetDetailContent picks a formatting rule per content type and turns id parameters into names
 * from data tables. GetAllianceZhanWei maps the group codes used by the Bermuda messages to text.
 */
using System;
using System.Collections.Generic;
using net_pb;

public class MarqueeMgr
{
	/// <summary>
	/// Holds only the latest important message; it is a single slot, so a second important message
	/// replaces the first.
	/// </summary>
	public MarqueeClass ImportantQueueID;

	/// <summary>
	/// Ordinary messages (handle 0), kept in arrival order.
	/// </summary>
	public Queue<MarqueeClass> MarqueeQueue = new Queue<MarqueeClass>();

	public void InitMarqueeText(S2CMarquee info)
	{
		int msgId = info.msgId;
		int handleById = ExlField_TopMessage.GetHandleById(msgId);
		// A negative handle drops the message entirely, and the game is not notified of it either.
		if (handleById < 0)
		{
			return;
		}
		string content = ExlField_TopMessage.GetContent(msgId);
		int contentType = ExlField_TopMessage.GetContentType(msgId);
		content = this.GetDetailContent(content, info.msgParams, (MarqueeEnum)contentType);
		int playCount = ExlField_TopMessage.GetPlayCount(msgId);
		MarqueeClass marqueeClass = new MarqueeClass();
		marqueeClass.content = content;
		marqueeClass.count = playCount;
		// Handle 0 goes to the regular queue; any positive handle takes the important slot.
		if (handleById == 0)
		{
			this.MarqueeQueue.Enqueue(marqueeClass);
		}
		else
		{
			this.ImportantQueueID = marqueeClass;
		}
		// Game is notified only after the entry is stored, so during that call the new entry is
		// already in the queue or the slot.
		Game.S2COnTopMessage(msgId);
	}

	/// <summary>
	/// Each case checks the parameter count it expects and returns early on success. A count
	/// mismatch or an id that fails TryParse breaks out to the fallback at the end, which either
	/// formats with the raw parameters or returns the template unchanged.
	/// </summary>
	private string GetDetailContent(string text, List<string> msgparams, MarqueeEnum messageType)
	{
		switch (messageType)
		{
		case MarqueeEnum.GetMiracle:
			// GetMiracle passes every parameter straight through, with no count check.
			return string.Format(text, msgparams.ToArray());
		case MarqueeEnum.GetCV:
		{
			string cvName = string.Empty;
			// Parameter 0 is shown as-is and parameter 1 is a CV id replaced by its name; a third
			// parameter, when present, follows the name unchanged.
			if (msgparams.Count == 2)
			{
				int cVIDByGody = 0;
				if (int.TryParse(msgparams[1], out cVIDByGody))
				{
					cvName = ExlField_CVData.GetName(cVIDByGody);
					return string.Format(text, new object[]
					{
						msgparams[0],
						cvName
					});
				}
			}
			if (msgparams.Count == 3)
			{
				int cVIDByGody2 = 0;
				if (int.TryParse(msgparams[1], out cVIDByGody2))
				{
					cvName = ExlField_CVData.GetName(cVIDByGody2);
					return string.Format(text, new object[]
					{
						msgparams[0],
						cvName,
						msgparams[2]
					});
				}
			}
			break;
		}
		case MarqueeEnum.GetItemForBox:
			if (msgparams.Count == 3)
			{
				int boxId = 0;
				int rewardId = 0;
				// Both ids must parse; e.g. ["Ann", "501", "702"] becomes Ann, the name of item
				// 501 and the name of item 702.
				if (int.TryParse(msgparams[1], out boxId) && int.TryParse(msgparams[2], out rewardId))
				{
					string itemName = ExlField_Item.GetItemName(boxId, 0);
					string itemName2 = ExlField_Item.GetItemName(rewardId, 0);
					return string.Format(text, new object[]
					{
						msgparams[0],
						itemName,
						itemName2
					});
				}
			}
			if (msgparams.Count == 4)
			{
				int boxId2 = 0;
				int rewardId2 = 0;
				if (int.TryParse(msgparams[1], out boxId2) && int.TryParse(msgparams[2], out rewardId2))
				{
					string itemName3 = ExlField_Item.GetItemName(boxId2, 0);
					string itemName4 = ExlField_Item.GetItemName(rewardId2, 0);
					return string.Format(text, new object[]
					{
						msgparams[0],
						itemName3,
						itemName4,
						msgparams[3]
					});
				}
			}
			break;
		case MarqueeEnum.GetGenius:
			if (msgparams.Count == 3)
			{
				int iD = 0;
				if (int.TryParse(msgparams[1], out iD))
				{
					string geniusNameBYID = ExlField_Genius.GetGeniusNameBYID(iD);
					return string.Format(text, new object[]
					{
						msgparams[0],
						geniusNameBYID,
						msgparams[2]
					});
				}
			}
			break;
		case MarqueeEnum.GetItemDirect:
		{
			string directItemName = string.Empty;
			if (msgparams.Count == 2)
			{
				int itemIDByItemKey = 0;
				if (int.TryParse(msgparams[1], out itemIDByItemKey))
				{
					directItemName = ExlField_Item.GetItemName(itemIDByItemKey, 0);
					return string.Format(text, new object[]
					{
						msgparams[0],
						directItemName
					});
				}
			}
			if (msgparams.Count == 3)
			{
				int itemIDByItemKey2 = 0;
				if (int.TryParse(msgparams[1], out itemIDByItemKey2))
				{
					directItemName = ExlField_Item.GetItemName(itemIDByItemKey2, 0);
					return string.Format(text, new object[]
					{
						msgparams[0],
						directItemName,
						msgparams[2]
					});
				}
			}
			break;
		}
		case MarqueeEnum.GetAirDirect:
		{
			string planeName = string.Empty;
			if (msgparams.Count == 2)
			{
				int airIDByLordAir = 0;
				if (int.TryParse(msgparams[1], out airIDByLordAir))
				{
					planeName = ExlField_AirPlane.GetPlaneName(airIDByLordAir);
					return string.Format(text, new object[]
					{
						msgparams[0],
						planeName
					});
				}
			}
			if (msgparams.Count == 3)
			{
				int airIDByLordAir2 = 0;
				if (int.TryParse(msgparams[1], out airIDByLordAir2))
				{
					planeName = ExlField_AirPlane.GetPlaneName(airIDByLordAir2);
					return string.Format(text, new object[]
					{
						msgparams[0],
						planeName,
						msgparams[2]
					});
				}
			}
			break;
		}
		case MarqueeEnum.SendGift:
		{
			string giftTitle = string.Empty;
			if (msgparams.Count == 3)
			{
				int giftId = 0;
				// Here the gift id is the third parameter, not the second; the first two are shown
				// unchanged.
				if (int.TryParse(msgparams[2], out giftId))
				{
					string giftHeading = Game.PayMsg.GetGiftHeading(giftId);
					// The payment manager's heading is used first; only an empty result falls back
					// to the reward table, and either key is then translated.
					if (giftHeading == string.Empty)
					{
						giftHeading = ExlField_PayReward.GetHeading(giftId);
					}
					giftTitle = ExlDataMgr.GetTranslation(giftHeading);
					return string.Format(text, new object[]
					{
						msgparams[0],
						msgparams[1],
						giftTitle
					});
				}
			}
			break;
		}
		case MarqueeEnum.GetEgg:
		{
			string eggName = string.Empty;
			if (msgparams.Count == 3)
			{
				int eggId = 0;
				if (int.TryParse(msgparams[1], out eggId))
				{
					eggName = ExlField_Item.GetItemName(eggId, 0);
					return string.Format(text, new object[]
					{
						msgparams[0],
						eggName,
						msgparams[2]
					});
				}
			}
			break;
		}
		case MarqueeEnum.GetWeekAllianceGift:
			if (msgparams.Count == 2)
			{
				return string.Format(text, new object[]
				{
					msgparams[0],
					msgparams[1]
				});
			}
			break;
		case MarqueeEnum.BermudaEnd:
			// BermudaEnd needs four parameters and a template with four '{' characters, since
			// splitting on '{' yields one more piece than there are braces.
			if (msgparams.Count == 4 && text.Split(new char[]
			{
				'{'
			}).Length == 5)
			{
				return string.Format(text, msgparams.ToArray());
			}
			break;
		case MarqueeEnum.SeasonEnd:
			// SeasonEnd has no rule of its own and goes straight to the fallback.
			break;
		case MarqueeEnum.BermudaXuanShi:
			if (msgparams.Count == 2)
			{
				// The Bermuda, egg and gacha cases use int.Parse, so a non-numeric id throws
				// FormatException here instead of reaching the fallback as the TryParse cases do.
				int iD = int.Parse(msgparams[1]);
				string translation = ExlDataMgr.GetTranslation(ExlField_BuildingDistribution.GetNameById(iD));
				// Parameter 0 is a group code turned into text by GetAllianceZhanWei, and
				// parameter 1 is a building id turned into its translated name.
				return string.Format(text, this.GetAllianceZhanWei(msgparams[0]), translation);
			}
			break;
		case MarqueeEnum.BermudaFirstOccupy:
			if (msgparams.Count == 3)
			{
				int iD2 = int.Parse(msgparams[1]);
				string translation2 = ExlDataMgr.GetTranslation(ExlField_BuildingDistribution.GetNameById(iD2));
				return string.Format(text, new object[]
				{
					this.GetAllianceZhanWei(msgparams[0]),
					translation2,
					msgparams[2]
				});
			}
			break;
		case MarqueeEnum.BermudaAttack:
			if (msgparams.Count == 3)
			{
				// For attack and capture, the first two parameters are both group codes and the
				// building id is the third.
				int iD3 = int.Parse(msgparams[2]);
				string translation3 = ExlDataMgr.GetTranslation(ExlField_BuildingDistribution.GetNameById(iD3));
				return string.Format(text, new object[]
				{
					this.GetAllianceZhanWei(msgparams[0]),
					this.GetAllianceZhanWei(msgparams[1]),
					translation3
				});
			}
			break;
		case MarqueeEnum.BermudaCapture:
			if (msgparams.Count == 3)
			{
				int iD4 = int.Parse(msgparams[2]);
				string translation4 = ExlDataMgr.GetTranslation(ExlField_BuildingDistribution.GetNameById(iD4));
				return string.Format(text, new object[]
				{
					this.GetAllianceZhanWei(msgparams[0]),
					this.GetAllianceZhanWei(msgparams[1]),
					translation4
				});
			}
			break;
		case MarqueeEnum.GetEggNewGood:
			if (msgparams.Count == 3)
			{
				// These egg and gacha cases look names up in the egg table rather than the item
				// table.
				string itemName5 = ExlField_Egg.GetItemName(int.Parse(msgparams[2]));
				return string.Format(text, new object[]
				{
					msgparams[0],
					msgparams[1],
					itemName5
				});
			}
			break;
		case MarqueeEnum.GetEggNew:
			if (msgparams.Count == 2)
			{
				string itemName6 = ExlField_Egg.GetItemName(int.Parse(msgparams[1]));
				return string.Format(text, new object[]
				{
					msgparams[0],
					itemName6
				});
			}
			break;
		case MarqueeEnum.GetBoxGaChaGood:
			if (msgparams.Count == 3)
			{
				string itemName7 = ExlField_Egg.GetItemName(int.Parse(msgparams[2]));
				return string.Format(text, new object[]
				{
					msgparams[0],
					msgparams[1],
					itemName7
				});
			}
			break;
		case MarqueeEnum.GetBoxGaCha:
			if (msgparams.Count == 2)
			{
				string itemName8 = ExlField_Egg.GetItemName(int.Parse(msgparams[1]));
				return string.Format(text, new object[]
				{
					msgparams[0],
					itemName8
				});
			}
			break;
		}
		// The fallback formats only when the brace count matches the parameters: "{0} got {1}"
		// splits on '{' into 3 pieces, so it is formatted with exactly 2 parameters. Otherwise, or
		// with no parameters, the template is returned as it is.
		if (msgparams.Count != 0 && text.Split(new char[]
		{
			'{'
		}).Length == msgparams.Count + 1)
		{
			return string.Format(text, msgparams.ToArray());
		}
		return text;
	}

	public string GetAllianceZhanWei(string group)
	{
		// Only "3" and "2" map to text entries; any other code yields an empty string, which
		// leaves a blank in the formatted message.
		if (group.Equals("3"))
		{
			return ExlDataMgr.GetText(2000966);
		}
		if (group.Equals("2"))
		{
			return ExlDataMgr.GetText(2000967);
		}
		return string.Empty;
	}
}
