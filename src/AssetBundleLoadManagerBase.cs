using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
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
	/// packed file.
	/// </summary>
	public static void DecompressFileLZMA_DelInFile(string path)
	{
		byte[] packed = File.ReadAllBytes(path);
		File.WriteAllBytes(path, LzmaDecode(packed));
	}

	// ---- LZMA: range decoder over adaptive bit probabilities (11-bit, start at one half) ----

	private class Lzma
	{
		byte[] _In; int _InPos; uint _Range = 0xFFFFFFFF, _Code;

		public Lzma(byte[] input, int pos)
		{
			_In = input; _InPos = pos + 1;	// the first byte of the stream is always 0
			for (int i = 0; i < 4; i++) _Code = (_Code << 8) | _In[_InPos++];
		}

		void Normalize()
		{
			if (_Range < (1u << 24)) { _Range <<= 8; _Code = (_Code << 8) | (_InPos < _In.Length ? _In[_InPos++] : (byte)0); }
		}

		public int Bit(ushort[] probs, int index)
		{
			uint bound = (_Range >> 11) * probs[index];
			int bit;
			if (_Code < bound) { _Range = bound; probs[index] += (ushort)((2048 - probs[index]) >> 5); bit = 0; }
			else { _Range -= bound; _Code -= bound; probs[index] -= (ushort)(probs[index] >> 5); bit = 1; }
			Normalize();
			return bit;
		}

		public uint Direct(int count)
		{
			uint result = 0;
			for (; count > 0; count--)
			{
				_Range >>= 1;
				uint bit = _Code >= _Range ? 1u : 0u;
				if (bit == 1) _Code -= _Range;
				result = (result << 1) | bit;
				Normalize();
			}
			return result;
		}

		public int Tree(ushort[] probs, int offset, int bits)
		{
			int m = 1;
			for (int i = 0; i < bits; i++) m = (m << 1) | Bit(probs, offset + m);
			return m - (1 << bits);
		}

		public int ReverseTree(ushort[] probs, int offset, int bits)
		{
			int m = 1, symbol = 0;
			for (int i = 0; i < bits; i++) { int bit = Bit(probs, offset + m); m = (m << 1) | bit; symbol |= bit << i; }
			return symbol;
		}

		// choice, choice 2, then 16 low trees (3 bits), 16 mid trees (3 bits), one high tree (8 bits)
		public int Length(ushort[] probs, int posState)
		{
			if (Bit(probs, 0) == 0) return Tree(probs, 2 + posState * 8, 3);
			if (Bit(probs, 1) == 0) return 8 + Tree(probs, 2 + 128 + posState * 8, 3);
			return 16 + Tree(probs, 2 + 256, 8);
		}
	}

	private static ushort[] Probs(int count)
	{
		ushort[] probs = new ushort[count];
		for (int i = 0; i < count; i++) probs[i] = 1024;
		return probs;
	}

	private static byte[] LzmaDecode(byte[] input)
	{
		int d = input[0], lc = d % 9, lp = d / 9 % 5, pb = d / 45;
		long size = BitConverter.ToInt64(input, 5);
		byte[] output = new byte[size >= 0 ? size : Math.Max(input.Length * 4, 1024)];
		Lzma rc = new Lzma(input, 13);
		ushort[] isMatch = Probs(192), isRep = Probs(12), isRepG0 = Probs(12), isRepG1 = Probs(12), isRepG2 = Probs(12), isRep0Long = Probs(192);
		ushort[] literal = Probs(0x300 << (lc + lp)), posSlot = Probs(4 * 64), posSpec = Probs(115), align = Probs(16);
		ushort[] lenProbs = Probs(2 + 256 + 256), repLenProbs = Probs(2 + 256 + 256);
		int state = 0, pos = 0;
		uint rep0 = 0, rep1 = 0, rep2 = 0, rep3 = 0;
		while (size < 0 || pos < size)
		{
			int posState = pos & ((1 << pb) - 1);
			int len;
			if (rc.Bit(isMatch, (state << 4) + posState) == 0)
			{
				int prev = pos > 0 ? output[pos - 1] : 0;
				int offset = 0x300 * (((pos & ((1 << lp) - 1)) << lc) + (prev >> (8 - lc)));
				int symbol = 1;
				if (state >= 7)
				{
					int matchByte = output[pos - rep0 - 1];
					while (symbol < 0x100)
					{
						int matchBit = (matchByte >> 7) & 1;
						matchByte <<= 1;
						int bit = rc.Bit(literal, offset + ((1 + matchBit) << 8) + symbol);
						symbol = (symbol << 1) | bit;
						if (matchBit != bit) break;
					}
				}
				while (symbol < 0x100) symbol = (symbol << 1) | rc.Bit(literal, offset + symbol);
				Put(ref output, pos++, (byte)symbol);
				state = state < 4 ? 0 : state < 10 ? state - 3 : state - 6;
				continue;
			}
			if (rc.Bit(isRep, state) == 1)
			{
				if (rc.Bit(isRepG0, state) == 0)
				{
					if (rc.Bit(isRep0Long, (state << 4) + posState) == 0)
					{
						state = state < 7 ? 9 : 11;
						Put(ref output, pos, output[pos - rep0 - 1]);
						pos++;
						continue;
					}
				}
				else
				{
					uint distance;
					if (rc.Bit(isRepG1, state) == 0) distance = rep1;
					else
					{
						if (rc.Bit(isRepG2, state) == 0) distance = rep2;
						else { distance = rep3; rep3 = rep2; }
						rep2 = rep1;
					}
					rep1 = rep0;
					rep0 = distance;
				}
				len = rc.Length(repLenProbs, posState);
				state = state < 7 ? 8 : 11;
			}
			else
			{
				rep3 = rep2; rep2 = rep1; rep1 = rep0;
				len = rc.Length(lenProbs, posState);
				state = state < 7 ? 7 : 10;
				int slot = rc.Tree(posSlot, Math.Min(len, 3) * 64, 6);
				if (slot < 4) rep0 = (uint)slot;
				else
				{
					int direct = (slot >> 1) - 1;
					rep0 = (uint)((2 | (slot & 1)) << direct);
					if (slot < 14) rep0 += (uint)rc.ReverseTree(posSpec, (int)rep0 - slot - 1, direct);
					else
					{
						rep0 += rc.Direct(direct - 4) << 4;
						rep0 += (uint)rc.ReverseTree(align, 0, 4);
						if (rep0 == 0xFFFFFFFF) break;	// end mark
					}
				}
			}
			for (len += 2; len > 0 && (size < 0 || pos < size); len--, pos++)
			{
				Put(ref output, pos, output[pos - rep0 - 1]);
			}
		}
		if (output.Length != pos) Array.Resize(ref output, pos);
		return output;
	}

	private static void Put(ref byte[] output, int pos, byte value)
	{
		if (pos >= output.Length) Array.Resize(ref output, output.Length * 2);
		output[pos] = value;
	}
}
