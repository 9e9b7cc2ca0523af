/*
 * Drives one slot in a row of appointment slots. A slot shows an assigned member, an empty
 * placeholder, or a locked slot with the building level it needs. A parent panel sets it up
 * through InitPowerAreaAppointHeroItem, InitOtherAppointItem or, for a locked slot,
 * InitNextAppointLv. ClickItem later hands the stored member and slot index back to each parent
 * reference that is set. Every visual has an NGUI field and a Unity UI field, each null-checked,
 * so a prefab may wire either set.
 */
using UnityEngine;
using System;
using net_pb;

public class PowerAreaAppointHeroItem : MonoBehaviour
{
	public UITexture HeroIcon;
	public UISprite  QualityBackLeft;
	public BoxCollider Box;
	public UILabel NeedLv;
	public UIRadioButton Radiobutton;
	
	public UnityEngine.UI.RawImage UHeroIcon;
	public UnityEngine.UI.Image  UQualityBackLeft;
	public UnityEngine.UI.Button UBox;
	public UnityEngine.UI.Text UNeedLv;

	public GameObject Lock;

	private int CurrentHeroId;

	/// <summary>
	/// Path of the icon last requested. The download callback compares against it, so a finished
	/// download for an earlier path is ignored.
	/// </summary>
	private string _CurrHeroIcon;
	
	private PBPeculiarMemberInfo HeroInfo;
	private PowerAreaAppointHeroUI AppointHeroUI;
	private PowerAreaOtherAppointDetailUI OtherUI;
	
	private int CurrentIndex;

	private bool CanAppoint;

	public void InitPowerAreaAppointHeroItem(PowerAreaAppointHeroUI parentui,PBPeculiarMemberInfo info , int index)
	{
		AppointHeroUI = parentui;
		// Clears need-level text left over when this pooled object was last shown as a locked
		// slot.
		if(NeedLv !=null)
		{
			NeedLv.text = string.Empty;			
		}
		if(UNeedLv !=null)
		{
			UNeedLv.text = string.Empty;			
		}
		CurrentIndex = index;

		// Undoes the locked state that InitNextAppointLv sets: the lock is hidden, clicks are
		// enabled and the icon is shown again.
		if(Lock.activeSelf)
		{
			Lock.SetActive(false);
		}
		if(Box!=null)
		{
			Box.enabled = true;
		}
		if(UBox!=null)
		{
			UBox.enabled = true;
		}
		HeroInfo = info;
		if(HeroIcon!=null)
		{
			HeroIcon.gameObject.SetActive(true);
		}
		if(UHeroIcon!=null)
		{
			UHeroIcon.gameObject.SetActive(true);
		}
		// A null member means an unfilled slot, shown with the placeholder texture and a gray
		// quality backing.
		if(info == null)
		{
			_CurrHeroIcon = "Textures/HeadIcons/yinengqu/tiancai_kong";

			if(HeroIcon!=null)
			{
				// DownLoadHeroIconIconCallback assigns the texture again when the asset with this
				// name reports in.
				HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
			}
			if(UHeroIcon!=null)
			{
				UHeroIcon.texture = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
			}
			if(QualityBackLeft!=null)
			{
				QualityBackLeft.color = Color.gray;
			}
			if(UQualityBackLeft!=null)
			{
				UQualityBackLeft.color = Color.gray;
			}
		}
		else
		{
			CurrentHeroId = info.geniusId;
			_CurrHeroIcon = ExlField_Genius.GetGeniusIconBYID(CurrentHeroId);

			if(HeroIcon!=null)
			{
				HeroIcon.mainTexture  = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
			}
			if(UHeroIcon!=null)
			{
				UHeroIcon.texture  = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
			}
			// Quality comes from the member's level and talent together, then maps to a colour
			// through Game.PowerAreaMgr.
			int quality = ExlField_GeniusLevel.GetQuality(info.level,info.talent);
			if(QualityBackLeft!=null)
			{
				QualityBackLeft.color = Game.PowerAreaMgr.GetQualityColor(quality);
			}
			if(UQualityBackLeft!=null)
			{
				UQualityBackLeft.color = Game.PowerAreaMgr.GetQualityColor(quality);
			}
		}
	}

