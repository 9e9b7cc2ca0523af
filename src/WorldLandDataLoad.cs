/*
 * Lazily loads world-map tile data from text assets, one per 64×64 block, into a dictionary keyed
 * by "x y" unit indices. A coordinate lookup converts to land coordinates, names the block file
 * that contains it, loads that file once and parses each comma-separated line into an
 * SWorldLandData entry. Each block name is recorded before loading, and at most 256 loads are
 * made.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class WorldLandDataLoad : Singleton<WorldLandDataLoad>
{
    /// <summary>
    /// Keyed by "xIndex yIndex" and created on the first lookup; LoadLandDataByLine needs it to
    /// exist already.
    /// </summary>
    public Dictionary<string, SWorldLandData> DWorldLandArray;

    /// <summary>
    /// Upper bounds on unit indices: lines that map to x above 1024 or y above 2048 are dropped.
    /// </summary>
    public const int worldLandUnitWidthTotalCount = 1025;
    public const int worldLandUnitHeightTotalCount = 2049;
    public const int MaxX = 64;
    public const int MaxY = 64;
    private SWorldLandData _LandData;

    /// <summary>
    /// Caps block loads; once 256 names are recorded, lookups for tiles not yet loaded return null.
    /// </summary>
    private static int AllTxtCount = 256;

    private int ReadTxtCount = 0;

    private string[] ReadArray = new string[AllTxtCount];

    /// <summary>
    /// 根据x,y坐标查看世界地图信息
    /// </summary>
    public SWorldLandData LoadLandData(int x, int y)
    {
        if (DWorldLandArray == null)
        {
            DWorldLandArray = new Dictionary<string, SWorldLandData>();
        }
        if (DWorldLandArray.ContainsKey(x + " " + y))
        {
            return DWorldLandArray[x + " " + y];
        }

        //根据x,y得到位置
        WorldUnit tmpWorldUnit = World.TransformUnitToLand(x, y);

        // Integer division rounds down to the block edge. Example: land (130, 70) gives startX
        // 128, endX 192, startY 64, endY 128 and the file "128_192_64_128".
        int startX = tmpWorldUnit.x / MaxX * MaxX;
        int endX = (tmpWorldUnit.x / MaxX + 1) * MaxX;
        int startY = tmpWorldUnit.y / MaxY * MaxY;
        int endY = (tmpWorldUnit.y / MaxY + 1) * MaxY;
        string txtFileNameStr = startX + "_" + endX + "_" + startY + "_" + endY;

        if (ReadTxtCount >= AllTxtCount)
        {
            return null;
        }
        // A block already attempted is not reloaded, so a tile missing from it returns null.
        for (int i = 0; i < ReadTxtCount; i++)
        {
            if (ReadArray[i] == txtFileNameStr)
            {
                return null;
            }
        }
        LoadLandData(txtFileNameStr);
        if (DWorldLandArray.ContainsKey(x + " " + y))
        {
            return DWorldLandArray[x + " " + y];
        }

        return null;
    }

    public void LoadLandData(string path)
    {
        if (ReadTxtCount >= AllTxtCount)
        {
            return;
        }
        // Recorded before loading, so a missing asset that was queued for download is not retried
        // by later lookups.
        ReadArray[ReadTxtCount] = path;
        ReadTxtCount++;

        FileInfo fileInfo = new FileInfo(BundleConfig.LOCAL_RESOURCE_PATH + ("MapData/WorldData_" + path).ToLower() + ".ab");

        TextAsset textAssetMap = null;
        // The bundle is used when ResLoaderFlag is 0 and the bundle file exists locally; otherwise
        // Resources is tried.
        if (GameDataLoaderConfig.ResLoaderFlag == 0 && fileInfo.Exists)
        {
            textAssetMap = AssetBundleLoadMgr.Instance.LoadBundleResource(("MapData/WorldData_" + path).ToLower(), false) as TextAsset;
        }
        else
        {
            textAssetMap = Resources.Load("MapData/WorldData_" + path, typeof(TextAsset)) as TextAsset;
        }
        if (textAssetMap == null && GameDataLoaderConfig.ResLoaderFlag == 0)
        {
            GameAssetCache.AddToDownLoadList(("MapData/WorldData_" + path).ToLower(), null, null);
            return;
        }
        if (textAssetMap == null)
        {
            return;
        }

        using (MemoryStream ms = new MemoryStream(textAssetMap.bytes))
        {
            // The stream already holds the bytes, so the asset can be unloaded at once.
            Resources.UnloadAsset(textAssetMap);
            textAssetMap = null;
            using (StreamReader sr = new StreamReader(ms))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    LoadLandDataByLine(line);
                }
                sr.Close();
                sr.Dispose();
            }
        }
    }

    /// <summary>
    /// Expects "landX,landY,landType,waterType" and ignores lines with any other field count.
    /// Coordinates are converted to unit indices, and an existing entry is updated in place. A
    /// non-numeric field makes Parse throw.
    /// </summary>
    public void LoadLandDataByLine(string line)
    {
        if (string.IsNullOrEmpty(line))
        {
            return;
        }
        string[] str = line.Split(',');
        byte landType = 0;
        byte waterType = 0;
        if (str.Length == 4)
        {
            WorldUnit tmpWorldUnit = World.TransformLandToUnit(int.Parse(str[0]), int.Parse(str[1]));
            short xIndex = (short)tmpWorldUnit.x;
            short yIndex = (short)tmpWorldUnit.y;
            landType = byte.Parse(str[2]);
            waterType = byte.Parse(str[3]);
            //超过范围的部分默认不加载
            if (xIndex > worldLandUnitWidthTotalCount - 1 || yIndex > worldLandUnitHeightTotalCount - 1)
                return;
            SWorldLandData landData = null;
            if (!DWorldLandArray.ContainsKey(xIndex + " " + yIndex))
            {
                landData = new SWorldLandData();
                DWorldLandArray[xIndex + " " + yIndex] = landData;
            }
            else
            {
                landData = DWorldLandArray[xIndex + " " + yIndex];
            }
            landData.xIndex = xIndex;
            landData.yIndex = yIndex;
            landData.landType = landType;
            landData.waterType = waterType;
        }
    }

    private bool DetailLandForCrossServer(byte landtype)
    {
        if (landtype == (byte)GameConst.WorldLandType.WorldLandTypeHit ||
            landtype == (byte)GameConst.WorldLandType.WorldLandTypeDig ||
            landtype == (byte)GameConst.WorldLandType.WorldLandTypeSnow ||
            landtype == (byte)GameConst.WorldLandType.WorldLandTypeCherryBlossom
            )
            return true;
        return false;
    }
}
