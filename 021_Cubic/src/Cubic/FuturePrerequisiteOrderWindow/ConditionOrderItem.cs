/*
 * Models one conditional order row: the order fields (account, symbol, side, quantity, price,
 * flags), a source symbol, one optional ConditionBase-derived object per market criterion, and
 * display state. Refreash walks the criteria in a fixed order and, through SetConditions, appends
 * each checked one to two places. One is ExecStr, expression text over the variables sourceSymbol
 * and targetSymbol; the other is DisplayCondition, the lines shown to the user. Refreash then
 * strips the trailing relation from both and puts a header line naming the source symbol first.
 * Each instance gets a sequential ConditionCode from a static counter, and every setter raises
 * PropertyChanged.
 */
namespace Cubic.FuturePrerequisiteOrderWindow
{
    using Cubic.Account;
    using Cubic.Quotation;
    using Cubic.Trade;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public class ConditionOrderItem : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Num is shared by all instances; it starts at 0 and increases once per constructed item,
        /// so the first item gets ConditionCode 0, the second 1, and so on. Clones copy the code
        /// rather than taking a new one.
        /// </summary>
        private static int Num = 0;
        //Algorithm 约定变量名
        //源代码
        private static string Source = "sourceSymbol";
        //对比代码
        private static string Target = "targetSymbol";
        /// <summary>
        /// The code is assigned only in the constructor; the private setter keeps outside code from
        /// changing it.
        /// </summary>
        public int ConditionCode { get; private set; }
        /// <summary>
        /// 构造方法
        /// </summary>
        public ConditionOrderItem()
        {
            // The collection is created here, so Refreash normally clears it in place and bound
            // views keep the same instance.
            DisplayCondition = new ObservableCollection<string>();
            ConditionCode = Num++;
        }
        #region 属性

        /// <summary>
        /// 正在编辑
        /// </summary>
        private bool isEditing = false;
        public bool IsEditing
        {
            get { return isEditing; }
            set
            {
                isEditing = value;
                OnPropertyChanged("IsEditing");
            }
        }

        /// <summary>
        /// 资金账号
        /// </summary>
        private AcctIDBase _AcctID = null;
        public AcctIDBase AcctID
        {
            get { return _AcctID; }
            set
            {
                _AcctID = value;
                OnPropertyChanged("AcctID");
            }
        }
        /// <summary>
        /// 交易合约
        /// </summary>
        private SymbolBase _OrderSymbol = null;
        public SymbolBase OrderSymbol
        {
            get { return _OrderSymbol; }
            set
            {
                _OrderSymbol = value;
                OnPropertyChanged("OrderSymbol");
            }
        }