	/// <summary>
	/// Same steps as InitPowerAreaAppointHeroItem, but it records the other detail panel as parent,
	/// so ClickItem reports there.
	/// </summary>
	public void InitOtherAppointItem(PowerAreaOtherAppointDetailUI parentui,PBPeculiarMemberInfo info , int index)
	{		
		OtherUI = parentui;
		if(NeedLv !=null)
		{
			NeedLv.text = string.Empty;			
		}
		if(UNeedLv !=null)
		{
			UNeedLv.text = string.Empty;			
		}
		CurrentIndex = index;
		
		if(Lock.activeSelf)
		{
			Lock.SetActive(false);
		}
		if(Box!=null)
		{
			Box.enabled = true;
		}
		if(UBox!=null)
		{
			UBox.enabled = true;
		}
		HeroInfo = info;
		if(HeroIcon!=null)
		{
			HeroIcon.gameObject.SetActive(true);
		}
		if(UHeroIcon!=null)
		{
			UHeroIcon.gameObject.SetActive(true);
		}
		if(info == null)
		{
			_CurrHeroIcon = "Textures/HeadIcons/yinengqu/tiancai_kong";
			if(HeroIcon!=null)
			{
				HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
			}
			if(UHeroIcon!=null)
			{
				UHeroIcon.texture = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
			}
			if(QualityBackLeft!=null)
			{
				QualityBackLeft.color = Color.gray;
			}
			if(UQualityBackLeft!=null)
			{
				UQualityBackLeft.color = Color.gray;
			}
		}
		else
		{
			CurrentHeroId = info.geniusId;
			_CurrHeroIcon = ExlField_Genius.GetGeniusIconBYID(CurrentHeroId);
			if(HeroIcon!=null)
			{
				HeroIcon.mainTexture  = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
			}
			if(UHeroIcon!=null)
			{
				UHeroIcon.texture  = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
			}
			int quality = ExlField_GeniusLevel.GetQuality(info.level,info.talent);
			if(QualityBackLeft!=null)
			{
				QualityBackLeft.color = Game.PowerAreaMgr.GetQualityColor(quality);
			}
			if(UQualityBackLeft!=null)
			{
				UQualityBackLeft.color = Game.PowerAreaMgr.GetQualityColor(quality);
			}
		}
	}
	/// <summary>
	/// Shows a slot the building has not unlocked yet: the member is cleared, clicks are off, the
	/// icon is hidden, the lock is shown and the label gives the required building level.
	/// </summary>
	public void InitNextAppointLv(PowerAreaAppointHeroUI parentui ,int index, int buildingid, bool outSide  =false)
	{
		AppointHeroUI = parentui;
		if(Lock.activeSelf==false)
		{
			Lock.SetActive(true);
		}
		if(Box!=null)
		{
			Box.enabled = false;
		}
		if(UBox!=null)
		{
			UBox.enabled = false;
		}
		HeroInfo = null;

		if(HeroIcon!=null)
		{
			HeroIcon.gameObject.SetActive(false);
		}
		if(UHeroIcon!=null)
		{
			UHeroIcon.gameObject.SetActive(false);
		}

		// The slot index is zero-based but the table lookup gets index+1, so slot 0 asks for the
		// requirement of slot 1.
		int needLv = ExlField_AbilityArea.GetNeedLv(buildingid,index+1);
		// When outSide is set, the label is a short "Lv N" in larger type. Otherwise a localized
		// format string is filled with the level.
		if(outSide)
		{
			if(NeedLv!=null)
			{
				NeedLv.fontSize = 28;
				NeedLv.text = "Lv "+needLv;
			}
			if(UNeedLv!=null)
			{
				UNeedLv.fontSize = 46;
				UNeedLv.text = "Lv "+needLv;
			}
		}
		else
		{
			
			if(NeedLv!=null)
			{
				NeedLv.fontSize = 20;
				NeedLv.text = string.Format(ExlDataMgr.GetText(2001262),needLv);
			}
			if(UNeedLv!=null)
			{
				UNeedLv.fontSize = 38;
				UNeedLv.text = string.Format(ExlDataMgr.GetText(2001262),needLv);
			}
		}
	}

	private void DownLoadHeroIconIconCallback(string assetName)
	{
		// Case-insensitive match against the current path. A callback for a path that has since
		// been replaced does nothing.
		if(!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
		{
			if(HeroIcon!=null)
			{
				HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
			}
			if(UHeroIcon!=null)
			{
				UHeroIcon.texture = GameAssetCache.LoadTexture(_CurrHeroIcon,true,true,true,true,true,null,DownLoadHeroIconIconCallback);
			}
		}
	}

	/// <summary>
	/// Forwards the stored member (null for an empty or locked slot) and the slot index to each
	/// parent reference that is set.
	/// </summary>
	public void ClickItem()
	{
		if(AppointHeroUI!=null)
		{
			AppointHeroUI.ClickGenius(HeroInfo,CurrentIndex);
		}
		if(OtherUI!=null)
		{
			OtherUI.ClickGenius(HeroInfo,CurrentIndex);
		}
	}
}
