/*
 * Holds a double as a fixed-point integer in thousandths, written as value × 1000 in a 4-byte int
 * to buffers, streams and XML, and divided back on reading. The constructor and every write go
 * through Scale, so values keep at most three decimals. In the binary forms, int.MaxValue stands
 * for a null field, and GetNullObject hands out one shared static null instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Newtonsoft.Json;

namespace QUABETRO
{
	[System.Diagnostics.DebuggerNonUserCode]
	[JsonConverter(typeof(FieldJSONConverter))]
	public sealed class PriceField : DoubleField
	{
		internal static readonly PriceField NullValue = new PriceField((Tag)0) { isNull = true };
		/// <summary>
		/// Three decimal places, so 1.234 travels as the integer 1234.
		/// </summary>
		static int Unit = 1000;
		const int DataLength = 4;

		public PriceField()
			: this((Tag)0)
		{

		}

		public PriceField(Tag tag)
            : base(tag, 0)
		{
		}

		/// <summary>
		/// The value is scaled and truncated here, so 1.2345 becomes 1234 and is kept as 1.234.
		/// </summary>
		public PriceField(Tag tag, double value)
			: base(tag, Scale(value) / (double)Unit)
		{
		}
		public override void ReadXml(XmlReader reader)
		{
			string data = reader.ReadString();

			if (string.IsNullOrEmpty(data))
				return;

			this.Value = (double)int.Parse(data) / Unit;
		}

		public override void WriteXml(XmlWriter writer)
		{
			// Only NaN suppresses output; isNull is not consulted.
			if (double.IsNaN(this.Value))
				return;

			writer.WriteValue(Scale(this.Value).ToString());
		}

		/// <summary>
		/// Truncates toward zero after a decimal conversion that keeps 15 significant digits, so
		/// -0.0015 gives -1. Finite values beyond decimal or int range throw OverflowException.
		/// </summary>
		private static int Scale(double value)
		{
			if (double.IsNaN(value) || double.IsInfinity(value))
				return (int)(value * Unit);
			return (int)(decimal)(value * Unit);
		}

		internal override FieldBase GetNullObject() 
		{ 
			return PriceField.NullValue; 
		}

		protected internal override object  NewObject()
		{
			return new PriceField(Tag);
		}

        public override int GetLength(bool includeTag)
        {
			return (includeTag ? 2 : 0) + PriceField.DataLength;
        }

		public override int WriteToBuffer(byte[] buff, int index, bool includeTag)
		{
			int write = index;

			// Checks the full length first, so nothing is written when the buffer is too short.
			if (buff.Length < write + GetLength(includeTag))
				throw new BufferSizeNotEnough();

			if (includeTag)
				write += Tag.WriteToBuffer(buff, write);

			if (isNull)
				BitConverter.GetBytes(int.MaxValue).CopyTo(buff, write);
            else          
                BitConverter.GetBytes(Scale(Value)).CopyTo(buff, write);
			write += PriceField.DataLength;

			return write - index;

		}
		public override int ReadFromBuffer(byte[] buff, int index, bool includeTag)
		{
			int read = index;

			if (includeTag)
				read += Tag.ReadFromBuffer(buff, read);
            
			int value = BitConverter.ToInt32(buff, read);
			// A stored int.MaxValue marks the field null, while Value still becomes int.MaxValue /
			// 1000.
			this.isNull = value == int.MaxValue;
			this.Value = (double)value / Unit;
			read += PriceField.DataLength;

			return read - index;

		}

		internal override void WriteToStream(System.IO.BinaryWriter bw, bool includeTag)
		{
			if (includeTag)
				Tag.WriteToStream(bw);

			if (isNull)				
				bw.Write(BitConverter.GetBytes(int.MaxValue));
            else
				bw.Write(BitConverter.GetBytes(Scale(Value)));
		}

		public override object Clone()
		{ 
			// The copy re-runs the constructor's truncation and carries the null flag over.
			return new PriceField(this.Tag, this.Value) { isNull = this.isNull }; 
		}
	}
}
