/*
 * Holds one store product's id, text and prices, and builds lists of them from reply strings in
 * three formats. The Google parser reads a JSON array. The channel parser reads '|'-joined JSON
 * objects with optional virtual prices. The Apple parser reads '|'-joined objects with its own key
 * names and turns decimal prices into micros. Each parser catches exceptions raised inside its
 * try, logs them and returns whatever it had parsed, so a returned list may be empty but is never
 * null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace BattleWarShip.SDK
{
	/// <summary>
	/// 国内这次用
	/// 根据GP的商品订单格式来解析
	/// </summary>
	public class SDKProducts
	{
		public SDKProducts(){
		}
		
		/// <summary>
		/// Each parser sets only some properties: the Apple parser never sets PriceCurrencyCode,
		/// and only the channel parser fills the virtual fields.
		/// </summary>
		public string ProductId{ get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
		public string PriceCurrencyCode { get; set; }
		/// <summary>
		/// Price in millionths of the currency unit, so 990000 means 0.99.
		/// </summary>
		public long Price_Micros { get; set; }
		public long Price_Micros_Virtual { get; set; }
		public string FormattedPrice { get; set; }
		public string FormattedPriceVirtual { get; set; }
		
		/// <summary>
		/// Expects a JSON array of product objects. A null message throws before the try is
		/// reached.
		/// </summary>
		public static List<SDKProducts> FromGoogleIabMessage(string message)
		{
			// Rewrites one fixed title so its colon becomes an asterisk before parsing, and leaves
			// all other text untouched.
			string x=message.Replace("Warships: Naval Empires","Warships* Naval Empires");
			byte[] bs=System.Text.Encoding.UTF8.GetBytes(x);
			string z=System.Text.Encoding.UTF8.GetString(bs);
			List<SDKProducts> list=new List<SDKProducts>();
			try{
				JsonData jsons= JsonMapper.ToObject(z);
				GameDebug.Log("------------ FromGoogleIabMessage------jsonArray to string=="+jsons.ToString());
				GameDebug.Log("------------ FromGoogleIabMessage------jsonArray.Count=="+jsons.Count);
				// Any exception inside the loop, such as a failed cast, ends parsing, and items
				// read before it stay in the returned list. For example, a failure on element 3
				// returns elements 0 to 2.
				for(int i=0; i<jsons.Count ;i++){
					
					GameDebug.Log("------------ FromGoogleIabMessage------jsonArray[i]=="+jsons[i].ToString());
					SDKProducts pro = new SDKProducts();
					pro.ProductId=(string)jsons[i]["productId"];
					pro.Title=(string)jsons[i]["title"];
					pro.Description=(string)jsons[i]["description"];
					pro.PriceCurrencyCode=(string)jsons[i]["price_currency_code"];
					// A micros value that is neither long nor int, such as a string or a decimal,
					// leaves Price_Micros at 0.
					if(jsons[i]["price_amount_micros"].IsLong)
						pro.Price_Micros =(long)jsons[i]["price_amount_micros"];
					else if(jsons[i]["price_amount_micros"].IsInt)
						pro.Price_Micros =(int)jsons[i]["price_amount_micros"];
					pro.FormattedPrice=(string)jsons[i]["price"];
					list.Add(pro);
				}
			}catch(Exception e){
				if(GamePlayerConfig.ClientEnvironment == 2){
					GameDebug.Log("------------ Failed to parse products info=="+e.Message);
				}else{
					UnityEngine.Debug.LogError("------------ Failed to parse products info=="+e.Message);
				}
				
				if(SpecialWarShips_SDK.Instance!=null)
					SpecialWarShips_SDK.Instance.logPayState(Singleton<Game>.Instance.ClientRoleInfo.role_id+string.Empty,"-999","SkusDetail Failed",string.Empty,e.Message);
			}
			return list;
		}
		
		/// <summary>
		/// Parses '|'-joined JSON objects using the iOS key names. Each key is read only if
		/// present, so a missing field stays null or 0, and a null message throws before the try.
		/// </summary>
		public static List<SDKProducts> FromAppleIapMessage(string message)
		{
			byte[] bs=System.Text.Encoding.UTF8.GetBytes(message);
			string z=System.Text.Encoding.UTF8.GetString(bs);
			List<SDKProducts> list=new List<SDKProducts>();
			try{
				string[] messages=z.Split('|');
				for(int t=0;t<messages.Length;t++){
					if(string.IsNullOrEmpty(messages[t])){
						continue;
					}
						JsonData json= JsonMapper.ToObject(messages[t]);
						SDKProducts newPro=new SDKProducts();
						if(((IDictionary)json).Contains("productIdentifier"))
							newPro.ProductId=(string)json["productIdentifier"];
						if(((IDictionary)json).Contains("localizedTitle"))
							newPro.Title=(string)json["localizedTitle"];
						if(((IDictionary)json).Contains("localizedDescription"))
							newPro.Description=(string)json["localizedDescription"];
						if(((IDictionary)json).Contains("price")){
							// A value read as long is stored unscaled as micros, and an int is
							// taken as whole units and scaled. Anything else is taken as a
							// decimal, rounded to two places and scaled. For example, 5 becomes
							// 5000000, and 2.499 rounds to 2.5 and becomes 2500000.
							if(json["price"].IsLong)
								newPro.Price_Micros =(long)json["price"];
							else if(json["price"].IsInt)
							{
								newPro.Price_Micros =(int)json["price"]*(long)1000000;
							}
							else
							{
							newPro.Price_Micros =(long)(System.Math.Round((double)json["price"],2)*1000000);
							}
						}
						if(((IDictionary)json).Contains("formattedPrice"))
							newPro.FormattedPrice=(string)json["formattedPrice"];
						
						GameDebug.Log("newPro.ProductId=="+newPro.ProductId+", newPro.title=="+newPro.Title+", Description="+newPro.Description
							+", PriceCurrencyCode="+newPro.PriceCurrencyCode+", Price_Micros=="+newPro.Price_Micros+", FormattedPrice="+newPro.FormattedPrice);
						list.Add(newPro);
				}
				
				
			}catch(Exception e){
				if(GamePlayerConfig.ClientEnvironment == 2){
					GameDebug.Log("------------ Failed to parse products info: "+e.Message);
				}else{
					UnityEngine.Debug.LogError("------------ Failed to parse products info: "+e.Message);
				}
			}
			return list; 
		}
		
		/// <summary>
		/// Empty segments, such as the one after a trailing '|', are skipped. A null message fails
		/// inside the try and yields an empty list.
		/// </summary>
		public static List<SDKProducts> FromChannelIabMessage(string message)
		{
			List<SDKProducts> list=new List<SDKProducts>();
			try{
				string [] jsonArray = message.Split('|');
				GameDebug.Log("------------ FromChannelIabMessage------jsonArray.Count=="+jsonArray.Length);
				JsonData jsons=null;
				for(int i=0; i<jsonArray.Length ;i++){
					
					if(string.IsNullOrEmpty(jsonArray[i])){
						continue;
					}
					jsons= JsonMapper.ToObject(jsonArray[i]);
					GameDebug.Log("------------ FromChannelIabMessage------jsonArray[i]=="+jsonArray[i].ToString());
					SDKProducts pro = new SDKProducts();
					pro.ProductId=(string)jsons["productId"];
					pro.Title=(string)jsons["title"];
					pro.Description=(string)jsons["description"];
					pro.PriceCurrencyCode=(string)jsons["price_currency_code"];
					// The micros may arrive as a long, an int or a digit string. "1990000" parses
					// to 1990000, while a non-numeric string makes long.Parse throw and stops
					// parsing at this element.
					if(jsons["price_amount_micros"].IsLong)
						pro.Price_Micros =(long)jsons["price_amount_micros"];
					else if(jsons["price_amount_micros"].IsInt)
						pro.Price_Micros =(int)jsons["price_amount_micros"];
					else if(jsons["price_amount_micros"].IsString)
						pro.Price_Micros =long.Parse((string)jsons["price_amount_micros"]);
					// The virtual price fields are optional and follow the same three type cases.
					// When absent, they stay 0 and null.
					if(((IDictionary)jsons).Contains("price_amount_micros_virtual"))
					{
						if(jsons["price_amount_micros_virtual"].IsLong)
						{
							pro.Price_Micros_Virtual=(long)jsons["price_amount_micros_virtual"];
						}
						else if(jsons["price_amount_micros_virtual"].IsInt)
						{
							pro.Price_Micros_Virtual=(int)jsons["price_amount_micros_virtual"];
						}
						else if(jsons["price_amount_micros_virtual"].IsString)
						{
							pro.Price_Micros_Virtual=long.Parse((string)jsons["price_amount_micros_virtual"]);
						}
					}
					
					pro.FormattedPrice=(string)jsons["price"];
					
					if(((IDictionary)jsons).Contains("price_virtual"))
						pro.FormattedPriceVirtual=(string)jsons["price_virtual"];
					list.Add(pro);
				}
			}catch(Exception e){
				if(GamePlayerConfig.ClientEnvironment == 2){
					GameDebug.Log("------------ Failed to parse products info=="+e.Message);
				}else{
					UnityEngine.Debug.LogError("------------ Failed to parse products info=="+e.Message);
				}
							
				if(SpecialWarShips_SDK.Instance!=null)
					SpecialWarShips_SDK.Instance.logPayState(Singleton<Game>.Instance.ClientRoleInfo.role_id+string.Empty,"-999","SkusDetail Failed",string.Empty,e.Message);
			}
			return list;
		}

	
		/// <summary>
		/// The getters below return the matching properties unchanged.
		/// </summary>
		public string GetProductId()
		{
			return ProductId;
		}
		
		public string GetTitle()
		{
			return Title;
		}
		
		public string GetDescription()
		{
			return Description;
		}
		
		public string GetPriceCurrencyCode()
		{
			return PriceCurrencyCode;
		}
		
		public string GetFormattedPrice()
		{
			return FormattedPrice;
		}
		
		public string GetFormattedPriceVirtual()
		{
			return FormattedPriceVirtual;
		}
		
		public long GetPrice_Micros()
		{
			return Price_Micros;
		}
		
		public long GetPrice_Micros_Virtual()
		{
			return Price_Micros_Virtual;
		}
	}
}
