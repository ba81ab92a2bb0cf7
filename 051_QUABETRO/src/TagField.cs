using System;
using System.Text;
using System.IO;

namespace QUABETRO
{
    /// <summary>
    /// TagField size not enough
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    public sealed class BufferSizeNotEnough : Exception
    {
        /// <summary>
        /// Internal constructor, so only code inside this assembly can raise this exception.
        /// </summary>
        internal BufferSizeNotEnough() { }
    }


    /// <summary>
    /// ObjectPool Base class
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://services.example/DMP")]
    [System.Diagnostics.DebuggerNonUserCode]
    public class PoolObjectBase : IDisposable
    {
        /// <summary>
        /// Set while the object sits in a pool; Dispose does not change this flag.
        /// </summary>
        internal bool InPool { get; set; }

        /// <summary>
        /// Empty in the base so derived types can reset pooled state without calling back into it.
        /// </summary>
        public virtual void Dispose()
        {

        }
    }

    /// <summary>
    /// Define a field basic data
    /// This is a base class
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://services.example/DMP")]
    [System.Diagnostics.DebuggerNonUserCode]
    public abstract class FieldBase : PoolObjectBase, ICloneable
    {
        /// <summary>
        /// Field data length
        /// </summary>
        internal abstract int FieldDataLength { get; }

        /// <summary>
        /// Name
        /// </summary>
        public virtual string Name
        {
            get
            {
                // The name is looked up on every access from the shared tag registry's default
                // snapshot, so it follows that snapshot rather than being stored on the field.
                return TagManager.DefaultSnapshot.ConvertToName(TagNum);
            }
        }

        /// <summary>
        /// Tag id
        /// </summary>
        internal ushort TagNum { get; set; }

        /// <summary>
        /// Is null field object, used for update
        /// </summary>
        internal bool isNull = false;

        ///<summary>
        ///set tagnum only called by child function with in this dll
        ///</summary>
        protected internal FieldBase(ushort tagNum) { TagNum = tagNum; }

        ///<summary>
        ///set tagnum only called by child function with in this dll
        ///</summary>
        protected internal FieldBase(Tag tag) { if (tag != null) TagNum = tag.Num; }

        #region virtual functions
        /// <summary>
        /// Get the field's data.
        /// Boolean/Double/DateTime/Blob types will return different value.
        /// </summary>
        /// <returns>
        /// Blob Field will return serialized byte array.
        /// </returns>
        public virtual object GetValue() { return null; }

        /// <summary>
        /// Set the filed's data
        /// Or you can create a message by field value.
        /// </summary>
        /// <param name="Value"></param>
        public virtual void SetValue(object Value) { }

        /// <summary>
        /// The base returns null; derived types supply the JSON form of their value.
        /// </summary>
        public virtual string ToJsonValue() { return null; }
        #endregion

        #region Generate a byte[] with format as DataFormat table
        /// <summary>
        /// Generate a binary format for this instance,
        /// as the format in dataformat.doc
        /// </summary>
        /// <returns>Return the binary format</returns>
        public virtual byte[] GetBytes() { return GetBytes(true); }
        /// <summary>
        /// Generate a binary format for this instance without length and tag part
        /// as the format in dataformat.doc
        /// </summary>
        /// <param name="includeTag">Include tag information. length tag is always included.</param>
        /// <returns>Return the binary format</returns>
        public virtual byte[] GetBytes(bool includeTag)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(mem))
                {
                    // The writer is disposed before ToArray is called so everything it wrote is
                    // flushed into the stream. ToArray still works after the stream is closed.
                    this.WriteToStream(bw, includeTag);
                }

                // ToArray copies only the bytes actually written, not the stream's spare capacity.
                // A derived class that writes nothing gives an empty array.
                return mem.ToArray();
            }
        }
        #endregion

        #region Parse a binary format to a instance
        /// <summary>
        /// Get all length, used for message
        /// </summary>
        /// <returns>Return the length</returns>
        public int GetLength() { return GetLength(true); }

        /// <summary>
        /// Get current fields total length.
        /// </summary>
        /// <param name="includeTag">Include Tag number data included the length of the Tag while calculating.</param>
        /// <returns>return the number.</returns>
        public virtual int GetLength(bool includeTag) { return 0; }

        /// <summary>
        /// The base writes nothing. Derived types must keep this output consistent with GetLength
        /// and ReadFromBuffer for the same includeTag.
        /// </summary>
        internal virtual void WriteToStream(BinaryWriter bw, bool includeTag) { }
            #endregion

        #region Read from binary format to Field
        /// <summary>
        /// Decode from binary format
        /// </summary>
        /// <param name="buff">Input buffer</param>
        /// <param name="index">Input the start index of buffer</param>
        public virtual int ReadFromBuffer(byte[] buff, int index) { return ReadFromBuffer(buff, index, true); }

        /// <summary>
        /// Decode from binary format
        /// </summary>
        /// <param name="buff">Input buffer</param>
        /// <param name="index">Input the start index of buffer</param>
        /// <param name="includeTag">Maybe tag id in this buffer</param>
        public virtual int ReadFromBuffer(byte[] buff, int index, bool includeTag) { return 0; }
        #endregion
        #region NULL field
        /// <summary>
        /// Derived types may override this to decide NULL-ness from their own value instead of the
        /// flag.
        /// </summary>
        internal virtual bool IsNULL { get { return isNull; } }
        #endregion
        #region Convert to logstring
        /// <summary>
        /// Convert to logstring
        /// </summary>
        internal virtual void ToLogString(StringBuilder sb, string name = null, bool fullLog = false) { }
        #endregion

        #region Clone
        /// <summary>
        /// Init a new object as Clone().
        /// Caller need copy kernel data.
        /// </summary>
        /// <returns></returns>
        protected internal virtual object NewObject() { return MemberwiseClone(); }

        /// <summary>
        /// Make a NULL object for this object.
        /// </summary>
        /// <returns></returns>
        internal virtual FieldBase GetNullObject() { return null; }

        /// <summary>
        /// Get a deep clone.
        /// </summary>
        /// <returns></returns>
        public virtual object Clone() { return null; }
        #endregion

        public override void Dispose()
        {
            // Dispose resets the tag and null flag so a pooled instance carries no identity into
            // its next use; it does not release any resources.
            this.TagNum = 0;

            // Clearing this matters for reuse: a field left marked as NULL would otherwise still
            // report IsNULL after it is taken from the pool again.
            this.isNull = false;
        }
    }
}
