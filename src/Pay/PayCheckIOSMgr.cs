/*
 * Keeps a static list of iOS purchase entries awaiting verification and mirrors it to a local text
 * file, one line per entry in the form state|transactionId|receipt. SetProductIdAndState adds or
 * replaces an entry by transaction id, and DeletePayloadState removes one. Both then rewrite the
 * whole file from the list, so the file is a full snapshot, not a log. ReadStateFromFile merges
 * that file back into the list. The three Get methods only read the list.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using net_pb;

namespace Pay
{
    public class PayCheckIOSMgr
    {
        public PayCheckIOSMgr()
        {
        }
        /// <summary>
        /// Every entry that is created or replaced, from a caller or from the file, is passed this
        /// value (5) through setSendCount, so replacing an entry also resets its count.
        /// </summary>
        private const int verifyCount = 5;
        /// <summary>
        /// Shared static state: PayCheckList returns this same list, and every method here reads or
        /// changes it directly, with no locking.
        /// </summary>
        public static System.Collections.Generic.List<PayCheckIOSInfo> _payCheckList = new System.Collections.Generic.List<PayCheckIOSInfo>();
        public static System.Collections.Generic.List<PayCheckIOSInfo> PayCheckList { get { return _payCheckList; } }
        /// <summary>
        /// writerToFile overwrites this file in full and ReadStateFromFile parses it line by line,
        /// so both must keep the same three-field, '|'-separated layout.
        /// </summary>
        private static string LOCAL_PAYCHECK_PATH = BundleConfig.LOCAL_RESOURCE_PATH + "PayCheckIOS.txt";//缓存待验证列表

        /// <summary>
        /// Upserts by transaction id. A new id appends an entry. A known id replaces the stored
        /// object with a fresh one, so the old receipt is dropped even when receiptData is empty.
        /// With the defaults, the state is stored as the string "-1" and the receipt as an empty
        /// string.
        /// </summary>
        public static void SetProductIdAndState(string transactonId, int state = -1, string receiptData = "")
        {
            if (!infoContains(transactonId))
            {
                PayCheckIOSInfo paycheckinfonew = new PayCheckIOSInfo();
                paycheckinfonew.transactionId = transactonId;
                paycheckinfonew.transactionReceipt = receiptData;
                paycheckinfonew.transactionState = state.ToString();
                paycheckinfonew.setSendCount(verifyCount);
                _payCheckList.Add(paycheckinfonew);
            }
            else
            {
                PayCheckIOSInfo paycheckinfonew1 = new PayCheckIOSInfo();
                paycheckinfonew1.transactionId = transactonId;
                paycheckinfonew1.transactionReceipt = receiptData;
                paycheckinfonew1.transactionState = state.ToString();
                paycheckinfonew1.setSendCount(verifyCount);
                setListNewInfo(paycheckinfonew1);
            }
            writerToFile();
        }
        /// <summary>
        /// Swaps the new object into the position of each matching entry. List order matters
        /// because the two state-"1" getters pick the last match.
        /// </summary>
        private static void setListNewInfo(PayCheckIOSInfo info)
        {
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                for (int i = 0; i < _payCheckList.Count;i++)
                {
                    if (_payCheckList[i].transactionId.Equals(info.transactionId))
                    {
                        _payCheckList[i] = info;
                    }
                }
            }
        }

        private static bool infoContains(string transactionId)
        {
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                for (int i = 0; i < _payCheckList.Count; i++)
                {
                    if (_payCheckList[i].transactionId.Equals(transactionId))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// File.CreateText truncates any existing file, so the file holds only the current list; an
        /// empty list leaves an empty file.
        /// </summary>
        private static void writerToFile()
        {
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
        /// Example: state "1", id "A" and receipt "R" become "1|A|R". An entry without an id yields
        /// an empty line, which ReadStateFromFile skips because it does not split into three
        /// fields.
        /// </summary>
        private static string splProductIdState(PayCheckIOSInfo info)
        {
            if (!string.IsNullOrEmpty(info.transactionId))
            {
                return info.transactionState + "|" + info.transactionId + "|" + info.transactionReceipt;
            }
            return string.Empty;
        }

        /// <summary>
        /// The payload argument is matched against transaction ids. Any exception from the removal
        /// or the file write is caught, logged and reported through logPayState with the code
        /// "-100_IOS", so it never reaches the caller.
        /// </summary>
        public static void DeletePayloadState(string payload)
        {
            try
            {
                delPayCheckInfo(payload);
                writerToFile();
            }
            catch (Exception e)
            {
                GameDebug.Log("-----DeletePayloadState IOS ----" + e.Message);
                if (SpecialWarShips_SDK.Instance != null)
                {
                    SpecialWarShips_SDK.Instance.logPayState(payload, "-100_IOS", payload,string.Empty, "DeletePayloadState error : " + e.Message);
                }
            } 
        }
        private static void delPayCheckInfo(string transactionId)
        {
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                for (int i = 0; i < _payCheckList.Count; i++)
                {
                    if (_payCheckList[i].transactionId.Equals(transactionId))
                    {
                       _payCheckList.Remove(_payCheckList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// If the file does not exist, an empty one is created and nothing is loaded. Otherwise
        /// only lines with exactly three fields are used, as state, id and receipt. Ids already in
        /// memory get the file's values, and entries found only in memory are kept.
        /// </summary>
        public static void ReadStateFromFile()
        {
            FileInfo payCheck = new FileInfo(LOCAL_PAYCHECK_PATH);
            if (!payCheck.Exists)
            {
                payCheck.CreateText().Close();
                return;
            }
            StreamReader reader = null;
            if (!File.Exists(LOCAL_PAYCHECK_PATH))
            {
                GameDebug.Log("-----路径与名称未找到文件则直接返回空 LOCAL_PAYCHECK_PATH----"+LOCAL_PAYCHECK_PATH);               
            }
            else
            {
                reader = File.OpenText(LOCAL_PAYCHECK_PATH);
                string strline;
                while ((strline = reader.ReadLine()) != null)
                {
                    // StringSplitOptions.None keeps empty fields, so a line with an empty receipt,
                    // such as "1|A|", still gives three parts and loads.
                    string[] ar = strline.Split(new char[] { '|' }, StringSplitOptions.None);
                    if (ar.Length == 3)
                    {
                        if (!infoContains(ar[1]))
                        {
                            PayCheckIOSInfo paycheckinfonew = new PayCheckIOSInfo();
                            paycheckinfonew.transactionState = ar[0];
                            paycheckinfonew.transactionId = ar[1];
                            paycheckinfonew.transactionReceipt = ar[2];
                            paycheckinfonew.setSendCount(verifyCount);
                            _payCheckList.Add(paycheckinfonew);
                        }
                        else
                        {
                            PayCheckIOSInfo paycheckinfonew1 = new PayCheckIOSInfo();
                            paycheckinfonew1.transactionState = ar[0];
                            paycheckinfonew1.transactionId = ar[1];
                            paycheckinfonew1.transactionReceipt = ar[2];
                            paycheckinfonew1.setSendCount(verifyCount);
                            setListNewInfo(paycheckinfonew1);
                        }
                    }
                }
                reader.Close();
                reader.Dispose();
            }
        }

        /// <summary>
        /// Later matches overwrite earlier ones, so this returns the id of the last entry whose
        /// state is "1". With states "1", "0", "1" it returns the third entry's id. It returns an
        /// empty string when no entry has state "1".
        /// </summary>
        public static string GetTransactoinId()
        {
            string transactionId = string.Empty;
            GameDebug.Log("===GetPayConsumption _paychecklist count===" + _payCheckList.Count);
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                for (int i = 0; i < _payCheckList.Count; i++)
                {
                    GameDebug.Log("===GetPayConsumption _paychecklist[i]===transactionId="+ _payCheckList[i].transactionId);
                    if (_payCheckList[i].transactionState.Equals("1"))
                    {
                        transactionId = _payCheckList[i].transactionId;
                    }
                }
                return transactionId;
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same selection rule as GetTransactoinId, so if the list does not change between
        /// the two calls, both describe the same entry.
        /// </summary>
        public static string GetTransactoinRecreipt()
        {
            string recreipt = string.Empty;
            GameDebug.Log("===GetPayConsumption _paychecklist count===" + _payCheckList.Count);
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                for (int i = 0; i < _payCheckList.Count; i++)
                {
                    GameDebug.Log("===GetPayConsumption _paychecklist[i]===transactionRecpipt=" + _payCheckList[i].transactionReceipt);
                    if (_payCheckList[i].transactionState.Equals("1"))
                    {
                        recreipt = _payCheckList[i].transactionReceipt;
                    }
                }
                return recreipt;
            }
            return string.Empty;
        }


        /// <summary>
        /// 根据transactionId 获取对应的状态
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        public static string GetStateByTransactionId(string transactionId)
        {
            // Unlike the two getters above, this returns the first match, or an empty string when
            // no id matches.
            if (_payCheckList != null && _payCheckList.Count > 0)
            {
                for (int i = 0; i < _payCheckList.Count; i++)
                {
                    if (_payCheckList[i].transactionId.Equals(transactionId))
                    {
                        return _payCheckList[i].transactionState;
                    }
                }
            }
            return string.Empty;
        }



    }




}
