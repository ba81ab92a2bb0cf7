/*
 * One component of a combo: a symbol, an execution quantity, a weight and a status character. Each
 * instance subscribes to its symbol's Init and Update events. When the knock price moves, it
 * raises a change notification for ExecuteAmount so bound views recompute it. SetValue moves the
 * subscription to another symbol, and Dispose removes it.
 */
using System;
using System.Linq;
using QuadeRia.Common;
using Cubic.Quotation;

namespace Cubic.CombinQuotationWindow.Models
{
    public class ComboItem : NotifyObjectBase
    {
        public static string ExecuteAmountPropertyName = "ExecuteAmount";

        private SymbolBase symbol;

        /// <summary>
        /// 对应的标的
        /// </summary>
        public SymbolBase Symbol
        {
            get { return symbol; }
            private set
            {
                symbol = value;
                OnPropertyChanged(() => Symbol);
                OnPropertyChanged(() => ExecuteAmount);
            }
        }

        private long executeQty;

        /// <summary>
        /// 执行份数
        /// </summary>
        public long ExecuteQty
        {
            get { return executeQty; }
            set
            {
                executeQty = value;
                OnPropertyChanged(() => ExecuteQty);
                OnPropertyChanged(() => ExecuteAmount);
            }
        }

        /// <summary>
        /// 执行金额
        /// </summary>
        public double ExecuteAmount
        {
            // Uses KnockPrice when it is non-zero and falls back to ClosePrice otherwise. Knock
            // price 12.5 with quantity 200 gives 2500, while knock price 0 with close price 12
            // gives 2400. A missing symbol, as after Dispose, gives 0.
            get
            {
                if (Symbol == null)
                {
                    return 0;
                }
                else if (Symbol.KnockPrice != 0)
                {
                    return Symbol.KnockPrice * ExecuteQty;
                }
                else
                {
                    return Symbol.ClosePrice * ExecuteQty;
                }
            }
        }

        private double weight;

        /// <summary>
        /// 权重
        /// </summary>
        public double Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                OnPropertyChanged(() => Weight);
            }
        }

        private char status;

        /// <summary>
        /// 状态。X为剔除
        /// </summary>
        public char Status
        {
            get { return status; }
            set
            {
                status = value;
                OnPropertyChanged(() => Status);
            }
        }

        #region Constructors

        /// <summary>
        /// The symbol must be non-null, since the constructor subscribes to its events. Setting
        /// Symbol and ExecuteQty also raises ExecuteAmount notifications.
        /// </summary>
        public ComboItem(SymbolBase symbol, long executeQty, double weight = 0.0)
        {
            Symbol = symbol;
            ExecuteQty = executeQty;
            Weight = weight;
            // 订阅行情
            symbol.Init += symbol_Update;
            symbol.Update += symbol_Update;
        }

        void symbol_Update(object sender, UpdateEventArgs e)
        {
            if (e.UpdateFields.Contains(SymbolField.KnockPrice))
            {
                OnPropertyChanged(() => ExecuteAmount);
            }
        }
        #endregion
        #region Methods
        public ComboItem Clone()
        {
            // The copy shares the symbol but subscribes to it on its own, so it needs its own
            // Dispose.
            return new ComboItem(Symbol, ExecuteQty)
            {
                Status = Status,
                Weight = Weight
            };
        }

        /// <summary>
        /// 设置Symbol和ExecuteQty
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="executeQty"></param>
        public void SetValue(SymbolBase symbol, long executeQty)
        {
            // 解绑旧的交易品种
            Symbol.Init -= symbol_Update;
            // Unhooking goes through the current Symbol, so it must run before Symbol is replaced
            // below. Both the current and the new symbol must be non-null here.
            Symbol.Update -= symbol_Update;

            Symbol = symbol;
            ExecuteQty = executeQty;

            // 绑定新的交易品种
            symbol.Init += symbol_Update;
            symbol.Update += symbol_Update;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            if (symbol != null)
            {
                symbol.Init -= symbol_Update;
                symbol.Update -= symbol_Update;
            }
            // The field is cleared directly, so no Symbol or ExecuteAmount notification is raised.
            symbol = null;
        }
        #endregion
    }
}
