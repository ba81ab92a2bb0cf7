/*
 * Abstract base for one order record, holding its identity, its fills and its status. The plain
 * auto-properties in the first block raise no change notice. Each fill and status property from
 * ContractNo on raises PropertyChanged when set. Subclasses fill the record from protocol answers:
 * an order confirm, a knock execution or an account order query item. They can also turn the
 * record into a cancel request item. Change notices are queued onto CommonDispatcher's dispatcher,
 * so listeners get them later, on that dispatcher's thread, rather than inside the setter.
 */
using System;
using System.ComponentModel;
using QuadeRia.Common;
using Cubic.Account;

namespace Cubic.Trade
{
	public abstract class OrderRecordBase : INotifyPropertyChanged
	{
		public char OrigSource { get; protected set; }
		public char OrigChannel { get; protected set; }
		public string AuthCode { get; protected set; }
		public string LoginID { get; protected set; }
		public long InternalAcctId { get; protected set; }
		public string AcctID { get; protected set; }
		public string AcctName { get; protected set; }
		public string RegID { get; protected set; }
		public string StkId { get; protected set; }
		public string StkName { get; protected set; }
		public long BatchSerialNo { get; protected set; }
		public long ByPatchSerialNo { get; protected set; }
		public long OrigSerialNo { get; protected set; }
		public string OrderTypeFlag { get; protected set; }
		public string OrderTypeDetailFlag { get; protected set; }
		public char ExchID { get; protected set; }
		public DateTime OrderTime { get; protected set; }
		public DateTime? LastUpdateTime { get; protected set; }
		public ExDouble OrderPrice { get; protected set; }
		public char BSType { get; protected set; }
		public char OCFlag { get; protected set; }
		public char MktOrderFlag { get; protected set; }
		public long OrderQty { get; protected set; }
		public int OrderMode { get; protected set; }

		/// <summary>
		/// Starts at -1 until assigned. Unlike the other properties, its setter is public, and it
		/// raises no change notice.
		/// </summary>
		private int sequenceNo = -1;
		public int SequenceNo
		{
			get { return sequenceNo; }
			set { sequenceNo = value; }
		}

        public string KnockCode { get; private set; }

		/// <summary>
		/// From here on, each property pairs a private field with a protected setter. The setter
		/// stores the value and then raises PropertyChanged with the property's name as a string.
		/// It does so even when the value is unchanged. The string must match the property name
		/// exactly, or bound listeners will not refresh.
		/// </summary>
		private string contractNo;
		public string ContractNo 
		{ 
			get { return contractNo; }
			protected set
			{
				contractNo = value;
				OnPropertyChanged("ContractNo");
			}
		}

        /// <summary>
        /// The three UpdateRecord overloads are where subclasses take in protocol answers. They can
        /// only reach the private fields through the protected setters, so every state change they
        /// make is announced.
        /// </summary>
        internal abstract bool UpdateRecord(Protocol.TRDOrderConfirmANS RTS);

        internal abstract bool UpdateRecord(Protocol.TRDKnockExecutionANS RTS);

        internal abstract void UpdateRecord(Protocol.QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem item);

        /// <summary>
        /// Builds the per-order entry of a cancel request from this record's current state.
        /// </summary>
        internal abstract Protocol.TRDCancelOrderREQ.CancelOrderDetails.CancelOrderDetailsItem ConvertToCancelOrderDetailsItem();

		/// <summary>
		/// 用于判断是否可进行委托撤销
		/// </summary>
		/// <param name="isManualWithdraw">该参数若为true时表示用户手动撤单，为false时表示子系统自动撤单</param>
        public abstract bool IsCanWithdraw(bool isManualWithdraw);

        public abstract void SetLastUpdateTime();

		/// <summary>
		/// Stays null until a subclass records a knock time.
		/// </summary>
		private DateTime? lastKnockTime = null;
		public DateTime? LastKnockTime
		{
			get { return lastKnockTime; }
			protected set
			{
				lastKnockTime = value;
				OnPropertyChanged("LastKnockTime");
			}
		}

		private ExDouble knockAvgPrice;
		public ExDouble KnockAvgPrice
		{
			get { return knockAvgPrice; }
			protected set
			{
				knockAvgPrice = value;
				OnPropertyChanged("KnockAvgPrice");
			}
		}

