using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using SharpCompress.Compressors.LZMA;
using UnityEngine;

/// <summary>
/// File helpers of the asset bundle loaders: folders and files of a folder, the last part of a
/// path, a file's MD5, and the LZMA unpacking of a downloaded bundle.
/// </summary>
public class AssetBundleLoadManagerBase : MonoBehaviour
{
	protected static void DeleteDir(string path)
	{
		if (Directory.Exists(path))
		{
			Directory.Delete(path, true);
		}
	}

	/// <summary>
	/// Full paths of the folders in path matching pattern; allDepth also those of their sub-folders.
	/// </summary>
	protected static List<string> GetAllDicStr(string path, bool allDepth, string pattern)
	{
		return new List<string>(Directory.GetDirectories(path, pattern, allDepth ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));
	}

	protected static List<string> GetAllFilesStr(string path, bool allDepth, string pattern)
	{
		return new List<string>(Directory.GetFiles(path, pattern, allDepth ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));
	}

	/// <summary>
	/// The text after the last separator (the whole path when it has none).
	/// </summary>
	protected static string GetLastPatternName(string path, string separator)
	{
		int index = path.LastIndexOf(separator, StringComparison.Ordinal);
		return index < 0 ? path : path.Substring(index + separator.Length);
	}

	/// <summary>
	/// The MD5 of the file's bytes as lower-case hex, the form of the -md5.txt lists.
	/// </summary>
	protected static string GetFileMd5(string path)
	{
		using (MD5 md5 = MD5.Create())
		using (FileStream stream = File.OpenRead(path))
		{
			return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
		}
	}

	/// <summary>
	/// Unpacks an LZMA file in place (5 bytes of coder properties, the unpacked size as 8 bytes
	/// little-endian, -1 when the data ends with an end mark, then the packed data) and drops the
	/// packed file. SharpCompress's LZMA stream decodes the data.
	/// </summary>
	public static void DecompressFileLZMA_DelInFile(string path)
	{
		byte[] unpacked;
		using (FileStream input = File.OpenRead(path))
		{
			byte[] properties = new byte[5];
			byte[] size = new byte[8];
			input.ReadExactly(properties, 0, properties.Length);
			input.ReadExactly(size, 0, size.Length);
			using (LzmaStream lzma = new LzmaStream(properties, input, input.Length - input.Position, BitConverter.ToInt64(size, 0)))
			using (MemoryStream output = new MemoryStream())
			{
				lzma.CopyTo(output);
				unpacked = output.ToArray();
			}
		}
		File.WriteAllBytes(path, unpacked);
	}
}
