/*
 * Extension and static helpers that convert between byte arrays, hex text and packed digit
 * strings, search byte arrays and convert integers to and from bytes. FindIndex reuses
 * BitConverterToHex, so a byte search becomes a string search over two-character hex pairs.
 * HexFromBCD relies on ToHex to map each character to a nibble.
 */
using System;
using System.Linq;
using System.Text;

namespace RenviNor.CommonService
{
    public static class Helper
    {
        /// <summary>
        /// 将十六进制字符串转换成BYTE数组
        /// </summary>
        /// <param name="pString"></param>
        /// <returns></returns>
        public static byte[] HexToBytes(this string pString)
        {
            // Null or empty input returns an empty array instead of throwing.
            var array = new byte[] { };
            if (!string.IsNullOrEmpty(pString))
            {
                // An odd length is rounded up and the last digit padded on the right with '0', so
                // "ABC" becomes "ABC0" and yields { 0xAB, 0xC0 }.
                var length = pString.Length % 2 == 0
                    ? pString.Length / 2
                    : pString.Length / 2 + 1;
                pString = pString.PadRight(2 * length, '0');
                array = new byte[length];
                for (var i = 0; i < length; i++)
                {
                    byte result;
                    var success = byte.TryParse(pString.Substring(i * 2, 2),
                        System.Globalization.NumberStyles.HexNumber, null,
                        out result);
                    // Any pair that is not hex, such as "G1", throws instead of returning a
                    // partial array.
                    if (success)
                        array[i] = result;
                    else
                        throw new Exception("Hex string error.");
                }
            }

            return array;
        }

        /// <summary>
        /// 将BYTE数组转换成十六进制字符串
        /// </summary>
        /// <param name="pBytes"></param>
        /// <returns></returns>
        public static string BytesToHex(this byte[] pBytes)
        {
            var result = string.Empty;
            for (var i = 0; i < pBytes.Length; i++)
            {
                // Each byte becomes two uppercase hex digits, so { 0x0A, 0xFF } gives "0AFF" and
                // an empty array gives an empty string.
                result += pBytes[i].ToString("X2");
            }

            return result;
        }

        /// <summary>
        /// 十六进制转换成BCD码
        /// </summary>
        /// <param name="strTemp"></param>
        /// <returns></returns>
        public static byte[] HexFromBCD(this string strTemp)
        {
            // An odd-length string gets "F" added as a filler nibble, so "123" is packed as {
            // 0x12, 0x3F }.
            if (System.Convert.ToBoolean(strTemp.Length & 1))
                strTemp += "F";
            var data = new byte[strTemp.Length / 2];

            for (var i = 0; i < (strTemp.Length / 2); i++)
            {
                var c0 = strTemp[i * 2];
                var c1 = strTemp[i * 2 + 1];
                data[i] = (byte)((ToHex(c0) << 4) | ToHex(c1));
            }

            return data;
        }

        /// <summary>
        /// BCD码转换成十六进制
        /// </summary>
        /// <param name="pData"></param>
        /// <returns></returns>
        public static string HexToBCD(this byte[] pData)
        {
            var sb = new StringBuilder(pData.Length * 2);
            foreach (var b in pData)
            {
                // Each nibble is written as its decimal value, so nibbles above 9 take two
                // characters; 0x3F gives "315".
                sb.Append(b >> 4);
                sb.Append(b & 0xf);
            }

            return sb.ToString();
        }

        /// <summary>
        /// 字符转换成十六进制数值
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private static byte ToHex(char pValue)
        {
            // Only uppercase A–F are matched here; any other character is taken as its offset from
            // '0', which gives 0–9 for the digits.
            switch (pValue)
            {
                case 'A': return 10;
                case 'B': return 11;
                case 'C': return 12;
                case 'D': return 13;
                case 'E': return 14;
                case 'F': return 15;
                default: return (byte)(pValue - '0');
            }
        }

