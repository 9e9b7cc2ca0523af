/*
 * Drives the pay channel window: the player picks Alipay or WeChat Pay, the panel shows the price
 * and asks the server for a channel order, and the server's reply is handed to the platform SDK.
 * Init must run first to set the goods id and pass-through argument that OnClickChannelPay sends.
 * The order and pay-result events are subscribed in Start and removed in OnDestroy, and either
 * reply closes the window while it is active.
 */
using System;
using LitJson;
using net_pb;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using UnityEngine;

public class PayChannelChoosePanel : ComponentBase
{
	public UILabel CostLabel;						// 当前商品价格
	public GameObject ToggleAlipay;					// 支付宝
	public GameObject ToggleWechatpay;				// 微信支付
	public GameObject DesPanel;						// 描述面板
	public GameObject LoadPanel;					// 正在请求面板
	public UILabel LoadPanelTipLab;					// 加载时文本

	Product_Pay payItemInfo;						// 选择的支付的商品
	int curChannelType = -1;							// 当前支付方式 -1:未选择， 0:支付宝， 1:微信
	string curGoodsId = string.Empty;				// 当前商品ID
	string curThroughArg = string.Empty;			// 支付透传字段

	#region  UI Control
	void Start()
	{
		Singleton<Game>.Instance.OnS2CGetChannelOrderEvent += orderInfo;
		Singleton<Game>.Instance.OnChannelPayResultEvent += channelPayResult;
	}

	void OnDestroy()
	{
		Singleton<Game>.Instance.OnS2CGetChannelOrderEvent -= orderInfo;
		Singleton<Game>.Instance.OnChannelPayResultEvent -= channelPayResult;
	}

	// 界面显示。
	public void Init(string goodsId, string throughArg)
	{
		curGoodsId = goodsId;
		curThroughArg = throughArg;

		// payItemInfo is cleared here, so the price and title come from the goods table row; Pay
		// and Pay_virtual are divided by 100, so 650 shows as 6.5.
		payItemInfo = null;
		string price = string.Empty;
		string title = string.Empty;
		string priceVirtual = string.Empty;
		if(payItemInfo != null)
		{
			price = (payItemInfo.GetPrice()/1000000.0f).ToString();
			title = payItemInfo.GetTitle();
			priceVirtual = (payItemInfo.GetPriceVirtual()/1000000.0f).ToString();
		}
		else
		{
			ExlRow goodsIdRecord = ExlField_GoodsIdData.GetRowByGoodsId(curGoodsId);
			if(goodsIdRecord != null)
			{
				price = string.Format("{0}", long.Parse(string.Format("{0}", goodsIdRecord.GetRowField(ExlField_GoodsIdData.Pay))) / 100.0f);
				priceVirtual = string.Format("{0}", long.Parse(string.Format("{0}", goodsIdRecord.GetRowField(ExlField_GoodsIdData.Pay_virtual))) / 100.0f);
				title = string.Format("{0}", goodsIdRecord.GetRowField(ExlField_GoodsIdData.Heading));
			}
		}
		if(CostLabel != null)
		{
			// The real price is wrapped in an NGUI colour tag so it shows in grey next to the
			// virtual price.
			CostLabel.text = "金额：" + priceVirtual + "元 ([B9B9B9FF]" + price + "元[-]) (" + title + ")";
		}

		DesPanel.SetActive(true);
		LoadPanel.SetActive(false);
		this.OnClickAliPay();	// 默认使用支付宝
	}


	// 获取订单信息
	void orderInfo(net_pb.S2CPayChannelOrder info)
	{
		if(!this.gameObject.activeSelf)
		{
			return;
		}
		// The window and loading indicator are closed before the channel and type are checked, so
		// even a reply for another channel or type closes them.
		this.OnClickClose();
		LittleLoading.Close();
		if(info.channel != GamePlayerConfig.ClientChannel)
		{
			return;
		}
		if(info.type != curChannelType)
		{
			return;
		}
		// Only resutl 1 counts as success; WeChat also needs a non-empty order string, while
		// Alipay passes the order on as is.
		if(info.resutl == 1)
		{
			if(info.type == 0)//支付宝
			{
				GameDebug.Log("======PayChannelChoosePanel orderInfo alipay success info.order :" + info.order);
				if(SpecialWarShips_SDK.Instance != null)
				{
					SpecialWarShips_SDK.Instance.AlipayToPay(info.order);
				}
			}
			else if(info.type == 1)//微信支付
			{
				if(string.IsNullOrEmpty(info.order))
				{
					return;
				}
				GameDebug.Log("======PayChannelChoosePanel orderInfo wechat success info.order :" + info.order);

				if(SpecialWarShips_SDK.Instance != null)
				{
					SpecialWarShips_SDK.Instance.WeChatToPay(info.order);
				}
			}
		}
		else
		{
			GameDebug.Log("======PayChannelChoosePanel orderInfo fail=======");
		}
	}

