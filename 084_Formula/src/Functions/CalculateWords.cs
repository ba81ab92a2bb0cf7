/*
 * Per-bar numeric functions over NumericLine and BooleanLine inputs. MOD, ACOS and ASIN work on
 * one bar, while REF, COUNT, LLV, HHV and MA read other bars of the same stock. When the length
 * argument is a ConstNumericLine, REF, COUNT, LLV and HHV read it once at construction and
 * truncate it to int; otherwise they evaluate it at each bar. Windows that start before bar 0 give
 * NaN in COUNT and MA, while LLV and HHV clip the window to the bars that exist.
 */
using System;
using System.Linq;

namespace Formula.Functions
{
    /// <summary>取模
    /// </summary>
    class MOD : NumericLine
    {
        NumericLine Value1;
        NumericLine Value2;

        public MOD(NumericLine value1, NumericLine value2)
            : base(value1, value2)
        {
            this.Value1 = value1;
            this.Value2 = value2;

        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var value1 = this.Value1[barNum, stkId, variables];
            var value2 = this.Value2[barNum, stkId, variables];
            if (double.IsNaN(value1))
            {
                return double.NaN;
            }
            // A zero or NaN divisor gives NaN; C# % keeps the sign of the dividend, so MOD(-7, 3)
            // is -1.
            if (double.IsNaN(value2) || value2 == 0)
            {
                return double.NaN;
            }

            return value1 % value2;
        }
    }

    /// <summary>返反余弦值 
    /// </summary>
    class ACOS : NumericLine
    {
        NumericLine Value;

        public ACOS(NumericLine value)
            : base(value)
        {
            this.Value = value;
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var value = this.Value[barNum, stkId, variables];
            if (double.IsNaN(value))
            {
                return value;
            }
            // Inputs outside [-1, 1] give NaN; the result is in radians, e.g. ACOS(0) is about
            // 1.5708.
            if (value >= -1 && value <= 1)
            {
                return Math.Acos(value);
            }
            else
            {
                return double.NaN;
            }
        }
    }

    /// <summary>返反正弦值 
    /// </summary>
    class ASIN : NumericLine
    {
        NumericLine Value;

        public ASIN(NumericLine value)
            : base(value)
        {
            this.Value = value;
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var value = this.Value[barNum, stkId, variables];
            if (double.IsNaN(value))
            {
                return value;
            }
            // Uses the same domain check as ACOS; ASIN(1) is about 1.5708 radians.
            if (value >= -1 && value <= 1)
            {
                return Math.Asin(value);
            }
            else
            {
                return double.NaN;
            }
        }
    }

    /// <summary>取前向周期的值
    /// </summary>
    class REF : NumericLine
    {
        NumericLine line;
        NumericLine Count;
        /// <summary>
        /// Set only when the count is a constant line; otherwise the count is evaluated at every
        /// bar, so the offset may change from bar to bar.
        /// </summary>
        int? ConstCount = null;

        public REF(NumericLine line, NumericLine count)
            : base(line, count)
        {
            this.line = line;
            this.Count = count;
            if (this.Count is ConstNumericLine)
            {
                // The cast truncates toward zero, so a constant 2.9 behaves as 2.
                this.ConstCount = (int)(this.Count as ConstNumericLine).Value;
            }
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            int count = this.ConstCount ?? (int)this.Count[barNum, stkId, variables];

            //当n为0时，返回的是line的值。除非出现引用错误，不存在为负数的情况。
            if (barNum - count < 0 || barNum - count > GetDataSource(stkId).Count - 1)
            {
                // A target before bar 0 or past the last bar of the data source gives NaN:
                // REF(C,1) at bar 0 would look at bar -1 and yields NaN, while at bar 3 it reads
                // bar 2.
                return double.NaN;
            }

            return this.line[barNum - count, stkId, variables];
        }
    }

    /// <summary>统计满足条件周期数
    /// </summary>
    class COUNT : NumericLine
    {
        BooleanLine Condition;
        NumericLine Count;
        int? ConstCount = null;

        public COUNT(BooleanLine condition, NumericLine count)
            : base(condition, count)
        {
            this.Condition = condition;
            this.Count = count;

            if (this.Count is ConstNumericLine)
            {
                this.ConstCount = (int)(this.Count as ConstNumericLine).Value;
            }
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            int count = this.ConstCount ?? (int)this.Count[barNum, stkId, variables];
            int barCount = GetDataSource(stkId).Count;
            // The window needs count bars: at bar 1 with count 3 the start would be -1, so the
            // result is NaN; at bar 2 the window covers bars 0 to 2.
            if (barNum - count < -1)
            {
                return double.NaN;
            }
            var start = 0;
            // A count of 0 counts every bar from 0 through barNum.
            if (count != 0)
            {
                start = barNum - count + 1;
            }
            double result = 0;
            // A negative count puts start after barNum, so the loop does not run and the result is
            // 0.
            for (int i = start; i <= barNum; i++)
            {
                if (this.Condition[i, stkId, variables])
                {
                    result++;
                }
            }

            return result;
        }
    }

