using System;
using System.Diagnostics;

namespace QUABETRO
{
    /// <summary>
    /// A field number bound to the tag snapshot (developer tables) it was taken from. TagManager
    /// keeps one instance per number and snapshot, so tags compare by reference.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class Tag
    {
        private readonly TagManager.TagSnapshot _Snapshot;

        public ushort Num { get; private set; }

        public string Name { get { return _Snapshot.ConvertToName(Num); } }

        internal Tag(TagManager.TagSnapshot snapshot, ushort num)
        {
            _Snapshot = snapshot;
            Num = num;
        }

        /// <summary>
        /// A new field of the type registered for this tag, or null when none is. The message
        /// assemblies register their types first.
        /// </summary>
        public FieldBase CreateField()
        {
            MessageFactory.Initialize();
            return _Snapshot.CreateField(Num);
        }

        public static implicit operator Tag(ushort tagNum)
        {
            return TagManager.DefaultSnapshot.ConvertToTag(tagNum);
        }

        public static explicit operator Tag(string tagName)
        {
            return TagManager.DefaultSnapshot.ConvertToTag(tagName);
        }

        /// <summary>
        /// Reads a two-byte tag number in the byte order BinaryWriter writes it.
        /// </summary>
        public static ushort ReadFromBuffer(byte[] buff, int index)
        {
            return BitConverter.ToUInt16(buff, index);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
