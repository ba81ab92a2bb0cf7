/*
 * Abstract base for icon series cached by CacheLine<IconInfo>; bars without an icon read as null,
 * and concrete classes such as DRAWICON supply OnGetData.
 */
using System;

namespace Formula
{
    /// <summary>图标序列
    /// </summary>
    public abstract class IconLine : CacheLine<IconInfo>
    {
        /// <summary>
        /// 创建图标序列
        /// </summary>
        /// <param name="refLines">引用到的序列</param>
        public IconLine(params ICacheLine[] refLines)
            : base(refLines)
        {
        }

        /// <summary>获取默认值
        /// </summary>
        protected internal override sealed IconInfo OnGetDefaultValue(int barNum, string stkId = "", Variables variables = null)
        {
            return null;
        }

        /// <summary>
        /// Sealed so that CacheLine's equality and hashing are kept; derived icon series cannot
        /// override either method.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public sealed override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
