/*
 * Bindable row models for a credit order window: two position wrappers that pair a symbol with
 * position records, and a detail row filled from a credit order detail query answer. Every class
 * implements INotifyPropertyChanged and raises PropertyChanged with the property's name from each
 * setter, without comparing old and new values, so assigning an unchanged value still notifies
 * listeners. The position wrappers fix their symbol and records at construction and let only
 * OrderQty and IsChecked change afterwards. CreditOrderDetailItem copies an answer item field by
 * field through private setters in UpdateInfo, resolving its account and symbol from shared lookup
 * services and throwing when either cannot be found.
 */
namespace Cubic.CreditOrderWindow
{
    using Cubic.Account;
    using Cubic.Account.Position;
    using Cubic.Business;
    using Cubic.Quotation;
    using QuadeRia.Common.Helpers;
    using Protocol;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Row for one SPositionRecord, its symbol and a credit assure flag; only the order quantity
    /// and the check state can change once built.
    /// </summary>
    public class BAssureTransferAccountPosition : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for OrderQty; it stays 0 until a caller assigns a quantity.
        /// </summary>
        private long orderQty;
        /// <summary>
        /// The private setters on these three properties mean they are written only by the
        /// constructor, so a row never switches to another record or symbol.
        /// </summary>
        public SPositionRecord SBPositionRecord { get; private set; }
        public SymbolBase Symbol { get; private set; }
        public bool CreditAssureFlag { get; private set; }

        /// <summary>
        /// The setter accepts any long, including negative values or more than the position holds;
        /// any range check must happen before assignment.
        /// </summary>
        public long OrderQty
        {
            get { return this.orderQty; }
            set
            {
                this.orderQty = value;
                OnPropertyChanged("OrderQty");
            }
        }

        /// <summary>
        /// Rows start checked because the backing field below is initialised to true, unlike
        /// CreditOrderDetailItem whose check flag starts false.
        /// </summary>
        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
        private bool isChecked = true;

