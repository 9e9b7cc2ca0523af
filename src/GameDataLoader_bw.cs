/*
 * Loads game data and translation assets either from Resources or from asset bundles on local
 * storage. The source is chosen by the global GameDataLoaderConfig.DataLoaderFlag together with
 * the instance field flag. Load reads data.ab, and LoadTrans reads a language-specific textdata.ab
 * or shares data.ab. Each bundle is opened on first use and cached; if the file is missing or
 * fails to open, the call falls back to Resources. Exceptions are caught, logged to GameDebug,
 * Unity's console and GameFps when present, and turned into null results.
 */
using System;
using System.IO;
using UnityEngine;

public class GameDataLoader_bw : Singleton<GameDataLoader_bw>
{
	public GameDataLoader_bw ()
	{
		
	}
	
	/// <summary>
	/// Bundle behind Load; stays null until a bundle-mode Load opens it or SetDataAB supplies one.
	/// </summary>
	AssetBundle mDataAB = null;
	
	/// <summary>
	/// Bundle behind LoadTrans; may be the same object as mDataAB, which UnloadDataBundle checks
	/// for.
	/// </summary>
	AssetBundle mTransDataAB = null;
    /// <summary>
    /// Value 2 forces bundle mode whatever DataLoaderFlag says; the default 1 leaves the choice to
    /// DataLoaderFlag.
    /// </summary>
    public int flag = 1;
	BundleConfig bc = new BundleConfig();
	
	//加载data.ab包
	public void SetDataAB(AssetBundle dataAB)
	{
        // Unload(true) also destroys assets already loaded from the previous bundle, so objects
        // obtained from it stop being valid.
        if (mDataAB != null) 
        {
            mDataAB.Unload(true);
        }
		mDataAB = dataAB;
	}
	//加载textdata.ab包
	public void SetTransDataAB(AssetBundle dataAB)
	{
        if (mTransDataAB != null)
        {
            mTransDataAB.Unload(true);
        }
		mTransDataAB = dataAB;
	}
	
	/// <summary>
	/// Mode table: DataLoaderFlag 1 with flag not 2 reads Resources; DataLoaderFlag 0 or flag 2
	/// reads the bundle; any other combination, such as DataLoaderFlag 3 with flag 1, returns null.
	/// </summary>
	public object Load (string filename)
	{
		GameDebug.Log("----LoadTrans---DataLoaderFlag = " + GameDataLoaderConfig.DataLoaderFlag + "    filename = " + filename);
		
