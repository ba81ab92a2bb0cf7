/*
 * Holds one tradable symbol together with an execution quantity and a weight, and reports each
 * property assignment through OnPropertyChanged. The internal constructor rejects a null symbol.
 * Clone builds a new item on the same symbol reference and copies the quantity and weight, so
 * changing the copy's numbers leaves the original untouched.
 */
using System;
using Cubic.Quotation;

namespace PairsTradingWindow.Entity
{
    /// <summary>
    /// 表示交易品种中的一项。
    /// </summary>
    public class SymbolGroupItem : NotifyObject
    {
        private SymbolBase _symbol;
        private long executeQty;
        private double weight;

        /// <summary>
        /// 获取或设置指定的交易品种。
        /// </summary>
        public SymbolBase Symbol
        {
            get
            {
                return _symbol;
            }
            set
            {
                // Assigning the same symbol again returns early with no notification, whereas
                // ExecuteQty and Weight below notify on every assignment, even an unchanged one.
                if (this._symbol == value)
                    return;

                this._symbol = value;
                this.OnPropertyChanged("Symbol");
            }
        }

        /// <summary>
        /// 获取或设置转换交易执行数量。
        /// </summary>
        public long ExecuteQty
        {
            get
            {
                return this.executeQty;
            }
            set
            {
                this.executeQty = value;
                this.OnPropertyChanged("ExecuteQty");
            }
        }

        /// <summary>
        /// 获取或设置权重。
        /// </summary>
        public double Weight
        {
            get
            {
                return this.weight;
            }
            set
            {
                this.weight = value;
                this.OnPropertyChanged("Weight");
            }
        }

        /// <summary>
        /// 初始化 SymbolGroupItem 类的新实例。
        /// </summary>
        internal SymbolGroupItem(SymbolBase symbol)
        {
            if (symbol == null)
                throw new ArgumentNullException("symbol");

            this.Symbol = symbol;
        }

        /// <summary>
        /// 克隆一个对象。
        /// </summary>
        internal SymbolGroupItem Clone()
        {
            // The initializer assignments run after the constructor, so the clone raises one
            // ExecuteQty and one Weight notification on top of the Symbol notification from the
            // constructor.
            return new SymbolGroupItem(this.Symbol)
            {
                ExecuteQty = this.ExecuteQty,
                Weight = this.Weight,
            };
        }
    }
}
