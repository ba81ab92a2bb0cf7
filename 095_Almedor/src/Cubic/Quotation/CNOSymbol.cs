/*
 * Holds quotation data for a domestic option contract. It adds the contract's option fields and
 * computes pricing values: Greeks, theoretical price, implied volatility, intrinsic value, time
 * value and the gap to the theoretical price. The static and dynamic basic-info overloads fill the
 * contract fields and HV. Each tick update, and each clear, recomputes the derived values. The
 * underlying symbol is fetched lazily by its id, and its events trigger a recompute under the base
 * UpdateLock whenever its knock price changes. Each property setter raises a property-change
 * notification for data binding.
 */
using System;
using System.Linq;
using Protocol;
using Cubic.GlobalInfo;
using StockCalc;

namespace Cubic.Quotation
{
	/// <summary>
	/// 国内期权行情对象
	/// 特有基本属性：期权类型、行权价、基础股票、期权合约类型
	/// 特有行情属性：HV、理论值、Delta、Gama、Rho、Theta、Vega
    /// 特有衍生属性：内涵值、时间价值、理论差
	/// </summary>
	public class CNOSymbol : CNSymbol
	{
        /// <summary>
        /// Hides the base Market with a typed view. The cast throws if the base market is not a
        /// CNOMarket, which the constructor's CNOMarket parameter normally rules out.
        /// </summary>
        internal new CNOMarket Market
        {
            get
            {
                return (CNOMarket)base.Market;
            }
        }

        /// <summary>
        /// 买则看涨，卖则看跌(认购、认沽)
        /// </summary>
        private char optionCPFlag;
        /// <summary>
        /// 买则看涨，卖则看跌(认购、认沽)
        /// </summary>
        public char OptionCPFlag
        {
            get
            {
                return optionCPFlag;
            }
            internal set
            {
                optionCPFlag = value;
                OnPropertyChanged("OptionCPFlag");
            }
        }

        /// <summary>
        /// 执行价
        /// </summary>
        private double execPrice;
        /// <summary>
        /// 执行价
        /// </summary>
		public double ExecPrice
		{
			get
			{
				return execPrice;
			}
            internal set
            {
                execPrice = value;
                OnPropertyChanged("ExecPrice");
            }
		}

        /// <summary>
        /// Code of the underlying symbol, which BasicStk uses for its lookup. Once BasicStk has
        /// cached a symbol, a later change here does not replace it.
        /// </summary>
        private string basicStkId;
        public string BasicStkId
        {
            get { return basicStkId; }
            internal set {
                basicStkId = value;
                OnPropertyChanged("BasicStkId");
            }
        }

        private char optionType;
        public char OptionType
        {
            get { return optionType; }
            internal set {
                optionType = value;
                OnPropertyChanged("OptionType");
            }
        }

        /// <summary>
        /// Volatility input passed to the pricing calculation; it is filled only from dynamic basic
        /// info.
        /// </summary>
        private double _HV;
        public double HV
        {
            get { return _HV; }
            internal set {
                _HV = value;
                OnPropertyChanged("HV");
            }
        }

        /// <summary>
        /// The Greeks, IV and TheoryPrice have private setters, so only UpdateLocalValue writes
        /// them.
        /// </summary>
        private double _Rho;
        public double Rho
        {
            get { return _Rho; }
            private set {
                _Rho = value;
                OnPropertyChanged("Rho");
            }
        }

        private double _Theta;
        public double Theta
        {
            get { return _Theta; }
            private set {
                _Theta = value;
                OnPropertyChanged("Theta");
            }
        }

        private double _Vega;
        public double Vega
        {
            get { return _Vega; }
            private set {
                _Vega = value;
                OnPropertyChanged("Vega");
            }
        }

        private double _Gama;
        public double Gama
        {
            get { return _Gama; }
            private set {
                _Gama = value;
                OnPropertyChanged("Gama");
            }
        }

        private double _Delta;
        public double Delta
        {
            get { return _Delta; }
            private set {
                _Delta = value;
                OnPropertyChanged("Delta");
            }
        }

