/*
 * Formats a 64-bit integer as a 12-digit hexadecimal MAC string. It overlays the integer with
 * eight bytes in an explicit-layout struct and prints the six lowest-addressed bytes as two
 * uppercase hex digits each. Because the bytes are read in memory order, the result depends on the
 * machine's byte order.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace Cubic.Connection
{
    /// <summary>
    /// MAC地址助手
    /// </summary>
    internal static class MACHelper
    {
        /// <summary>
        /// 将64位整数转换为MAC地址字符串
        /// </summary>
        internal static string Int64ToMac(long mac)
        {
            return new MacAddress(mac).ToString();
        }
    }

    /// <summary> 
    /// A 64-bit integer overlaid with its eight bytes; the first six bytes form the MAC address.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct MacAddress
    {
        /// <summary>
        /// Byte1 to Byte8 share storage with Mac, with Byte1 at the lowest address.
        /// </summary>
        [FieldOffset(0)]
        public Int64 Mac;
        [FieldOffset(0)]
        private Byte Byte1;
        [FieldOffset(1)]
        private Byte Byte2;
        [FieldOffset(2)]
        private Byte Byte3;
        [FieldOffset(3)]
        private Byte Byte4;
        [FieldOffset(4)]
        private Byte Byte5;
        [FieldOffset(5)]
        private Byte Byte6;
        [FieldOffset(6)]
        private Byte Byte7;
        [FieldOffset(7)]
        private Byte Byte8;

        /// <summary>
        /// Every byte field is assigned because a struct constructor must assign all fields. Mac is
        /// written last and overwrites all eight bytes.
        /// </summary>
        internal MacAddress(Int64 mac)
        {
            this.Byte1 = 0;
            this.Byte2 = 0;
            this.Byte3 = 0;
            this.Byte4 = 0;
            this.Byte5 = 0;
            this.Byte6 = 0;
            this.Byte7 = 0;
            this.Byte8 = 0;
            this.Mac = mac;
        }

        /// <summary>
        /// On a little-endian machine, 0x0000112233445566 lays out as 66 55 44 33 22 11 00 00, so
        /// the result is "665544332211".
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Byte1.ToString("X2"));
            sb.Append(Byte2.ToString("X2"));
            sb.Append(Byte3.ToString("X2"));
            sb.Append(Byte4.ToString("X2"));
            sb.Append(Byte5.ToString("X2"));
            sb.Append(Byte6.ToString("X2"));
            return sb.ToString();
        }
    }
}
