/*
 * Pops up the won reward over the lottery wheel. InitEffect fills the icon, the backdrop and a
 * "name × count" label. On Start a sound plays and the TweenScale grows the item from 0.55 to full
 * size. Through the "Smaller" message it then shrinks back, and "Over" disables the tween.
 */
using UnityEngine;

public class LotteryReward : MonoBehaviour {
	public UITexture icon;
	public UITexture iconBg;
	public UILabel CountLabel;
	public GameObject Effect;
	public TweenScale TS;
	LotteryUI lotteryui;

	public void InitEffect(net_pb.PBReward info,Texture bg,LotteryUI ui)
	{
		icon.mainTexture=GameAssetCache.LoadTexture(RewardTools.GetRewardIconPath(info));
		iconBg.mainTexture=bg;
		lotteryui=ui;
		CountLabel.text=RewardTools.GetRewardNameLab(info)+" × "+RewardTools.GetRewardCount(info);
	}

	void Start()
	{
		Bigger();
		AudioClip clip=GameAssetCache.LoadAudioClip(36);
		if(clip!=null)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
		}
	}

	public void Bigger()
	{
		TS.from=new Vector3(0.55f, 0.55f, 0.55f);
		TS.to=Vector3.one;
		// The tween calls the method by name on eventReceiver, so Smaller and Over must keep these
		// exact names.
		TS.callWhenFinished="Smaller";
		TS.eventReceiver=this.gameObject;
		TS.ResetToBeginning();
		TS.PlayForward();
	}
	
	void Smaller()
	{
		TS.to=new Vector3(0.55f, 0.55f, 0.55f);
		TS.from=Vector3.one;
		TS.ResetToBeginning();
		TS.PlayForward();
		TS.callWhenFinished="Over";
		TS.eventReceiver=this.gameObject;
	}

	void Over()
	{
		this.TS.enabled=false;
	}
}
