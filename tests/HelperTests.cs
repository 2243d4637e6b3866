/*
 * Checks Helper's hex and BCD conversions, its byte searches, which only count matches that start
 * on a byte boundary of the hex text, and its packing and reading of unsigned integers.
 */
using System;
using RenviNor.CommonService;
using Xunit;

namespace RenviNor.CommonService.Tests
{
    public class HelperTests
    {
        [Fact]
        public void HexTextToBytesAndBack()
        {
            var bytes = "0AFF".HexToBytes();

            Assert.Equal(new byte[] { 0x0A, 0xFF }, bytes);
            Assert.Equal("0AFF", bytes.BytesToHex());
            // BitConverterToHex must agree with BytesToHex, so its output has no separators.
            Assert.Equal("0AFF", Helper.BitConverterToHex(bytes));
        }

        [Fact]
        public void HexToBytesPadsOddLengthWithZero()
        {
            // Three digits become "ABC0", so the missing low nibble of the last byte is zero.
            Assert.Equal(new byte[] { 0xAB, 0xC0 }, "ABC".HexToBytes());
        }

        [Fact]
        public void HexToBytesRejectsANonHexPair()
        {
            // A bad pair raises a plain Exception and not a FormatException, so only its message
            // tells the cases apart.
            var error = Assert.Throws<Exception>(() => "0G".HexToBytes());
            Assert.Equal("Hex string error.", error.Message);
        }

        [Fact]
        public void HexToBytesGivesEmptyForNullOrEmpty()
        {
            // Null is treated like an empty string and gives an empty array, not an exception.
            Assert.Empty(((string)null).HexToBytes());
            Assert.Empty(string.Empty.HexToBytes());
        }

        [Fact]
        public void BcdPacksDigitsAndUnpacksThem()
        {
            var packed = "1234".HexFromBCD();

            // Each pair of decimal digits fills one byte, high nibble first, and HexToBCD turns
            // the bytes back into the same digits.
            Assert.Equal(new byte[] { 0x12, 0x34 }, packed);
            Assert.Equal("1234", packed.HexToBCD());
        }

        [Fact]
        public void BcdFillsAnOddDigitCountWithF()
        {
            // Unlike HexToBytes, an odd digit count is padded with an F nibble, not a zero.
            Assert.Equal(new byte[] { 0x12, 0x3F }, "123".HexFromBCD());
        }

        [Fact]
        public void FindsFirstAndLastIndexOfAByte()
        {
            var source = new byte[] { 0x45, 0x01, 0x45, 0x02 };

            Assert.Equal(0, Helper.FindIndex(source, 0x45));
            Assert.Equal(2, Helper.FindLastIndex(source, 0x45));
            // The two-byte pattern 0x01, 0x45 is found at byte index 1.
            Assert.Equal(1, Helper.FindIndex(source, new byte[] { 0x01, 0x45 }, false));
        }

        [Fact]
        public void SearchSkipsMatchesThatStraddleTwoBytes()
        {
            // "123423": the hex text "23" first stands at odd position 1, across 0x12 and 0x34.
            Assert.Equal(2, Helper.FindIndex(new byte[] { 0x12, 0x34, 0x23 }, 0x23));
            // "022220": searching backwards, the odd hit at 3 is passed over for the even one at 2.
            Assert.Equal(1, Helper.FindLastIndex(new byte[] { 0x02, 0x22, 0x20 }, 0x22));
            // "1234" holds "23" only at odd position 1, so both directions report no match.
            Assert.Equal(-1, Helper.FindIndex(new byte[] { 0x12, 0x34 }, 0x23));
            Assert.Equal(-1, Helper.FindLastIndex(new byte[] { 0x12, 0x34 }, 0x23));
        }

        [Fact]
        public void SearchOfNullSourceThrows()
        {
            // A null source must throw ArgumentNullException rather than return -1.
            Assert.Throws<ArgumentNullException>(() => Helper.FindIndex(null, new byte[] { 0x01 }, false));
        }

        [Fact]
        public void Xint2ByteGivesTheShortestBigEndianForm()
        {
            Assert.Equal(new byte[] { 0x12 }, Helper.Xint2Byte(0x12u));
            Assert.Equal(new byte[] { 0x12, 0x34 }, Helper.Xint2Byte(0x1234u));
            // Three significant bytes still give four, padded with a leading zero, so results are
            // 1, 2 or 4 bytes long.
            Assert.Equal(new byte[] { 0x00, 0x12, 0x34, 0x56 }, Helper.Xint2Byte(0x123456u));
        }

        [Fact]
        public void Xint2ByteRejectsABoxedInt()
        {
            // The literal 0x12 is an int, not a uint, so the call must fail with
            // InvalidCastException.
            Assert.Throws<InvalidCastException>(() => Helper.Xint2Byte(0x12));
        }

        [Fact]
        public void BitConverterToNumericReadsTheFourTypesAndNothingElse()
        {
            var bytes = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };

            Assert.Equal((ushort)0xFFFF, Helper.BitConverterToNumeric(bytes, typeof(ushort)));
            Assert.Equal((short)-1, Helper.BitConverterToNumeric(bytes, typeof(short)));
            Assert.Equal(0xFFFFFFFFu, Helper.BitConverterToNumeric(bytes, typeof(uint)));
            Assert.Equal(-1, Helper.BitConverterToNumeric(bytes, typeof(int)));
            // The same four 0xFF bytes read as signed or unsigned values, and any type outside the
            // four gives null.
            Assert.Null(Helper.BitConverterToNumeric(bytes, typeof(long)));
        }
    }
}
