using System.Diagnostics;
using Newtonsoft.Json;

namespace QUABETRO
{
    /// <summary>
    /// A component sent as a package body: identified by its code rather than a tag, so it is
    /// written and read without a tag.
    /// </summary>
    [DebuggerNonUserCode]
    [JsonConverter(typeof(MessageJSONConverter))]
    public abstract class Message<T> : Component<T>, IMessage, IPrepare
    {
        protected Message(uint code)
            : base(ReserveFieldNumbers.DynamicMessage)
        {
            Code = code;
        }

        public uint Code { get; private set; }

        public override string Name { get { return GetType().Name; } }

        public bool IsPrepared { get; private set; }

        public byte[] SendDataBuffer { get; private set; }

        /// <summary>
        /// Encodes the message now; a package then sends these bytes until the next RePrepare.
        /// </summary>
        public void RePrepare()
        {
            SendDataBuffer = GetBytes();
            IsPrepared = true;
        }

        public override byte[] GetBytes()
        {
            return GetBytes(false);
        }

        public override int ReadFromBuffer(byte[] buff, int index)
        {
            return ReadFromBuffer(buff, index, false);
        }

        public override object Clone()
        {
            var clone = (Message<T>)base.Clone();
            clone.Code = Code;
            return clone;
        }
    }
}