	// 获取微信预付订单
	string getPrepayId(string orderInfo)
	{
		// LoadXml and the root lookup run outside the try, so malformed XML or a missing xml root
		// throws to the caller.
		XmlDocument orderXml = new XmlDocument();
		orderXml.XmlResolver = null;
		orderXml.LoadXml(orderInfo);     
        XmlNodeList orderNodeList = orderXml.SelectSingleNode("xml").ChildNodes;

		JsonData wechatOrder = new JsonData();
		// The package field is fixed; the other fields are copied by node name, and missing nodes
		// are simply absent from the JSON.
		wechatOrder["package"] = "Sign=WXpay";
		try{        
	        // The loop variable is typed XmlElement, so a text or comment child fails the cast and
	        // lands in the catch, which returns an empty string.
	        foreach (XmlElement orderNode in orderNodeList)
	        {
	        	if(orderNode.Name.Equals("return_code"))
				{
					// FAIL aborts with an empty result; other values fall through to the name
					// checks.
					if(orderNode.InnerText.Equals("FAIL"))
					{
						GameDebug.Log(" ==== PayChannelChoosePanel getPrepayId return_code fail == ");
						return string.Empty;
					}else if(orderNode.InnerText.Equals("SUCCESS"))
					{
						GameDebug.Log(" ==== PayChannelChoosePanel getPrepayId return_code success ==== ");
						continue;
					}
				}
	        	if (orderNode.Name.Equals("appid"))
		        {
		            wechatOrder["appid"] = orderNode.InnerText;
		            continue;
		        }
		        else if (orderNode.Name.Equals("partnerid"))
		        {
		            wechatOrder["partnerid"] = orderNode.InnerText;
		            continue;
		        }
		        else if (orderNode.Name.Equals("prepayid"))
		        {
		        	// An empty prepayid also yields an empty result.
		        	if(string.IsNullOrEmpty(orderNode.InnerText))
		        	{
		        		return string.Empty;
		        	}
		            wechatOrder["prepayid"] = orderNode.InnerText;
		        }else if (orderNode.Name.Equals("noncestr"))
		        {
		            wechatOrder["noncestr"] = orderNode.InnerText;
		            continue;
		        }
		        else if (orderNode.Name.Equals("timestamp"))
		        {
		            wechatOrder["timestamp"] = orderNode.InnerText;
		            continue;
		        }
		        else if (orderNode.Name.Equals("sign"))
		        {
		           wechatOrder["sign"] = orderNode.InnerText;
		           continue;
		        }
	        }

	        return wechatOrder.ToJson();
		}catch(Exception e)
		{
			GameDebug.Log(" ==== PayChannelChoosePanel getPrepayId error :" + e.Message);
			return string.Empty;
		}
	}

	// 检验调用平台支付是否成功
	void channelPayResult()
	{
		if(!this.gameObject.activeSelf)
		{
			return;
		}
		this.OnClickClose();
	}
	#endregion

	#region  Button Action
	/// <summary>
	/// 支付宝被点击
	/// </summary>
	public void OnClickAliPay()
	{
		curChannelType = 0;
		ToggleAlipay.SetActive(true);
		ToggleWechatpay.SetActive(false);
		LoadPanelTipLab.text = ExlDataMgr.GetText(2000684);
	}
	/// <summary>
	/// 微信支付被点击
	/// </summary>
	public void OnClickWechatPay()
	{
		curChannelType = 1;
		ToggleAlipay.SetActive(false);
		ToggleWechatpay.SetActive(true);
		LoadPanelTipLab.text = ExlDataMgr.GetText(2000683);
	}
	/// <summary>
	/// 点击支付被点击
	/// </summary>
	public void OnClickChannelPay()
	{
		// 请求第三方支付信息
		DesPanel.SetActive(false);
		LoadPanel.SetActive(true);
		// The loading overlay is opened before the request goes out, and orderInfo closes it when
		// the reply arrives.
		LittleLoading.Open(20.0f);
		GameSendMsg.RequestPayOrderInfo(curChannelType, curGoodsId, curThroughArg);
	}
	/// <summary>
	/// 关闭按钮被点击
	/// </summary>
	public void OnClickClose()
	{
		DesPanel.SetActive(true);
		LoadPanel.SetActive(false);
		// Resets the panels for the next opening before closing the window.
		WorldUIMain.Instance.CloseWindowsBase(null);
	}
	#endregion
}