        /// <summary>
        /// Nullable, but the no-input branch of UpdateLocalValue sets it to 0 rather than null.
        /// </summary>
        private double? _IV;
        public double? IV
        {
            get { return _IV; }
            private set {
                _IV = value;
                OnPropertyChanged("IV");
            }
        }

        private double theoryPrice;
        public double TheoryPrice
        {
            get { return theoryPrice; }
            private set {
                theoryPrice = value;
                OnPropertyChanged("TheoryPrice");
            }
        }

        /// <summary>
        /// Holds last price minus theoretical price, an absolute difference.
        /// </summary>
        private double theoryDiffRate;
        /// <summary>
        /// 理论差
        /// </summary>
        public double TheoryDiffRate
        {
            get { return theoryDiffRate; }
            internal set {
                theoryDiffRate = value;
                OnPropertyChanged("TheoryDiffRate");
            }
        }

        /// <summary>
        /// 时间价值
        /// </summary>
        private double timeValue;
        /// <summary>
        /// 时间价值
        /// </summary>
        public double TimeValue
        {
            get
            {
                return timeValue;
            }
            internal set
            {
                timeValue = value;
                OnPropertyChanged("TimeValue");
            }
        }

        private double intrinsicValue;
        /// <summary>
        /// 内涵价值
        /// </summary>
        public double IntrinsicValue
        {
            get { return intrinsicValue; }
            internal set {
                intrinsicValue = value;
                OnPropertyChanged("IntrinsicValue");
            }
        }

        private SymbolBase basicStk;
        public SymbolBase BasicStk
        {
            get
            {
                // The lookup is lazy. If GetSymbol returns null, nothing is cached, so the next
                // access tries again.
                if (basicStk == null && !string.IsNullOrWhiteSpace(this.basicStkId))
                {
                    basicStk = QuotationCenter.QuotCenter.GetSymbol(this.basicStkId);
                    if (basicStk != null)
                    {
                        // Both events go to one handler, which ignores updates that do not include
                        // KnockPrice. Subscription happens only when the symbol is first cached,
                        // so handlers are not attached twice.
                        basicStk.Init += basicStk_Update;
                        basicStk.Update += basicStk_Update;
                    }
                }
                return basicStk;
            }
        }

        internal CNOSymbol(CNOMarket market, string code, string name)
			: base(market, code, name)
		{

		}
        
        public override double GetPreviousPrice()
        {
            // The previous settlement price is used as this contract's reference price.
            return PreSettlementPrice;
        }

		#region 私有函数

        internal override void UpdateSymbolType()
        {
            // Marks the symbol as an option and allows buy/sell orders on it.
            SymbolType = Cubic.Quotation.SymbolType.Option;
            IsCanOrderBS = true;
        }

		/// <summary>
		/// The subscription-push overload; the overload below copies the same four contract fields
		/// from a get-basic-info answer.
		/// </summary>
		protected override void UpdateStaticBasicInfo(Protocol.MKTSubscribeBasicInfoANS item)
		{
			base.UpdateStaticBasicInfo(item);
            OptionCPFlag = item.OptionCPFlag;
            ExecPrice = item.ExecPrice;
            BasicStkId = item.BasicStkId;
            OptionType = item.OptionType;
		}

        protected override void UpdateStaticBasicInfo(MKTGetBasicInfoANS.SymbolBasicInfo.SymbolBasicInfoItem item)
		{
			base.UpdateStaticBasicInfo(item);
            OptionCPFlag = item.OptionCPFlag;
            ExecPrice = item.ExecPrice;
            BasicStkId = item.BasicStkId;
            OptionType = item.OptionType;
		}

        protected override void UpdateDynamicBasicInfo(Protocol.MKTSubscribeBasicInfoANS item)
		{
			base.UpdateDynamicBasicInfo(item);
            // HV changes do not trigger a recompute here; the new value takes effect at the next
            // tick or underlying update.
            HV = item.HV;
		}

        protected override void UpdateDynamicBasicInfo(MKTGetBasicInfoANS.SymbolBasicInfo.SymbolBasicInfoItem item)
		{
			base.UpdateDynamicBasicInfo(item);
            HV = item.HV;
		}

