/*
 * Manages downloaded bundles in the local resource directory. It checks which bundle files exist,
 * writes, loads and deletes them, and reads or writes the version and level text files. It also
 * keeps an MD5 table in a text file with one "asset$md5" line per bundle. InitLocalMd5List loads
 * that table into a dictionary, and the append and replace methods keep the file in step. Every
 * path is BundleConfig.LOCAL_RESOURCE_PATH with a relative name appended directly, so that prefix
 * must end with a separator.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

public class LocalBundleControl_bw
{
    private const string PROTOCOL = "file:///";
    /// <summary>
    /// These paths are built once, when the instance is created, from the prefix's value at that
    /// moment.
    /// </summary>
    private string LOCAL_VERSION_PATH = BundleConfig.LOCAL_RESOURCE_PATH + "version.txt";
    private string LOCAL_MD5_FILENAME = "dataMD5.ab.txt";
    private string LOCAL_LEVEL_PATH = BundleConfig.LOCAL_RESOURCE_PATH + "level.txt";
    public LocalBundleControl_bw()
    {
        try
        {
            DirectoryInfo di = new DirectoryInfo(BundleConfig.LOCAL_RESOURCE_PATH);
            if (!di.Exists)
            {
                // The directory is created only when the two loader flags are not both 1;
                // otherwise a missing directory is left missing.
                if (GameDataLoaderConfig.DataLoaderFlag != 1 || GameDataLoaderConfig.ResLoaderFlag != 1)
                {
                    di.Create();
                }                
            }
        }
        catch (IOException e)
        {
            // Only IOException is caught here; it is logged through GameDebug when
            // ClientEnvironment is 2, and through Unity's logger otherwise.
            if (GamePlayerConfig.ClientEnvironment == 2)
            {
				GameDebug.Log("LocalBundleControl_bw error : " + e.ToString());
            }
            else
            {
                Debug.LogError("LocalBundleControl_bw error : " + e.ToString());
            }
        }

    }

    /// <summary>
    /// 判断本地文件是否存在
    /// </summary>
    /// <param name="name">文件名称</param>
    public bool IsExistFile(string name)
    {
        // Only the part before the first dot is kept, so "ui/main.asset" checks "ui/main.ab" and
        // "a.b.asset" checks "a.ab"; a name with no dot just gets ".ab" added.
        string[] spits = name.Split('.');
        bool result = File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + spits[0] + ".ab");
        return result;
    }

    /// <summary>
    /// 判断版本号文件是否存在
    /// </summary>
    public bool IsExistVersion()
    {
        FileInfo fi = new FileInfo(LOCAL_VERSION_PATH);
        // A file whose first line is empty counts as absent, so GetLocalCacheVersion then returns
        // null.
        if ((fi.Exists))
        {
            using (StreamReader sr = new StreamReader(LOCAL_VERSION_PATH))
            {
                string s = sr.ReadLine();
                if (String.IsNullOrEmpty(s))
                {
                    return false;

                }
                else
                {
                    return true;
                }
            }
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// 获取本地缓存的版本号
    /// </summary>
    public string GetLocalCacheVersion()
    {
        string s = null;
        // Reads the file a second time after IsExistVersion; the result is null when the file is
        // missing or its first line is empty.
        if (IsExistVersion())
        {
            using (StreamReader sr = new StreamReader(LOCAL_VERSION_PATH))
            {
                s = sr.ReadLine();
                sr.Close();
                sr.Dispose();
            }
        }
        return s;
    }
    public bool IsExistLevelFile()
    {
        FileInfo fi = new FileInfo(LOCAL_LEVEL_PATH);
        if ((fi.Exists))
        {
            using (StreamReader sr = new StreamReader(LOCAL_LEVEL_PATH))
            {
                string s = sr.ReadLine();
                if (String.IsNullOrEmpty(s))
                {
                    return false;

                }
                else
                {
                    return true;
                }
            }
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 获取文件等级
    /// </summary>
    public string GetLocalLevelFile()
    {
        string s = null;
        // Same contract as GetLocalCacheVersion: null unless level.txt exists with a non-empty
        // first line.
        if (IsExistLevelFile())
        {
            using (StreamReader sr = new StreamReader(LOCAL_LEVEL_PATH))
            {
                s = sr.ReadLine();
                sr.Close();
                sr.Dispose();
            }
        }
        return s;
    }
    /// <summary>
    /// 写入新的版本文件
    /// </summary>
    /// <param name="version">新的版本号</param>
    public void WriteNewVersionFile(string version)
    {
        // FileMode.Create truncates any existing file, so the version line replaces the old
        // contents rather than being added.
        FileStream stream = new FileStream(LOCAL_VERSION_PATH, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
        StreamWriter writer = new StreamWriter(stream);
        writer.WriteLine(version);
        writer.Close();
        writer.Dispose();
        stream.Close();
        stream.Dispose();
    }
    public void WriteNewLevelFile(float level)
    {
        GameDebug.Log("写入文件==" + level.ToString());
    }
    /// <summary>
    /// 初始化本地Mad5对照表
    /// </summary>
    public Dictionary<string, string> InitLocalMd5List()
    {
        // OpenOrCreate makes an empty file on first use, so a fresh install yields an empty
        // dictionary.
        FileStream fs = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + LOCAL_MD5_FILENAME, FileMode.OpenOrCreate,
            FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
        Dictionary<string, string> md5List = new Dictionary<string, string>();
        StreamReader reader = new StreamReader(fs);

        if (reader != null)
        {
            string s;

            while ((s = reader.ReadLine()) != null)
            {
                // For example, "a$b" gives key "a" and value "b". A line without '$' throws
                // IndexOutOfRangeException, and a repeated asset makes Add throw
                // ArgumentException.
                string[] spits = s.Split('$');
                md5List.Add(spits[0], spits[1]);
            }
        }
        reader.Close();
        fs.Close();
        return md5List;
    }

    /// <summary>
    /// 将对应bundle的Md5添加到本地,无则追加
    /// </summary>
    public void AppendMD5ToFile(string asset, string md5)
    {
        // Append mode adds a new line without checking for an existing one. Use ReplaceMd5ToFile
        // for an asset already listed, because a second line with the same key makes
        // InitLocalMd5List throw.
        StreamWriter writer = new StreamWriter(BundleConfig.LOCAL_RESOURCE_PATH + LOCAL_MD5_FILENAME, true);
        if (writer != null)
        {
            writer.WriteLine(asset + "$" + md5);
            writer.Flush();
            writer.Close();
        }
    }
    /// <summary>
    /// 将对应bundle的Md5写入本地替换,有则替换
    /// </summary>
    public void ReplaceMd5ToFile(string asset, string md5)
    {
        FileStream fs = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + LOCAL_MD5_FILENAME, FileMode.OpenOrCreate,
            FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
        StreamReader reader = new StreamReader(fs);

        StringBuilder sb = new StringBuilder();
        int index = 0;
        string s;
        // The whole file is read into memory before anything is written, because the StreamWriter
        // below overwrites the file.
        while ((s = reader.ReadLine()) != null)
        {
            // Lines are joined with "\r\n" only between entries, so the first line gets no
            // separator before it.
            if (index > 0)
            {
                sb.Append("\r\n");
            }
            string[] spits = s.Split('$');
            // Only a matching line is rewritten; an asset not already in the file is not added.
            if (spits[0] == asset)
            {
                sb.Append(asset + "$" + md5);
            }
            else
            {
                sb.Append(s);
            }
            index++;
        }
        fs.Close();
        reader.Close();
        StreamWriter writer = new StreamWriter(BundleConfig.LOCAL_RESOURCE_PATH + LOCAL_MD5_FILENAME);
        writer.WriteLine(sb.ToString());
        writer.Flush();
        writer.Close();
    }

    /// <summary>
    /// 将bundle写入本地
    /// </summary>
    /// <param name="bytes">数组</param>
    /// <param name="filePath">路径</param>
    public void Write(byte[] bytes, string filePath)
    {
        string normalizedPath = GeneralPathFactory.FormatPath(BundleConfig.LOCAL_RESOURCE_PATH + filePath);
        // The normalized path is used only to find the parent directory through its last '/'. A
        // path without '/' makes Substring throw.
        string dir = normalizedPath.Substring(0, normalizedPath.LastIndexOf('/'));
        DirectoryInfo dirInfo = new DirectoryInfo(dir);
        if (!dirInfo.Exists)
        {
            dirInfo.Create();
        }

        // Writes to the unnormalized path; FileMode.Create overwrites any existing bundle.
        FileStream fs = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + filePath, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();
    }

    /// <summary>
    /// 加载bundle
    /// </summary>
    public WWW Read(string filePath)
    {
        // Returns the WWW request straight away; the caller must wait for it to finish before
        // using its data.
        WWW www = new WWW(PROTOCOL + BundleConfig.LOCAL_RESOURCE_PATH + filePath);
        return www;
    }

    /// <summary>
    /// 销毁本地文件
    /// </summary>
    public void Delete(string filePath)
    {
        // Maps ".asset" to ".ab" to match the naming that IsExistFile checks; a missing file is
        // silently ignored.
        FileInfo fi = new FileInfo(BundleConfig.LOCAL_RESOURCE_PATH + filePath.Replace(".asset",".ab"));
        if (fi.Exists)
        {
            fi.Delete();
        }
    }

}