		//从resources里面加载资源
		if (GameDataLoaderConfig.DataLoaderFlag == 1 && flag != 2)
		{
            
            var loadResult = Resources.Load (filename);
            return loadResult;
		}
		//从data.ab包里面加载
		else if (GameDataLoaderConfig.DataLoaderFlag == 0 || flag == 2)
		{
		    if (mDataAB == null)
			{
				try
				{
                    GameDebug.Log("GameDataLoader_bw.Load filename..........." + filename);
                    if (GameFps.GetInstance() != null)
                    {
                        GameFps.GetInstance().logPost("GameDataLoader_bw.Load filename..........." + filename);
                    }
                    // When data.ab is absent, mDataAB stays null and the call falls back to
                    // Resources, so every later call checks the file again.
                    if (File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + "data.ab"))
                    {
                        try
                        {
                            GameDebug.Log("GameDataLoader_bw.AssetBundle.LoadFromFile filename..........." + BundleConfig.LOCAL_RESOURCE_PATH + "data.ab   is exist...");
                            if (GameFps.GetInstance() != null)
                            {
                                GameFps.GetInstance().logPost("GameDataLoader_bw.AssetBundle.LoadFromFile filename..........." + BundleConfig.LOCAL_RESOURCE_PATH + "data.ab   is exist...");
                            }
                            mDataAB = AssetBundle.LoadFromFile(BundleConfig.LOCAL_RESOURCE_PATH + "data.ab");
                        }
                        catch (Exception res)
                        {
                            // With ClientEnvironment 2 failures go to GameDebug.Log instead of
                            // Debug.LogError; the same split is used by every catch in this class.
                            if (GamePlayerConfig.ClientEnvironment == 2)
                            {
                                GameDebug.Log("GameDataLoader_bw.Load mDataAB == null init data is error : " + res);
                            }
                            else
                            {
                                Debug.LogError("GameDataLoader_bw.Load mDataAB == null init data is error : " + res);
                            }
                            if (GameFps.GetInstance() != null)
                            {
                                GameFps.GetInstance().logPost("GameDataLoader_bw.Load mDataAB == null init data is error : " + res);
                            }
                        }
                    }
                    if (mDataAB == null)
					{
                        GameDebug.Log("GameDataLoader_bw.Load  assetbundle.LoadFromFile end mTransDataAB == null. and Resource.Load");
                        if (GameFps.GetInstance() != null)
                        {
                            GameFps.GetInstance().logPost("GameDataLoader_bw.Load assetbundle.LoadFromFile end mTransDataAB == null. and Resource.Load");
                        }
                        return Resources.Load(filename);
					}
					else
					{
                        GameDebug.Log("-------wwww load  end = data.ab    bundle name = " + mDataAB.name);
						
						// Once the bundle is open, a missing asset yields null with no Resources
						// fallback.
						if (mDataAB.Contains(filename))
						{
                            var result = mDataAB.LoadAsset(filename);
							return result;
						}
						else 
						{
							return null;
						}
					}
				}
				catch (Exception res)
				{
					// Any exception on the first-open path is logged here, and the method then
					// returns null.
					if (GamePlayerConfig.ClientEnvironment == 2)
                    {
                        GameDebug.Log("GameDataLoader_bw.Load mDataAB == null init data is error : " + res);
                    }
                    else
                    {
					    Debug.LogError("GameDataLoader_bw.Load mDataAB == null init data is error : " + res);
                    }
					if (GameFps.GetInstance() != null)
                    {
                        GameFps.GetInstance().logPost("GameDataLoader_bw.Load 111 mDataAB == null init data is error : " + res);
                    }
				}
			} 
			else
			{
				try
				{
					// No Contains check on this path; Unity's LoadAsset returns null for an
					// unknown name. Only IOException is caught here, so other exceptions propagate
					// to the caller.
					var loadResult = mDataAB.LoadAsset(filename);
					return loadResult;
				}
				catch (IOException res) 
				{
					if (GamePlayerConfig.ClientEnvironment == 2)
                    {
					    GameDebug.Log("GameDataLoader_bw.Load 2222 init data mDataAB != null is error : " + res);
                    }
                    else
                    {
                        Debug.LogError("GameDataLoader_bw.Load 2222 init data mDataAB != null is error : " + res);
                    }
				    if (GameFps.GetInstance() != null)
                    {
                        GameFps.GetInstance().logPost("GameDataLoader_bw.Load 2222 init data mDataAB != null is error : " + res);
                    }
				}
			}
			
		}
		return null;
	}
	
	//加载翻译文件
	public object LoadTrans (string filename)
	{
		// LoadTrans uses the same mode table as Load, but it reads from mTransDataAB.
		GameDebug.Log("----LoadTrans---DataLoaderFlag = " + GameDataLoaderConfig.DataLoaderFlag + "    filename = " + filename);
		
		//从resources里面加载资源
		if (GameDataLoaderConfig.DataLoaderFlag == 1 && flag != 2)
		{
			return Resources.Load(filename);
	         
		}
	        //从data.ab包里面加载
		else if (GameDataLoaderConfig.DataLoaderFlag == 0 || flag == 2)
		{
            if (mTransDataAB == null)
            {
				
				
                try
                {
                    if (GameFps.GetInstance() != null)
                    {
                        GameFps.GetInstance().logPost("GameDataLoader_bw.LoadTrans filename..........." + filename);
                    }
                    // Example: LanguageDir "en" selects LOCAL_RESOURCE_PATH + "en/textdata.ab"; an
                    // empty value or "0" keeps data.ab.
                    string dataTransfileName = BundleConfig.LOCAL_RESOURCE_PATH + "data.ab";
                    if (Game.CheckVersionMgr != null)
                    {
                        if (!string.IsNullOrEmpty(Game.CheckVersionMgr.LanguageDir) && Game.CheckVersionMgr.LanguageDir != "0")
                        {
                            dataTransfileName = BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LanguageDir + "/textdata.ab";
                        }
                    }
                    
                    
                    GameDebug.Log("GameDataLoader_bw.LoadTrans dataTransfileName =" + dataTransfileName);
                    if (File.Exists(dataTransfileName))
                    {
                        // Shares mDataAB instead of opening data.ab a second time. If Load has not
                        // opened it yet, mDataAB is null here, so this call falls back to
                        // Resources and the next one tries again.
                        if (dataTransfileName == BundleConfig.LOCAL_RESOURCE_PATH + "data.ab")
                        {
                            mTransDataAB = mDataAB;
                        }
                        else
                        {
                            try
                            {
                                GameDebug.Log("GameDataLoader_bw.LoadTrans.AssetBundle.LoadFromFile filename..........." + dataTransfileName + "   is exist...");
                                if (GameFps.GetInstance() != null)
                                {
                                    GameFps.GetInstance().logPost("GameDataLoader_bw.LoadTrans.AssetBundle.LoadFromFile filename..........." + dataTransfileName + "   is exist...");
                                }
                                mTransDataAB = AssetBundle.LoadFromFile(dataTransfileName);
                            }
                            catch (Exception resError)
                            {
                                if (GamePlayerConfig.ClientEnvironment == 2)
                                {
                                    GameDebug.Log("GameDataLoader.LoadTrans assetbundle.LoadFromFile error : " + resError);
                                }
                                else
                                {
                                    Debug.LogError("GameDataLoader.LoadTrans assetbundle.LoadFromFile error : " + resError);
                                }

                                if (GameFps.GetInstance() != null)
                                {
                                    GameFps.GetInstance().logPost("GameDataLoader.LoadTrans assetbundle.LoadFromFile error : " + resError);
                                }
                            }
                        }
                    }
                    // Reached when the file was missing, loading failed, or the shared mDataAB was
                    // still null.
                    if (mTransDataAB == null)
                    {
                        GameDebug.Log("GameDataLoader.LoadTrans assetbundle.LoadFromFile end mTransDataAB == null. and Resource.Load");
                        if (GameFps.GetInstance() != null)
                        {
                            GameFps.GetInstance().logPost("GameDataLoader.LoadTrans assetbundle.LoadFromFile end mTransDataAB == null. and Resource.Load");
                        }
                        return Resources.Load(filename);
                    }
                    else
                    {
                        GameDebug.Log("GameDataLoader.LoadTrans assetbundle.LoadFromFile end and success = " + dataTransfileName + "    bundle name = " + mTransDataAB.name);
						// An opened bundle without the asset yields null; Resources is not tried.
						if (mTransDataAB.Contains(filename))
						{
                            var result = mTransDataAB.LoadAsset(filename);
							return result;
						}
						else 
						{
							return null;
						}
                    }
                }
                catch (Exception resError)
                {
                    if (GamePlayerConfig.ClientEnvironment == 2)
                    {
                        GameDebug.Log("GameDataLoader.LoadTrans mTransDataAB=null all error : " + resError);
                    }
                    else
                    {
                        Debug.LogError("GameDataLoader.LoadTrans mTransDataAB=null all error : " + resError);
                    }
                    if (GameFps.GetInstance() != null)
                    {
                        GameFps.GetInstance().logPost("GameDataLoader.LoadTrans mTransDataAB=null all error : " + resError);
                    }
                }

            }
            else
            {
                try
                {
                    // Unlike Load's cached path, this one checks Contains first and catches every
                    // exception type.
                    if (mTransDataAB.Contains(filename))
                    {
                        var result = mTransDataAB.LoadAsset(filename);
                        return result;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception res)
                {
                    if (GamePlayerConfig.ClientEnvironment == 2)
                    {
                        GameDebug.Log("GameDataLoader.LoadTrans all error : " + res);
                    }
                    else
                    {
                        Debug.LogError("GameDataLoader.LoadTrans all error : " + res);
                    }
                    if (GameFps.GetInstance() != null)
                    {
                        GameFps.GetInstance().logPost("GameDataLoader.LoadTrans all error : " + res);
                    }
                }
            }


		}
		return null;
			
	}
	
	/// <summary>
	/// Resources 加载
	/// </summary>
	/// <param name="filename">File name.</param>
	public object ResourceLoad(string filename)
	{
        // Ignores both flags and always reads from Resources.
        var result = Resources.Load(filename);
		return result;
	}
	
	public void UnloadDataBundle()
	{
		// && binds tighter than ||, so this returns in Resources mode or when no data bundle is
		// loaded.
		if (GameDataLoaderConfig.DataLoaderFlag == 1 && flag != 2 || mDataAB == null)
			return;
		// If the translation field shares this bundle, it is cleared first so LoadTrans reopens a
		// bundle instead of using an unloaded one.
		if (mTransDataAB != null && mTransDataAB.Equals(mDataAB))
			mTransDataAB = null;
			
		// Unload(true) also destroys every asset already loaded from the bundle.
		mDataAB.Unload(true);
		mDataAB = null;
	}
	
	public void UnloadDataTransBundle()
	{
		// Same mode guard as UnloadDataBundle.
		if (GameDataLoaderConfig.DataLoaderFlag == 1 && flag != 2 || mTransDataAB == null)
			return;
		
		mTransDataAB.Unload(true);
		mTransDataAB = null;
	}
}
