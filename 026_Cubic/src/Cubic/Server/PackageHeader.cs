using System;

namespace Cubic.Server
{
    /// <summary>
    /// Head of every frame of the local API server, both ways: u32 MessageCode then u32 Len (the
    /// length of the JSON body that follows), little-endian.
    /// </summary>
    class PackageHeader
    {
        internal static readonly uint Length = 8;

        public uint MessageCode { get; set; }

        public uint Len { get; set; }

        public void FromBytes(byte[] bytes)
        {
            MessageCode = BitConverter.ToUInt32(bytes, 0);
            Len = BitConverter.ToUInt32(bytes, 4);
        }

        public byte[] ToBytes()
        {
            var bytes = new byte[Length];
            BitConverter.GetBytes(MessageCode).CopyTo(bytes, 0);
            BitConverter.GetBytes(Len).CopyTo(bytes, 4);
            return bytes;
        }
    }

    /// <summary>
    /// One frame read from a session: its head and body.
    /// </summary>
    class ReceiveData
    {
        public SessionInfo Session { get; set; }

        public PackageHeader Header { get; set; }

        public byte[] Buffer { get; set; }
    }
}
