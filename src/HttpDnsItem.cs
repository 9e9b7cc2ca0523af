/// <summary>
/// 一个域名的httpdns解析结果: the addresses found for YuMing, the one in use, and how long they stay valid.
/// </summary>
public class HttpDnsItem
{
    public string YuMing;       //域名
    public string HttpDns;      //httpdns返回的原文
    public string[] IpList;     //解析出的ip
    public int CurrIndex;       //当前使用的ip
    public float Ttl;           //有效秒数
    public long BeginTime;      //解析时间(毫秒)
}