        /// <summary>
        /// 将BYTE数组转换成字符串
        /// </summary>
        /// <param name="pBytes"></param>
        /// <returns></returns>
        public static string BitConverterToHex(byte[] pBytes)
        {
            return BitConverter.ToString(pBytes).Replace("-", string.Empty);
        }

        /// <summary>
        /// 查找字节索引
        /// </summary>
        /// <param name="pSrcBytes"></param>
        /// <param name="pDestByte"></param>
        /// <returns></returns>
        public static int FindIndex(byte[] pSrcBytes, byte pDestByte)
        {
            return FindIndex(pSrcBytes, new[] { pDestByte }, false);
        }

        /// <summary>
        /// 查找字节索引
        /// </summary>
        /// <param name="pSrcBytes"></param>
        /// <param name="pDestByte"></param>
        /// <returns></returns>
        public static int FindLastIndex(byte[] pSrcBytes, byte pDestByte)
        {
            return FindIndex(pSrcBytes, new[] { pDestByte }, true);
        }

        /// <summary>
        /// 查找字节索引
        /// </summary>
        /// <param name="pSrcBytes"></param>
        /// <param name="pDestBytes"></param>
        /// <param name="pLast"></param>
        /// <returns></returns>
        public static int FindIndex(byte[] pSrcBytes, byte[] pDestBytes, bool pLast)
        {
            if (pSrcBytes == null)
                throw new ArgumentNullException("pSrcBytes");
            // Both arrays become hex text so string IndexOf or LastIndexOf can do the match. A hit
            // at an even character offset lies on a byte boundary, and halving it gives the byte
            // index.
            var srcString = BitConverterToHex(pSrcBytes);
            var destString = BitConverterToHex(pDestBytes);
            var result = pLast
                ? srcString.LastIndexOf(destString)
                : srcString.IndexOf(destString);
            // An odd offset means the match straddles two bytes, so the search goes on, forward
            // from one character later or backward so the next hit starts at least one character
            // earlier. An empty pattern skips this loop.
            while (result > -1 && result % 2 != 0 && destString.Length > 0)
                result = pLast
                    ? srcString.LastIndexOf(destString, result + destString.Length - 2)
                    : srcString.IndexOf(destString, result + 1);
            // For example, searching { 0x01, 0x02 } for 0x10 gives text "0102"; "10" is found at
            // character 1, an odd offset, so the search continues and returns -1.
            if (result > -1)
                result /= 2;
            return result;
        }

        /// <summary>
        /// 32 整数转换成字节
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public static byte[] Xint2Byte(object pValue)
        {
            byte[] result;

            // pValue must be a boxed uint; unboxing a boxed int or any other type throws
            // InvalidCastException.
            var value = (uint)pValue;
            // The value is stored in the fewest of 1, 2 or 4 bytes that hold it. The bytes are
            // then reversed so that, on a little-endian machine, 0x1234 gives { 0x12, 0x34 }.
            if (value <= 0xFF)
            {
                result = new byte[1];
                result[0] = (byte)value;
            }
            else if (value <= 0xFFFF)
            {
                result = BitConverter.GetBytes((ushort)value);
            }
            else
            {
                result = BitConverter.GetBytes(value);
            }

            Array.Reverse(result);
            return result;
        }

        /// <summary>
        /// 将字节数组转换成整数
        /// </summary>
        /// <param name="pBytes"></param>
        /// <param name="pType"></param>
        /// <returns></returns>
        public static object BitConverterToNumeric(byte[] pBytes, Type pType)
        {
            object result = null;

            // Bytes are read from index 0 in the machine's byte order, so pBytes must hold at
            // least the type's size; any type other than these four returns null.
            if (pType == typeof(ushort))
                result = BitConverter.ToUInt16(pBytes, 0);
            else if (pType == typeof(short))
                result = BitConverter.ToInt16(pBytes, 0);
            else if (pType == typeof(uint))
                result = BitConverter.ToUInt32(pBytes, 0);
            else if (pType == typeof(int))
                result = BitConverter.ToInt32(pBytes, 0);

            return result;
        }
    }
}
