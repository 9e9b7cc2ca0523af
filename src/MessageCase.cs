/*
 * Opens modal message boxes from prefabs under the NGUI camera of the "MyUI" layer. Each instance
 * method closes the small loading indicator and uses that camera when no parent is given. It then
 * instantiates the prefab as a child and fills the box's manager with the text, the callbacks and
 * their data. The manager of the last box opened is kept in boxMgr or boxWithTitleMgr.
 * DisableMessageBox and the back-key delegates read those fields only when they run, so they act
 * on the newest box. Back-key handling is registered only when Game.AndroidBackBtnMgr exists.
 */
using UnityEngine;

public class MessageCase
{
	/// <summary>
	/// OnOK and OnCancel are stored on the box managers next to their data objects; OnGoTo is only
	/// passed on to WorldMessageBoxUI.
	/// </summary>
	public delegate void OnOK(object obj);

	public delegate void OnCancel(object obj);

	public delegate void OnGoTo(object obj);

	/// <summary>
	/// Every ShowSingleBtn, ShowSingleBtnDisConnect and Show call that builds a MessageBox
	/// overwrites this, so it points only at the newest box.
	/// </summary>
	private MessageBoxMgr boxMgr;

	private MessageBoxWithTitleMgr boxWithTitleMgr;

	/// <summary>
	/// One-button box: the cancel button is hidden and OK is moved to x 0 so the single button is
	/// centred, while IsReconnet and isNotDestroy go straight to SetCallReConnet.
	/// </summary>
	public GameObject ShowSingleBtn(string msg, GameObject parent, OnOK ok, object okData = null, GameObject cbgo = null, bool IsReconnet = false, bool isNotDestroy = false)
	{
		LittleLoading.Close();
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/MessageBox");
		GameObject gameObject = NGUITools.AddChild(parent, original);
		// The box takes the prefab root's local position with x forced to 0, so a prefab at (120,
		// 40, 0) is placed at (0, 40, 0): centred horizontally, with its height and depth kept.
		Vector3 localPosition = original.transform.localPosition;
		localPosition.x = 0f;
		gameObject.transform.localPosition = localPosition;
		boxMgr = gameObject.GetComponent<MessageBoxMgr>();
		boxMgr.BackEventT.onPress = null;
		boxMgr.Message = msg;
		// cbgo is written only when given, so a null leaves whatever CallbackGO the prefab already
		// carries.
		if (cbgo != null)
		{
			boxMgr.CallbackGO = cbgo;
		}
		boxMgr.mOnOK = ok;
		boxMgr.mOKObj = okData;
		boxMgr.m_CancelBtn.gameObject.SetActive(value: false);
		Vector3 localPosition2 = boxMgr.m_OkBtn.transform.localPosition;
		localPosition2.x = 0f;
		boxMgr.m_OkBtn.transform.localPosition = localPosition2;
		boxMgr.SetCallReConnet(IsReconnet, isNotDestroy);
		if (Game.AndroidBackBtnMgr != null)
		{
			// The delegate reads boxMgr when the back key fires, not when it is registered, so if
			// another box was opened in between, that newer box receives OnClickCancel2.
			Game.AndroidBackBtnMgr.PushUI(boxMgr, delegate
			{
				boxMgr.OnClickCancel2();
			});
		}
		return gameObject;
	}