        /// <summary>
        /// 买卖标志
        /// </summary>
        private char _BSType;
        public char BSType
        {
            get { return _BSType; }
            set
            {
                _BSType = value;
                OnPropertyChanged("BSType");
            }
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        private long _OrderQty;
        public long OrderQty
        {
            get { return _OrderQty; }
            set
            {
                _OrderQty = value;
                OnPropertyChanged("OrderQty");
            }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        private double _OrderPrice;
        public double OrderPrice
        {
            get { return _OrderPrice; }
            set
            {
                _OrderPrice = value;
                OnPropertyChanged("OrderPrice");
            }
        }

        /// <summary>
        /// 市价类型
        /// </summary>
        private char _MktPrice;
        public char MktPrice
        {
            get { return _MktPrice; }
            set
            {
                _MktPrice = value;
                OnPropertyChanged("MktPrice");
            }
        }

        /// <summary>
        /// 开平标志
        /// </summary>
        private char _OCFlag;
        public char OCFlag
        {
            get { return _OCFlag; }
            set
            {
                _OCFlag = value;
                OnPropertyChanged("OCFlag");
            }
        }

        /// <summary>
        /// 源代码
        /// </summary>
        private SymbolBase _SourceSymbol = null;
        public SymbolBase SourceSymbol
        {
            get { return _SourceSymbol; }
            set
            {
                _SourceSymbol = value;
                OnPropertyChanged("SourceSymbol");
            }
        }
        /// <summary>
        /// 最新价
        /// </summary>
        private CKnockPrice _KnockPrice = null;
        /// <summary>
        /// Each market criterion stays null until assigned; Refreash skips criteria that are null
        /// or unchecked.
        /// </summary>
        public CKnockPrice KnockPrice
        {
            get { return _KnockPrice; }
            set
            {
                _KnockPrice = value;
                OnPropertyChanged("KnockPrice");
            }
        }
        /// <summary>
        /// 涨跌
        /// </summary>
        private CDiff _Diff = null;
        public CDiff Diff
        {
            get { return _Diff; }
            set
            {
                _Diff = value;
                OnPropertyChanged("Diff");
            }
        }
        /// <summary>
        /// 涨跌幅
        /// </summary>
        private CDiffRate _DiffRate = null;
        public CDiffRate DiffRate
        {
            get { return _DiffRate; }
            set
            {
                _DiffRate = value;
                OnPropertyChanged("DiffRate");
            }
        }
        /// <summary>
        /// 卖价
        /// </summary>
        private CSellPrice _SellPrice = null;
        public CSellPrice SellPrice
        {
            get { return _SellPrice; }
            set
            {
                _SellPrice = value;
                OnPropertyChanged("SellPrice");
            }
        }
        /// <summary>
        /// 买价
        /// </summary>
        private CBuyPrice _BuyPrice = null;
        public CBuyPrice BuyPrice
        {
            get { return _BuyPrice; }
            set
            {
                _BuyPrice = value;
                OnPropertyChanged("BuyPrice");
            }
        }
        /// <summary>
        /// 总成交
        /// </summary>
        private CTotalKnockQty _TotalKnockQty = null;
        public CTotalKnockQty TotalKnockQty
        {
            get { return _TotalKnockQty; }
            set
            {
                _TotalKnockQty = value;
                OnPropertyChanged("TotalKnockQty");
            }
        }

        /// <summary>
        /// 比较的代码
        /// </summary>
        private SymbolBase _CompareSymbol = null;
        public SymbolBase CompareSymbol
        {
            get { return _CompareSymbol; }
            set
            {
                _CompareSymbol = value;
                OnPropertyChanged("CompareSymbol");
            }
        }
        /// <summary>
        /// 价格差
        /// </summary>
        private CSpread _Spread = null;
        public CSpread Spread
        {
            get { return _Spread; }
            set
            {
                _Spread = value;
                OnPropertyChanged("Spread");
            }
        }
        /// <summary>
        /// 时间
        /// </summary>
        private CTime _Time = null;
        public CTime Time
        {
            get { return _Time; }
            set
            {
                _Time = value;
                OnPropertyChanged("Time");
            }
        }

        /// <summary>
        /// 投机套保
        /// </summary>
        private F_HedgeFlag _HedgeFlag;
        public F_HedgeFlag HedgeFlag
        {
            get { return _HedgeFlag; }
            set
            {
                _HedgeFlag = value;
                OnPropertyChanged("HedgeFlag");
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        private bool isChecked = false;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }
        /// <summary>
        /// 显示的条件
        /// </summary>
        private ObservableCollection<string> _DisplayCondition;
        public ObservableCollection<string> DisplayCondition
        {
            get { return _DisplayCondition; }
            // Replacing the collection raises DisplayCondition. Changes inside the collection
            // notify through the collection itself instead.
            set
            {
                _DisplayCondition = value;
                OnPropertyChanged("DisplayCondition");
            }
        }

        /// <summary>
        /// 条件异常情况
        /// </summary>
        private bool _Warning;
        public bool Warning
        {
            get { return _Warning; }
            set
            {
                _Warning = value;
                OnPropertyChanged("Warning");
            }
        }
        #endregion

        #region INotifyPropertyChanged 成员
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region ICloneable 成员
        public object Clone()
        {
            // Shallow copy: the clone shares DisplayCondition, the condition objects, the symbols
            // and the PropertyChanged subscribers with this item. Refreshing either item therefore
            // rewrites the displayed lines of both.
            return this.MemberwiseClone() as ConditionOrderItem;
        }
        #endregion

        /// <summary>
        /// 预埋单执行条件拼接字符串
        /// </summary>
        public string ExecStr { get; set; }

        /// <summary>
        /// 刷新所需要的条件
        /// </summary>
        public void Refreash()
        {
            // The collection is recreated only if it was set to null; otherwise it is cleared in
            // place so bindings stay attached.
            if (DisplayCondition == null)
            {
                DisplayCondition = new ObservableCollection<string>();
            }
            else
            {
                DisplayCondition.Clear();
            }
            // ExecStr is rebuilt from empty on every call, so it reflects only the criteria that
            // are checked now.
            ExecStr = "";
            ConditionBase condition = null;
            
            #region 最新价
            // The order of these calls fixes the order of terms in ExecStr and lines in
            // DisplayCondition: KnockPrice, Diff, DiffRate, SellPrice, BuyPrice, TotalKnockQty,
            // Spread, Time. KnockPrice, SellPrice, BuyPrice and Time all go through the Default
            // branch.
            condition = this.KnockPrice;
            SetConditions(condition, ConditionType.Default);
            #endregion

            #region 涨跌
            condition = this.Diff;
            SetConditions(condition, ConditionType.Diff);
            #endregion

            #region 涨跌幅
            condition = this.DiffRate;
            SetConditions(condition, ConditionType.DiffRate);
            #endregion

            #region 卖价
            condition = this.SellPrice;
            SetConditions(condition, ConditionType.Default);
            #endregion

            #region 买价
            condition = this.BuyPrice;
            SetConditions(condition, ConditionType.Default);
            #endregion

            #region 总成交
            condition = this.TotalKnockQty;
            SetConditions(condition, ConditionType.TotalKnockQty);
            #endregion

            #region 价格差
            condition = this.Spread;
            SetConditions(condition, ConditionType.Compare);
            #endregion

            #region 时间
            condition = this.Time;
            SetConditions(condition,ConditionType.Default);
            #endregion
            
            // With no checked criterion, both ExecStr and DisplayCondition stay empty and no
            // header line is added.
            if (DisplayCondition.Count > 0)   //List中是否有数据
            {
                int endIndex = DisplayCondition.Count - 1;
                // Every display line ends with its relation's Name, so the relation word on the
                // last line is removed to leave a finished sentence.
                if (DisplayCondition[endIndex].Trim().EndsWith(ModeFactory._And.Name))   //是否以Name结尾
                    DisplayCondition[endIndex] = DisplayCondition[endIndex].Replace(ModeFactory._And.Name, "").Trim();
                else if (DisplayCondition[endIndex].Trim().EndsWith(ModeFactory._Or.Name))
                    DisplayCondition[endIndex] = DisplayCondition[endIndex].Replace(ModeFactory._Or.Name, "").Trim();

                // The header is inserted after the trim, so it is never treated as the last
                // condition. SourceSymbol must be non-null whenever any criterion is checked.
                // ExecStr is then cut at the last occurrence of the relation's Code, which also
                // drops the space after it. For example, if _And.Code were "&&", "(A) && (B) && "
                // would become "(A) && (B) ".
                DisplayCondition.Insert(0, string.Format("[{0} {1}]", SourceSymbol.Code, SourceSymbol.Name));
                //去掉条件中的And或者Or
                if (ExecStr.Trim().EndsWith(ModeFactory._And.Code))
                    ExecStr = ExecStr.Substring(0, ExecStr.LastIndexOf(ModeFactory._And.Code));
                else if (ExecStr.Trim().EndsWith(ModeFactory._Or.Code))
                    ExecStr = ExecStr.Substring(0, ExecStr.LastIndexOf(ModeFactory._Or.Code));
            }
        }
        /// <summary>
        /// Appends one checked criterion to ExecStr and DisplayCondition, with type choosing the
        /// expression shape. Each ExecStr term normally ends with the relation's Code and each
        /// display line with its Name, which is what Refreash trims from the last entry. Null or
        /// unchecked criteria add nothing.
        /// </summary>
        private void SetConditions(ConditionBase conditionItem, ConditionType type = ConditionType.Default)
        {
            if (conditionItem == null || !conditionItem.IsChecked)
                return;
            if (type == ConditionType.Default)
            {
                // Time is passed as Default, so it is recognized here by its runtime type rather
                // than by the type argument.
                if (conditionItem is CTime)
                {
                    // Content may be a DateTime or any text DateTime.Parse accepts. A parse
                    // failure throws out of Refreash.
                    DateTime now = conditionItem.Content is DateTime ? (DateTime)conditionItem.Content : DateTime.Parse(conditionItem.Content.ToString());
                    // The time is written out as a constructor call. A content of 9:30:00 gives
                    // "new DateTime(y,m,d,9,30,0)", which is placed between "DateTimeHelper.Now"
                    // plus Option.Code and the relation's Code.
                    string tempStr = string.Format("new DateTime({0},{1},{2},{3},{4},{5})",
                        now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
                    ExecStr += string.Format("{0}{1}{2}{3} ",
                        "DateTimeHelper.Now", conditionItem.Option.Code, tempStr, conditionItem.Relation.Code);
                    // Content is overwritten with a time-only string. A later Refreash parses that
                    // string, and DateTime.Parse supplies the current date for it.
                    conditionItem.Content = now.ToLongTimeString();
                }
                else
                {
                    // The term requires volume and a positive value for the field named by Code
                    // before comparing. For example, if Code were "BuyPrice", Option.Code ">=",
                    // Content 3500 and Relation.Code "&&", the term would be
                    // "(sourceSymbol.TotalKnockQty > 0 && sourceSymbol.BuyPrice.GreatThen(0) &&
                    // sourceSymbol.BuyPrice>=3500) && ".
                    ExecStr += string.Format("({0}.TotalKnockQty > 0 && {0}.{1}.GreatThen(0) && {0}.{1}{2}{3}) {4} ",
                        Source, conditionItem.Code, conditionItem.Option.Code, conditionItem.Content, conditionItem.Relation.Code);
                }
                // The display line shows the comparison as its Code but the relation as its Name.
                DisplayCondition.Add(string.Format("{0} {1} {2} {3}",
                    conditionItem.Name, conditionItem.Option.Code, conditionItem.Content, conditionItem.Relation.Name));
            }
            else if (type == ConditionType.TotalKnockQty)
            {
                // This has the same shape as the price form but without the GreatThen(0) guard, so
                // zero or negative field values can still satisfy the comparison.
                ExecStr += string.Format("({0}.TotalKnockQty > 0 && {0}.{1}{2}{3}) {4} ",
                    Source, conditionItem.Code, conditionItem.Option.Code, conditionItem.Content, conditionItem.Relation.Code);
                DisplayCondition.Add(string.Format("{0} {1} {2} {3}",
                    conditionItem.Name, conditionItem.Option.Code, conditionItem.Content, conditionItem.Relation.Name));
            }
            else if (type == ConditionType.Diff)
            {
                // Produces the same term shape as the TotalKnockQty branch.
                ExecStr += string.Format("({0}.TotalKnockQty > 0 && {0}.{1}{2}{3}) {4} ",
                       Source, conditionItem.Code, conditionItem.Option.Code, conditionItem.Content, conditionItem.Relation.Code);
                DisplayCondition.Add(string.Format("{0} {1} {2} {3}",
                    conditionItem.Name, conditionItem.Option.Code, conditionItem.Content, conditionItem.Relation.Name));
            }
            else if (type == ConditionType.DiffRate)
            {
                // Content is entered as a percentage and divided by 100 for the expression. For
                // example, Content "5" becomes 0.05 in ExecStr, while the display line shows "5%".
                double dResult = 0;
                if (double.TryParse(conditionItem.Content.ToString(), out dResult))
                    ExecStr += string.Format("({0}.TotalKnockQty > 0 && {0}.{1}{2}{3}) {4} ",
                       Source, conditionItem.Code, conditionItem.Option.Code, dResult / 100, conditionItem.Relation.Code);
                DisplayCondition.Add(string.Format("{0} {1} {2}% {3} ",
                    conditionItem.Name, conditionItem.Option.Code, conditionItem.Content, conditionItem.Relation.Name));
            }
            else if (type == ConditionType.Compare)
            {
                // Compares the KnockPrice of sourceSymbol minus that of targetSymbol against
                // Content, and requires volume on both symbols. With Option.Code ">=" and Content
                // 10, the inner test is "sourceSymbol.KnockPrice - targetSymbol.KnockPrice>=10".
                ExecStr += string.Format("({0}.TotalKnockQty > 0 && {2}.TotalKnockQty > 0 && ({0}.{1} - {2}.{1}{3}{4})) {5}",
                    Source, "KnockPrice", Target, conditionItem.Option.Code, conditionItem.Content, conditionItem.Relation.Code);
                // CompareSymbol must be set, since its Code ends this display line in place of the
                // relation's Name.
                DisplayCondition.Add(string.Format("{0} {1} {2} 对比代码:{3}",
                    conditionItem.Name, conditionItem.Option.Code, conditionItem.Content, this.CompareSymbol.Code));
            }
        }
    }
}
