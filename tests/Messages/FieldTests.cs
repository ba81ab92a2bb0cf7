/*
 * Checks the wire form of single protocol fields: how a tag's range sets its encoded width, the
 * Header layout, a date's null marker, long strings in a DynamicStruct and the zlib helper. Each
 * test writes with GetBytes and reads back through ReadFromBuffer or a conversion. It compares
 * values through the fields' explicit casts.
 */
using System;
using System.Linq;
using QUABETRO;
using Xunit;

namespace Cubic.Tests.Messages
{
    public class FieldTests
    {
        // Tag + value: 8-byte, 4-byte, 1-byte and 2-byte ranges; Int16 and Int32 length prefixes.
        [Theory]
        [InlineData(30, 10)]
        [InlineData(12300, 6)]
        [InlineData(16400, 3)]
        [InlineData(20500, 4)]
        [InlineData(180, 4)]
        [InlineData(220, 6)]
        public void TagRangeDecidesTheWidthOnTheWire(int tagNum, int length)
        {
            // A new field has no value, so each expected length is the tag plus an empty value
            // part. With a two-byte tag that gives 10 = 2 + 8, 6 = 2 + 4, 3 = 2 + 1 and 4 = 2 + 2,
            // and for the prefixed ranges 4 = 2 + an Int16 length and 6 = 2 + an Int32 length.
            var field = ((Tag)(ushort)tagNum).CreateField();

            Assert.Equal(length, field.GetBytes(true).Length);
            // GetLength must predict exactly the number of bytes GetBytes writes.
            Assert.Equal(length, field.GetLength(true));
        }

        [Fact]
        public void HeaderIsWrittenWithoutItsTagAndReadBack()
        {
            var header = new Header { MsgCode = 12001u, DataLength = 30u, CompressFlag = true, CheckSum = -5, Developer = "dev", Signature = new byte[] { 9 } };

            byte[] bytes = header.GetBytes(includePackageLength: false);
            var back = new Header();

            // The first two bytes hold the header's length as an Int16, counting everything after
            // themselves.
            Assert.Equal(bytes.Length - 2, BitConverter.ToInt16(bytes, 0));
            // ReadFromBuffer returns the number of bytes it consumed, which here must be the whole
            // buffer.
            Assert.Equal(bytes.Length, back.ReadFromBuffer(bytes, 0, false));
            Assert.Equal(12001u, (uint)back.MsgCode);
            Assert.Equal(-5, (int)back.CheckSum);
            Assert.True(back.CompressFlag);
            Assert.Equal("dev", (string)back.Developer);
            Assert.Equal(new byte[] { 9 }, (byte[])back.Signature);
        }

        [Fact]
        public void CloneOfANullDateIsStillWrittenAsNull()
        {
            byte[] marker = BitConverter.GetBytes(long.MaxValue);
            var field = new DateTimeField();
            // The eight bytes of long.MaxValue are the value this test reads as a null date.
            field.ReadFromBuffer(marker, 0, false);

            // Clone must keep the null state instead of turning it into a real date, so the same
            // eight bytes come out.
            Assert.Equal(marker, ((DateTimeField)field.Clone()).GetBytes(false));
        }

        [Fact]
        public void DynamicStructKeepsAStringOverSixtyFourKilobytes()
        {
            // 65536 characters is one more than UInt16.MaxValue, so this length cannot fit in an
            // unsigned two-byte prefix.
            string text = new string('x', 65536);

            Assert.Equal(text, (string)(DynamicStruct)text);
        }

        [Fact]
        public void ZLibDataRoundTripsAndACorruptStreamIsRefused()
        {
            byte[] data = Enumerable.Range(0, 500).Select(i => (byte)(i % 7)).ToArray();
            byte[] packed, unpacked;

            ZLibHelper.Compress(data, 0, data.Length, out packed, CompressionLevel.BestCompression);
            ZLibHelper.Decompress(packed, 0, packed.Length, out unpacked);
            Assert.Equal(data, unpacked);

            // Flipping the lowest bit of the last byte must make Decompress throw rather than
            // return altered data.
            packed[packed.Length - 1] ^= 1;
            Assert.Throws<System.IO.InvalidDataException>(() => ZLibHelper.Decompress(packed, 0, packed.Length, out unpacked));
        }
    }
}