	/// <summary>
	/// Same layout as the one-button box, but the cancel callback is stored too and takes okData as
	/// its data, since there is no separate cancel data; the cancel button still stays hidden.
	/// </summary>
	public GameObject ShowSingleBtnDisConnect(string msg, GameObject parent, OnOK ok, OnCancel cancel, object okData = null, GameObject cbgo = null, bool IsReconnet = false, bool isNotDestroy = false)
	{
		LittleLoading.Close();
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/MessageBox");
		GameObject gameObject = NGUITools.AddChild(parent, original);
		Vector3 localPosition = original.transform.localPosition;
		localPosition.x = 0f;
		gameObject.transform.localPosition = localPosition;
		boxMgr = gameObject.GetComponent<MessageBoxMgr>();
		boxMgr.BackEventT.onPress = null;
		boxMgr.Message = msg;
		if (cbgo != null)
		{
			boxMgr.CallbackGO = cbgo;
		}
		boxMgr.mOnOK = ok;
		boxMgr.mOKObj = okData;
		boxMgr.mOnCancel = cancel;
		boxMgr.mCancelObj = okData;
		boxMgr.m_CancelBtn.gameObject.SetActive(value: false);
		Vector3 localPosition2 = boxMgr.m_OkBtn.transform.localPosition;
		localPosition2.x = 0f;
		boxMgr.m_OkBtn.transform.localPosition = localPosition2;
		boxMgr.SetCallReConnet(IsReconnet, isNotDestroy);
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PushUI(boxMgr, delegate
			{
				boxMgr.OnClickCancel2();
			});
		}
		return gameObject;
	}

	/// <summary>
	/// Shorthand for a one-button box with no callback; the returned box object is dropped.
	/// </summary>
	public void ShowSingleBtn(string msg, GameObject parent = null)
	{
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		ShowSingleBtn(msg, parent, null);
	}

	/// <summary>
	/// Two-button box that keeps the prefab's position as it is, without forcing x to 0; an empty
	/// OkBtnLabel keeps the prefab's button text.
	/// </summary>
	public GameObject Show(string msg, GameObject parent, OnOK ok, OnCancel cancel = null, object okData = null, object cancelData = null, string OkBtnLabel = "", int GoldCost = 0)
	{
		LittleLoading.Close();
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/MessageBox");
		GameObject gameObject = NGUITools.AddChild(parent, original);
		Vector3 localPosition = original.transform.localPosition;
		gameObject.transform.localPosition = localPosition;
		boxMgr = gameObject.GetComponent<MessageBoxMgr>();
		boxMgr.BackEventT.onPress = null;
		boxMgr.Message = msg;
		boxMgr.mOnOK = ok;
		boxMgr.mOKObj = okData;
		boxMgr.mOnCancel = cancel;
		boxMgr.mCancelObj = cancelData;
		if (OkBtnLabel != string.Empty)
		{
			boxMgr.m_OkBtn.GetComponentInChildren<UILabel>().text = OkBtnLabel;
		}
		// Any non-zero cost, negative included, swaps the plain OK button for the gold button,
		// whose label shows the cost text from GameCoinUtil.ToQianFenHaoString.
		if (GoldCost != 0)
		{
			boxMgr.m_GoldOKBtn.gameObject.SetActive(value: true);
			boxMgr.m_OkBtn.gameObject.SetActive(value: false);
			boxMgr.GoldLabel.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
		}
		// The back key is registered against the first ComponentBase found on the box or its
		// children, not against boxMgr itself.
		ComponentBase componentInChildren = gameObject.GetComponentInChildren<ComponentBase>();
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PushUI(componentInChildren, delegate
			{
				boxMgr.OnClickCancel2();
			});
		}
		return gameObject;
	}

	/// <summary>
	/// Bare box with only a message and a callback object: no OK or cancel callbacks and no
	/// back-key registration, and cbgo is assigned even when null.
	/// </summary>
	public GameObject Show(string msg, GameObject parentGO, GameObject cbgo)
	{
		LittleLoading.Close();
		if (parentGO == null)
		{
			parentGO = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/MessageBox");
		GameObject gameObject = NGUITools.AddChild(parentGO, original);
		Vector3 localPosition = original.transform.localPosition;
		gameObject.transform.localPosition = localPosition;
		boxMgr = gameObject.GetComponent<MessageBoxMgr>();
		boxMgr.BackEventT.onPress = null;
		boxMgr.CallbackGO = cbgo;
		boxMgr.Message = msg;
		return gameObject;
	}

	/// <summary>
	/// Being static, it leaves boxMgr untouched, closes no loading indicator and registers no back
	/// key; all content goes to WorldMessageBoxUI.ShowMessage.
	/// </summary>
	public static void WorldShow(string name, string msg, string iconPath, GameObject parent, OnGoTo onGoto = null, OnCancel cancel = null, object goToData = null, object cancelData = null)
	{
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/WorldMessageBoxUI");
		GameObject gameObject = NGUITools.AddChild(parent, original);
		Vector3 localPosition = original.transform.localPosition;
		gameObject.transform.localPosition = localPosition;
		WorldMessageBoxUI messageBox = gameObject.GetComponent<WorldMessageBoxUI>();
		messageBox.ShowMessage(name, msg, iconPath, onGoto, goToData, cancel, cancelData);
	}

	public void Show(string msg, GameObject parentGO)
	{
		// A bare null fits both three-argument Show overloads. C# picks the GameObject one because
		// the other would need default parameters filled in, so the box gets a null callback
		// object.
		Show(msg, parentGO, null);
	}

	public void DisableMessageBox()
	{
		// Acts only on the last box held in boxMgr, so titled and world boxes are never touched;
		// before any box is opened, nothing happens.
		if (boxMgr != null)
		{
			boxMgr.DisableMessageBox();
		}
	}

	/// <summary>
	/// Titled two-button box. Its back-key delegate calls boxWithTitleMgr, so it acts on the titled
	/// box that was opened last.
	/// </summary>
	public GameObject ShowWithTitle(string title, string msg, GameObject parent, OnOK ok, OnCancel cancel, object okData = null, object cancelData = null, string OkBtnLabel = "")
	{
		LittleLoading.Close();
		if (parent == null)
		{
			parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		}
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/MessageBoxWithTitle");
		GameObject gameObject = NGUITools.AddChild(parent, original);
		Vector3 localPosition = original.transform.localPosition;
		gameObject.transform.localPosition = localPosition;
		boxWithTitleMgr = gameObject.GetComponent<MessageBoxWithTitleMgr>();
		boxWithTitleMgr.Title = title;
		boxWithTitleMgr.Message = msg;
		boxWithTitleMgr.mOnOK = ok;
		boxWithTitleMgr.mOKObj = okData;
		boxWithTitleMgr.mOnCancel = cancel;
		boxWithTitleMgr.mCancelObj = cancelData;
		if (OkBtnLabel != string.Empty)
		{
			boxWithTitleMgr.m_OkBtn.GetComponentInChildren<UILabel>().text = OkBtnLabel;
		}
		ComponentBase componentInChildren = gameObject.GetComponentInChildren<ComponentBase>();
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PushUI(componentInChildren, delegate
			{
				boxWithTitleMgr.OnClickCancel2();
			});
		}
		return gameObject;
	}
}
