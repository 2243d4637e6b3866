/*
 * Computes the standard reflected CRC-32 of a string or byte array with a 256-entry lookup table.
 * Both public overloads rebuild the table first, then fold each byte into a running register that
 * starts and ends inverted with 0xFFFFFFFF.
 */
using System.Text;

namespace RenviNor.CommonService
{
    /// <summary>
    /// CRC32 循环冗余校验
    /// </summary>
    public static class CRC32
    {
        private static uint[] msCRC32Table;

        public static void GetCRC32Table()
        {
            var table = new uint[256];
            for (var i = 0; i < 256; i++)
            {
                var crc = (uint)i;
                // Each entry is the byte shifted right eight times, with the reflected polynomial
                // 0xEDB88320 XORed in whenever the bit shifted out is 1.
                for (var j = 8; j > 0; j--)
                {
                    if ((crc & 1) == 1)
                        crc = (crc >> 1) ^ 0xEDB88320;
                    else
                        crc >>= 1;
                }

                table[i] = crc;
            }

            // Published only when full, so a concurrent GetCRC32 never reads a partial table.
            msCRC32Table = table;
        }

        public static uint GetCRC32(string pString)
        {
            GetCRC32Table();
            // Encoding.ASCII replaces characters outside 0–127 with '?', so those characters all
            // hash alike.
            return GetCRC32(Encoding.ASCII.GetBytes(pString));
        }

        public static uint GetCRC32(byte[] pBytes)
        {
            GetCRC32Table();
            var last = 0xFFFFFFFF;
            var length = pBytes.Length;
            for (var i = 0; i < length; i++)
            {
                // The low byte of the register XOR the input byte selects the table entry, and the
                // register then shifts right one byte; for empty input the final XOR returns 0.
                last = (last >> 8) ^ msCRC32Table[(last & 0xFF) ^ pBytes[i]];
            }

            return last ^ 0xFFFFFFFF;
        }
    }
}
