/*
 * Defines the package header as a component with six fixed fields, each property reading or
 * replacing its slot in StaticFields by position. The static constructor fills the shared tag list
 * once, and the order of that list fixes the positions, so the property indexes 0 to 5 must follow
 * it.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace QUABETRO
{
    /// <summary>
    /// The package header: a component written without its tag (an Int16 byte count, then the set
    /// fields, each with its tag).
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class Header : Component<Header>
    {
        static Header()
        {
            // The lock and the empty check keep the list from being filled twice.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                    FieldTagNums.AddRange(new List<ushort> { ReserveFieldNumbers.MsgCode, ReserveFieldNumbers.DataLength,
                        ReserveFieldNumbers.Developer, ReserveFieldNumbers.CompressFlag, ReserveFieldNumbers.CheckSum, ReserveFieldNumbers.Signature });
            }
        }

        public Header()
            : base(ReserveFieldNumbers.Header)
        {
        }

        public static Header GetObject()
        {
            // Every call builds a new header; headers are not pooled.
            return new Header();
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public UInt32Field MsgCode
        {
            // Index 0 matches MsgCode, the first entry in the static tag list.
            get { return (UInt32Field)StaticFields[0]; }
            set { SetStaticFieldValue(0, value); }
        }

        public UInt32Field DataLength
        {
            get { return (UInt32Field)StaticFields[1]; }
            set { SetStaticFieldValue(1, value); }
        }

        public StringField Developer
        {
            get { return (StringField)StaticFields[2]; }
            set { SetStaticFieldValue(2, value); }
        }

        public BoolField CompressFlag
        {
            get { return (BoolField)StaticFields[3]; }
            set { SetStaticFieldValue(3, value); }
        }

        public Int32Field CheckSum
        {
            get { return (Int32Field)StaticFields[4]; }
            set { SetStaticFieldValue(4, value); }
        }

        public BinaryField Signature
        {
            // Index 5, the last of the six entries, matches Signature.
            get { return (BinaryField)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }

        public override byte[] GetBytes(bool includePackageLength)
        {
            // Overrides only to defer to the base, with the flag named includePackageLength.
            return base.GetBytes(includePackageLength);
        }

        public override int GetLength(bool includePackageLength)
        {
            return base.GetLength(includePackageLength);
        }
    }
}