        protected override void UpdateTick(Protocol.MKTSubscribeQuotationANS item)
        {
            // Every tick variant first updates the base price fields, then reprices, so the
            // derived values use the new last price.
            base.UpdateTick(item);
            UpdateLocalValue();
        }

        protected override void UpdateTick(MKTGetQuotationANS.SymbolQuotation.SymbolQuotationItem item)
        {
            base.UpdateTick(item);
            UpdateLocalValue();
        }

        protected override void UpdateTick(MKTGetSnapshotANS.SnapshotDetail.SnapshotDetailItem item)
        {
            base.UpdateTick(item);
            UpdateLocalValue();
        }

        protected override void ClearTick()
        {
            base.ClearTick();
            // Recomputing after a clear keeps the derived values consistent with the cleared price
            // fields.
            UpdateLocalValue();
        }

        void basicStk_Update(object sender, UpdateEventArgs e)
        {
            // Reprices only when the underlying's knock price is among the changed fields; other
            // field updates and a null field list are ignored.
            if (e.UpdateFields != null && e.UpdateFields.Contains(SymbolField.KnockPrice))
            {
                // Takes the base UpdateLock so this recompute, which is triggered from the
                // underlying's events, does not interleave with other code holding that lock.
                lock (base.UpdateLock)
                {
                    UpdateLocalValue();
                }
            }
        }

		#region 计算期权理论值

        private void UpdateLocalValue()
        {
            // Without an underlying or an AccountDate, the Greeks, TheoryPrice and IV are zeroed.
            // IntrinsicValue, TimeValue and TheoryDiffRate keep their previous values.
            if (BasicStk == null || !AccountDate.HasValue)
            {
                Delta = 0;
                Gama = 0;
                Rho = 0;
                Theta = 0;
                Vega = 0;
                TheoryPrice = 0;
                IV = 0;
                return;
            }

            // Passed to Calculate as the implied-volatility argument alongside the market cost.
            double impliedVol = 0;
            double basicPrice = BasicStk.GetLastPrice();
            double cost = GetLastPrice();
            // Any flag other than 'P' is priced as a call.
            StockCalc.OptionType cp = OptionCPFlag == 'P' ? StockCalc.OptionType.Put : StockCalc.OptionType.Call;

            DateTime todayDT = Market.TradeDay;
            // For example, with Enddays = 10 the expiry date passed to the calculation is 11 days
            // after the market's trade day.
            DateTime expDateDT = todayDT.AddDays(Enddays + 1); //+1天是算隔夜波动的时间

            // The risk-free rate comes from the quotation center's shared option settings.
            OptionPrice optionPrice = OptionPriceCalc.Calculate(HV, basicPrice, ExecPrice, todayDT, expDateDT, cp, QuotationCenter.QuotCenter.OptionSetting.RiskFreeRate, cost, impliedVol);

            Delta = optionPrice.Delta;
            Gama = optionPrice.Gamma;
            Rho = optionPrice.Rho;
            Theta = optionPrice.Theta;
            Vega = optionPrice.Vega;
            TheoryPrice = optionPrice.Price;
            IV = optionPrice.ImpliedVolatility;

            // Example: strike 2.5, underlying 2.7 and last price 0.25. For a call, the intrinsic
            // value is 0.2 and the time value is 0.05. For a put, 2.5 − 2.7 = −0.2 is clamped to
            // 0, so the time value is the full 0.25.
            double tempIntrinsicV = 0;
            if (cp == StockCalc.OptionType.Put)
            {
                tempIntrinsicV = ExecPrice - basicPrice;
            }
            else
            {
                tempIntrinsicV = basicPrice - ExecPrice;
            }
            IntrinsicValue = Math.Max(tempIntrinsicV, 0);
            TimeValue = cost - IntrinsicValue;
            // For example, a last price of 0.25 against a theoretical price of 0.23 gives 0.02.
            // This uses the TheoryPrice set above in the same call.
            TheoryDiffRate = cost - TheoryPrice;
        }

		#endregion

		#endregion
	}
}
