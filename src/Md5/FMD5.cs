/*
 * Hashes strings with MD5. MD5Encrypt32 appends the class key to the input and returns the digest
 * as 32 lowercase hex characters. MD5Encrypt64 hashes the input alone, treating null as empty, and
 * returns the 16-byte digest as a 24-character Base64 string.
 */
using System;
using System.Text;
using System.Security.Cryptography;
namespace Md5
{
    /// <summary>
    /// 网关用的加密方式
    /// </summary>
    public class FMD5
    {
        private const string _Key = "YOUR_GATEWAY_KEY";

        public static string MD5Encrypt32(string tempString)
        {
            string pwd = string.Empty;
            string tempStringNew = tempString + _Key;

            GameDebug.Log("==========tempString : " + tempString);
            MD5 md5 = MD5.Create();
            if (md5 == null)
            {
                md5 = new MD5CryptoServiceProvider();
            }
            if (md5 == null)
            {
                GameDebug.Log("md5 == null............");
                // Reached only if no MD5 instance could be made; the unhashed input plus key is
                // returned as it is.
                return tempStringNew;
            }
            // Each digest byte becomes two lowercase hex digits, with a leading 0 for values under
            // 16: byte 10 gives "0a".
            byte[] s = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(tempStringNew));
            
            int tempInfo = 0;
            for (int i = 0; i < s.Length; i++)
            {
                tempInfo = s[i];
                if( tempInfo < 0)
                {
                    tempInfo += 256;
                }

                if (tempInfo < 16) 
                    pwd += "0";

                pwd += tempInfo.ToString("x");
                GameDebug.Log("s[" + i + "] : " + s[i] +"  : " + pwd);
            }
            return pwd;
        }
       
        
        public static string MD5Encrypt64(string tempString)
        {
            string pwd = tempString ?? string.Empty;
            MD5 md5 = MD5.Create();
            byte[] s = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(pwd));
            return Convert.ToBase64String(s);
        }
    }

}
