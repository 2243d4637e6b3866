/*
 * Checks FCS16.FCSGenerate on the nine-digit check string, at an offset inside a larger buffer and
 * past the buffer's end, and checks that TryFCS16 fills a two-byte trailer and prints its verdict.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using RenviNor.CommonService;
using Xunit;

namespace RenviNor.CommonService.Tests
{
    public class FCS16Tests
    {
        private static readonly byte[] CheckData = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void GenerateGivesTheX25CheckValue()
        {
            Assert.Equal(0x906E, FCS16.FCSGenerate(CheckData, 0, CheckData.Length));
        }

        [Fact]
        public void GenerateCountsTheLengthFromTheStartOffset()
        {
            var framed = new byte[] { 0x7E, 0x01 }.Concat(CheckData).ToArray();
            // Offset 2 skips the 0x7E and 0x01 prefix, and the third argument counts bytes from
            // that offset rather than giving an end index.
            Assert.Equal(0x906E, FCS16.FCSGenerate(framed, 2, CheckData.Length));
        }

        [Fact]
        public void GenerateThrowsWhenTheLengthRunsPastTheBytes()
        {
            // Start 1 plus 9 bytes would end at index 10 of a 9-byte array, so the call must
            // throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => FCS16.FCSGenerate(CheckData, 1, CheckData.Length));
        }

        [Fact]
        public void TryWritesTheTrailerAndReportsAGoodFrame()
        {
            var frame = CheckData.Concat(new byte[2]).ToArray();
            var output = new StringWriter();
            var original = Console.Out;
            // Console output is captured so the verdict can be read, and the finally block
            // restores the writer even if the call throws.
            Console.SetOut(output);
            try
            {
                FCS16.TryFCS16(frame, CheckData.Length);
            }
            finally
            {
                Console.SetOut(original);
            }

            // The 0x906E checksum is expected in the appended zero bytes, low byte first.
            Assert.Equal(new byte[] { 0x6E, 0x90 }, frame.Skip(CheckData.Length).ToArray());
            Assert.Equal("Good FCS", output.ToString().Trim());
        }
    }
}
