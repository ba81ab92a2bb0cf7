using Cubic.Account;
using Cubic.Wizard;
using QuadeRia.Common;
using StockCalc;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
	/// <summary>
	/// 定義option strategy的基底class
	/// </summary>
	public abstract class BasicStrategyBase : INotifyPropertyChanged
	{

		/// <summary>
		/// 損益兩平點
		/// </summary>
		private string _BEP;
		/// <summary>
		/// 最大獲利
		/// </summary>
		private string maxProfit;
		/// <summary>
		/// 最大虧損
		/// </summary>
		private string maxRisk;
		/// <summary>
		/// 投資成本
		/// </summary>
		private string investmentCost;
		/// <summary>
		/// 保證金
		/// </summary>
		private string margin;
		/// <summary>
		/// 是否可以下單
		/// </summary>
		private bool isCanOrder;

		/// <summary>
		/// 損益兩平點
		/// </summary>
		public string BEP
		{
			get { return _BEP; }
			protected set
			{
				_BEP = value;
				OnPropertyChanged("BEP");
			}
		}

		/// <summary>
		/// 最大獲利
		/// </summary>
		public string MaxProfit
		{
			get { return maxProfit; }
			protected set
			{
				maxProfit = value;
				OnPropertyChanged("MaxProfit");
			}
		}

		/// <summary>
		/// 最大虧損
		/// </summary>
		public string MaxRisk
		{
			get { return maxRisk; }
			protected set
			{
				maxRisk = value;
				OnPropertyChanged("MaxRisk");
			}
		}

		/// <summary>
		/// 投資成本
		/// </summary>
		public string InvestmentCost
		{
			get { return investmentCost; }
			protected set
			{
				investmentCost = value;
				OnPropertyChanged("InvestmentCost");
			}
		}

		/// <summary>
		/// 保證金
		/// </summary>
		public string Margin
		{
			get { return margin; }
			protected set
			{
				margin = value;
				OnPropertyChanged("Margin");
			}
		}

		/// <summary>
		/// 是否可以下單
		/// </summary>
		public bool IsCanOrder
		{
			get { return isCanOrder; }
			protected set
			{
				isCanOrder = value;
				OnPropertyChanged("IsCanOrder");
			}
		}

		/// <summary>
		/// 策略類的選擇權商品下單項目列表
		/// </summary>
		public List<StrategyItem> StrategyItems { get; protected set; }

		/// <summary>
		/// 帳號
		/// </summary>
		protected AccountInfo Account { get; private set; }

		/// <summary>
		/// 下單
		/// </summary>
		/// <param name="wb"></param>
		internal abstract void Order(WindowBase wb = null);

		protected BasicStrategyBase()
		{
		}

		/// <summary>
		/// 獲取選擇權履約損益 
		/// </summary>
		/// <param name="price">股價</param>
		/// <returns>選擇權履約損益 </returns>
		internal string GetExercisePnl(double price)
		{
			return ValueFormat(GetExercisePnlValue(price), 0);
		}

		/// <summary>
		/// 獲取選擇權履約損益 
		/// </summary>
		/// <param name="price">股價</param>
		/// <returns>選擇權履約損益 </returns>
		private ExDouble GetExercisePnlValue(double price)
		{
			ExDouble exercisePnl = 0;

			foreach (var si in StrategyItems)
			{
				// Legs without an underlying stock add nothing to the sum, so a strategy with no
				// usable legs yields 0.
				if (si.OptionSymbol.BasicStk == null)
				{
					continue;
				}

				// Each leg counts as one contract at its current last price. Buy or call applies
				// only for 'B' or 'C'; any other flag is treated as sell or put.
				exercisePnl += OptionPriceCalc.GetExercisePnl(
					price,
					si.OptionSymbol.ExecPrice,
					si.OptionSymbol.GetLastPrice(),
					si.BSType == 'B' ? BSType.Buy : BSType.Sell,
					si.OptionSymbol.OptionCPFlag == 'C' ? OptionType.Call : OptionType.Put,
					1,
					si.OptionSymbol.ContractTimes);
			}

			return exercisePnl;
		}

		/// <summary>
		/// 是否有獲利
		/// </summary>
		/// <param name="price">股價</param>
		/// <returns>有獲利-true, 虧損-false </returns>
		internal bool IsAnyProfit(double price)
		{
			// The comparison is strict, so a result of exactly 0 (break-even) counts as no profit.
			return GetExercisePnlValue(price) > 0d;
		}

		/// <summary>
		/// 計算
		/// </summary>
		internal virtual void Calculate()
		{
			foreach (var si in StrategyItems)
			{
				si.NewPrice = si.OptionSymbol.GetLastPrice();
			}
		}

		/// <summary>
		/// 設定帳號
		/// </summary>
		/// <param name="account"></param>
		internal void SetAccount(AccountInfo account)
		{
			if (account != null)
			{
				// 帳號與商品的市場不符
				var exchid = StrategyItems.Select(x => x.OptionSymbol.ExchID);
				// A non-null account is accepted only if one of its registrations shares an
				// exchange with at least one leg. Otherwise the call returns early, so Account,
				// IsCanOrder and the figures stay as they were. With no legs, every non-null
				// account is rejected.
				if (!account.RegList.Any(x => exchid.Contains(x.ExchID)))
				{
					return;
				}
			}

			this.Account = account;
			// A null account is always accepted and turns ordering off.
			IsCanOrder = this.Account != null;
			// 為了顯示帳號所屬登錄的資訊
			Calculate();
		}

		#region format number

		/// <summary>
		/// 數字格式化
		/// </summary>
		/// <param name="symbol">商品</param>
		/// <param name="value">值</param>
		/// <returns>格式化後的字串</returns>
		protected string ValueFormat(Quotation.SymbolBase symbol, double value)
		{
			int dec = 0;
			if (symbol != null)
			{
				dec = symbol.Decimal;
			}

			// Decimals come from the symbol, or 0 without one. For example, 2 decimals turn 1234.5
			// into "1,234.50".
			return string.Format("{0:N" + dec + "}", value);
		}

		/// <summary>
		/// 數字格式化
		/// </summary>
		/// <param name="value">值</param>
		/// <param name="qty">小數位數 </param>
		/// <returns>格式化後的字串</returns>
		protected string ValueFormat(double value, int qty = 1)
		{
			return string.Format("{0:N" + qty + "}", value);
		}

		#endregion

		#region property changed

		/// <summary>
		/// 屬性改變時,呼叫方法
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyname)
		{
			// The handler is copied first so that an unsubscribe between the null check and the
			// call cannot raise a null reference.
			var pc = PropertyChanged;

			if (pc != null)
			{
				pc(this, new PropertyChangedEventArgs(propertyname));
			}
		}

		#endregion
	}
}
