/*
 * Loads and shows a per-day table for one option symbol: close price, price change, turnover,
 * volume, open interest, the day's change in open interest and how that change differs from the
 * previous day's. When the window is first activated it picks the symbol from Parameters or a
 * global default. The constructor attaches a handler to SymbolIDChanged that calls RequestData
 * once the symbol is known to the quotation center, and SearchCommand calls RequestData directly.
 * RequestData sends one K-data request for the BeginDate to EndDate range and builds each KData
 * row from the previous day's values. It then assigns the rows, newest first, to DataSource for
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Cubic.Wizard;
using Cubic.Quotation;
using Cubic.Connection;
using Protocol;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using QUABETRO;

namespace Cubic.OptionQuotationWindow
{
    /// <summary>
    /// OptionExchPosition.xaml 的交互逻辑
    /// </summary>
    public class OptionExchPosition:WindowBase
    {
        #region DependencyProperty

        #region SymbolID
        /// <summary>
        /// Id of 合约
        /// </summary>
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        /// <summary>
        /// Registered to bind two-way by default and to be journaled, with the shared
        /// DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string),
            typeof(OptionExchPosition), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        #endregion

        #region BeginDate
        /// <summary>
        /// 开始日期
        /// </summary>
        private DateTime? beginDate = DateTimeHelper.Now.AddDays(-20);
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? BeginDate
        {
            // A plain field, not a dependency property, that defaults to 20 days before
            // DateTimeHelper.Now at construction; the setter only stores the value and raises a
            // notification, so a new date takes effect on the next RequestData call.
            get { return this.beginDate; }
            set
            {
                this.beginDate = value;
                OnPropertyChanged("BeginDate");
            }
        }
        #endregion

        #region EndDate

        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime? endDate = DateTimeHelper.Now;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate
        {
            // Defaults to the construction time; a null value is replaced by DateTime.Now when the
            // request is built.
            get { return this.endDate; }
            set
            {
                this.endDate = value;
                OnPropertyChanged("EndDate");
            }
        }
        #endregion

        #endregion

        #region routed events

        #region protected

        /// <summary>
        /// 首次激活
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // A blank or whitespace Parameters string falls back to
            // GlobalContext.DefaultOptionCode.
            SymbolID = string.IsNullOrWhiteSpace(Parameters) ? GlobalContext.DefaultOptionCode : Parameters;
        }

        #endregion
        #region event definit
        /// <summary>
        /// 属性改变
        /// </summary>
        public event PropertyChangedHandler SymbolIDChanged;
        #endregion

        #region event handle

        /// <summary>
        /// 属性改变
        /// </summary>
        void OptionExchPosition_SymbolIDChanged()
        {
            // Ignores blank IDs and symbols the quotation center cannot resolve; RequestData
            // repeats the same checks because SearchCommand reaches it without this handler.
            if (!string.IsNullOrWhiteSpace(SymbolID))
            {
                SymbolBase symb=QuotationCenter.QuotCenter.GetSymbol(SymbolID);
                if(symb!=null)
                {
                    RequestData();
                }
            }
        }

        #endregion
        #endregion

        #region methods
        /// <summary>
        /// 请求数据
        /// </summary>
        void RequestData()
        {
            if(string.IsNullOrWhiteSpace(SymbolID))
            {
                return;
            }
            SymbolBase symb=QuotationCenter.QuotCenter.GetSymbol(SymbolID);
            if(symb==null)
            {
                return;
            }
            // The list starts empty and is assigned to DataSource even when the answer has no
            // bars, so an empty result clears the table.
            List<KData> list = new List<KData>();
            MKTGetKDataREQ req = new MKTGetKDataREQ();
            req.StkID = SymbolID;
            /*宽松日期，取到前两天的数据，用以计算*/
            DateTime begin=BeginDate==null?DateTime.MinValue:BeginDate.Value.Date.AddDays(-2);
            // Begin is two days before BeginDate's date, so the first shown day has earlier bars
            // to diff against; for example, BeginDate on the 10th requests from the 8th. A null
            // BeginDate becomes DateTime.MinValue.
            req.BeginDate = DateTimeHelper.DateToInt(begin);
            DateTime end = EndDate == null ? DateTime.Now : EndDate.Value;
            req.EndDate = DateTimeHelper.DateToInt(end);
            req.QuotationSource = symb.Market.Code;

            req.ActionFlag = (char)2;/*INT 常规为‘0’ 盘后为‘1’ 大宗为‘2’*/
            req.IntParam = 1; /* 不查询今日数据 */
            // The answer is returned directly by the call and read at once below.
            MKTGetKDataANS ans= ConnectionHelper.Request<MKTGetKDataANS>(ConnectionCenter.ConnCenter, symb.Market.ConnectionService, req);
            if (ans.KDataDetail2Group != null && ans.KDataDetail2Group.Count() > 0)
            {
                /* 若请求的开始日期有数据，则取第二条，否则取第一条 */
                int i = 2;
                // These carry the previous day into each row: lastLastPosit is its open interest,
                // lastPosit is its change in open interest and lastPrice is its close. The
                // branches below seed them according to where the first returned bar falls
                // relative to begin.
                long lastPosit=0,lastLastPosit=0;
                double lastPrice = 0;
                /* 判断请求的开始日期是否有数据 */
                DateTime firTime = DateTimeHelper.ToDate((int)ans.KDataDetail2Group.Items[0].KnockTime.Value);
                // The first bar is on begin and a second bar exists, so bars 0 and 1 only seed the
                // state and rows start at index 2. Example: bars on the 8th (OI 100) and 9th (OI
                // 120, close 5.0) seed lastLastPosit 120, lastPosit 20 and lastPrice 5.0; a 10th
                // with OI 150 then gives PositDiff 30 and PositDiffDiff 10.
                if (firTime == begin && ans.KDataDetail2Group.Count() > 1)/*有*/
                {
                    i = 2;/*从第二条开始*/
                    lastLastPosit = (long)ans.KDataDetail2Group.Items[1].OpenPosition;/* 取（请求日期下一个交易日的）持仓作为上一个日期的持仓 */
                    lastPosit = (long)ans.KDataDetail2Group.Items[1].OpenPosition - (long)ans.KDataDetail2Group.Items[0].OpenPosition;/* 取（请求日期下一个交易日的）持仓与请求的开始日期的持仓的差值 作为当前日期的 持仓变化 */
                    lastPrice = (double)ans.KDataDetail2Group.Items[1].Closeprice;/* 取（请求日期下一个交易日的）收盘价 作为上一个日期的收盘价 */
                }
                else if (begin.AddDays(1) == firTime || firTime == begin)/*N天外部连续，如周六日，取最近的*/
                {
                    // Reached when the first bar is the day after begin, or is on begin but is the
                    // only bar. Bar 0 seeds price and position with no prior change, and rows
                    // start at index 1; in the single-bar case the loop adds no rows.
                    i = 1;
                    lastLastPosit = (long)ans.KDataDetail2Group.Items[0].OpenPosition;
                    lastPosit = 0;
                    lastPrice = (double)ans.KDataDetail2Group.Items[0].Closeprice;
                }
                else/*没有则从第一条开始*/
                {
                    // For any other first date, rows start at bar 0. Its own close is the base, so
                    // the first row shows Diff 0 and flag 0. With a zero base, its PositDiff
                    // equals its whole open interest.
                    i = 0;
                    lastLastPosit = 0;
                    lastPosit = 0;
                    lastPrice = (double)ans.KDataDetail2Group.Items[0].Closeprice;
                }
                /* 循环计算 */
                for (; i < ans.KDataDetail2Group.Count(); i++)
                {
                    // Item 0 is treated as the earliest day. DiffRate below is a fraction rounded
                    // to two places, not a percent: closes of 5.0 then 5.5 give Diff 0.5 and
                    // DiffRate 0.1. A previous close of 0 yields 0 instead of a division.
                    KData data = new KData();
                    /* 日期 */
                    data.Time = DateTimeHelper.ToDate((int)ans.KDataDetail2Group.Items[i].KnockTime.Value).ToShortDateString();
                    /* 收盘价 */
                    data.ClosePrice = (double)ans.KDataDetail2Group.Items[i].Closeprice;
                    // Exact double comparison against the previous close sets 1 for up, 0 for
                    // unchanged and -1 for down.
                    if (data.ClosePrice > lastPrice)
                    {
                        data.ClosePriceColorFlag = 1;
                    }
                    else if (data.ClosePrice == lastPrice)
                    {
                        data.ClosePriceColorFlag = 0;
                    }
                    else
                    {
                        data.ClosePriceColorFlag = -1;
                    }
                    /* 成交金额 */
                    data.KnockAmt = (double)ans.KDataDetail2Group.Items[i].TotalKnockAmt;
                    /* 成交量 */
                    data.KnockQty = (long)ans.KDataDetail2Group.Items[i].TotalVolume;
                    /* 持仓量 */
                    data.OpenPosition = (long)ans.KDataDetail2Group.Items[i].OpenPosition;
                    /* 涨跌额 */
                    data.Diff = Math.Round(data.ClosePrice - lastPrice, 2);
                    /* 涨跌幅 */
                    data.DiffRate = Math.Round((lastPrice == 0 ? 0 : (data.ClosePrice - lastPrice) / lastPrice), 2);
                    /* 持仓量变化 */
                    data.PositDiff = (long)ans.KDataDetail2Group.Items[i].OpenPosition - lastLastPosit;
                    // Same sign mapping as the price flag, applied to the change in open interest.
                    if (data.PositDiff < 0)
                    {
                        data.PositDiffColorFlag = -1;
                    }
                    else if (data.PositDiff == 0)
                    {
                        data.PositDiffColorFlag = 0;
                    }
                    else
                    {
                        data.PositDiffColorFlag = 1;
                    }
                    /* 持仓量变化量 */
                    data.PositDiffDiff = data.PositDiff - lastPosit;
                    // This is the second difference of open interest: today's change minus the
                    // previous day's change, taken from the seed or the prior row.
                    if (data.PositDiffDiff < 0)
                    {
                        data.PositDiffDiffColorFlag = -1;
                    }
                    else if (data.PositDiffDiff == 0)
                    {
                        data.PositDiffDiffColorFlag = 0;
                    }
                    else
                    {
                        data.PositDiffDiffColorFlag = 1;
                    }
                    list.Add(data);
                    /* 赋值下一次计算需要的值 */
                    lastPrice = data.ClosePrice;
                    // Carrying the raw bar values forward makes each row depend only on the bar
                    // before it, whether or not that bar was displayed.
                    lastLastPosit = (long)ans.KDataDetail2Group.Items[i].OpenPosition;
                    lastPosit = data.PositDiff;
                }
                // The rows are built oldest first; reversing puts the latest day at the top.
                list.Reverse();
            }
            DataSource = list;
        }
        #endregion

        #region command

        /// <summary>
        /// 查询
        /// </summary>
        public IControlCommand SearchCommand
        {
            // Every read returns a new command; executing it re-queries with the current SymbolID,
            // BeginDate and EndDate.
            get { return new ControlCommand(cc => RequestData()); }
        }
        #endregion

        #region DependencyProperty

        #region DataSource
        /// <summary>
        /// 数据源
        /// </summary>
        public List<KData> DataSource
        {
            // The rows bound by the view are replaced as a whole list on each request, not edited
            // in place.
            get { return (List<KData>)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(List<KData>),
            typeof(OptionExchPosition), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        #endregion


        #endregion

        #region event definit
        /// <summary>
        /// 数据源属性发生改变
        /// </summary>
        public event PropertyChangedHandler DataSourceChanged;
        #endregion

        #region constructors
        /// <summary>
        /// 构造函数
        /// </summary>
        public OptionExchPosition()
        {
            // Loads the window's XAML by relative URI before the handler is attached.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionExchPosition.xaml", UriKind.Relative));
            // This subscription is what turns a symbol change into a data request.
            SymbolIDChanged += new PropertyChangedHandler(OptionExchPosition_SymbolIDChanged);
        }
        #endregion
    }

    /// <summary>
    /// 数据模型
    /// </summary>
    public class KData
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string Time
        {
            // Filled with ToShortDateString, so its format follows the current culture.
            get;
            set;
        }
        /// <summary>
        /// 收盘价
        /// </summary>
        public double ClosePrice
        {
            get;
            set;
        }
        /// <summary>
        /// 收盘价颜色类型 1：上涨 0：平盘 -1：下跌
        /// </summary>
        public short ClosePriceColorFlag
        {
            get;
            set;
        }
        /// <summary>
        /// 涨跌额
        /// </summary>
        public double Diff
        {
            get;
            set;
        }
        /// <summary>
        /// 涨跌额颜色类型 1：上涨 0：平盘 -1：下跌
        /// </summary>
        public short DiffColorFlag
        {
            get;
            set;
        }
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public double DiffRate
        {
            get;
            set;
        }
        /// <summary>
        /// 成交量
        /// </summary>
        public long KnockQty
        {
            get;
            set;
        }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double KnockAmt
        {
            get;
            set;
        }
        /// <summary>
        /// 持仓量
        /// </summary>
        public long OpenPosition
        {
            get;
            set;
        }
        /// <summary>
        /// 持仓量变化
        /// </summary>
        public long PositDiff
        {
            // Measured against the previous day's open interest, which for the first row may be a
            // seed bar that is not displayed.
            get;
            set;
        }
        /// <summary>
        /// 持仓量变化颜色类型 1：上涨 0：平盘 -1：下跌
        /// </summary>
        public short PositDiffColorFlag
        {
            get;
            set;
        }
        /// <summary>
        /// 持仓量变化量
        /// </summary>
        public long PositDiffDiff
        {
            get;
            set;
        }
        /// <summary>
        /// 持仓量变化量颜色类型 1：上涨 0：平盘 -1：下跌
        /// </summary>
        public short PositDiffDiffColorFlag
        {
            get;
            set;
        }
    }
}
