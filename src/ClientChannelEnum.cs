/// <summary>
/// Client channels (GamePlayerConfig.ClientChannel) whose goods ids and prices PayMgr tells apart:
/// 1 is the iOS channel and 2 Google Play (as ExlField_CVData reads them); KR is the channel priced
/// in CNY, the CN channel 4 that SdkforWin also routes to the Alipay/WeChat chooser
/// (LanguageManager.LanguageType.KOREAN); IND is the channel priced in INR.
/// </summary>
public enum ClientChannelEnum
{
    IOS = 1,
    GP = 2,
    KR = 4,
    IND = 5,
}
