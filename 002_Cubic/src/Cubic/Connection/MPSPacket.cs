/*
 * Builds MPS packets as one byte array of header plus body. The send constructor writes the 7-byte
 * header and copies the body after it. The receive constructor only allocates the whole packet for
 * a reader to fill, and ContextSeek tracks the progress.
 */
using System;

namespace Cubic.Connection
{
    /// <summary>
    /// 一个MPS数据包：包头 HEAD_SIZE 字节加数据体。
    /// 包头：起始码、包类型、协议类型、三个长度字节的异或校验、数据体长度（24位，低字节在前）
    /// </summary>
    internal class MPSPacket
    {
        internal const int HEAD_SIZE = 7;
        internal const byte STH_HEAD = 0x02;

        /// <summary>
        /// 发送用：写好包头，数据体跟在其后（body 为 null 时只有包头）
        /// </summary>
        internal MPSPacket(PacketTypeEnum type, byte[] body)
        {
            int size = body == null ? 0 : body.Length;
            // Three length bytes hold at most 0xFFFFFF (16,777,215) body bytes, so anything larger
            // cannot be encoded.
            if (size > 0xFFFFFF)
                throw new ArgumentOutOfRangeException("body", "数据包超过 24 位长度");
            this.PacketType = type;
            this.Context = new byte[HEAD_SIZE + size];
            this.Context[0] = STH_HEAD;
            this.Context[1] = (byte)type;
            this.Context[2] = (byte)ProtocolType.DMP;
            this.Context[4] = (byte)size;
            this.Context[5] = (byte)(size >> 8);
            this.Context[6] = (byte)(size >> 16);
            // The check byte is computed after the length bytes are written. For example, a
            // 300-byte body is 0x00012C, which gives length bytes 0x2C, 0x01 and 0x00 and a check
            // byte of 0x2D.
            this.Context[3] = (byte)(this.Context[4] ^ this.Context[5] ^ this.Context[6]);
            if (size > 0)
                Buffer.BlockCopy(body, 0, this.Context, HEAD_SIZE, size);
        }

        /// <summary>
        /// 接收用：按包头给出的长度分配整个包，数据体从 HEAD_SIZE 处读入
        /// </summary>
        internal MPSPacket(PacketTypeEnum type, int size)
        {
            this.PacketType = type;
            this.Context = new byte[HEAD_SIZE + size];
        }

        internal PacketTypeEnum PacketType { get; private set; }

        /// <summary>
        /// 整个包（包头加数据体）
        /// </summary>
        internal byte[] Context { get; private set; }

        /// <summary>
        /// 收发时在 Context 中的当前位置
        /// </summary>
        internal int ContextSeek { get; set; }
    }
}
