/// <summary>
/// How a payment of the WDJ channel was made (dealType), as LogManager names it in vPayChannel.
/// </summary>
public enum RealBackType
{
    RBT_ALIPAY,
    RBT_WECHAT
}
