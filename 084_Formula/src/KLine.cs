/*
 * Abstract base for K-line drawing series cached as KLineData. LineType records the drawing style;
 * it starts as K and is reset each time a parameter is applied through OnSetParameter.
 */
namespace Formula
{
    /// <summary>绘制K线
    /// </summary>
    public abstract class KLine : CacheLine<KLineData>
    {
        public KLineType LineType { get; set; }

        /// <summary>创建绘制K线
        /// </summary>
        /// <param name="refLines">引用到的序列</param>
        public KLine(params ICacheLine[] refLines)
            : base(refLines)
        {
            this.LineType = KLineType.K;
        }

        /// <summary>
        /// Chooses the style from the parameter's runtime type: a KR marker gives KLineType.KR, a
        /// BAR marker gives BAR, and so on. Any unrecognised value, null included, sets the style
        /// back to K.
        /// </summary>
        internal override sealed void OnSetParameter(object value)
        {
            if (value is Functions.KR)
            {
                this.LineType = KLineType.KR;
            }
            else if (value is Functions.BAR)
            {
                this.LineType = KLineType.BAR;
            }
            else if (value is Functions.CLOSE)
            {
                this.LineType = KLineType.CLOSE;
            }
            else if (value is Functions.SCLOSE)
            {
                this.LineType = KLineType.SCLOSE;
            }
            else if (value is Functions.MTOW)
            {
                this.LineType = KLineType.MTOW;
            }
            else
            {
                this.LineType = KLineType.K;
            }
        }

        /// <summary>获取默认值
        /// </summary>
        protected internal override sealed KLineData OnGetDefaultValue(int barNum, string stkId = "", Variables variables = null)
        {
            return null;
        }
    }
}
