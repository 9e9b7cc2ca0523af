/*
 * Keeps Google Play purchases that are still being checked in one static list keyed by payload,
 * and mirrors that list to a pipe-separated text file so unfinished orders survive a restart.
 * SetProductIdAndState adds or replaces an entry by payload, and DeletePayloadState removes one;
 * each then rewrites the whole file from the list. ReadStateFromFile merges the file back into the
 * list and belongs before the queries, because GetPayConsumption and GetStateByPayLoad read only
 * the in-memory list. All members are static, so every caller shares the same list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pay
{
    /// <summary>
    /// One purchase record. It is a value type, so an element read from the list is a copy, and a
    /// change only takes effect once the whole element is written back, as setListNewInfo does.
    /// </summary>
    public struct PayCheckInfo
    {
        public string ProductId { get; set; }

        public string ProductState { get; set; }

        public string PurchaseData { get; set; }

        public string Signature { get; set; }

        public string Payload { get; set; }

        /// <summary>
        /// Retry budget; every add, update and file load resets it to verifyCount (5).
        /// </summary>
        public int SendCount { get; set; }

        /// <summary>
        /// HelpRoleId, HelpRoleName and issBroadcast are not written to the file, so they are lost
        /// when records are reloaded.
        /// </summary>
        public string HelpRoleId { get; set; }

        public string HelpRoleName { get; set; }
        public string issBroadcast {get; set;}

        /** 验证次数 */
        public void setSendCount(int count)
        {
            SendCount = count;
        }
    }

    public class PayCheckGoogleMgr
    {
        private const int verifyCount = 5;//验证 值重发次数

        /// <summary>
        /// Public and directly mutable. Entries added through SetProductIdAndState and
        /// ReadStateFromFile keep at most one record per payload.
        /// </summary>
        public static List<PayCheckInfo> _payCheckList = new List<PayCheckInfo>();//充值中记录

        /// <summary>
        /// Each line of this file is one record, with fields in the order
        /// ProductId|ProductState|PurchaseData|Signature|Payload.
        /// </summary>
        private static string LOCAL_PAYCHECK_PATH = BundleConfig.LOCAL_RESOURCE_PATH + "PayCheck.txt";

        /// <summary>
        /// Returns the shared list itself, not a copy, so changes made by callers alter the stored
        /// state.
        /// </summary>
        public static List<PayCheckInfo> PayCheckList
        {
            get
            {
                if (_payCheckList != null)
                {
                    return _payCheckList;
                }
                else
                {
                    return null;
                }
            }
        }

        /**
		 * 设置订单状态 
		 * 
		 */
        public static void SetProductIdAndState(string productId, int state = -1, string data = "", string signa = "", string payload = "")
        {
            // state -1 为在游服验审中
            try
            {
                // Payload is the key: an entry with the same payload is replaced wholesale,
                // otherwise a new one is appended.
                if (!infoContains(payload))
                {
                    PayCheckInfo payCheckInfo = new PayCheckInfo();
                    payCheckInfo.ProductId = productId;
                    payCheckInfo.Payload = payload;
                    payCheckInfo.ProductState = state.ToString();

                    payCheckInfo.PurchaseData = data;
                    payCheckInfo.Signature = signa;
                    payCheckInfo.setSendCount(verifyCount);
                    _payCheckList.Add(payCheckInfo);

                    if(SpecialWarShips_SDK.Instance != null)
                    {
                        SpecialWarShips_SDK.Instance.logPayState(productId, state.ToString(), payload, data, "SetProductIdAndState add ");
                    }
                }
                else
                {
                    PayCheckInfo payCheckInfo = new PayCheckInfo();
                    payCheckInfo.ProductId = productId;
                    payCheckInfo.Payload = payload;
                    payCheckInfo.ProductState = state.ToString();

                    payCheckInfo.PurchaseData = data;
                    payCheckInfo.Signature = signa;
                    payCheckInfo.setSendCount(verifyCount);
                    setListNewInfo(payCheckInfo);

                    if (SpecialWarShips_SDK.Instance != null)
                    {
                        SpecialWarShips_SDK.Instance.logPayState(productId, state.ToString(), payload, data, "SetProductIdAndState update");
                    }
                }
                // The file is rewritten after every change so it matches the list; if writing
                // throws, the list has already changed and only the error log below records the
                // failure.
                writerToFile();
            }
            catch (Exception ex)
            {
                if (SpecialWarShips_SDK.Instance != null)
                {
                    // The state is logged negated to mark the failure; for example, state 1 is
                    // logged as "-1" and the default -1 as "1".
                    SpecialWarShips_SDK.Instance.logPayState(productId, (state * -1).ToString(), payload, data, "SetProductIdAndState error : " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Assigns the new struct by index because PayCheckInfo is a value type; every entry whose
        /// payload matches is replaced, not only the first.
        /// </summary>
        private static void setListNewInfo(PayCheckInfo info)
        {
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                for (int i = 0; i < _payCheckList.Count; i++)
                {
                    if (_payCheckList[i].Payload.Equals(info.Payload))
                    {
                        _payCheckList[i] = info;
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive payload match; an empty list gives false.
        /// </summary>
        private static bool infoContains(string payload)
        {
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                for (int i = 0; i < _payCheckList.Count; i++)
                {
                    if (_payCheckList[i].Payload.Equals(payload))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 写文件
        /// </summary>
        private static void writerToFile()
        {
            if (_payCheckList == null)
            {
                return;
            }

            // File.CreateText truncates any existing file, so the file ends up holding exactly the
            // current list, in list order.
            StreamWriter writer = File.CreateText(LOCAL_PAYCHECK_PATH);
            if (writer != null)
            {
                for (int i = 0; i < _payCheckList.Count; i++)
                {
                    writer.WriteLine(splProductIdState(_payCheckList[i]));
                }

                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// An entry with an empty payload becomes an empty line, which ReadStateFromFile later
        /// drops because it splits into fewer than five fields.
        /// </summary>
        private static string splProductIdState(PayCheckInfo info)
        {
            if (!string.IsNullOrEmpty(info.Payload))
            {
                return info.ProductId + "|" + info.ProductState + "|" + info.PurchaseData + "|" + info.Signature + "|" + info.Payload;
            }
            return string.Empty;
        }

        /// <summary>
        /// Exceptions from removing or from writing are caught and logged with state "-100" instead
        /// of propagating.
        /// </summary>
        public static void DeletePayloadState(string payload)
        {
            try
            {
                delPayCheckInfo(payload);
                writerToFile();
            }
            catch (Exception ex)
            {
                GameDebug.Log("DeletePayloadState error : " + ex.Message);
                if (SpecialWarShips_SDK.Instance != null)
                {
                    SpecialWarShips_SDK.Instance.logPayState(payload, "-100", payload, string.Empty, "DeletePayloadState error : " + ex.Message);
                }
            }
        }

        private static void delPayCheckInfo(string payload)
        {
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                // Walks backwards so that removing an element does not shift the indices still to
                // be visited.
                for (int i = _payCheckList.Count - 1; i >= 0; i--)
                {
                    if (_payCheckList[i].Payload.Equals(payload))
                    {
                        _payCheckList.Remove(_payCheckList[i]);
                    }
                }
            }
        }

        /** 从缓存文件生成记录文件 */
        public static void ReadStateFromFile()
        {
            // A missing file is created empty and nothing is loaded.
            FileInfo fileInfo = new FileInfo(LOCAL_PAYCHECK_PATH);
            if (!fileInfo.Exists)
            {
                fileInfo.CreateText().Close();
                return;
            }
            StreamReader streamReader = null;
            if (!File.Exists(LOCAL_PAYCHECK_PATH))
            {
                GameDebug.Log("-----路径与名称未找到文件则直接返回空 LOCAL_PAYCHECK_PATH----" + LOCAL_PAYCHECK_PATH);
                return;
            }

            streamReader = File.OpenText(LOCAL_PAYCHECK_PATH);
            string line;
            while ((line = streamReader.ReadLine()) != null)
            {
                // Lines are split on '|' with no escaping, so fields are taken by position; fields
                // after the fifth are ignored and shorter lines are dropped.
                string[] values = line.Split('|');
                if (values.Length >= 5)
                {// 兼容之前没有payload的 充值记录 字段
                    // A record already in memory with the same payload is overwritten by the file
                    // version, so loading twice still leaves one entry per payload.
                    if (!infoContains(values[4]))
                    {
                        PayCheckInfo payCheckInfo = new PayCheckInfo();
                        payCheckInfo.ProductId = values[0];
                        payCheckInfo.ProductState = values[1];
                        payCheckInfo.PurchaseData = values[2];
                        payCheckInfo.Signature = values[3];
                        payCheckInfo.Payload = values[4];
                        payCheckInfo.SendCount = verifyCount;
                        _payCheckList.Add(payCheckInfo);
                    }
                    else
                    {
                        PayCheckInfo payCheckInfo = new PayCheckInfo();
                        payCheckInfo.ProductId = values[0];
                        payCheckInfo.ProductState = values[1];
                        payCheckInfo.PurchaseData = values[2];
                        payCheckInfo.Signature = values[3];
                        payCheckInfo.Payload = values[4];
                        payCheckInfo.SendCount = verifyCount;
                        setListNewInfo(payCheckInfo);
                    }
                }
            }
            streamReader.Close();
            streamReader.Dispose();
        }


        /**
		 * 获取未通过订单id 通过 | 分隔
		 * 
		 */
        public static string GetPayConsumption()
        {
            StringBuilder orderIdStr = new StringBuilder();
            GameDebug.Log("===GetPayConsumption _paychecklist count===" + _payCheckList.Count);
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                for (int i = 0; i < _payCheckList.Count; i++)
                {
                    GameDebug.Log("===GetPayConsumption _paychecklist[i]===Payload="+_payCheckList[i].Payload + ",state ="+ _payCheckList[i].ProductState+",productId=="+_payCheckList[i].ProductId);
                    // Only entries whose state string is exactly "1" or "3" are listed; every
                    // other state, including "-1", is skipped.
                    if (!_payCheckList[i].ProductState.Equals("1") && !_payCheckList[i].ProductState.Equals("3"))
                    {
                        continue;
                    }
                    // Each id is followed by '|', so two matches give "idA|idB|" with a trailing
                    // separator, and no matches give an empty string.
                    orderIdStr.Append(_payCheckList[i].ProductId + "|");
                }
                return orderIdStr.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the state of the first entry with this payload, or an empty string when none
        /// matches.
        /// </summary>
        public static string GetStateByPayLoad(string payload)
        {
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                for (int i = 0; i < _payCheckList.Count; i++)
                {
                    if (_payCheckList[i].Payload.Equals(payload))
                    {
                        return _payCheckList[i].ProductState;
                    }
                }
            }
            return string.Empty;
        }
    }
}