        /// <summary>
        /// Internal, so rows are created only from inside this assembly; the arguments are stored
        /// as given with no null checks, so a null symbol or record shows up only when a consumer
        /// reads it.
        /// </summary>
        internal BAssureTransferAccountPosition(SymbolBase symbol, SPositionRecord sBPositionRecord, bool creditAssureFlag)
        {
            this.Symbol = symbol;
            this.SBPositionRecord = sBPositionRecord;
            this.CreditAssureFlag = creditAssureFlag;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local before the null test so that a listener unsubscribing
        /// between the test and the call cannot turn the invocation into a null dereference.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    /// <summary>
    /// Row that pairs two CPositionRecord instances under one symbol, with the same editable
    /// OrderQty and IsChecked as the single-record row but without a flag argument.
    /// </summary>
    public class SAssureTransferAccountPosition : INotifyPropertyChanged
    {
        private long orderQty;
        public CPositionRecord CBPositionRecord { get; private set; }
        /// <summary>
        /// Second record of the pair; the constructor stores both records without checking that
        /// they refer to the same symbol.
        /// </summary>
        public CPositionRecord CSPositionRecord { get; private set; }               
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// Raises OrderQty on every assignment, with no bounds applied to the value.
        /// </summary>
        public long OrderQty
        {
            get { return this.orderQty; }
            set
            {
                this.orderQty = value;
                OnPropertyChanged("OrderQty");
            }
        }

        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
        /// <summary>
        /// Initialised to true, so a newly built row is selected until a listener or user clears
        /// it.
        /// </summary>
        private bool isChecked = true;

        /// <summary>
        /// Internal constructor; assigns symbol and both records unchanged, null included.
        /// </summary>
        internal SAssureTransferAccountPosition(SymbolBase symbol, CPositionRecord cBPositionRecord, CPositionRecord cSPositionRecord)
        {
            this.Symbol = symbol;
            this.CBPositionRecord = cBPositionRecord;
            this.CSPositionRecord = cSPositionRecord;     
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same copy-then-invoke pattern as the single-record row, raising the event synchronously
        /// on the caller's thread.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    /// <summary>
    /// Detail row for one entry of a credit order detail answer; apart from IsChecked, its values
    /// change only through UpdateInfo, which the constructor calls once and which can be called
    /// again to refresh the row in place.
    /// </summary>
    public class CreditOrderDetailItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to false, so detail rows start unchecked.
        /// </summary>
        private bool isChecked;
        private CAccountInfo account;
        /// <summary>
        /// The three nullable times stay null unless the answer carries a positive value for them.
        /// </summary>
        private DateTime? closeTime; // 平仓时间
        private string compactId; //合约代码
        private string contractNo; // 委托合同编号
        private double creditCashAmt; //信用资金总额
        private double creditCashInterest; //信用资金利息
        private double creditCashIntRate; //信用资金利率(年)
        private long creditCashQty; //信用资金数量	
        private short creditFlag; // 信用标识
        private double creditShareAmt; //信用证券总额		
        private double creditShareFee; // 信用证券总息费	
        private double creditShareIntRate; //信用证券利率(年)
        private long creditShareQty; //信用证券数量
        private string currencyID; // 币种
        private DateTime? endTime; // 有效日期	
        private char exchID; // 交易所ID	
        private double knockAvgPrice; //成交均价
        private long knockQty; //成交数量
        private DateTime? orderTime; // 委托时间	
        private long origSerialNo; // 原始合同号	
        private string regID; //申报序号
        private double returnCreditCashAmt; // 已派发现金金额
        private double returnCreditCashInterest; // 已派发资金息费	
        private double returnCreditShareFee; // 已派发证券息费
        private long returnCreditShareQty; // 已派发证券数量	
        private double returnTradeFee; // 已派发交易费
        /// <summary>
        /// Not copied from the answer: UpdateInfo derives it as TradeFee minus ReturnTradeFee.
        /// </summary>
        private double unReturnTradeFee;

		private string stkID; //商品代码
		private string thirdSystemId; // 第三方编号
        private double tradeFee; // 交易费	
        /// <summary>
        /// Resolved from the quotation center by exchange and stock code in UpdateInfo, never taken
        /// directly from the answer.
        /// </summary>
        private SymbolBase symbol;
        private double unReturnCreditCashAmt; // 未派发现金金额
        private double unReturnCreditCashInterest; // 未派发资金息费
        private double unReturnCreditShareFee; // 未派发证券息费	
        private long unReturnCreditShareQty; // 未派发证券数量

        /// <summary>
        /// The only property with a public setter, so a bound view can toggle selection while every
        /// other value stays read-only to callers.
        /// </summary>
        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// parentAcctId	 	父账号
        /// internalAcctId	 	客户账号
        /// TradeProductFlag	 	委托合同类型标识
        /// </summary>
        public CAccountInfo Account
        {
            // Set from AccountCenter in UpdateInfo using the item's InternalAcctId; a null result
            // makes UpdateInfo throw.
            get { return this.account; }
            private set
            {
                this.account = value;
                OnPropertyChanged("Account");
            }
        }

        /// <summary>
        /// CloseTime	□	Date6	 	平仓时间
        /// </summary>
        public DateTime? CloseTime
        {
            // Keeps its previous value when a refresh brings a CloseTime of zero or less, because
            // UpdateInfo assigns it only for positive input.
            get { return this.closeTime; }
            private set
            {
                this.closeTime = value;
                OnPropertyChanged("CloseTime");
            }
        }

        /// <summary>
        /// CompactId	p	Char26	A	合约代码
        /// </summary>
        public string CompactId
        {
            get { return this.compactId; }
            private set
            {
                this.compactId = value;
                OnPropertyChanged("CompactId");
            }
        }

        /// <summary>
        /// ContractNo	p	Char13	A	委托合同编号
        /// </summary>
        public string ContractNo
        {
            get { return this.contractNo; }
            private set
            {
                this.contractNo = value;
                OnPropertyChanged("ContractNo");
            }
        }

        /// <summary>
        /// CreditCashAmt	p	Float		信用资金总额
        /// </summary>
        public double CreditCashAmt
        {
            get { return this.creditCashAmt; }
            private set
            {
                this.creditCashAmt = value;
                OnPropertyChanged("CreditCashAmt");
            }
        }

        /// <summary>
        /// CreditCashInterest	p	Float		信用资金利息
        /// </summary>
        public double CreditCashInterest
        {
            get { return this.creditCashInterest; }
            private set
            {
                this.creditCashInterest = value;
                OnPropertyChanged("CreditCashInterest");
            }
        }

        /// <summary>
        /// CreditCashIntRate	p	Float		信用资金利率(年)
        /// </summary>
        public double CreditCashIntRate
        {
            get { return this.creditCashIntRate; }
            private set
            {
                this.creditCashIntRate = value;
                OnPropertyChanged("CreditCashIntRate");
            }
        }

        /// <summary>
        /// CreditCashQty	p	Float		信用资金数量	
        /// </summary>
        public long CreditCashQty
        {
            get { return this.creditCashQty; }
            private set
            {
                this.creditCashQty = value;
                OnPropertyChanged("CreditCashQty");
            }
        }

        /// <summary>
        /// CreditFlag	p	Int		信用标识
        /// </summary>
        public short CreditFlag
        {
            get { return this.creditFlag; }
            private set
            {
                this.creditFlag = value;
                OnPropertyChanged("CreditFlag");
            }
        }

        /// <summary>
        /// CreditShareAmt	p	Float		信用证券总额		
        /// </summary>
        public double CreditShareAmt
        {
            get { return this.creditShareAmt; }
            private set
            {
                this.creditShareAmt = value;
                OnPropertyChanged("CreditShareAmt");
            }
        }

        /// <summary>
        /// CreditShareFee	p	Float		信用证券总息费	
        /// </summary>
        public double CreditShareFee
        {
            get { return this.creditShareFee; }
            private set
            {
                this.creditShareFee = value;
                OnPropertyChanged("CreditShareFee");
            }
        }

        /// <summary>
        /// CreditShareIntRate	p	Float		信用证券利率(年)
        /// </summary>
        public double CreditShareIntRate
        {
            get { return this.creditShareIntRate; }
            private set
            {
                this.creditShareIntRate = value;
                OnPropertyChanged("CreditShareIntRate");
            }
        }

        /// <summary>
        /// CreditShareQty	p	Float		信用证券数量
        /// </summary>
        public long CreditShareQty
        {
            get { return this.creditShareQty; }
            private set
            {
                this.creditShareQty = value;
                OnPropertyChanged("CreditShareQty");
            }
        }

        /// <summary>
        /// CurrencyID	p	Char4	A	币种
        /// </summary>
        public string CurrencyID
        {
            get { return this.currencyID; }
            private set
            {
                this.currencyID = value;
                OnPropertyChanged("CurrencyID");
            }
        }

        /// <summary>
        /// EndTime	□	Date6	C	有效日期	
        /// </summary>
        public DateTime? EndTime
        {
            get { return this.endTime; }
            private set
            {
                this.endTime = value;
                OnPropertyChanged("EndTime");
            }
        }

        /// <summary>
        /// ExchID	p	Char1	A	交易所ID	
        /// </summary>
        public char ExchID
        {
            get { return this.exchID; }
            private set
            {
                this.exchID = value;
                OnPropertyChanged("ExchID");
            }
        }

        /// <summary>
        /// knockAvgPrice	p	Float		成交均价
        /// </summary>
        public double KnockAvgPrice
        {
            get { return this.knockAvgPrice; }
            private set
            {
                this.knockAvgPrice = value;
                OnPropertyChanged("KnockAvgPrice");
            }
        }

        /// <summary>
        /// KnockQty	p	Float		成交数量
        /// </summary>
        public long KnockQty
        {
            get { return this.knockQty; }
            private set
            {
                this.knockQty = value;
                OnPropertyChanged("KnockQty");
            }
        }

        /// <summary>
        /// OrderTime	□	Date6	C	委托时间	
        /// </summary>
        public DateTime? OrderTime
        {
            get { return this.orderTime; }
            private set
            {
                this.orderTime = value;
                OnPropertyChanged("OrderTime");
            }
        }

        /// <summary>
        /// OrigSerialNo	p	Int	C	原始合同号	
        /// </summary>
        public long OrigSerialNo
        {
            get { return this.origSerialNo; }
            private set
            {
                this.origSerialNo = value;
                OnPropertyChanged("OrigSerialNo");
            }
        }

        /// <summary>
        /// RegID	p	Char7	C	申报序号
        /// </summary>
        public string RegID
        {
            get { return this.regID; }
            private set
            {
                this.regID = value;
                OnPropertyChanged("RegID");
            }
        }

        /// <summary>
        /// ReturnCreditCashAmt	p	Float	 	已派发现金金额
        /// </summary>
        public double ReturnCreditCashAmt
        {
            get { return this.returnCreditCashAmt; }
            private set
            {
                this.returnCreditCashAmt = value;
                OnPropertyChanged("ReturnCreditCashAmt");
            }
        }

        /// <summary>
        /// ReturnCreditCashInterest	p	Float	 	已派发资金息费	
        /// </summary>
        public double ReturnCreditCashInterest
        {
            get { return this.returnCreditCashInterest; }
            private set
            {
                this.returnCreditCashInterest = value;
                OnPropertyChanged("ReturnCreditCashInterest");
            }
        }

        /// <summary>
        /// ReturnCreditShareFee	p	Float	 	已派发证券息费
        /// </summary>
        public double ReturnCreditShareFee
        {
            get { return this.returnCreditShareFee; }
            private set
            {
                this.returnCreditShareFee = value;
                OnPropertyChanged("ReturnCreditShareFee");
            }
        }

        /// <summary>
        /// ReturnCreditShareQty	p	Float	 	已派发证券数量	
        /// </summary>
        public long ReturnCreditShareQty
        {
            get { return this.returnCreditShareQty; }
            private set
            {
                this.returnCreditShareQty = value;
                OnPropertyChanged("ReturnCreditShareQty");
            }
        }

        /// <summary>
        /// ReturnTradeFee	p	Float	 	已派发交易费
        /// </summary>
        public double ReturnTradeFee
        {
            get { return this.returnTradeFee; }
            private set
            {
                this.returnTradeFee = value;
                OnPropertyChanged("ReturnTradeFee");
            }
        }

        /// <summary>
        /// 交易费－已派发交易费
        /// </summary>
        public double UnReturnTradeFee
        {
            // Example: TradeFee 12.5 and ReturnTradeFee 5.0 give 7.5; it is computed from the
            // answer item's fields, not from the properties, and is never clamped, so a larger
            // returned fee gives a negative result.
            get { return this.unReturnTradeFee; }
            private set
            {
                this.unReturnTradeFee = value;
                OnPropertyChanged("UnReturnTradeFee");
            }
        }

        /// <summary>
        /// StkID	p	Char20	A	商品代码
        /// </summary>
        public string StkID
        {
            get { return this.stkID; }
            private set
            {
                this.stkID = value;
                OnPropertyChanged("StkID");
            }
        }

        /// <summary>
        /// ThirdSystemId	p	Char16	 	第三方编号
        /// </summary>
        public string ThirdSystemId
        {
            get { return this.thirdSystemId; }
            private set
            {
                this.thirdSystemId = value;
                OnPropertyChanged("ThirdSystemId");
            }
        }

        /// <summary>
        /// TradeFee	p	Float	 	交易费	
        /// </summary>
        public double TradeFee
        {
            get { return this.tradeFee; }
            private set
            {
                this.tradeFee = value;
                OnPropertyChanged("TradeFee");
            }
        }

        public SymbolBase Symbol
        {
            // Never null after a successful UpdateInfo, since a failed lookup throws instead of
            // leaving the row without a symbol.
            get { return this.symbol; }
            private set
            {
                this.symbol = value;
                OnPropertyChanged("Symbol");
            }
        }

        /// <summary>
        /// UnReturnCreditCashAmt	p	Float	 	未派发现金金额
        /// </summary>
        public double UnReturnCreditCashAmt
        {
            get { return this.unReturnCreditCashAmt; }
            private set
            {
                this.unReturnCreditCashAmt = value;
                OnPropertyChanged("UnReturnCreditCashAmt");
            }
        }

        /// <summary>
        /// UnReturnCreditCashInterest	p	Float	 	未派发资金息费
        /// </summary>
        public double UnReturnCreditCashInterest
        {
            get { return this.unReturnCreditCashInterest; }
            private set
            {
                this.unReturnCreditCashInterest = value;
                OnPropertyChanged("UnReturnCreditCashInterest");
            }
        }

        /// <summary>
        /// UnReturnCreditShareFee	p	Float	 	未派发证券息费	
        /// </summary>
        public double UnReturnCreditShareFee
        {
            get { return this.unReturnCreditShareFee; }
            private set
            {
                this.unReturnCreditShareFee = value;
                OnPropertyChanged("UnReturnCreditShareFee");
            }
        }

        /// <summary>
        /// UnReturnCreditShareQty	p	Float	 	未派发证券数量
        /// </summary>
        public long UnReturnCreditShareQty
        {
            get { return this.unReturnCreditShareQty; }
            private set
            {
                this.unReturnCreditShareQty = value;
                OnPropertyChanged("UnReturnCreditShareQty");
            }
        }

        /// <summary>
        /// Rejects a null item with ArgumentNullException before any lookup; UpdateInfo may still
        /// throw ArgumentException for an unknown account or symbol, in which case the object is
        /// not returned to the caller.
        /// </summary>
        internal CreditOrderDetailItem(QRYCreditOrderDetailANS.CreditOrderDetailReturnGroup.CreditOrderDetailReturnGroupItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            this.UpdateInfo(item);
        }

        /// <summary>
        /// Assigns every field in sequence, each assignment raising its own PropertyChanged, so
        /// listeners see many notifications during one refresh and may observe a partly updated row
        /// in between.
        /// </summary>
        internal void UpdateInfo(QRYCreditOrderDetailANS.CreditOrderDetailReturnGroup.CreditOrderDetailReturnGroupItem item)
        {
            // The lookup result is assigned before it is tested, so on failure Account has already
            // been set to null and notified when the exception is thrown, and none of the later
            // fields are touched.
            Account = AccountCenter.Instance.GetAccount<CAccountInfo>(item.InternalAcctId);
            if (Account == null)
            {
                // The exception carries the field name only, not the account id that failed to
                // resolve.
                throw new ArgumentException("InternalAcctId");
            }

            // A CloseTime of zero or less counts as absent; on a refresh the old CloseTime is kept
            // rather than cleared, and the same applies to EndTime and OrderTime below.
            if (item.CloseTime > 0)
            {
                this.CloseTime = DateTimeHelper.ToDateTime(item.CloseTime);
            }

            // String and numeric fields are copied as given, with no trimming, rounding or null
            // handling.
            this.CompactId = item.CompactId;
            this.ContractNo = item.ContractNo;
            this.CreditCashAmt = item.CreditCashAmt;
            this.CreditCashInterest = item.CreditCashInterest;
            this.CreditCashIntRate = item.CreditCashIntRate;
            this.CreditCashQty = item.CreditCashQty;
            this.CreditFlag = item.CreditFlag;
            this.CreditShareAmt = item.CreditShareAmt;
            this.CreditShareFee = item.CreditShareFee;
            this.CreditShareIntRate = item.CreditShareIntRate;
            this.CreditShareQty = item.CreditShareQty;
            // Converted through DateTimeHelper only when positive, like CloseTime.
            if (item.EndTime > 0)
            {
                this.EndTime = DateTimeHelper.ToDateTime(item.EndTime);
            }
            // ExchID is set here before the symbol lookup below, which reads it back through the
            // property together with StkID.
            this.ExchID = item.ExchID;
            // The answer item exposes this field in lower camel case as knockAvgPrice; the
            // property name differs only in its first letter.
            this.KnockAvgPrice = item.knockAvgPrice;
            this.KnockQty = item.KnockQty;
            // Same positive-only rule; an order with no time in the answer leaves OrderTime null
            // on first load.
            if (item.OrderTime > 0)
            {
                this.OrderTime = DateTimeHelper.ToDateTime(item.OrderTime);
            }
            this.OrigSerialNo = item.OrigSerialNo;
            this.RegID = item.RegID;
            this.ReturnCreditCashAmt = item.ReturnCreditCashAmt;
            this.ReturnCreditCashInterest = item.ReturnCreditCashInterest;
            this.ReturnCreditShareFee = item.ReturnCreditShareFee;
            this.ReturnCreditShareQty = item.ReturnCreditShareQty;
            this.ReturnTradeFee = item.ReturnTradeFee;
            // StkID must be assigned before the symbol lookup, which concatenates ExchID and StkID
            // to form its key.
            this.StkID = item.StkID;
            this.TradeFee = item.TradeFee;
            this.UnReturnCreditCashAmt = item.UnReturnCreditCashAmt;
            this.UnReturnCreditCashInterest = item.UnReturnCreditCashInterest;
            this.UnReturnCreditShareFee = item.UnReturnCreditShareFee;
            this.UnReturnCreditShareQty = item.UnReturnCreditShareQty;
            // Derived after the returned fee is copied; uses the raw item values so the result
            // does not depend on property order.
            this.UnReturnTradeFee = item.TradeFee - item.ReturnTradeFee;

            // The key is the exchange character's string followed by the stock code, e.g. 'Q' and
            // "123" give "Q123"; the lookup runs last, so a missing symbol throws after every
            // other field has already been overwritten.
            this.Symbol = Quotation.QuotationCenter.QuotCenter.GetSymbol(ExchID.ToString() + StkID);
            if (this.Symbol == null )
            {
                // The message, which reads "cannot find symbol", shows the exchange id followed by
                // the stock code to identify the failed lookup.
                throw new ArgumentException(string.Format("找不到商品{0}{1}", ExchID, StkID));
            }
        }

        /// <summary>
        /// Raised synchronously from each private setter and from IsChecked; listeners run on
        /// whatever thread calls UpdateInfo or sets IsChecked.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Local copy of the delegate so an unsubscribe after the null test cannot cause a null
            // invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

}
