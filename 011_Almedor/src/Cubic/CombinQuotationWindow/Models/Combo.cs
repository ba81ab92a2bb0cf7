/*
 * Live model of one stored combo for the quotation window. The constructor requests quotes for the
 * combo's own symbol and its target index symbol and subscribes to their Init and Update events.
 * Whenever a knock price changes, calculateFitError recomputes FitError and FitErrorRate from the
 * two prices. Items holds ComboItem components that track their own symbols. Dispose removes the
 * subscriptions of this combo and of its items, and Clone builds a separately subscribed copy that
 * needs its own Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuadeRia.Common;
using Cubic.Connection;
using Cubic.Quotation;

namespace Cubic.CombinQuotationWindow.Models
{
    /// <summary>
    /// 表示数据库存储的一条组合数据
    /// </summary>
    public class Combo : NotifyObjectBase
    {
        private string code;

        /// <summary>
        /// 组合的唯一编码
        /// </summary>
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                OnPropertyChanged(() => Code);
            }
        }

        private string name;

        /// <summary>
        /// 组合名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Set only in the constructor and cleared by Dispose. DataService matches combos to store
        /// entries through this value.
        /// </summary>
        private SymbolBase symbol;

        /// <summary>
        /// 对应服务器的组合标的
        /// </summary>
        public SymbolBase Symbol
        {
            get { return symbol; }
            private set
            {
                symbol = value;
                OnPropertyChanged(() => Symbol);
            }
        }

        private SymbolBase targetIndexSymbol;

        /// <summary>
        /// 组合匹配的基准指数标的
        /// </summary>
        public SymbolBase TargetIndexSymbol
        {
            get { return targetIndexSymbol; }
            set
            {
                targetIndexSymbol = value;
                OnPropertyChanged(() => TargetIndexSymbol);
            }
        }

        private int _contractTimes;

        /// <summary>
        /// 合约份数
        /// </summary>
        public int ContractTimes
        {
            get { return _contractTimes; }
            set
            {
                _contractTimes = value;
                OnPropertyChanged(() => ContractTimes);
            }
        }

        private double indexYield;

        /// <summary>
        /// 指数收益率
        /// </summary>
        public double IndexYield
        {
            get { return indexYield; }
            private set 
            {
                indexYield = value;
                OnPropertyChanged(() => IndexYield);
            }
        }

        private double fitError;

        /// <summary>
        /// 实时拟合误差
        /// </summary>
        public double FitError
        {
            get { return fitError; }
            private set
            {
                fitError = value;
                OnPropertyChanged(() => FitError);
            }
        }

        private double fitErrorRate;

        /// <summary>
        /// 实时拟合误差率
        /// </summary>
        public double FitErrorRate
        {
            get { return fitErrorRate; }
            private set
            {
                fitErrorRate = value;
                OnPropertyChanged(() => FitErrorRate);
            }
        }

        /// <summary>
        /// Has no setter: the constructor creates the collection once, even for null input, and
        /// afterwards only its contents change.
        /// </summary>
        private ObservableCollection<ComboItem> items;

        /// <summary>
        /// 组合成分和成分份数
        /// </summary>
        public ObservableCollection<ComboItem> Items
        {
            get { return items; }
        }

        private bool comboFlag;

        /// <summary>
        /// 是否为选中套利的组合 (085 marks it)
        /// </summary>
        public bool ComboFlag
        {
            get { return comboFlag; }
            set
            {
                comboFlag = value;
                OnPropertyChanged(() => ComboFlag);
            }
        }

        /// <summary>
        /// 可套利的期货合约 (085)
        /// </summary>
        public ObservableCollection<SymbolBase> FutureItems { get; set; }

        /// <summary>
        /// 冲击成本, taken off the open yield (085)
        /// </summary>
        public double BImpact { get; set; }

        #region Construtors
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="targetIndexSymbol"></param>
        /// <param name="code"></param>
        /// <param name="name"></param>
        /// <param name="contractTimes"></param>
        /// <param name="items"></param>
        public Combo(SymbolBase symbol, SymbolBase targetIndexSymbol, string code, string name, int contractTimes, IEnumerable<ComboItem> items)
        {
            // The symbols are assigned before subscribing and before calculateFitError, which
            // reads them. Code, Name and ContractTimes are set afterwards.
            Symbol = symbol;
            TargetIndexSymbol = targetIndexSymbol;
            if (symbol != null)
            {
                // Requests a quote with the short timeout so KnockPrice can already be filled for
                // the first fit error calculation. Later prices arrive through Init and Update.
                symbol.GetQuotation(Timeout.Short);
                symbol.Init += symbol_Update;
                symbol.Update += symbol_Update;
            }
            if (targetIndexSymbol != null)
            {
                targetIndexSymbol.GetQuotation(Timeout.Short);
                targetIndexSymbol.Init += symbol_Update;
                targetIndexSymbol.Update += symbol_Update;
            }
            calculateFitError();

            Code = code;
            Name = name;
            ContractTimes = contractTimes;
            if (items != null)
            {
                this.items = new ObservableCollection<ComboItem>(items);
            }
            else
            {
                this.items = new ObservableCollection<ComboItem>();
            }
        }
        #endregion
        #region Events handing

        /// <summary>
        /// Both symbols feed this handler for Init and Update. Updates that do not include
        /// KnockPrice do not trigger a recalculation.
        /// </summary>
        void symbol_Update(object sender, UpdateEventArgs e)
        {
            if (e.UpdateFields.Contains(SymbolField.KnockPrice))
            {
                calculateFitError();
            }
        }
        #endregion

        #region Methos
        /// <summary>
        /// Leaves both values unchanged when either symbol is missing, and sets both to 0 when
        /// either knock price is 0. Otherwise FitError is the combo price minus the index price,
        /// and FitErrorRate divides that by the index price. Prices 1010 and 1000 give FitError 10
        /// and FitErrorRate 0.01.
        /// </summary>
        private void calculateFitError()
        {
            if (Symbol == null || TargetIndexSymbol == null)
            {
                return;
            }

            if (symbol.KnockPrice == 0 || targetIndexSymbol.KnockPrice == 0)
            {
                FitError = 0;
                FitErrorRate = 0;
                return;
            }

            FitError = symbol.KnockPrice - targetIndexSymbol.KnockPrice;
            if (targetIndexSymbol.KnockPrice != 0)
            {
                FitErrorRate = FitError / targetIndexSymbol.KnockPrice;
            }
            else
            {
                FitErrorRate = 0;
            }
        }
        #endregion

        /// <summary>
        /// 复制一个自身
        /// </summary>
        /// <returns></returns>
        public Combo Clone()
        {
            // Components are cloned one by one, skipping null entries, while the two symbols are
            // shared and subscribed again by the new Combo. Only constructor arguments carry over,
            // so ComboFlag, FutureItems and BImpact start at their defaults in the copy.
            List<ComboItem> itemsToClone = null;
            if (Items != null)
            {
                itemsToClone = new List<ComboItem>();
                // 复制Items
                foreach (var item in Items)
                {
                    if (item != null)
                    {
                        itemsToClone.Add(item.Clone());
                    }
                }
            }
            return new Combo(this.symbol, this.targetIndexSymbol, this.Code, this.Name, this.ContractTimes, itemsToClone);
        }

        /// <summary>
        /// 释放占用的资源
        /// </summary>
        public void Dispose()
        {
            // Handlers must be removed from the same symbol instances they were added to, so this
            // runs before Symbol and TargetIndexSymbol are set to null below. Those setters raise
            // change notifications.
            if (symbol != null)
            {
                symbol.Init -= symbol_Update;
                symbol.Update -= symbol_Update;
            }
            if (targetIndexSymbol != null)
            {
                targetIndexSymbol.Init -= symbol_Update;
                targetIndexSymbol.Update -= symbol_Update;
            }
            if (items != null)
            {
                foreach (var item in items)
                {
                    // Each component drops its own symbol subscription, but the items stay in the
                    // collection.
                    item.Dispose();
                }
            }

            Symbol = null;
            TargetIndexSymbol = null;
        }

    }
}
