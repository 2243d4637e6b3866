/*
 * Checks CRC32.GetCRC32 on text and on bytes, on an empty array, and across many concurrent calls
 * that must all give the same value.
 */
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using RenviNor.CommonService;
using Xunit;

namespace RenviNor.CommonService.Tests
{
    public class CRC32Tests
    {
        [Fact]
        public void TextAndBytesGiveTheStandardCheckValue()
        {
            // The string overload and the ASCII bytes of the same nine digits must give the same
            // value.
            Assert.Equal(0xCBF43926u, CRC32.GetCRC32("123456789"));
            Assert.Equal(0xCBF43926u, CRC32.GetCRC32(Encoding.ASCII.GetBytes("123456789")));
        }

        [Fact]
        public void EmptyArrayGivesZero()
        {
            Assert.Equal(0u, CRC32.GetCRC32(new byte[0]));
        }

        [Fact]
        public void ConcurrentCallsGiveTheStandardCheckValue()
        {
            var results = new uint[20000];
            // Distinct folds the 20000 results, so even one differing value from a parallel call
            // fails the assertion.
            Parallel.For(0, results.Length, i => results[i] = CRC32.GetCRC32("123456789"));
            Assert.All(results.Distinct(), crc => Assert.Equal(0xCBF43926u, crc));
        }
    }
}
