/*
 * Holds one trade detail row as display strings plus two up/down flags, raising PropertyChanged
 * for a property only when its value actually changes, so bound views refresh. SetDrawingDetail
 * fills the row from raw numbers and a symbol. It formats prices with the symbol's Decimal places,
 * scales volume by ConvertQty, and compares price and average price against the symbol's
 * ClosePrice. Setters compare before assigning, so writing an identical value raises no event.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// 成交明细
    /// </summary>
    public class DrawingDetail : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised through OnPropertyChanged with the name of the property that changed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        //时间
        private string _OccurTime;
        public string OccurTime
        {
            get
            {
                return _OccurTime;
            }
            set
            {
                if (_OccurTime != value)
                {
                    _OccurTime = value;
                    this.OnPropertyChanged("OccurTime");
                }
            }
        }

        //价格
        private string _Price;
        public string Price
        {
            get
            {
                return _Price;
            }
            set
            {
                if (_Price != value)
                {
                    _Price = value;
                    this.OnPropertyChanged("Price");
                }
            }
        }

        //成交量
        private string _Volume;
        public string Volume
        {
            get
            {
                return _Volume;
            }
            set
            {
                if (value != _Volume)
                {
                    _Volume = value;
                    this.OnPropertyChanged("Volume");
                }
            }
        }

        //成交额
        private string _Amount;
        public string Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                if (_Amount != value)
                {
                    _Amount = value;
                    this.OnPropertyChanged("Amount");
                }
            }
        }

        //涨跌值
        private string _Diff;
        public string Diff
        {
            get 
            {
                return _Diff;
            }
            set 
            {
                if (_Diff != value)
                {
                    _Diff = value;
                    this.OnPropertyChanged("Diff");
                }
            }
        }

        //涨幅 
        private string _DiffRate;
        public string DiffRate
        {
            get 
            {
                return _DiffRate;
            }
            set 
            {
                if (_DiffRate != value)
                {
                    _DiffRate = value;
                    OnPropertyChanged("DiffRate");
                }
            }
        }

        //均价
        private string _AveragePrice;
        public string AveragePrice
        {
            get {
                return _AveragePrice;
            }
            set { 
                if(_AveragePrice != value)
                {
                    _AveragePrice = value;
                    this.OnPropertyChanged("AveragePrice");
                }
            }
        }

        /// <summary>
        /// SetDrawingDetail sets this to 'U' when price is above ClosePrice, 'A' when equal and 'D'
        /// when below.
        /// </summary>
        private char _UDFlag;
        public char UDFlag
        {
            get { return _UDFlag; }
            set {
                if (_UDFlag != value)
                {
                    _UDFlag =value;
                    this.OnPropertyChanged("UDFlag");
                }
            }
        } 

        /// <summary>
        /// Same three-way flag as UDFlag, but computed from averagePrice against ClosePrice.
        /// </summary>
        private char _AvgUDFlag;
        public char AvgUDFlag
        {
            get { return _AvgUDFlag; }
            set { 
                if(_AvgUDFlag != value)
                {
                    _AvgUDFlag = value;
                    this.OnPropertyChanged("AvgUDFlag");
                }
            }
        }

        public void SetDrawingDetail(DateTime? occurTime,double price, double volumn, double amount, double averagePrice, Cubic.Quotation.SymbolBase symbol)
        {
            // With no symbol or no time, the seven text fields are blanked, but UDFlag and
            // AvgUDFlag keep whatever values they held before.
            if (symbol == null || !occurTime.HasValue)
            {
                OccurTime = string.Empty;
                Volume = string.Empty;
                AveragePrice = string.Empty;
                Diff = string.Empty;
                DiffRate = string.Empty;
                Price = string.Empty;
                Amount = string.Empty;
                return;
            }
            if (!occurTime.HasValue)
                OccurTime = string.Empty;
            else
                OccurTime = occurTime.Value.ToShortTimeString();
            // The format string is built from Decimal. For example, Decimal 2 and price 1234.5
            // give "1,234.50", with group separators from the current culture.
            Price = string.Format("{0:N" + symbol.Decimal + "}", price);
            // A ConvertQty of 0 takes this branch too, so the division below never divides by
            // zero.
            if (symbol.SymbolType == Cubic.Quotation.SymbolType.Future || symbol.ConvertQty == 0)//只有期货没有转换系数
            {
                Volume = volumn.ToString();
            }
            else
            {
                // N0 rounds to whole units. For example, volume 12345 with ConvertQty 100 gives
                // 123.45, shown as "123".
                Volume = string.Format("{0:N0}", volumn / symbol.ConvertQty);
            }
            if (symbol.SymbolType == Cubic.Quotation.SymbolType.Index)
            {
                // Index symbols show "-" instead of an average price.
                AveragePrice = string.Format("-");
            }
            else
            {
                // F formatting has no group separators. For example, 10.5 with Decimal 2 gives
                // "10.50".
                AveragePrice = averagePrice.ToString("F" + symbol.Decimal);
            }
            // Diff is the signed distance from ClosePrice, shown with the same decimals as Price.
            Diff = string.Format("{0:N" + symbol.Decimal + "}", price - symbol.ClosePrice);

            // A ClosePrice of zero would make the rate a division by zero, so a fixed "0%" is
            // shown instead.
            if (symbol.ClosePrice == 0)
            {
                DiffRate = "0%";
            }
            else
            {
                // P2 multiplies by 100. For example, price 10.5 against close 10 gives 0.05, shown
                // as 5.00 percent in the current culture's percent style.
                DiffRate = string.Format("{0:P2}", (price - symbol.ClosePrice) / symbol.ClosePrice);
            }
            if (price > symbol.ClosePrice)
            {
                UDFlag = 'U';
            }
            else if (price == symbol.ClosePrice)
            {
                UDFlag = 'A';
            }
            else
            {
                UDFlag = 'D';
            }
            if (averagePrice > symbol.ClosePrice)
            {
                AvgUDFlag = 'U';
            }
            else if (averagePrice == symbol.ClosePrice)
            {
                AvgUDFlag = 'A';
            }
            else
            {
                AvgUDFlag = 'D';
            }
            // Amount is the only field whose text comes from DrawingHelper.FormatAmount rather
            // than an inline format.
            Amount = DrawingHelper.FormatAmount(amount);
        }
        /// <summary>
        /// Every setter calls this only after its backing field has changed.
        /// </summary>
        private void OnPropertyChanged(String name)//定义参数为属性名的事件
        {  //判断事件是否已创建
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));//触发PropertyChanged事件
            }

        }
    }
}
