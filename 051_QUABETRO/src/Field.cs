/*
 * Holds one typed value behind the FieldBase contract so that callers can read and set it as an
 * object, compare it, and write it as XML, JSON or log text. The tag number goes to FieldBase.
 * SetValue passes loosely typed input through ChangeType before storing it, and Dispose resets the
 * value to the type's default. Reading XML is left to subclasses.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Diagnostics;

namespace QUABETRO
{
    [DebuggerNonUserCode]
    public abstract class Field<T> : FieldBase, IXmlSerializable
    {
        public abstract void ReadXml(XmlReader reader);

        public T Value { get; internal set; }

        /// <summary>
        /// A null tag is given tag number 0.
        /// </summary>
        protected Field(Tag tag, T obj)
            : this(tag == null ? (ushort)0 : tag.Num, obj)
        {
        }

        protected Field(ushort tagNum, T obj)
            : base(tagNum)
        {
            Value = obj;
        }

        public XmlSchema GetSchema() { return null; }

        public virtual void WriteXml(XmlWriter writer)
        {
            // For value types the default is also skipped, so an int field holding 0 or a bool
            // field holding false writes nothing.
            if (Value == null || Value.Equals(default(T))) // nothing is written for null or the type's default value
                return;

            writer.WriteValue(Value.ToString());
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (object.ReferenceEquals(this, obj))
                return true;

            Field<T> field = obj as Field<T>;

            if ((object)field != null)   // another field of the same value type
            {
                // The object casts box value types into separate objects, so for them this test is
                // true and Equals decides. For references, the same instance or two nulls count as
                // equal.
                if ((object)this.Value != (object)field.Value)        // compare the values held by both fields
                    return this.Value != null && this.Value.Equals(field.Value);
                else
                    return true;
            }
            else if ((object)this.Value != obj && (this.Value == null || this.Value.Equals(obj) == false))       // is the object contained equal to the field value?
                return false;
            else
                return true;
        }

        /// <summary>
        /// Fields are matched the same way Equals matches two fields, but unlike Equals this
        /// operator never compares a field with a raw value.
        /// </summary>
        public static bool operator ==(Field<T> a, Field<T> b)
        {
            if (object.ReferenceEquals(a, b))
                return true;

            if ((object)a == null || (object)b == null)
                return false;
            else if ((object)a.Value != (object)b.Value)
            {
                if (a.Value == null || a.Value.Equals(b.Value) == false)
                    return false;
                else
                    return true;
            }
            else
                return true;
        }

        public static bool operator !=(Field<T> a, Field<T> b)
        {
            return !(a == b);
        }


        public override object GetValue()
        {
            return Value;
        }

        /// <summary>
        /// Every path returns true, and null yields a null result. A failed Convert call throws
        /// instead of returning false. For example, "12" with newType int gives 12, and float is
        /// reached through double.
        /// </summary>
        internal static bool ChangeType(object oldObj, Type newType, out object newObj)
        {
            newObj = null;
            if (oldObj == null)
                return true;

            if (newType.IsAssignableFrom(oldObj.GetType()))
                newObj = oldObj;
            else if (newType == typeof(int))
                newObj = Convert.ToInt32(oldObj);
            else if (newType == typeof(double))
                newObj = Convert.ToDouble(oldObj);
            else if (newType == typeof(string))
                newObj = oldObj.ToString();
            else if (newType == typeof(bool))
                newObj = Convert.ToBoolean(oldObj);
            else if (newType == typeof(char))
                newObj = Convert.ToChar(oldObj);
            else if (newType == typeof(short))
                newObj = Convert.ToInt16(oldObj);
            else if (newType == typeof(long))
                newObj = Convert.ToInt64(oldObj);
            else if (newType == typeof(float))
                newObj = (float)Convert.ToDouble(oldObj);
            else
                newObj = Convert.ChangeType(oldObj, newType);
            return true;
        }

        public override void SetValue(object value)
        {
            // Null is ignored, so the current value is kept.
            if (value == null)
                return;

            object v;
            if (ChangeType(value, typeof(T), out v)) // if can convert the new value into our type
                Value = (T)v;
        }

        public override string ToString()
        {
            if (Value != null)
                return Value.ToString();
            else
                return "null";
        }

        public override string ToJsonValue()
        {
            return this.Value.ToString();
        }

        internal override void ToLogString(StringBuilder sb, string name = null, bool fullLog = false)
        {
            // A supplied name replaces the field's own Name in the log text.
            sb.Append(name == null ? this.Name : name).Append("=");
            if (Value == null)
                sb.Append("null");
            else
                sb.Append(this.Value);
        }

        public override void Dispose()
        {
            // The value is reset before FieldBase disposes its own state.
            Value = default(T);
            base.Dispose();
        }
    }
}
