/*
 * Draws an IMGUI chat box that the backquote key toggles. Entered lines are added to the history,
 * and lines starting with "!" are also run through GMCommon.Execute without that prefix. The
 * GmPanel button hides the box and opens the GM panel under the city UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatWindow : MonoBehaviour {
	
	public bool		m_bShowInput;
	/// <summary>
	/// Starts as "!" so the box is ready for a GM command.
	/// </summary>
	private string	m_name = "!";
	
	private Vector2  m_scrollPosition;
	private List<GUIContent> m_Chats = new List<GUIContent>();
	private bool m_bScrollToBottom;

	void Start () {
	
	}

	void OnDisable()
	{

	}
	
	// Update is called once per frame
	void Update () {

		// Ignored while the input box has focus, so typing a backquote does not hide the box.
		if( Input.GetKeyUp("`") && GUI.GetNameOfFocusedControl() != "inputbox" )
			m_bShowInput = !m_bShowInput;
	}

	void AddChat(int channal, string str, int color)
	{
		m_Chats.Add(new GUIContent(str));
	}
	
	void OnGUI()
	{
		if (m_bShowInput) {
			// A send in the previous pass sets m_bScrollToBottom, so this pass recomputes the
			// scroll position.
			bool bEnteredThisFrame = m_bScrollToBottom;
			m_bScrollToBottom = false;
		
			bool doSendChat = Event.current.Equals(Event.KeyboardEvent("return"));
			bool gmPanel = false;
		
			GUILayout.BeginArea( new Rect(10, 10, 300, 300),GUI.skin.box );
			GUILayout.BeginVertical();
			{
			
				m_scrollPosition = GUILayout.BeginScrollView(m_scrollPosition);
		
				float fWantedPos = m_scrollPosition.y;
		
				// Only calculate the size when a refresh is requested
				if (bEnteredThisFrame) {
					fWantedPos = 0;
				}
				foreach (GUIContent str in m_Chats) {
					GUILayout.Label(str);
					if (bEnteredThisFrame) {
						// Sum of label heights at width 300; three 20-pixel lines give 60, which
						// is the bottom of the list.
						fWantedPos += GUI.skin.label.CalcHeight(str, 300);
					}
				}
			
				GUILayout.EndScrollView();
			
				// Always scroll to bottom when entering a chat
				m_scrollPosition.y = (int) fWantedPos;
			
				GUI.SetNextControlName("inputbox");
				m_name = GUILayout.TextField(m_name);
				doSendChat |= GUILayout.Button("Enter");
				gmPanel = GUILayout.Button("GmPanel");
			
				GUILayout.EndVertical();
			}
			GUILayout.EndArea();

			// Sends only from the focused input box, and never an empty line.
			if (doSendChat && GUI.GetNameOfFocusedControl() == "inputbox" && m_name.Length != 0) {
				
				AddChat(0, m_name,0);

				if (m_name.StartsWith("!")) {
					GMCommon.Execute(m_name.Substring(1));
				}


				m_name = string.Empty;
			
				bEnteredThisFrame = true;
				m_bScrollToBottom = true;
			
			}

			if (gmPanel) {
				
				m_bShowInput =  false;
				
				if (WorldUIMain.Instance != null && WorldUIMain.Instance.CenterCityUI != null) {
					
					GameObject go = GameAssetCache.LoadPrefab("Prefabs/GMCmd/GMPanel") as GameObject;
					
					GameObject gmobj = NGUITools.AddChild (WorldUIMain.Instance.CenterCityUI, go);
					if (gmobj.GetComponent<GMPanel>() != null)
					{
						gmobj.GetComponent<GMPanel>().Init();
					}
				}				
			}
		}
	}

}
