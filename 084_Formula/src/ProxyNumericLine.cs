/*
 * A numeric line that hands data, data source, data view and view info over to a wrapped stub
 * line, optionally pinned to one stock id. Setting a non-blank StkId registers that stock's data
 * source when a context is present. The data context always comes from the stub, and assignments
 * to it are ignored.
 */
namespace Formula
{
	internal sealed class ProxyNumericLine : NumericLine, IProxyLine
	{
		NumericLine Stub { get; set; }

		private string _StkId = null;

		public string StkId
		{
			get { return _StkId; }
			set
			{
				_StkId = value;

				if (!string.IsNullOrWhiteSpace(_StkId) && FormulaDataContext != null)
				{
					this.FormulaDataContext.RegisterDataSourceByStkID(_StkId);
				}
			}
		}

		public ProxyNumericLine(NumericLine stub)
			: base(new ICacheLine[] { stub })
		{
			// The proxy is not cached itself; values are read fresh from the stub.
			IsCached = false;
			Stub = stub;
			Name = stub.Name;
			this.LineType = stub.LineType;
			base.FormulaDataContext = null;
		}

		protected override void SetEventHandler()
		{
			// The proxy removes its event handlers rather than subscribing.
			RemoveEventHandler();
		}

		protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
		{
			// Only a null StkId falls back to the caller's stkId; an empty or blank StkId is still
			// passed on.
			return Stub[barNum, StkId ?? stkId, variables];
		}

		public override ILineDataSource GetDataSource(string stkId = "")
		{
			return Stub.GetDataSource(stkId);
		}

		override internal DataView GetDataView(string stkId = "")
		{
			return Stub.GetDataView(stkId);
		}

		public override DataViewInfo DataViewInfo
		{
			get
			{
				return Stub.DataViewInfo;
			}
		}

		public override FormulaDataContext FormulaDataContext
		{
			get
			{
				if (Stub == null)
					return base.FormulaDataContext;

				return Stub.FormulaDataContext;
			}
			set
			{
			}
		}
	}
}