		private ExDouble knockPrice;
		public ExDouble KnockPrice
		{
			get { return knockPrice; }
			protected set
			{
				knockPrice = value;
				OnPropertyChanged("KnockPrice");
			}
		}

		private ExDouble knockAmt;
		public ExDouble KnockAmt
		{
			get { return knockAmt; }
			protected set
			{
				knockAmt = value;
				OnPropertyChanged("KnockAmt");
			}
		}

		private ExDouble commission;
		public ExDouble Commission
		{
			get { return commission; }
			protected set
			{
				commission = value;
				OnPropertyChanged("Commission");
			}
		}

		private ExDouble totalKnockAmt;
		public ExDouble TotalKnockAmt
		{
			get { return totalKnockAmt; }
			protected set
			{
				totalKnockAmt = value;
				OnPropertyChanged("TotalKnockAmt");
			}
		}

		private ExDouble totalReckoningAmt;
		public ExDouble TotalReckoningAmt
		{
			get { return totalReckoningAmt; }
			protected set
			{
				totalReckoningAmt = value;
				OnPropertyChanged("TotalReckoningAmt");
			}
		}

		private ExDouble totalCommission;
		public ExDouble TotalCommission
		{
			get { return totalCommission; }
			protected set
			{
				totalCommission = value;
				OnPropertyChanged("TotalCommission");
			}
		}

		private long withdrawQty;
		public long WithdrawQty
		{
			get { return withdrawQty; }
			protected set
			{
				withdrawQty = value;
				OnPropertyChanged("WithdrawQty");
			}
		}

		private long unKnockQty;
		public long UnKnockQty
		{
			get { return unKnockQty; }
			protected set
			{
				unKnockQty = value;
				OnPropertyChanged("UnKnockQty");
			}
		}

		private long knockQty;
		public long KnockQty
		{
			get { return knockQty; }
			protected set
			{
				knockQty = value;
				OnPropertyChanged("KnockQty");
			}
		}

		private long totalKnockQty;
		public long TotalKnockQty
		{
			get { return totalKnockQty; }
			protected set
			{
				totalKnockQty = value;
				OnPropertyChanged("TotalKnockQty");
			}
		}

		private string statusCode;
		public string StatusCode
		{
			get { return statusCode; }
			protected set
			{
				statusCode = value;
				OnPropertyChanged("StatusCode");
			}
		}

		private string errCode;
		public string ErrCode
		{
			get { return errCode; }
			protected set
			{
				errCode = value;
				OnPropertyChanged("ErrCode");
			}
		}

		private string errMsg;
		public string ErrMsg
		{
			get { return errMsg; }
			protected set
			{
				errMsg = value;
				OnPropertyChanged("ErrMsg");
			}
		}

		private ExDouble reckoningAmt;
		public ExDouble ReckoningAmt
		{
			get { return reckoningAmt; }
			protected set
			{
				reckoningAmt = value;
				OnPropertyChanged("ReckoningAmt");
			}
		}

		/// <summary>
		/// Explicit accessors keep handlers in a private delegate field, so OnPropertyChanged can
		/// test and invoke it directly.
		/// </summary>
		private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { _PropertyChanged += value; }
			remove { _PropertyChanged -= value; }
		}

		/// <summary>
		/// The first null test skips queuing any work when nobody listens. The second test, inside
		/// the callback, covers handlers removed between queuing and running. BeginInvoke returns
		/// at once, and notices queued at the same priority run in order. For example, setting
		/// KnockQty and then TotalKnockQty queues two callbacks that run in that order. A listener
		/// reads the property when its callback runs, so it may see a value newer than the one that
		/// raised the notice. The empty object array is there because the delegate takes no
		/// arguments.
		/// </summary>
		protected void OnPropertyChanged(string name)
		{
			if (_PropertyChanged != null)
				CommonDispatcher.Dispatcher.BeginInvoke(delegate()
				{
					if (_PropertyChanged != null)
						_PropertyChanged(this, new PropertyChangedEventArgs(name));
				}, System.Windows.Threading.DispatcherPriority.Normal, new object[0]);
		}
	}
}