    /// <summary>统计前向周期最低值
    /// </summary>
    class LLV : NumericLine
    {
        NumericLine line;
        NumericLine Count;
        int? ConstCount = null;

        public LLV(NumericLine line, NumericLine count)
            : base(line, count)
        {
            this.line = line;
            this.Count = count;
            if (this.Count is ConstNumericLine)
            {
                this.ConstCount = (int)(this.Count as ConstNumericLine).Value;
            }
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            int count = this.ConstCount ?? (int)this.Count[barNum, stkId, variables];
            int startIndex = 0;
            if (count != 0)
            {
                startIndex = barNum - count + 1;
            }
            int dataCount =GetDataSource(stkId).Count;
            double result = double.NaN;
            // The window is clipped to existing bars rather than rejected, so at bar 1 with count
            // 5 it scans bars 0 to 1. With a negative count, start lies after barNum, so the scan
            // runs forward from barNum to start, capped at the last bar.
            for (int i = Math.Max(0, Math.Min(startIndex, barNum)); i <= Math.Min(dataCount - 1, Math.Max(startIndex, barNum)); i++)
            {
                // Comparisons with NaN are false, so a NaN bar never replaces a number, and a NaN
                // result is replaced by the next number; the result is NaN only if every bar in
                // the window is NaN.
                if (double.IsNaN(result) || result > this.line[i, stkId, variables])
                {
                    result = this.line[i, stkId, variables];
                }
            }

            return result;
        }
    }

    /// <summary>统计前向周期最高值
    /// </summary>
    class HHV : NumericLine
    {
        NumericLine line;
        NumericLine Count;
        int? ConstCount = null;

        public HHV(NumericLine line, NumericLine count)
            : base(line, count)
        {
            this.line = line;
            this.Count = count;
            if (this.Count is ConstNumericLine)
            {
                this.ConstCount = (int)(this.Count as ConstNumericLine).Value;
            }
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // Uses the same window rules as LLV: count 0 covers bars 0 to barNum, and at bar 5
            // with count 3 the scan covers bars 3 to 5.
            int count = this.ConstCount ?? (int)this.Count[barNum, stkId, variables];
            int startIndex = 0;
            if (count != 0)
            {
                startIndex = barNum - count + 1;
            }
            var dataCount = GetDataSource(stkId).Count;

            double result = double.NaN;
            for (int i = Math.Max(0, Math.Min(startIndex, barNum)); i <= Math.Min(dataCount - 1, Math.Max(startIndex, barNum)); i++)
            {
                // Keeps the larger value; as in LLV, NaN bars never displace a number.
                if (double.IsNaN(result) || result < this.line[i, stkId, variables])
                {
                    result = this.line[i, stkId, variables];
                }
            }

            return result;
        }
    }

    /// <summary>寻找统计最低点的时间
    /// </summary>
    class FINDLOW : NumericLine
    {
        NumericLine Line;
        NumericLine N;
        NumericLine M;
        NumericLine T;
        int? CN = null;
        int? CM = null;
        int? CT = null;

        public FINDLOW(NumericLine line, NumericLine n, NumericLine m, NumericLine t)
            : base(line, n, m, t)
        {
            Line = line;
            N = n;
            M = m;
            T = t;
            if (N is ConstNumericLine)
            {
                CN = (int)(N as ConstNumericLine).Value;
            }
            if (M is ConstNumericLine)
            {
                CM = (int)(M as ConstNumericLine).Value;
            }
            if (T is ConstNumericLine)
            {
                CT = (int)(T as ConstNumericLine).Value;
            }
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {

            return double.NaN;
        }
    }

    /// <summary>直接使用前向的数值，快速计算平均价（MA)
    /// </summary>
    class MA : NumericLine
    {
        NumericLine Line;
        NumericLine Days;

        public MA(NumericLine l, NumericLine days)
            : base(l, days)
        {
            Line = l;
            Days = days;
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // Days is read at the current bar on every call, so a variable length changes the
            // window from bar to bar.
            int days = (int)Days[barNum, stkId, variables];
            // The first value comes once N bars exist: MA(x,3) first has a value at bar 2.
            int startIndex = barNum - days + 1;
            // A non-positive length, or a window reaching before bar 0, gives NaN instead of a
            // partial average, unlike LLV and HHV.
            if (days <= 0 || startIndex < 0)
            {
                return double.NaN;
            }

            double result = 0;
            for (int i = startIndex; i <= barNum; i++)
            {
                result += Line[i, stkId, variables];
            }

            // Any NaN inside the window makes the sum, and so the average, NaN; for inputs 1, 2
            // and 6, MA(x,3) is 9 / 3 = 3.
            return result / days;
        }
    }
}
