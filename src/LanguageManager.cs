/// <summary>
/// Language builds that sell through their own channel, compared with GamePlayerConfig.ClientChannel
/// (SdkforWin.buyGold): the Korean build opens the Alipay/WeChat chooser of the CN channel (4), the
/// simplified-Chinese build asks for an OPPO order (channel 6, see ChannelType).
/// </summary>
public class LanguageManager
{
    public enum LanguageType
    {
        KOREAN = 4,
        SImple_CHINESE = 6,
    }
}
