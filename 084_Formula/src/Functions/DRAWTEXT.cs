/*
 * Conditional text annotation series: bars where the condition holds get a TextInfo with position
 * and content, and all other bars get null, which is also the TextLine default.
 */
namespace Formula.Functions
{
    /// <summary>绘制指定内容的文字说明，返回一个动态文字序列
    /// </summary>
    class DRAWTEXT : TextLine
    {
        private BooleanLine Condition;
        private NumericLine Position;
        private StringLine Text;

        public DRAWTEXT(BooleanLine condition, NumericLine position, StringLine text)
            : base(condition, position, text)
        {
            this.Condition = condition;
            this.Position = position;
            this.Text = text;
        }

        protected override TextInfo OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // The condition is read with the caller's stock id and variables.
            if (this.Condition[barNum, stkId, variables])
            {
                // Position and text are evaluated only on bars where the condition is true.
                return new TextInfo() { Position = this.Position[barNum, stkId, variables], Content = this.Text[barNum, stkId, variables], };
            }
            else
            {
                // Null here means no label is drawn on this bar.
                return null;
            }
        }
    }
}
