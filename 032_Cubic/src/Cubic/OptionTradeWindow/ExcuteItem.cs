/*
 * Models one option position as a row the exercise window can bind to, pairing an option symbol
 * with its account's option and securities positions and the underlying's last price.
 * CreateExcuteItem resolves the account id and the option symbol and hands both to the private
 * constructor. The constructor subscribes to the underlying's Init and Update events, then works
 * out net contracts, underlying stock quantity and an exercisable quantity. Bid/ask messages on
 * the underlying refresh NewPrice and raise ItemInfoChanged, while property setters raise
 * PropertyChanged. Dispose detaches those handlers and clears both events.
 */
using System;
using System.Linq;
using System.ComponentModel;

using Cubic.Trade;
using Cubic.Quotation;
using Cubic.Account;
using Cubic.Account.Position;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// Every public setter stores its value and raises PropertyChanged, even when the new value
    /// equals the old one.
    /// </summary>
    public class ExcuteItem : INotifyPropertyChanged, IDisposable
    {
        #region Fields

        private string symbolID;
        /// <summary>
        /// Set only in the constructor, and AcctID has no setter, so the account cannot change for
        /// the life of the item.
        /// </summary>
        private readonly AcctIDBase acctID;
        private char cpFlag;
        private char bsFlag;

        private double excutePrice;
        /// <summary>
        /// The underlying stock's last price, not the option's. UpdateInfo writes this field
        /// directly, so NewPrice changes reach listeners through ItemInfoChanged rather than
        /// PropertyChanged.
        /// </summary>
        private double newPrice;

        /// <summary>
        /// Net contracts, long minus short. This can be negative, and it stays 0 unless both main
        /// position records are found.
        /// </summary>
        private long optionCurrentQty;
        private CNOSymbol symbol;
        /// <summary>
        /// The UsableQty plus TdOpenQty of the underlying's record in the securities account.
        /// </summary>
        private long basicStkCurrentQty;
        /// <summary>
        /// Capped by OptionCurrentQty in both the call and the put calculation. It stays 0 when
        /// neither calculation applies.
        /// </summary>
        private long executeQty;
        private string optionInOutMoneyFlag;

        private bool isChecked;

        #endregion

        #region Properties

        public string SymbolID
        {
            get { return symbolID; }
            set 
            {
                this.symbolID = value;
                this.OnPropertyChanged(() => this.SymbolID);
            }
        }

        public AcctIDBase AcctID
        {
            get { return acctID; }
        }

        public char CPFlag
        {
            get { return cpFlag; }
            set
            {
                this.cpFlag = value;
                this.OnPropertyChanged(() => this.CPFlag);
            }
        }

        public char BSFlag
        {
            get { return bsFlag; }
            set
            {
                this.bsFlag = value;
                this.OnPropertyChanged(() => this.BSFlag);
            }
        }

        public double ExcutePrice
        {
            get { return excutePrice; }
            set
            {
                this.excutePrice = value;
                this.OnPropertyChanged(() => this.ExcutePrice);
            }
        }

        public double NewPrice
        {
            get { return newPrice; }
            set
            {
                this.newPrice = value;
                this.OnPropertyChanged(() => this.NewPrice);
            }
        }

        public long OptionCurrentQty
        {
            get { return optionCurrentQty; }
            set
            {
                this.optionCurrentQty = value;
                this.OnPropertyChanged(() => this.OptionCurrentQty);
            }
        }

        public CNOSymbol Symbol
        {
            get { return symbol; }
            set
            {
                this.symbol = value;
                this.OnPropertyChanged(() => this.Symbol);
                
            }
        }

        public long BasicStkCurrentQty
        {
            get { return basicStkCurrentQty; }
            set
            {
                this.basicStkCurrentQty = value;
                this.OnPropertyChanged(() => this.BasicStkCurrentQty);
            }
        }

        public long ExecuteQty
        {
            get { return executeQty; }
            set
            {
                this.executeQty = value;
                this.OnPropertyChanged(() => this.ExecuteQty);
            }
        }

        /// <summary>
        /// The ToString of the chosen position record's flag, or null when that record is missing.
        /// </summary>
        public string OptionInOutMoneyFlag
        {
            get { return optionInOutMoneyFlag; }
            set
            {
                this.optionInOutMoneyFlag = value;
                this.OnPropertyChanged(() => this.OptionInOutMoneyFlag);
            }
        }

        /// <summary>
        /// 期权行权账户
        /// </summary>
        private OAccountInfo OAccount { get; set; }

        /// <summary>
        /// 证券账户
        /// </summary>
        private SAccountInfo SAccount { get; set; }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                this.isChecked = value;
                this.OnPropertyChanged(() => this.IsChecked);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Callers must check for null. It returns null when the internal account id has no
        /// matching AcctIDBase, or when the symbol is missing or is not a CNOSymbol, because the as
        /// cast yields null for any other type.
        /// </summary>
        internal static ExcuteItem CreateExcuteItem(Int64 internalAcctId, string symbolID, char bsFlag, char cPFlag)
        {
            var acctID = TradeCenter.TraCenter.GetAcctID(internalAcctId);

            if (acctID == null)
            {
                return null;
            }

            var symbol = QuotationCenter.QuotCenter.GetSymbol(symbolID) as CNOSymbol;

            if (symbol == null)
            {
                return null;
            }

            return new ExcuteItem(acctID, symbol, bsFlag, cPFlag);
        }

        /// <summary>
        /// The fields are written directly because nothing can be subscribed yet. CPFlag is then
        /// set again from symbol.OptionCPFlag, so that value replaces the cPFlag argument.
        /// </summary>
        private ExcuteItem(AcctIDBase acctID, CNOSymbol symbol, char bsFlag, char cPFlag)
        {
            this.acctID = acctID;
            this.symbol = symbol;
            this.cpFlag = cPFlag;
            this.bsFlag = bsFlag;

            // Both events go to the same handler. Dispose must remove both, or the underlying
            // symbol keeps a reference to this item and keeps calling it.
            this.Symbol.BasicStk.Init += new EventHandler<UpdateEventArgs>(Symbol_Update);
            this.Symbol.BasicStk.Update += new EventHandler<UpdateEventArgs>(Symbol_Update);

            // The as cast leaves OAccount null for any account that is not an OAccountInfo. Every
            // position step below then skips the option side.
            this.OAccount = this.AcctID.Account as OAccountInfo;
            this.newPrice = this.Symbol.BasicStk.GetLastPrice();
            this.CPFlag = symbol.OptionCPFlag;

            if (this.OAccount != null)
            {
                if (this.OAccount.Position != null)
                {
                    var op1 = this.OAccount.Position as OAcctPosition;

                    if (op1 != null)
                    {
                        // The four lookups differ only in side ('B' or 'S') and the 0 or 1
                        // argument. OAccount.RegList must hold at least one entry, and only the
                        // first RegID is used.
                        var _BOPRecord = op1.GetOPositionRecord(this.Symbol.ExchID, this.Symbol.Code, 'B', 0, OAccount.RegList[0].RegID, "SPEC");
                        var _BOpenOPRecord = op1.GetOPositionRecord(this.Symbol.ExchID, this.Symbol.Code, 'B', 1, OAccount.RegList[0].RegID, "SPEC");
                        var _SOPRecord = op1.GetOPositionRecord(this.Symbol.ExchID, this.Symbol.Code, 'S', 0, OAccount.RegList[0].RegID, "SPEC");
                        var _SOpenOPRecord = op1.GetOPositionRecord(this.Symbol.ExchID, this.Symbol.Code, 'S', 1, OAccount.RegList[0].RegID, "SPEC");

                        // Only 'B' takes moneyness from the buy record. Any other flag takes it
                        // from the sell record. With no such record it stays unset.
                        switch (this.BSFlag)
                        {
                            case 'B':
                                this.OptionInOutMoneyFlag = _BOPRecord == null ? null : _BOPRecord.OptionInOutMoneyFlag.ToString();
                                break;
                            default:
                                this.OptionInOutMoneyFlag = _SOPRecord == null ? null : _SOPRecord.OptionInOutMoneyFlag.ToString();
                                break;
                        }

                        if (_BOPRecord != null && _SOPRecord != null)
                        {
                            // Net contracts are the long side (B) minus the short side (S), with
                            // the two records of each side added together. Example: B 5 + 2 and S
                            // 3 + 1 give 7 - 4 = 3. The result can be negative. It is set only
                            // when both the B and S records with 0 are found; otherwise it stays
                            // at 0. A missing record with 1 counts as 0.
                            this.OptionCurrentQty = (_BOPRecord.UsableQty + (_BOpenOPRecord == null ? 0 : _BOpenOPRecord.UsableQty)) - (_SOPRecord.UsableQty + (_SOpenOPRecord == null ? 0 : _SOpenOPRecord.UsableQty));
                        }
                        
                    }
                }
            }

            // Declared outside the account checks because the put calculation below needs the
            // underlying record.
            SPositionRecord sp = null;
            // The securities account is reached through the option account's attached id. With no
            // option account, or no attached id, SAccount stays null.
            if (this.OAccount != null && this.OAccount.HasAttachInternalAcctId)
                this.SAccount = AccountCenter.Instance.GetAccount<SAccountInfo>(this.OAccount.AttachInternalAcctId.Value);

            if (this.SAccount != null)
            {
                if(this.SAccount.Position != null)
                {
                    var sPosition = SAccount.Position;

                    if (sPosition != null)
                    {
                        // Looks up the underlying stock, not the option, by its code and exchange.
                        // The third argument is null.
                        sp = sPosition.GetRecord(this.Symbol.BasicStk.Code, this.Symbol.BasicStk.ExchID, null);

                        if (sp != null)
                        {
                            this.BasicStkCurrentQty = sp.UsableQty + sp.TdOpenQty;
                        }
                    }
                }
            }

            // A call's exercisable quantity is the usable funds divided by the exercise price,
            // rounded with Math.Round's default to-even rule, then capped by net contracts.
            // Example: UsableAmt 10000 and ExecPrice 2.5 give 4000, and with OptionCurrentQty 3
            // the result is 3. With no option account, ExecuteQty stays 0.
            switch (this.CPFlag)
            {
                case 'C' when this.OAccount != null:
                    this.ExecuteQty = Math.Min((Int64)Math.Round(this.OAccount.UsableAmt / symbol.ExecPrice, 0), this.OptionCurrentQty);
                    break;
            }

            // A put's exercisable quantity is the usable underlying shares divided by
            // ContractTimes, capped by net contracts. Example: 3000 shares and ContractTimes 1000
            // give 3, and OptionCurrentQty 5 leaves 3. Without an underlying record, ExecuteQty
            // stays 0.
            if (this.CPFlag.Equals('P') && sp != null)
            {  
                this.ExecuteQty = Math.Min(sp.UsableQty / this.Symbol.ContractTimes, this.OptionCurrentQty);
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Repeats the constructor's position work on current data, but it reuses the SAccount
        /// found at construction instead of looking it up again. ExecuteQty is written only in the
        /// matching call or put case, so in any other case it keeps its previous value.
        /// </summary>
        void Position_PositionChanged(object sender, PositionChangeArgs e)
        {
            if (this.OAccount != null)
            {
                if (this.OAccount.Position != null)
                {
                    var op1 = this.OAccount.Position as OAcctPosition;

                    if (op1 != null)
                    {
                        var _BOPRecord = op1.GetOPositionRecord(this.Symbol.ExchID, this.Symbol.Code, 'B', 0, OAccount.RegList[0].RegID, "SPEC");
                        var _BOpenOPRecord = op1.GetOPositionRecord(this.Symbol.ExchID, this.Symbol.Code, 'B', 1, OAccount.RegList[0].RegID, "SPEC");
                        var _SOPRecord = op1.GetOPositionRecord(this.Symbol.ExchID, this.Symbol.Code, 'S', 0, OAccount.RegList[0].RegID, "SPEC");
                        var _SCloseOPRecord = op1.GetOPositionRecord(this.Symbol.ExchID, this.Symbol.Code, 'S', 1, OAccount.RegList[0].RegID, "SPEC");

                        switch (this.BSFlag)
                        {
                            case 'B':
                                this.OptionInOutMoneyFlag = _BOPRecord == null ? null : _BOPRecord.OptionInOutMoneyFlag.ToString();
                                break;
                            default:
                                this.OptionInOutMoneyFlag = _SOPRecord == null ? null : _SOPRecord.OptionInOutMoneyFlag.ToString();
                                break;
                        }

                        if (_BOPRecord != null && _SOPRecord != null)
                        {
                            // Uses the same long-minus-short sum as the constructor.
                            // OptionCurrentQty keeps its old value if either main record has
                            // disappeared.
                            this.OptionCurrentQty = (_BOPRecord.UsableQty + (_BOpenOPRecord == null ? 0 : _BOpenOPRecord.UsableQty)) - (_SOPRecord.UsableQty + (_SCloseOPRecord == null ? 0 : _SCloseOPRecord.UsableQty));
                        }                       
                    }                    
                }
            }

            SPositionRecord sp = null;
            if (this.SAccount != null)
            {
                if (this.SAccount.Position != null)
                {
                    var sPosition = SAccount.Position;

                    if (sPosition != null)
                    {
                        sp = sPosition.GetRecord(this.Symbol.BasicStk.Code, this.Symbol.BasicStk.ExchID, null);

                        if (sp != null)
                        {
                            this.BasicStkCurrentQty = sp.UsableQty + sp.TdOpenQty;
                        }
                    }
                }
            }

            switch (this.CPFlag)
            {
                case 'C' when this.OAccount != null:
                    this.ExecuteQty = Math.Min((Int64)Math.Round(this.OAccount.UsableAmt / symbol.ExecPrice, 0), this.OptionCurrentQty);
                    break;
            }

            if (this.CPFlag.Equals('P') && sp != null)
            {
                this.ExecuteQty = Math.Min(sp.UsableQty / this.Symbol.ContractTimes, this.OptionCurrentQty);
            }
        }

        /// <summary>
        /// Only messages that contain the bid/ask marker refresh the price. The same check runs for
        /// both Init and Update, and all other messages are ignored.
        /// </summary>
        void Symbol_Update(object sender, UpdateEventArgs e)
        {
            if (e.Message.Contains(CNSymbol.Message_BidAsk))
            {
                this.UpdateInfo();
            }
        }

        /// <summary>
        /// Re-reads only the underlying last price. Quantities and moneyness are not recalculated
        /// here.
        /// </summary>
        private void UpdateInfo()
        {
            this.newPrice = this.Symbol.BasicStk.GetLastPrice();
            this.OnItemInfoChanged();
        }

        /// <summary>
        /// Passes the item itself, so one handler can serve many rows.
        /// </summary>
        public event Action<ExcuteItem> ItemInfoChanged;

        private void OnItemInfoChanged()
        {
            if (this.ItemInfoChanged != null)
            {
                this.ItemInfoChanged(this);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string Name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        /// <summary>
        /// Expects a member-access lambda such as () =&gt; this.IsChecked, and takes the event name
        /// from the member it names. Renaming a property then keeps the event name in step. A null
        /// expression raises nothing.
        /// </summary>
        protected virtual void OnPropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression) 
        { 
            if (propertyExpression == null) 
            { 
                return; 
            }

            if (this.PropertyChanged != null)
            {
                var body = propertyExpression.Body as System.Linq.Expressions.MemberExpression;
                this.PropertyChanged(this, new PropertyChangedEventArgs(body.Member.Name));
               
            }
        }

        /// <summary>
        /// Removal builds new delegates, which still match because delegate equality compares
        /// target and method. Setting both events to null drops every subscriber, so the item
        /// raises nothing afterwards.
        /// </summary>
        public void Dispose()
        {
            this.Symbol.BasicStk.Init -= new EventHandler<UpdateEventArgs>(Symbol_Update);
            this.Symbol.BasicStk.Update -= new EventHandler<UpdateEventArgs>(Symbol_Update);

            this.PropertyChanged = null;
            this.ItemInfoChanged = null;
        }

        #endregion

    }
}
