/*
 * Wraps DeflateStream output in the zlib format and unwraps it again, checking the header and the
 * trailing Adler-32.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;

namespace QUABETRO
{
    /// <summary>
    /// zlib streams (RFC 1950): a two-byte header, deflate data, the Adler-32 of the input.
    /// </summary>
    [DebuggerNonUserCode]
    public static class ZLibHelper
    {
        public static void Compress(byte[] data, int index, int count, out byte[] output, CompressionLevel level)
        {
            using (var ms = new MemoryStream())
            {
                ms.WriteByte(0x78);
                // The second header byte carries the level and makes the two header bytes, read
                // big-endian, a multiple of 31, the test Decompress applies: 0x789C is 30876,
                // which is 31 × 996.
                ms.WriteByte(level == CompressionLevel.BestSpeed ? (byte)0x01 : level == CompressionLevel.BestCompression ? (byte)0xDA : (byte)0x9C);
                // The deflate stream leaves ms open and is disposed before the checksum is
                // appended, so its last block is flushed first.
                using (var deflate = new DeflateStream(ms, level == CompressionLevel.BestSpeed ? System.IO.Compression.CompressionLevel.Fastest : System.IO.Compression.CompressionLevel.Optimal, true))
                    deflate.Write(data, index, count);
                uint adler = Adler32(data, index, count);
                ms.WriteByte((byte)(adler >> 24));
                ms.WriteByte((byte)(adler >> 16));
                ms.WriteByte((byte)(adler >> 8));
                ms.WriteByte((byte)adler);
                output = ms.ToArray();
            }
        }

        public static void Decompress(byte[] data, int index, int count, out byte[] output)
        {
            // Needs at least the two header bytes and four checksum bytes, compression method 8
            // (deflate) in the low nibble, and the header check.
            if (count < 6 || (data[index] & 0x0F) != 8 || ((data[index] << 8) | data[index + 1]) % 31 != 0)
                throw new InvalidDataException("不是zlib数据");
            // Skips the header and leaves the last four checksum bytes out of the deflate input.
            using (var input = new MemoryStream(data, index + 2, count - 6))
            using (var deflate = new DeflateStream(input, CompressionMode.Decompress))
            using (var ms = new MemoryStream())
            {
                deflate.CopyTo(ms);
                output = ms.ToArray();
            }
            uint adler = ((uint)data[index + count - 4] << 24) | ((uint)data[index + count - 3] << 16) | ((uint)data[index + count - 2] << 8) | data[index + count - 1];
            if (adler != Adler32(output, 0, output.Length))
                throw new InvalidDataException("zlib校验和错误");
        }

        private static uint Adler32(byte[] data, int index, int count)
        {
            uint a = 1, b = 0;
            // Both sums are kept modulo 65521, the largest prime under 65536, and b becomes the
            // high half of the result.
            for (int i = index; i < index + count; i++)
            {
                a = (a + data[i]) % 65521;
                b = (b + a) % 65521;
            }
            return (b << 16) | a;
        }
    }
}
