/*
 * Holds one quick stock order shortcut as a bindable object: the key pair that triggers it, plus
 * the account, symbol, price, price type, side, quantity, call/put and open/close flags of the
 * order it stands for. Every setter stores its value and then raises PropertyChanged through
 * OnPropertyChanged, so a bound view refreshes. ShortCut is computed from the two keys, and
 * SFFlagVisiblity is computed from SFFlag. The setters of the values they depend on raise those
 * computed names as well. Setting SymbolID also looks up and assigns Symbol from the quotation
 * center when the current Symbol does not match.
 */
using System.ComponentModel;
using Cubic.Trade;
using Cubic.Quotation;

namespace Cubic.Business
{
    /// <summary>
    /// 股票快速报单快捷键
    /// </summary>
    public class ShortCutInfo : INotifyPropertyChanged
    {
        private bool isEditing;

        /// <summary>
        /// 是否正在设置下单快捷键
        /// </summary>
        public bool IsEditing
        {
            get
            {
                return this.isEditing;
            }
            set
            {
                this.isEditing = value;
                this.OnPropertyChanged("IsEditing");
            }
        }

        private AcctIDBase acctID;
        /// <summary>
        /// 客户代码
        /// </summary>
        public AcctIDBase AcctID
        {
            get
            {
                return this.acctID;
            }
            set
            {
                this.acctID = value;
                this.OnPropertyChanged("AcctID");
            }
        }

        private string shortCutKey1;
        /// <summary>
        /// 快捷键第1键
        /// </summary>
        public string ShortCutKey1
        {
            get
            {
                return this.shortCutKey1;
            }
            set
            {
                this.shortCutKey1 = value;
                this.OnPropertyChanged("ShortCutKey1");
                // ShortCut is computed from both keys and has no setter, so changing either key
                // must announce it here for bindings to show the new combined text.
                this.OnPropertyChanged("ShortCut");
            }
        }

        private string shortCutKey2;
        /// <summary>
        /// 快捷键第2键
        /// </summary>
        public string ShortCutKey2
        {
            get
            {
                return this.shortCutKey2;
            }
            set
            {
                this.shortCutKey2 = value;
                this.OnPropertyChanged("ShortCutKey2");
                // Same reason as in ShortCutKey1: the combined ShortCut text also depends on this
                // key.
                this.OnPropertyChanged("ShortCut");
            }
        }

        /// <summary>
        /// 快捷键内容
        /// </summary>
        public string ShortCut
        {
            // Joins the keys with " + "; for example keys "Ctrl" and "1" give "Ctrl + 1". A null
            // key is formatted as empty text, so with neither key set the result is " + ".
            get { return string.Format("{0} + {1}", this.ShortCutKey1, this.ShortCutKey2); }
        }

        private string symbolID;
        /// <summary>
        /// 标的代码
        /// </summary>
        public string SymbolID
        {
            get
            {
                return this.symbolID;
            }
            set
            {
                // The field is stored before the lookup so that the comparison below tests the new
                // code.
                this.symbolID = value;

                // The lookup is skipped when the current Symbol already has this ServerCode, so
                // setting the same code again keeps the existing Symbol object. Whatever GetSymbol
                // returns goes through the Symbol property, which raises "Symbol" before
                // "SymbolID" is raised below.
                if (this.Symbol == null || this.Symbol.ServerCode != this.symbolID)
                {
                    this.Symbol = QuotationCenter.QuotCenter.GetSymbol(this.symbolID);
                }

                this.OnPropertyChanged("SymbolID");
            }
        }

        private SymbolBase symbol;
        /// <summary>
        /// 标的
        /// </summary>
        public SymbolBase Symbol
        {
            get
            {
                return this.symbol;
            }
            set
            {
                this.symbol = value;
                this.OnPropertyChanged("Symbol");
            }
        }

        private double orderPrice;
        /// <summary>
        /// 委托价
        /// </summary>
        public double OrderPrice
        {
            get
            {
                return this.orderPrice;
            }
            set
            {
                this.orderPrice = value;
                this.OnPropertyChanged("OrderPrice");
            }
        }

        private char mktPrice;
        /// <summary>
        /// 委托价类型
        /// </summary>
        public char MktPrice
        {
            get
            {
                return this.mktPrice;
            }
            set
            {
                this.mktPrice = value;
                this.OnPropertyChanged("MktPrice");
            }
        }

        private char _BSFlag;
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char BSFlag
        {
            get
            {
                return this._BSFlag;
            }
            set
            {
                this._BSFlag = value;
                this.OnPropertyChanged("BSFlag");
            }
        }

        private long orderQty;
        /// <summary>
        /// 委托数量
        /// </summary>
        public long OrderQty
        {
            get
            {
                return this.orderQty;
            }
            set
            {
                this.orderQty = value;
                this.OnPropertyChanged("OrderQty");
            }
        }

        private char _SFFlag;
        /// <summary>
        /// 认购认沽
        /// </summary>
        public char SFFlag
        {
            get
            {
                return this._SFFlag;
            }
            set
            {
                this._SFFlag = value;
                this.OnPropertyChanged("SFFlag");
                // SFFlagVisiblity is derived from SFFlag and has no setter, so it is raised here
                // to make bindings re-read it.
                this.OnPropertyChanged("SFFlagVisiblity");
            }
        }

        private char _OCFlag;
        /// <summary>
        /// 开平仓
        /// </summary>
        public char OCFlag
        {
            get
            {
                return this._OCFlag;
            }
            set
            {
                this._OCFlag = value;
                this.OnPropertyChanged("OCFlag");
            }
        }
        /// <summary>
        /// 认购认沽是否显示 true-显示 false-不显示
        /// </summary>
        public bool SFFlagVisiblity
        {
            get 
            {
                // Only 'S' yields false; any other value, including the default '\0' of a field
                // never set, yields true.
                if (this.SFFlag.Equals('S'))
                    return false;
                else
                   return true;
            }
        }



        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string Name)
        {
            // With no subscriber the event field is null, so the check avoids invoking a null
            // delegate; handlers run synchronously on the calling thread.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        #endregion
    }
}
