/*
 * Parses the first argument as hex, then prints the bytes back as hex, their CRC32 as eight hex
 * digits and their FCS16 as four.
 */
using System;
using RenviNor.CommonService;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var frame = args[0].HexToBytes();
            Console.WriteLine(frame.BytesToHex());
            Console.WriteLine(CRC32.GetCRC32(frame).ToString("X8"));
            Console.WriteLine(FCS16.FCSGenerate(frame, 0, frame.Length).ToString("X4"));
        }
    }
}
