using System.Diagnostics;

namespace QUABETRO
{
    /// <summary>
    /// Class ReserveFieldNumbers.
    /// </summary>
    [DebuggerNonUserCode]
    public abstract class ReserveFieldNumbers
    {
        /// <summary>
        /// Field number for the "DoubleField" field.
        /// </summary>
        public static readonly ushort DoubleField=0x0001;
        /// <summary>
        /// Field number for the "Int64Field" field.
        /// </summary>
        public static readonly ushort Int64Field=0x0002;
        /// <summary>
        /// Field number for the "DateTimeField" field.
        /// </summary>
        public static readonly ushort DateTimeField=0x0003;
        /// <summary>
        /// Field number for the "MsgCode" field.
        /// </summary>
        public static readonly ushort MsgCode=0x002b;
        /// <summary>
        /// Field number for the "PackageLength" field.
        /// </summary>
        public static readonly ushort PackageLength=0x002c;
        /// <summary>
        /// Field number for the "DataLength" field.
        /// </summary>
        public static readonly ushort DataLength=0x002e;
        /// <summary>
        /// Field number for the "OriDataLength" field.
        /// </summary>
        public static readonly ushort OriDataLength=0x002f;
        /// <summary>
        /// Field number for the "CheckSum" field.
        /// </summary>
        public static readonly ushort CheckSum=0x0030;
        /// <summary>
        /// Field number for the "Int32Field" field.
        /// </summary>
        public static readonly ushort Int32Field=0x0031;
        /// <summary>
        /// Field number for the "UInt32Field" field.
        /// </summary>
        public static readonly ushort UInt32Field=0x0032;
        /// <summary>
        /// Field number for the "FloatField" field.
        /// </summary>
        public static readonly ushort FloatField=0x0033;
        /// <summary>
        /// Field number for the "CompressFlag" field.
        /// </summary>
        public static readonly ushort CompressFlag=0x0055;
        /// <summary>
        /// Field number for the "CharField" field.
        /// </summary>
        public static readonly ushort CharField=0x0056;
        /// <summary>
        /// Field number for the "BoolField" field.
        /// </summary>
        public static readonly ushort BoolField=0x0057;
        /// <summary>
        /// Field number for the "Int16Field" field.
        /// </summary>
        public static readonly ushort Int16Field=0x007f;
        /// <summary>
        /// Field number for the "UInt16Field" field.
        /// </summary>
        public static readonly ushort UInt16Field=0x0080;
        /// <summary>
        /// Field number for the "TotalPackNum" field.
        /// </summary>
        public static readonly ushort TotalPackNum=0x0081;
        /// <summary>
        /// Field number for the "CurPackNum" field.
        /// </summary>
        public static readonly ushort CurPackNum=0x0082;
        /// <summary>
        /// Field number for the "Header" field.
        /// </summary>
        public static readonly ushort Header=0x00a9;
        /// <summary>
        /// Field number for the "Signature" field.
        /// </summary>
        public static readonly ushort Signature=0x00ab;
        /// <summary>
        /// Field number for the "Scene" field.
        /// </summary>
        public static readonly ushort Scene=0x00ac;
        /// <summary>
        /// Field number for the "Developer" field.
        /// </summary>
        public static readonly ushort Developer=0x00af;
        /// <summary>
        /// Field number for the "StringField" field.
        /// </summary>
        public static readonly ushort StringField=0x00b0;
        /// <summary>
        /// Field number for the "BinaryField" field.
        /// </summary>
        public static readonly ushort BinaryField=0x00b1;
        /// <summary>
        /// Field number for the "DynamicComponent" field.
        /// </summary>
        public static readonly ushort DynamicComponent=0x00d3;
        /// <summary>
        /// Field number for the "DynamicGroup" field.
        /// </summary>
        public static readonly ushort DynamicGroup=0x00d4;
        /// <summary>
        /// Field number for the "DynamicMessage" field.
        /// </summary>
        public static readonly ushort DynamicMessage=0x00d5;
        /// <summary>
        /// Field number for the "LongBinaryField" field.
        /// </summary>
        public static readonly ushort LongBinaryField=0x00d6;
        /// <summary>
        /// Field number for the "InnerComponent0" field.
        /// </summary>
        public static readonly ushort InnerComponent0=0x00d7;
        /// <summary>
        /// Field number for the "InnerComponent1" field.
        /// </summary>
        public static readonly ushort InnerComponent1=0x00d8;
        /// <summary>
        /// Field number for the "InnerComponent2" field.
        /// </summary>
        public static readonly ushort InnerComponent2=0x00d9;
        /// <summary>
        /// Field number for the "InnerComponent3" field.
        /// </summary>
        public static readonly ushort InnerComponent3=0x00da;
        /// <summary>
        /// Field number for the "InnerComponent4" field.
        /// </summary>
        public static readonly ushort InnerComponent4=0x00db;
    }
}
