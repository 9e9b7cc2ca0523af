using System;
using UnityEngine;

/// <summary>
/// The keys of the plug-ins of one release channel, an asset under Resources/ChannelInfo/
/// (Channel_Normal, Channel_3 ...) that Global.StartInitGame loads for GamePlayerConfig.ClientChannel.
/// </summary>
public class ChannelInfo : ScriptableObject
{
	[Serializable]
	public class HelpShift
	{
		public string ApiKey = string.Empty;
		public string AppId_Android = string.Empty;
		public string AppId_IOS = string.Empty;
		public string Domain = string.Empty;
	}

	[Serializable]
	public class WeChat
	{
		public string AppId = string.Empty;
	}

	[Serializable]
	public class OPPO
	{
		public string AppSecret = string.Empty;
	}

	public string ShareSDK_Key = string.Empty;
	public HelpShift HelpShiftInfo = new HelpShift();
	public WeChat WeChatInfo = new WeChat();
	public OPPO OPPOInfo = new OPPO();
}
