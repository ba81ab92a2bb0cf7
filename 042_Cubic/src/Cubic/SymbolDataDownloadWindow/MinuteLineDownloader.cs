/*
 * Holds the date range and symbol selection for downloading one-minute bars, and fetches and
 * stores those bars symbol by symbol. The constructor reads the last saved range from a small date
 * file under the data path to propose the next range. It then fills the symbol list with every
 * symbol whose exchange ID is '0' or '1', all selected. VerifyData checks the range and the
 * selection and shows a message box on the first problem it finds. Download copies the selected
 * symbols on the UI dispatcher, then requests, merges and saves each symbol's bars, and finally
 * rewrites the date file.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.Connection;
using Cubic.Quotation;
using QUABETRO;
using Protocol;
using QHDAP;

#endregion

namespace Cubic.SymbolDataDownloadWindow
{
    /// <summary>
    /// 1分线历史数据下载单位
    /// </summary>
    public sealed class MinuteLineDownloader : IDownload, INotifyPropertyChanged
    {
        private DateTime beginDate;
        private DateTime endDate;
        /// <summary>
        /// The collection instance is never replaced, only cleared and refilled, so anything bound
        /// to Symbols keeps seeing the same object.
        /// </summary>
        private readonly ObservableCollection<SymbolItem> symbols = new ObservableCollection<SymbolItem>();
        /// <summary>
        /// Starts true because the constructor already fills the full list, matching IsAll's true
        /// branch.
        /// </summary>
        private bool isAll = true;
        private bool allSelect = true;
        private bool isSelect = false;
        /// <summary>
        /// 下载开始日期
        /// </summary>
        public DateTime BeginDate
        {
            get { return beginDate; }
            set
            {
                beginDate = value;
                this.OnPropertyChanged("BeginDate");
            }
        }
        /// <summary>
        /// 下载结束日期
        /// </summary>
        public DateTime EndDate
        {
            get { return endDate; }
            set
            {
                endDate = value;
                this.OnPropertyChanged("EndDate");
            }
        }
        /// <summary>
        /// 下载的商品列表
        /// </summary>
        public ObservableCollection<SymbolItem> Symbols
        {
            get { return symbols; }
        }
        /// <summary>
        /// 是否下载全部
        /// </summary>
        public bool IsAll
        {
            get { return isAll; }
            set
            {
                // True rebuilds the full, all-selected list through InitSymbols; false empties it,
                // and VerifyData then rejects the download until items are added again.
                isAll = value;
                //为了减少初始化时间
                if (value)
                {
                    InitSymbols();
                }
                else
                {
                    Symbols.Clear();
                }

                OnPropertyChanged("IsAll");
            }
        }
        /// <summary>
        /// 是否下载选中
        /// </summary>
        public bool IsSelect
        {
            get { return isSelect; }
            set { isSelect = value;
            OnPropertyChanged("IsSelect");
            }
        }
        /// <summary>
        /// 选中的商品
        /// </summary>
        public bool AllSelect
        {
            get { return allSelect; }
            set
            {
                allSelect = value;
                // Pushes the flag to every current item. When InitSymbols sets it, the list has
                // just been cleared, so only the flag and its event change.
                foreach (SymbolItem symbol in Symbols)
                {
                    symbol.IsSelect = value;
                }
                OnPropertyChanged("AllSelect");
            }
        }

        internal MinuteLineDownloader()
        {
            //初始化日期范围
            Tuple<DateTime, DateTime> dates = GetMinuteLineDate();
            // Proposes the days after the last saved range. For example, if the file's end date is
            // yesterday, BeginDate becomes today and EndDate is today.
            if (dates != null && dates.Item2 < DateTime.Now.Date)
            {
                BeginDate = dates.Item2.AddDays(1); //往后延1天
                EndDate = DateTime.Now.Date;
            }
            else
            {
                //不存在数据文件，或者已经是最新的了，日期不再更新
                BeginDate = EndDate = DateTime.Now.Date;
            }

            InitSymbols();
        }

        private void InitSymbols()
        {
            Symbols.Clear();

            // Reset before the new items are added; each new item is also created selected, so the
            // header checkbox and the items agree.
            AllSelect = true;

            // Keeps only exchange IDs '0' and '1' and orders the list by SymbolType, then
            // ServerCode.
            var symbols = from x in QuotationCenter.QuotCenter.AllSymbols
                          where x.ExchID == '0' || x.ExchID == '1'
                          orderby x.SymbolType, x.ServerCode
                          select x;

            foreach (var p in symbols)
            {
                Symbols.Add(new SymbolItem(this)
                {
                    IsSelect = true, //默认全部选中
                    Symbol = p
                });
            }

        }
        /// <summary>
        /// 下载1分线数据
        /// </summary>
        /// <returns></returns>
        public bool Download(CancellationTokenSource TaskToken, Action<double> UpdateProcessingPercentage)
        {
            //在UI线程提取要下载的 symbols，防止对symbols进行修改时引发错误
            List<SymbolBase> tasksymbols = null;
            // Invoke waits until the query has run on the dispatcher thread, so tasksymbols is
            // filled before Count is read. The result is a separate list, so later edits to
            // Symbols don't change this loop.
            CommonDispatcher.Dispatcher.Invoke(() =>
            {
                tasksymbols = (from p in this.Symbols where p.IsSelect select p.Symbol).ToList();
            });
            // With zero selected symbols the loop never runs and no progress is reported, but the
            // date file is still written.
            int count = tasksymbols.Count;

            using (ProcessTime pt = new ProcessTime("下载" + count + "只1分线", false, 0))
            {
                int i = 0;
                foreach (var symbol in tasksymbols)
                {
                    //退出下载（外部调用）
                    if (TaskToken != null && TaskToken.Token.IsCancellationRequested)
                    {
                        // Cancellation is checked before each symbol. Symbols already saved stay
                        // saved, and the date file is not updated.
                        return false;
                    }

                    // A missing or failed reply yields an empty list, which SaveMinuteLine skips,
                    // so the loop simply moves on to the next symbol.
                    List<MinuteLineItem> items = DownloadMinuteLine(symbol, BeginDate, EndDate);
                    SaveMinuteLine(symbol, items);

                    i++;
                    if (UpdateProcessingPercentage != null)
                    {
                        // Reports progress as a fraction of the selected symbols. For example,
                        // after 3 of 12 symbols it reports 0.25.
                        UpdateProcessingPercentage(i / (double)count);
                    }
                }
            }

            // Only reached when the loop finishes without cancellation. It overwrites the stored
            // range with this run's range, so the next constructor starts from the day after
            // EndDate.
            SetMinuteLineDate(BeginDate, EndDate);
            return true;
        }
        /// <summary>
        /// 验证数据
        /// </summary>
        /// <returns></returns>
        public bool VerifyData()
        {
            // The checks run in order, and the first one that fails shows its message and returns
            // false.
            if (BeginDate < new DateTime(1990, 12, 19)) //A股系统最早的开始日期
            {
                MessageBox.Show("开始日期不能早于1990年12月19日！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            if (BeginDate > EndDate)
            {
                MessageBox.Show("开始日期不能晚于结束日期！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            if (EndDate > DateTime.Now.Date)
            {
                MessageBox.Show("结束日期不能晚于当前日期！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            // Counts the items in the list whatever their IsSelect value.
            if (Symbols.Count == 0)
            {
                MessageBox.Show("请选择需要下载日线的商品！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            //只能下载近30个交易日的1分线
            SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol("0000001");
            if (symbol != null)
            {
                // Counts trading days from BeginDate up to the market's current date on the
                // exchange of symbol "0000001". If that symbol isn't found, this limit is not
                // checked at all.
                int days = QuotationCenter.QuotCenter.GetTradeDayCount(symbol.ExchID, this.BeginDate, symbol.Market.Now.Date);
                if (days > 30)
                {
                    MessageBox.Show("只能下载30个交易日内的一分线！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
            }


            return true;
        }
        /// <summary>
        /// 从本地缓存中获取日期范围
        /// </summary>
        /// <returns></returns>
        internal static Tuple<DateTime, DateTime> GetMinuteLineDate()
        {
            Tuple<DateTime, DateTime> dates = null;

            // The file holds two integers, begin then end, which DateTimeHelper converts to dates;
            // the same path is written by SetMinuteLineDate.
            string path = Path.Combine(DataHelper.DataPath, "MinuteLine.dat");
            if (!File.Exists(path))
            {
                // A missing file gives null, which the constructor treats as having no saved
                // range.
                return dates;
            }

            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    DateTime begin = DateTimeHelper.ToDate(br.ReadInt32());
                    DateTime end = DateTimeHelper.ToDate(br.ReadInt32());

                    dates = new Tuple<DateTime, DateTime>(begin, end);
                }
            }
            return dates;
        }
        /// <summary>
        /// 设置历史数据下载日期范围
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        internal static bool SetMinuteLineDate(DateTime begin, DateTime end)
        {
            bool isSucceed = false;

            // A reversed range is rejected without touching the file.
            if (begin > end)
            {
                return isSucceed;
            }

            string path = Path.Combine(DataHelper.DataPath, "MinuteLine.dat");
            // FileShare.None keeps other readers out while the two values are written from the
            // start of the file.
            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
            {
                using (BinaryWriter bw = new BinaryWriter(fs))
                {
                    bw.Write(DateTimeHelper.DateToInt(begin));
                    bw.Write(DateTimeHelper.DateToInt(end));
                }
            }

            return isSucceed;
        }
        /// <summary>
        /// 下载1分线历史数据（15天的限制）
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        internal static List<MinuteLineItem> DownloadMinuteLine(SymbolBase symbol, DateTime begin, DateTime end)
        {
            if (symbol == null)
            {
                return null;
            }

            //返回值
            List<MinuteLineItem> items = new List<MinuteLineItem>();

            // Builds one request for the symbol's whole date range on its own market's quotation
            // source.
            var req = new Protocol.MKTGetKDataREQ();
            req.QuotationSource = symbol.Market.Code;
            req.StkID = symbol.ServerCode;
            req.ActionFlag = '\u0001'; //1、分钟K线 2、日K线
            req.BeginDate = DataHelper.DateTimeToDate(begin);
            req.EndDate = DataHelper.DateTimeToDate(end);
            req.IntParam = 1; //期货下载时=0下载分笔数据,=1下载成交量、现手等数据

            // Uses the short timeout, so one slow symbol cannot stall the download for long. A
            // null reply or a null detail group leaves the list empty.
            var ans = ConnectionCenter.ConnCenter.Request<MKTGetKDataANS>(symbol.Market.ConnectionService, req, Cubic.Connection.Timeout.Short); //这里设置10秒超时，以免
            //整个下载过程花费太长时间
            if (ans != null && ans.KDataDetail2Group != null)
            {
                foreach (var item in ans.KDataDetail2Group)
                {
                    // Each returned record becomes one MinuteLineItem, with its server fields cast
                    // to the local types.
                    items.Add(new MinuteLineItem(
                        occurTime: DateTimeHelper.ToDateTime((long)item.KnockTime * 100),
                        dayLineSequence: (int)item.SequenceNo,
                        openPrice: (double)item.OpenPrice,
                        highPrice: (double)item.HighPrice,
                        lowPrice: (double)item.Lowprice,
                        closePrice: (double)item.Closeprice,
                        volume: (long)item.TotalVolume,
                        amount: (double)item.TotalKnockAmt,
                        knockAvgPrice: (double)item.knockAvgPrice));
                }

            }

            return items;
        }

        /// <summary>
        /// 保存1分线历史数据到本地
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        internal static bool SaveMinuteLine(SymbolBase symbol, List<MinuteLineItem> items)
        {
            if (symbol == null || items == null)
            {
                return false;
            }

            //这里要特殊处理，只有当下载内容存在时才做操作
            //主要原因，当DataHelper.DataPath = D:\PermanentSettings\CDP\tw\HistoryData，目录不存在时
            //HistoryDataAccessProxy内部会使用默认路径"LocalData"
            //GetAllMinuteLineItems() 和 SaveMinuteLine()会创建目录，导致历史数据处于"LocalData"下
            //导致请求的时候，本地上次超时
            if (items.Count > 0)
            {
                // Loads every bar already stored for this symbol so the new bars can be merged
                // into it.
                var lst = DataHelper.KDataProxy.GetAllMinuteLineItems(symbol.ServerCode);

                //跟已有的作合并，必须先移除相同的内容
                var dates = items.Select(x => x.OccurTime).Distinct();
                // Drops stored bars whose time matches any downloaded bar, so on a duplicate time
                // the downloaded bar wins.
                lst.RemoveAll(x => dates.Contains(x.OccurTime));

                // Appends the remaining stored bars to the caller's list, which is changed in
                // place. The downloaded bars come first in the saved list, followed by the older
                // ones.
                items.AddRange(lst);


                // Saves the merged list as the symbol's full minute-line data.
                DataHelper.KDataProxy.SaveMinuteLine(symbol.ServerCode, items);
            }
            return true;
        }
        /// <summary>
        /// 处理属性变化事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 属性变化事件触发
        /// </summary>
        /// <param name="name"></param>
        private void OnPropertyChanged(string name)
        {
            // Raises the event only when at least one handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }

        }
    }
}
