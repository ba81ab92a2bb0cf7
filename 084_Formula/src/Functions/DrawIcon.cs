/*
 * Conditional icon series: a bar gets an IconInfo with position and file name when its numeric
 * condition is nonzero, and null otherwise.
 */
namespace Formula.Functions
{
    /// <summary>绘制一指定内容的图标序列
    /// </summary>
    class DRAWICON : IconLine
    {
        NumericLine Condition;
        NumericLine Position;
        StringLine IconName;
        /// <summary>创建图标序列
        /// </summary>
        public DRAWICON(NumericLine condition, NumericLine position, StringLine iconName)
            : base(condition, position, iconName)
        {
            this.Condition = condition;
            this.Position = position;
            this.IconName = iconName;
        }

        protected override IconInfo OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // The test is != 0, so any nonzero value counts, negative values and NaN included,
            // because NaN != 0 is true.
            if (this.Condition[barNum, stkId, variables] != 0)
            {
                 return new IconInfo() { Position = this.Position[barNum, stkId, variables], FileName = this.IconName[barNum, stkId, variables] };
            }
            else
            {
                return null;
            }
        }
    }
}
