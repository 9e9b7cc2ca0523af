/*
 * Runs the cloud transition over a scene change. CloudTweenBegin shrinks the world or city view
 * and plays the closing tweens TP[0..2]. When TP[2] finishes, CloudTweenOver1 switches to the
 * opening tweens from TP[3] onward, changes the scene and scales the view back up, and
 * CloudTweenOver2 then hides the object. OpenClouds plays only the opening part, once per
 * instance. TP and CloudTween are static, so all instances share them.
 */
using UnityEngine;

public class CloudTweenUI : MonoBehaviour {
	
	public static CloudTweenUI Instance;
	/// <summary>
	/// Init needs at least five tweens, since it sets indices 0, 1, 3 and 4.
	/// </summary>
	public static TweenPosition[] TP;

	static Vector3 CloudLeft_Position1 = new Vector3(-1000, -500,0);
	static Vector3 CloudLeft_Position2 = new Vector3(-400,-100,0);
	static Vector3 CloudRight_Position1 = new Vector3(1000,500,0);
	static Vector3 CloudRight_Position2 = new Vector3(400,100,0);
	static GameObject CloudTween;
	bool StartPlay;
	static float Delay = 0.5f;

	void Awake()
	{
		GameDebug.Log("-----------CloudTweenUI    Awake...................");
		Instance = this;
		Init();
		CloudTween = this.gameObject;
	}
	
	public void OpenClouds()
	{
		GameDebug.Log("-----------Open Clouds..............");
		// StartPlay makes repeat calls on this instance do nothing.
		if(StartPlay)return;
		TP[0].gameObject.SetActive(false);
		TP[1].gameObject.SetActive(false);
		TP[2].gameObject.SetActive(false);

		TP[3].callWhenFinished = "CloudTweenOver2";
		TP[3].eventReceiver = CloudTween;
		for(int i = 3;i < TP.Length;i ++)
		{
			TP[i].gameObject.SetActive(true);
			// Each opening tween waits 0.2 seconds here, unlike in CloudTweenOver1.
			TP[i].delay = 0.2f;
			TP[i].ResetToBeginning();
			TP[i].PlayForward();
		}
		StartPlay = true;
	}

	public void Init()
	{
		GameDebug.Log("-----------Init..............");
		if(CloudTween == null)
		{
			CloudTween = this.gameObject;
		}

		if(TP == null)
		{
			TP = CloudTween.GetComponentsInChildren<TweenPosition>();
		}
		// Fetches again if the cached first tween was destroyed.
		if(TP[0] == null)
		{
			TP = CloudTween.GetComponentsInChildren<TweenPosition>();
		}

		TP[0].from = CloudLeft_Position1;
		TP[0].to = CloudLeft_Position2;

		TP[1].from = CloudRight_Position1;
		TP[1].to = CloudRight_Position2;

		// The opening tweens run the closing paths in reverse; TP[2] keeps its own from and to.
		TP[3].from = CloudLeft_Position2;
		TP[3].to = CloudLeft_Position1;

		TP[4].from = CloudRight_Position2;
		TP[4].to = CloudRight_Position1;
	}

	public void CloudTweenBegin()
	{
		GameDebug.Log("-----------CloudTweenBegin..............");
		// Returns while the effect is already showing, so a running transition is not restarted.
		if(CloudTween != null && CloudTween.activeSelf)return;
		if(WorldUIMain.Instance.isInWorld)
		{
			World.Instance.ScaleSmaller();
		}
		else
		{
			CityMainBackgroupMgr.Instance.ScaleSmaller();
		}
		if(CloudTween == null)
		{
			GameObject uiRootObj = NGUITools.FindCameraForLayer (LayerMask.NameToLayer ("MyUI")).gameObject;
			GameObject oPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CloudTweenUI");
			CloudTween = NGUITools.AddChild(uiRootObj, oPrefab);
		}
		CloudTween.SetActive(true);
		Init();
		TP[0].gameObject.SetActive(true);
		TP[1].gameObject.SetActive(true);
		TP[2].gameObject.SetActive(true);
		for(int i = 3;i < TP.Length;i ++)
		{
			TP[i].gameObject.SetActive(false);
		}
		for(int i = 0;i < 3;i ++)
		{
			TP[i].ResetToBeginning();
			TP[i].PlayForward();
		}
		TP[2].callWhenFinished = "CloudTweenOver1";
		TP[2].eventReceiver = CloudTween;
	}

	void CloudTweenOver1()
	{
		GameDebug.Log("-----------CloudTweenOver1..............");
		// CloudTweenOver2 is reached both from this call after Delay and from TP[3] finishing.
		Invoke("CloudTweenOver2",Delay);
		TP[0].gameObject.SetActive(false);
		TP[1].gameObject.SetActive(false);
		TP[2].gameObject.SetActive(false);

		TP[3].callWhenFinished = "CloudTweenOver2";
		TP[3].eventReceiver = CloudTween;
		for(int i = 3;i < TP.Length;i ++)
		{
			TP[i].gameObject.SetActive(true);
			TP[i].ResetToBeginning();
			TP[i].PlayForward();
		}
		if(UIGuideMgr.gettype() && UIGuideMgr.Instance.GuideId == 11)
		{
			GameSendMsg.C2SAddNewGuide(-1, 10050033);
		}
		ChangScence();
	}
	
	/// <summary>
	/// Notifies WorldUIMain, scales the current view back up, reopens the league top panel, and
	/// sends C2SGetFreedTeleportBuilding when in the world with a league joined.
	/// </summary>
	void ChangScence()
	{
		GameDebug.Log("-----------ChangScence..............");
		WorldUIMain.Instance.OnSceneChange ();
		if (WorldUIMain.Instance.isInWorld) {
			World.Instance.ScaleBigger();
		} else {
			CityMainBackgroupMgr.Instance.ScaleBigger();
		}
		WorldUIMain.Instance.OpenLeagueTopPanel();
		if(Game.LeagueMatchMgr.GetJoinState() && WorldUIMain.Instance.isInWorld)
		{
			GameSendMsg.C2SGetFreedTeleportBuilding();
		}
	}

	void CloudTweenOver2()
	{
		CloudTween.SetActive(false);
		if(WorldUIMain.Instance.isInWorld)
		{
			Game.PirateMgr.MoveToTargetPirate();
		}
	}
}
