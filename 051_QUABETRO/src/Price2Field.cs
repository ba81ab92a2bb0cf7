/*
 * Holds a double as a fixed-point integer in hundredths. The binary buffer, the stream and the XML
 * forms all carry value × 100 as a 4-byte int, and reading divides by 100 again. Every write goes
 * through Scale. In the binary forms, int.MaxValue marks a null field, and GetNullObject hands out
 * one shared static null instance.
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
	public sealed class Price2Field : DoubleField
	{
		internal static readonly Price2Field NullValue = new Price2Field((Tag)0) { isNull = true };
		/// <summary>
		/// Scale factor for the stored form, so 12.34 is written as the integer 1234.
		/// </summary>
		static int Unit = 100;
		const int DataLength = 4;

		public Price2Field()
			: this((Tag)0)
		{

		}

		public Price2Field(Tag tag)
            : base(tag, 0)
		{
		}

		public Price2Field(Tag tag, double value)
            : base(tag, value * Unit / Unit)
		{
		}
		public override void ReadXml(XmlReader reader)
		{
			string data = reader.ReadString();

			// Empty content leaves the current value unchanged; otherwise the text must be the
			// already-scaled integer.
			if (string.IsNullOrEmpty(data))
				return;

            this.Value = (double)int.Parse(data) / Unit;
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (double.IsNaN(this.Value))
				return;

			writer.WriteValue(Scale(this.Value).ToString());
		}

		/// <summary>
		/// Truncates toward zero after converting to decimal, which keeps at most 15 significant
		/// digits, so 114.99999999999999 becomes 115 rather than 114, and -1.239 becomes -123.
		/// Finite values outside decimal or int range throw OverflowException.
		/// </summary>
		private static int Scale(double value)
		{
			if (double.IsNaN(value) || double.IsInfinity(value))
				return (int)(value * Unit);
			return (int)(decimal)(value * Unit);
		}

		internal override FieldBase GetNullObject() 
		{ 
			return Price2Field.NullValue; 
		}

		protected internal override object  NewObject()
		{
			return new Price2Field(Tag);
		}

        public override int GetLength(bool includeTag)
        {
			// Two bytes are counted for the tag when it is included, plus the four-byte payload.
			return (includeTag ? 2 : 0) + Price2Field.DataLength;
        }

		public override int WriteToBuffer(byte[] buff, int index, bool includeTag)
		{
			int write = index;

			// The whole length is checked before anything is written, so a short buffer is left
			// untouched.
			if (buff.Length < write + GetLength(includeTag))
				throw new BufferSizeNotEnough();

			if (includeTag)
				write += Tag.WriteToBuffer(buff, write);

			if (isNull)
				BitConverter.GetBytes(int.MaxValue).CopyTo(buff, write);
            else          
                BitConverter.GetBytes(Scale(Value)).CopyTo(buff, write);
			write += Price2Field.DataLength;

			// Returns the bytes written, not the new index.
			return write - index;

		}
		public override int ReadFromBuffer(byte[] buff, int index, bool includeTag)
		{
			int read = index;

			if (includeTag)
				read += Tag.ReadFromBuffer(buff, read);
            
			int value = BitConverter.ToInt32(buff, read);
			// The sentinel sets isNull, but Value still receives int.MaxValue / 100.
			this.isNull = value == int.MaxValue;
            this.Value = (double)value / Unit;
			read += Price2Field.DataLength;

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
			return new Price2Field(this.Tag, this.Value) { isNull = this.isNull }; 
		}
	}
}
