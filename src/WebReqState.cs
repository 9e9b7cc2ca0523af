using System;
using System.Net;
using System.Security.Cryptography;
using System.IO;

/// <summary>
/// Holds one HTTP download's read buffer, target file stream, names and response streams.
/// </summary>
internal class WebReqState
{
	/// <summary>
	/// Size in bytes of Buffer, allocated in the constructor.
	/// </summary>
	public const int BufferSize = 1024;

	public byte[] Buffer;

	public FileStream fs;

	public string fileName = string.Empty;

	public string id = string.Empty;

	public string maxID = string.Empty;

	public string path = string.Empty;

	public Stream OrginalStream;

	public HttpWebResponse WebResponse;

	private bool isDown;

	public WebReqState(string path, bool isDown, string fileName, string id, string maxID)
	{
		this.path = path;
		Buffer = new byte[BufferSize];
		this.fileName = fileName;
		this.isDown = isDown;
		this.id = id;
		this.maxID = maxID;
		if (isDown)
		{
			// With isDown true, FileMode.Create makes a new file at path or empties an existing
			// one.
			fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
		}
		else
		{
			fs = null;
		}
	}
}
