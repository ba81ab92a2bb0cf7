/*
 * A constant numeric line whose value is the same for every bar. SetValue stores the value and
 * then raises ParameterChanged. It has no dependent lines and no data context.
 */
using System;

namespace Formula
{
	public sealed class IndexParameter : NumericLine
	{
		public double Value { get; private set; }

		public event Action<IndexParameter> ParameterChanged;

		public IndexParameter():base(new ICacheLine[]{})
		{
			this.FormulaDataContext = null;
		}

		public IndexParameter(double value) : this()
		{
			// No handler can be attached yet, so setting the value here raises no event.
			SetValue(value);
		}

		public void SetValue(double value)
		{
			Value = value;

			if(ParameterChanged != null)
			{
				ParameterChanged(this);
			}
		}

		protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
		{
			return Value;
		}

		public override string ToString()
		{
			return string.Format("{0} = {1}", Name, Value);
		}
	}
}
