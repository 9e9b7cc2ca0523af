/*
 * Loads assets from Resources by path and holds one AssetBundle, unloading the previous bundle and
 * its loaded objects when it is replaced.
 */
using UnityEngine;

/// <summary>
/// 数据存取类
/// </summary>
public class DataLoader : Singleton<DataLoader>
{
	private AssetBundle mDataAB = null;
    public object Load(string filename)
    {
        return Resources.Load( filename);      
    }

	public void SetDataAB(AssetBundle dataAB)
	{
		if(mDataAB != null)
		{
			mDataAB.Unload(true);
		}
		mDataAB = dataAB;
	}
}
