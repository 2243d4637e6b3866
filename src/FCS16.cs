/*
 * Computes a PPP-style 16-bit frame check sequence (reflected polynomial 0x8408, initial value
 * 0xFFFF) through a 256-entry table built on first use. FCSGenerate returns the complemented FCS
 * of a slice of bytes. TryFCS16 appends that FCS to a buffer low byte first, then reruns the check
 * over the whole frame and compares it with the good residue 0xF0B8.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenviNor.CommonService
{
    /// <summary>
    /// 前后校验算术 FCS16
    /// </summary>
    public static class FCS16
    {
        private const ushort P = 0x8408;
        private const ushort PPPINITFCS16 = 0xFFFF;
        private const ushort PPPGOODFCS16 = 0xF0B8;
        /// <summary>
        /// Stays empty until the first PPPFCS16 call, whose length check triggers FCS16Table to
        /// fill it.
        /// </summary>
        private static ushort[] msFCSTable = new ushort[] { };

        /// <summary>
        /// 生成字节数组的FCS16帧
        /// </summary>
        /// <param name="pBytes"></param>
        /// <param name="pStartIndex"></param>
        /// <param name="pLength"></param>
        /// <returns></returns>
        public static ushort FCSGenerate(IEnumerable<byte> pBytes, int pStartIndex, int pLength)
        {
            var Bytes = new List<byte>();
            Bytes.AddRange(pBytes);
            // Drops the first pStartIndex bytes so the slice begins at index 0; pLength is then
            // counted from there and must not pass the end.
            Bytes.RemoveRange(0, pStartIndex);
            var fcs = PPPFCS16(PPPINITFCS16, Bytes.ToArray(), pLength);
            fcs ^= PPPINITFCS16;
            return fcs;
        }

        /// <summary>
        /// 校验帧的FCS16
        /// </summary>
        /// <param name="pCP"></param>
        /// <param name="pLength"></param>
        public static void TryFCS16(byte[] pCP, int pLength)
        {
            var fcs = PPPFCS16(PPPINITFCS16, pCP, pLength);
            fcs ^= PPPINITFCS16;
            // pCP must have at least pLength + 2 elements, because the two FCS bytes are written
            // low byte first right after the data.
            pCP[pLength] = Convert.ToByte(fcs & 0xFF);
            pCP[pLength + 1] = Convert.ToByte((fcs >> 8) & 0xFF);
            // Running the FCS over the data plus its appended FCS yields the constant 0xF0B8 when
            // the frame is intact.
            fcs = PPPFCS16(PPPINITFCS16, pCP, pLength + 2);
            if (fcs == PPPGOODFCS16)
                Console.WriteLine("Good FCS");
        }

        private static void FCS16Table()
        {
            var table = new ushort[256];
            for (var b = 0; b < 256; b++)
            {
                var v = b;
                for (var i = 8; i > 0; i--)
                {
                    v = Convert.ToBoolean(v & 1) ? (v >> 1) ^ P : v >> 1;
                }

                table[b] = Convert.ToUInt16(v & 0xFFFF);
            }

            msFCSTable = table;
        }

        private static ushort PPPFCS16(ushort pFCS, IList<byte> pBytes, int pLength)
        {
            if (msFCSTable.Length <= 0)
                FCS16Table();
            var i = 0;
            while (pLength-- > 0)
            {
                pFCS = (ushort)((pFCS >> 8) ^ msFCSTable[(pFCS ^ pBytes[i++]) & 0xFF]);
            }

            return pFCS;
        }
    }
}
