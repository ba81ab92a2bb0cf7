/*
 * Abstract base for text annotation series cached by CacheLine<TextInfo>; bars with no label read
 * as null, and DRAWTEXT builds on it.
 */
namespace Formula
{
    /// <summary>动态标注文字序列
    /// </summary>
    public abstract class TextLine : CacheLine<TextInfo>
    {
        /// <summary>
        /// 创建动态标注文字序列
        /// </summary>
        /// <param name="refLines">引用到的序列</param>
        public TextLine(params ICacheLine[] refLines)
            : base(refLines)
        {
        }
        /// <summary>获取默认值
        /// </summary>
        protected internal override sealed TextInfo OnGetDefaultValue(int barNum, string stkId= "", Variables variables = null)
        {
            return null;
        }
    }
}
