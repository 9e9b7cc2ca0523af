// Stand-in for the Unity engine (UnityEngine.dll): SceneManager. A scene has no content of its own here; loading one
// ends the objects of the old scene (all but DontDestroyOnLoad ones) at the end of the frame and makes the root
// objects that StandInScene.Contents gives the new one.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static string s_Pending;
		static readonly List<AsyncOperation> s_Waiting = new List<AsyncOperation>();

		public static void LoadScene(string sceneName) { s_Pending = sceneName; }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			op.m_Progress = 0.9f;
			s_Waiting.Add(op);
			s_Pending = sceneName;
			return op;
		}

		// at the end of a frame: the pending scene replaces the old one (an async load waits for allowSceneActivation)
		internal static void ProcessPendingLoad()
		{
			if (s_Pending == null || s_Waiting.Exists(op => !op.allowSceneActivation)) return;
			string loaded = s_Pending;
			s_Pending = null;
			foreach (GameObject go in GameObject.s_All.ToArray())
				if (go && go.transform.parent == null && !go.m_DontDestroyOnLoad) Object.DestroyImmediate(go);
			foreach (AsyncOperation op in s_Waiting) op.m_Done = true;
			s_Waiting.Clear();
			StandInScene.Load(loaded);
		}
	}
}
