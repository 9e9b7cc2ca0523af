/*
 * Keeps the name of the scene to load next on a shared singleton.
 */
using UnityEngine;


public class LoadingMgr : Singleton<LoadingMgr>
{
	
    private string _NextScene; public string NextScene{get{return _NextScene;} set{_NextScene=value;}}
}
