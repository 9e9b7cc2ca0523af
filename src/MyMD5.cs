/*
 * Computes the MD5 digest of a string's bytes and returns it as 32 lowercase hex characters.
 * ConvertToWordArray turns the text into bytes, packs them into 32-bit words, and appends padding
 * and the bit length. Encrypt then runs 64 mixing steps over each 16-word block and adds each
 * block's result into four running words. All arithmetic keeps 32-bit patterns inside longs, so
 * addition, shifts and rotation go through helpers that mask to 32 bits. Those helpers index two
 * static tables, which Encrypt fills before anything else.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;

// MD5

public class MyMD5
{
    private const int WORD_FROM_BITS = 32;
    private const int WORD_FROM_BYTES = 4;
    /// <summary>
    /// Used as the step between byte positions and, minus one, as the index of the 0xFF mask in
    /// _BitsLong.
    /// </summary>
    private const int BYTE_FROM_BITS = 8;

    public MyMD5()
    {
    }

    //加密(明碼)
    public static string Encrypt(string sMessage)
    {
        string mMessage = string.Empty;

        #region   '先建立位元轉換矩陣
        // The shift helpers index these tables, so they must be filled before any shift runs;
        // Encrypt refills them at the start of every call. _PowerToLong[i] is 2^i and _BitsLong[i]
        // masks the low i+1 bits, so _BitsLong[7] is 0xFF.
        for (int mI = 0; mI <= 30; mI++)
		{
            _BitsLong[mI] = Convert.ToInt64(Math.Pow(2, mI + 1) - 1);
            _PowerToLong[mI] = Convert.ToInt64(Math.Pow(2, mI));
		}
        #endregion

        #region   '宣告變數
        long[] x = null;

        int k = 0;
        long aa = 0;
        long bb = 0;
        long cc = 0;
        long dd = 0;

        long aaa = 0;
        long bbb = 0;
        long ccc = 0;
        long ddd = 0;
        #endregion

        // A null message throws when ConvertToWordArray iterates it. An empty one still yields one
        // block holding just the 0x80 marker and a zero length.
        x = ConvertToWordArray(sMessage);

        #region    '總位元初值
        // The four running words carry state from one block to the next; each block's result is
        // added onto them.
        aaa = 1732584193; // 67452301
        bbb = 4023233417; // EFCDAB89
        ccc = 2562383102; // 98BADCFE
        ddd = 271733878; // 10325476
        #endregion

        // Each pass consumes 16 words (64 bytes); x.Length is always a multiple of 16.
        for (k = 0; k < x.Length; k = k + 16)
        {
            #region 分割
            // Saves the state from before this block so it can be added back after the 64 steps.
            aa = aaa;
            bb = bbb;
            cc = ccc;
            dd = ddd;
            #endregion

            //-------------------------------------------------------
            // 第一輪
            //-------------------------------------------------------
            #region   '第一輪 (和第一輪的順序,不一樣)
            // 規則一    A = B + LeftRotate(A + F(B, C, D) + X[k] + T[i], s)
            //           A=aaa --> B  第一個
            //           B=bbb --> C  第二個
            //           C=ccc --> D  最後一個
            //           D=ddd --> A  中間一個

            // 規則二    A = B + LeftRotate(A + F(B, C, D) + X[k] + T[i], s)
            //           a=step1(a,b,c,d,x(k+ 0), 7, &hD76AA478);
            // 前面是 aaa, bbb, ccc, ddd
            // 後面是 aaa, ddd, bbb, ccc

            MakeMD5_FF(ref aaa, bbb, ccc, ddd, x[k + 0], 7, 3614090360);
            MakeMD5_FF(ref ddd, aaa, bbb, ccc, x[k + 1], 12, 3905402710);
            MakeMD5_FF(ref ccc, ddd, aaa, bbb, x[k + 2], 17, 606105819);
            MakeMD5_FF(ref bbb, ccc, ddd, aaa, x[k + 3], 22, 3250441966); // -1044525330


            MakeMD5_FF(ref aaa, bbb, ccc, ddd, x[k + 4], 7, 4118548399); // -176418897
            MakeMD5_FF(ref ddd, aaa, bbb, ccc, x[k + 5], 12, 1200080426);
            MakeMD5_FF(ref ccc, ddd, aaa, bbb, x[k + 6], 17, 2821735955); // -1473231341
            MakeMD5_FF(ref bbb, ccc, ddd, aaa, x[k + 7], 22, 4249261313); // -45705983

            
            MakeMD5_FF(ref aaa, bbb, ccc, ddd, x[k + 8], 7, 1770035416);
            MakeMD5_FF(ref ddd, aaa, bbb, ccc, x[k + 9], 12, 2336552879); // -1958414417
            MakeMD5_FF(ref ccc, ddd, aaa, bbb, x[k + 10], 17, 4294925233); // -42063
            MakeMD5_FF(ref bbb, ccc, ddd, aaa, x[k + 11], 22, 2304563134); // -1990404162


            MakeMD5_FF(ref aaa, bbb, ccc, ddd, x[k + 12], 7, 1804603682);
            MakeMD5_FF(ref ddd, aaa, bbb, ccc, x[k + 13], 12, 4254626195); // -40341101
            MakeMD5_FF(ref ccc, ddd, aaa, bbb, x[k + 14], 17, 2792965006); // -1502002290
            MakeMD5_FF(ref bbb, ccc, ddd, aaa, x[k + 15], 22, 1236535329);
            #endregion

            #region   '第二輪
            // Round two reads the block's words in the order 1 + 5i mod 16: k+1, k+6, k+11, k+0,
            // k+5 and so on.
            MakeMD5_GG(ref aaa, bbb, ccc, ddd, x[k + 1], 5, 4129170786); // -165796510
            MakeMD5_GG(ref ddd, aaa, bbb, ccc, x[k + 6], 9, 3225465664); // -1069501632
            MakeMD5_GG(ref ccc, ddd, aaa, bbb, x[k + 11], 14, 643717713);
            MakeMD5_GG(ref bbb, ccc, ddd, aaa, x[k + 0], 20, 3921069994); // -373897302

            
            MakeMD5_GG(ref aaa, bbb, ccc, ddd, x[k + 5], 5, 3593408605); // -701558691
            MakeMD5_GG(ref ddd, aaa, bbb, ccc, x[k + 10], 9, 38016083);
            MakeMD5_GG(ref ccc, ddd, aaa, bbb, x[k + 15], 14, 3634488961); // -660478335
            MakeMD5_GG(ref bbb, ccc, ddd, aaa, x[k + 4], 20, 3889429448); // -405537848


            MakeMD5_GG(ref aaa, bbb, ccc, ddd, x[k + 9], 5, 568446438);
            MakeMD5_GG(ref ddd, aaa, bbb, ccc, x[k + 14], 9, 3275163606); // -1019803690
            MakeMD5_GG(ref ccc, ddd, aaa, bbb, x[k + 3], 14, 4107603335); // -187363961
            MakeMD5_GG(ref bbb, ccc, ddd, aaa, x[k + 8], 20, 1163531501);


            MakeMD5_GG(ref aaa, bbb, ccc, ddd, x[k + 13], 5, 2850285829); // -1444681467
            MakeMD5_GG(ref ddd, aaa, bbb, ccc, x[k + 2], 9, 4243563512); // -51403784
            MakeMD5_GG(ref ccc, ddd, aaa, bbb, x[k + 7], 14, 1735328473);
            MakeMD5_GG(ref bbb, ccc, ddd, aaa, x[k + 12], 20, 2368359562);
            #endregion

            #region   '第三輪
            // Round three reads words in the order 5 + 3i mod 16: k+5, k+8, k+11, k+14, k+1 and so
            // on.
            MakeMD5_HH(ref aaa, bbb, ccc, ddd, x[k + 5], 4, 4294588738);
            MakeMD5_HH(ref ddd, aaa, bbb, ccc, x[k + 8], 11, 2272392833); // -2022574463
            MakeMD5_HH(ref ccc, ddd, aaa, bbb, x[k + 11], 16, 1839030562);
            MakeMD5_HH(ref bbb, ccc, ddd, aaa, x[k + 14], 23, 4259657740); // -35309556


            MakeMD5_HH(ref aaa, bbb, ccc, ddd, x[k + 1], 4, 2763975236);
            MakeMD5_HH(ref ddd, aaa, bbb, ccc, x[k + 4], 11, 1272893353);
            MakeMD5_HH(ref ccc, ddd, aaa, bbb, x[k + 7], 16, 4139469664);
            MakeMD5_HH(ref bbb, ccc, ddd, aaa, x[k + 10], 23, 3200236656);


            MakeMD5_HH(ref aaa, bbb, ccc, ddd, x[k + 13], 4, 681279174);
            MakeMD5_HH(ref ddd, aaa, bbb, ccc, x[k + 0], 11, 3936430074);
            MakeMD5_HH(ref ccc, ddd, aaa, bbb, x[k + 3], 16, 3572445317);
            MakeMD5_HH(ref bbb, ccc, ddd, aaa, x[k + 6], 23, 76029189);


            MakeMD5_HH(ref aaa, bbb, ccc, ddd, x[k + 9], 4, 3654602809);
            MakeMD5_HH(ref ddd, aaa, bbb, ccc, x[k + 12], 11, 3873151461); // -421815835
            MakeMD5_HH(ref ccc, ddd, aaa, bbb, x[k + 15], 16, 530742520);
            MakeMD5_HH(ref bbb, ccc, ddd, aaa, x[k + 2], 23, 3299628645); // -995338651
            #endregion

            #region   '第四輪
            // Round four reads words in the order 7i mod 16: k+0, k+7, k+14, k+5, k+12 and so on.
            MakeMD5_II(ref aaa, bbb, ccc, ddd, x[k + 0], 6, 4096336452); // -198630844
            MakeMD5_II(ref ddd, aaa, bbb, ccc, x[k + 7], 10, 1126891415);
            MakeMD5_II(ref ccc, ddd, aaa, bbb, x[k + 14], 15, 2878612391); // -1416354905
            MakeMD5_II(ref bbb, ccc, ddd, aaa, x[k + 5], 21, 4237533241); // -57434055

            MakeMD5_II(ref aaa, bbb, ccc, ddd, x[k + 12], 6, 1700485571);
            MakeMD5_II(ref ddd, aaa, bbb, ccc, x[k + 3], 10, 2399980690);
            MakeMD5_II(ref ccc, ddd, aaa, bbb, x[k + 10], 15, 4293915773); // -1051523
            MakeMD5_II(ref bbb, ccc, ddd, aaa, x[k + 1], 21, 2240044497); // -2054922799

            MakeMD5_II(ref aaa, bbb, ccc, ddd, x[k + 8], 6, 1873313359);
            MakeMD5_II(ref ddd, aaa, bbb, ccc, x[k + 15], 10, 4264355552); // -30611744
            MakeMD5_II(ref ccc, ddd, aaa, bbb, x[k + 6], 15, 2734768916);
            MakeMD5_II(ref bbb, ccc, ddd, aaa, x[k + 13], 21, 1309151649);


            MakeMD5_II(ref aaa, bbb, ccc, ddd, x[k + 4], 6, 4149444226); // -145523070
            MakeMD5_II(ref ddd, aaa, bbb, ccc, x[k + 11], 10, 3174756917); // -1120210379
            MakeMD5_II(ref ccc, ddd, aaa, bbb, x[k + 2], 15, 718787259);
            MakeMD5_II(ref bbb, ccc, ddd, aaa, x[k + 9], 21, 3951481745); // -343485551
            #endregion

            // Adds the saved pre-block values back word by word with 32-bit wraparound.
            aaa = UnSignedConvert(aaa, aa);
            bbb = UnSignedConvert(bbb, bb);
            ccc = UnSignedConvert(ccc, cc);
            ddd = UnSignedConvert(ddd, dd);
        }
        // Each word is written low byte first, so the 32 characters list the bytes of aaa, bbb,
        // ccc and ddd in that order.
        mMessage = (HexValueFromWord(aaa) + HexValueFromWord(bbb) + HexValueFromWord(ccc) + HexValueFromWord(ddd)).ToLower();

        return mMessage;
    }

    #region    '將十進位的數值轉換為十六進位的數值
    /// <summary>
    /// Maps one digit from 0 to 15 to its lowercase hex character. ConvertToHex only passes dec %
    /// 16, so the decimal fallback only sees 0–9.
    /// </summary>
    private static string BaseConvertToHex(long hex)
    {
        string mStr = string.Empty;
        if (hex >= 10 && hex <= 15)
		{
			switch ((hex - 10)) 
			{
			case 0:
				mStr = "a";
				break;
			case 1:
				mStr = "b";
				break;
			case 2:
				mStr = "c";
				break;
			case 3:
				mStr = "d";
				break;
			case 4:
				mStr = "e";
				break;
			case 5:
				mStr = "f";
				break;
			}
		}
		else
		{
			mStr = hex.ToString();
        }

        return mStr;
    }
    #endregion

    //==============================================================
    // '取得一個HEX轉換字串
    //==============================================================
    private static string ConvertToHex(long dec)
    {
        string rtnStr = string.Empty;

        // Builds digits from least significant upward by prepending each one; 0 or a negative
        // input gives an empty string. Example: 171 gives 11 and then 10, so "b" and then "ab".
        while (dec > 0)
        {
            rtnStr = BaseConvertToHex(dec % 16) + rtnStr;
            dec = dec / 16;
        }

        return rtnStr;
    }

    //'根據參數,傳回正確一字串
    private static string HexValueFromWord(long lValue)
    {
        #region '宣告變數
        string mStr = string.Empty;
        long mVal = 0;
        int mI = 0;
        #endregion

        #region '取得一字串
        for (mI = 0; mI <= 3; mI++)
        {
            // Shifts right by 0, 8, 16 and 24 bits and masks with 0xFF, so the bytes come out low
            // byte first.
            mVal = ConvertRight_bw(lValue, mI * BYTE_FROM_BITS) & _BitsLong[BYTE_FROM_BITS - 1];
            if (mVal > 0)
            {
                // Pads to two digits: "0" plus "d" keeps "0d", while "0" plus "ab" keeps the last
                // two characters, "ab".
                mStr = mStr + ("0" + ConvertToHex(mVal)).Substring(("0" + ConvertToHex(mVal)).Length - 2);
            }
            else
            {
                // ConvertToHex returns an empty string for 0, so a zero byte needs its own "00".
                mStr = mStr + "00";
            }
        }
        #endregion

        return mStr;
    }

    //將訊息轉換為字型陣列來處理
    private static long[] ConvertToWordArray(string sMessage)
    {
        // Text holding a char above 255 is taken as its UTF-8 bytes, one char per byte.
        foreach (char mC in sMessage)
        {
            // When every char is 255 or below there is no re-encoding, so chars from 128 to 255
            // enter as one byte each rather than as their UTF-8 sequence.
            if (mC > 255)
            {
                sMessage = new string(Array.ConvertAll(System.Text.Encoding.UTF8.GetBytes(sMessage), mB => (char)mB));
                break;
            }
        }

        #region  '前置宣告變數
        long[] mRtn = null;

        int mI = 0;
        int mJ = 0;
        int mPos = 0;

        long[] mWordAry = null;

        int mTMP1 = 0;
        int mTMP2 = 0;
        int mTMP3 = 0;

        int mCount = 0;

        int mLen = sMessage.Length;
        #endregion

        #region '求得可以切割出來的區塊
        // Sizes the buffer for the message, the 0x80 byte and the 8-byte length. With len 55, len
        // + 8 is 63, giving one block of 16 words. With len 56 it is 64, giving two blocks and 32
        // words.
        mTMP1 = mLen;
        mTMP2 = mLen + 8;
        mTMP3 = ((mTMP2 - (mTMP2 % 64)) / 64) + 1;
        mTMP3 = mTMP3 * 16;
        #endregion

        #region '宣告陣列
        mWordAry = new long[mTMP3];
        #endregion

        #region '將字串轉換為陣列
        mI = 0;
        mJ = 0;

        char[] mChar = null;
        while (mJ < mTMP1)
        {
            mCount = mJ / 4;
            // Byte j goes into word j/4 at bit (j%4)*8, so bytes fill each word from its low end;
            // "abc" gives word 0 = 0x00636261.
            mI = (mJ % 4) * BYTE_FROM_BITS;


            // Each char counts as one byte. Every char is 255 or below here.
            mChar = sMessage.Substring(mJ, 1).ToCharArray();
            mWordAry[mCount] = mWordAry[mCount] | ConverLeft_bw(System.Convert.ToByte(mChar[0]), mI);

            mJ++;
        }

        mCount = mJ / 4;
        mI = (mJ % 4) * BYTE_FROM_BITS;
        // Appends the 0x80 marker right after the last message byte; for "abc" word 0 becomes
        // 0x80636261.
        mWordAry[mCount] = mWordAry[mCount] | ConverLeft_bw(0x80, mI);

        // The last two words hold the message length in bits, low word first: len << 3 and len >>
        // 29. For len 3 they are 24 and 0.
        mWordAry[mTMP3 - 2] = ConverLeft_bw(mTMP1, 3);
        mWordAry[mTMP3 - 1] = ConvertRight_bw(mTMP1, 29);

        mRtn = mWordAry;
        #endregion

        return mRtn;
    }

    //'做MD5轉換
    private static void MakeMD5_II(ref long a, long b, long c, long d, long x, long s, long ac)
    {
        // The nested UnSignedConvert calls add the mixing result, x and ac, and then a, each with
        // 32-bit wraparound, before the rotate and the add of b. Because a is passed by ref, the
        // caller's state word changes in place, and the next call rotates which word is updated.
        a = UnSignedConvert(a, UnSignedConvert(UnSignedConvert(MakeMD5_I(b, c, d), x), ac));
        a = LeftRotate(a, s);
        a = UnSignedConvert(a, b);
    }

    private static void MakeMD5_HH(ref long a, long b, long c, long d, long x, long s, long ac)
    {
        // Same step as MakeMD5_II, mixing with MakeMD5_H.
        a = UnSignedConvert(a, UnSignedConvert(UnSignedConvert(MakeMD5_H(b, c, d), x), ac));
        a = LeftRotate(a, s);
        a = UnSignedConvert(a, b);
    }

    private static void MakeMD5_GG(ref long a, long b, long c, long d, long x, long s, long ac)
    {
        // Same step as MakeMD5_II, mixing with MakeMD5_G.
        a = UnSignedConvert(a, UnSignedConvert(UnSignedConvert(MakeMD5_G(b, c, d), x), ac));
        a = LeftRotate(a, s);
        a = UnSignedConvert(a, b);
    }

    private static void MakeMD5_FF(ref long a, long b, long c, long d, long x, long s, long ac)
    {
        // Same step as MakeMD5_II, mixing with MakeMD5_F.
        a = UnSignedConvert(a, UnSignedConvert(UnSignedConvert(MakeMD5_F(b, c, d), x), ac));
        a = LeftRotate(a, s);
        a = UnSignedConvert(a, b);
    }

    //'做MD5數學函數
    private static long MakeMD5_I(long x, long y, long z)
    {
        long mVal = 0;
        // The result has bits set above bit 31 from ~z; UnSignedConvert masks them off when the
        // step adds it.
        mVal = y ^ (x | (~z));
        return mVal;
    }

    private static long MakeMD5_H(long x, long y, long z)
    {
        long mVal = 0;
        // Bitwise parity of the three words.
        mVal = x ^ y ^ z;
        return mVal;
    }

    private static long MakeMD5_G(long x, long y, long z)
    {
        long mVal = 0;
        // Takes each bit from x where z is 1 and from y where z is 0.
        mVal = ((x) & (z)) | ((y) & (~z));
        return mVal;
    }

    private static long MakeMD5_F(long x, long y, long z)
    {
        long mVal = 0;
        // Takes each bit from y where x is 1 and from z where x is 0.
        mVal = ((x) & (y)) | ((~x) & (z));
        return mVal;
    }

    //'將想要轉換順序的參數做轉換
    private static long UnSignedConvert(long lX, long lY)
    {
        // Adds two words modulo 2^32 by summing the low 30 bits directly and handling bits 30 and
        // 31 through the branches. Only the low 32 bits of each input count, so the result always
        // lies between 0 and 2^32 - 1.
        long mVal = 0;

        long X4 = 0;
        long Y4 = 0;
        long X8 = 0;
        long Y8 = 0;
        long X16 = 0;
        long Y16 = 0;
        long Z16 = 0;
        long Z8 = 0;

        //--------
        // Result
        long lResult = 0;
        //--------

        X4 = (lX) & (0x80000000);
        Y4 = (lY) & (0x80000000);
        X8 = (lX) & (0x40000000);
        Y8 = (lY) & (0x40000000);

        X16 = (lX) & (0x3FFFFFFF);
        Y16 = (lY) & (0x3FFFFFFF);

        // The sum of the low 30 bits fits in 31 bits, and any carry lands in bit 30.
        Z16 = (X16) + (Y16);
        Z8 = X8 & Y8;

        lResult = Z16;
        // When both bit 30s are set they sum into bit 31, which then flips with each input's bit
        // 31, and any carry past bit 31 is dropped. Example: 0xC0000000 + 0x40000000 gives 0 ^
        // 0x80000000 ^ 0x80000000 = 0.
        if (Convert.ToBoolean(Z8))
        {
            lResult = lResult ^ 0x80000000 ^ X4 ^ Y4;
        }
        else if (Convert.ToBoolean(X8 | Y8))
        {
            // With exactly one bit 30 set plus a carry into bit 30, bit 30 clears and the carry
            // moves into bit 31, hence the XOR with 0xC0000000.
            if (Convert.ToBoolean(Z16 & 0x40000000))   // 01000000000000000000000000000000
            {
                lResult = lResult ^ 0xC0000000 ^ X4 ^ Y4;   // 11000000000000000000000000000000 C0000000
            }
            else
            {
                lResult = lResult ^ 0x40000000 ^ X4 ^ Y4;   // 01000000000000000000000000000000
            }
        }
        else
        {
            lResult = lResult ^ X4 ^ Y4;
        }

        mVal = lResult;
        return mVal;
    }

    //'The MD5_LShift Left shift Function
    private static long LeftRotate(long lValue, long bitsToConvert)
    {
        long mVal = 0;

        // Rotates within 32 bits: bits pushed past bit 31 by the left shift come back at the
        // bottom through the right shift by 32 - s. The callers use s from 4 to 23, which keeps
        // both shifts in the helpers' range.
        mVal = ConverLeft_bw(lValue, bitsToConvert) | ConvertRight_bw(lValue, 32 - bitsToConvert);

        return mVal;
    }

    //'轉換位元(右)
    private static long ConvertRight_bw(long lValue, long bitsToConvert)
    {
        long mVal = 0;

        // A shift of 0 returns the value unmasked.
        if (bitsToConvert == 0)
        {
            mVal = lValue;
            return mVal;
        }

        // A shift of 31 keeps only bit 31. It is handled here because the general path would read
        // _PowerToLong[31], past the 31-entry table.
        if (bitsToConvert == 31)
        {
            if (Convert.ToBoolean(lValue & 0x80000000))
            {
                mVal = 1;
            }
            else
            {
                mVal = 0;
            }
            return mVal;
        }

        // Does a logical right shift by division. Bit 31 is masked out and put back below at its
        // shifted place, and bit 0 is masked because any shift of 1 or more drops it.
        mVal = (lValue & 0x7FFFFFFE) / _PowerToLong[bitsToConvert];

        if (Convert.ToBoolean(lValue & 0x80000000))
        {
            // Puts bit 31 back at bit 31 - n; e.g. 0x80000000 shifted by 4 gives 0x40000000 / 8 =
            // 0x08000000.
            mVal = mVal | (0x40000000 / _PowerToLong[bitsToConvert - 1]);
        }

        return mVal;
    }

    //'轉換位元(左)
    private static long ConverLeft_bw(long lValue, long bitsToConvert)
    {
        long mVal = 0;

        if (bitsToConvert == 0)
        {
            mVal = lValue;
            return mVal;
        }

        // A shift of 31 moves bit 0 to bit 31; the general branch would index past the tables
        // here.
        if (bitsToConvert == 31)
        {
            if (Convert.ToBoolean(lValue & 1))
            {
                mVal = 0x80000000;
            }
            else
            {
                mVal = 0;
            }
            return mVal;
        }

        // If bit 31 - n will land on bit 31, it is masked off before the multiply and ORed back as
        // 0x80000000; otherwise the low 32 - n bits are kept. Either way bits pushed past bit 31
        // are dropped. Example: 0x80 shifted by 8 gives 0x8000.
        if (Convert.ToBoolean(lValue & _PowerToLong[31 - bitsToConvert]))
        {
            mVal = ((lValue & _BitsLong[31 - (bitsToConvert + 1)]) * _PowerToLong[bitsToConvert]) | 0x80000000;
        }
        else
        {
            mVal = ((lValue & _BitsLong[31 - bitsToConvert]) * _PowerToLong[bitsToConvert]);
        }

        return mVal;
    }

    //========================================================
    // '欲切割的位元
    private static long[] _PowerToLong = new long[31];
    /// <summary>
    /// Both tables are static, shared by every call and hold zeros until Encrypt fills them. With
    /// 31 entries each, the shift helpers special-case 0 and 31 to stay inside them.
    /// </summary>
    private static long[] _BitsLong = new long[31];
    //========================================================
}
