/*
 * Holds an editable working set of two symbol groups, their buy and sell price strategies and the
 * forward and backward opportunity settings, and keeps derived values current. Each group has its
 * own quote subscription. Every price update, membership change or quantity change recomputes both
 * group sums, then both spreads, then the affected group's weights. The constructor either starts
 * empty or takes Clone() results of a parent pair's items and settings, and Commit hands the
 * editor to SymbolPair.AddOrUpdate. Import and Export read and write a worksheet with the two
 * groups side by side, GetSpread asks the trade service for historical spreads, and Dispose
 * releases both subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using Cubic.BusinessDialog;
using Cubic.Connection;
using Cubic.Quotation;
using QUABETRO;
using QuadeRia.Common;
using QuadeRia.Common.Converters;
using QuadeRia.Common.Helpers;
using NorraBex;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Protocol;
using PairsMessages;
using PairsTradingWindow.Core;

namespace PairsTradingWindow.Entity
{
    public sealed class SymbolPairEditor : NotifyObject, IDisposable
    {
        /// <summary>
        /// The pair being edited. Null means the editor builds a new pair, which is what IsNew
        /// reports.
        /// </summary>
        internal readonly SymbolPair Parent;

        internal bool IsNew
        {
            get { return Parent == null; }
        }

        private string pairName;
        public string PairName
        {
            get { return pairName; }
            set
            {
                pairName = value;
                OnPropertyChanged("PairName");
            }
        }

        /// <summary>
        /// Read-only views for bindings. Members change only through the constructor and the Add,
        /// Remove and Modify methods, which also keep subscriptions, sums and weights in step.
        /// </summary>
        public ReadOnlyObservableCollection<SymbolGroupItem> Group1 { get; private set; }
        private readonly ObservableCollection<SymbolGroupItem> group1 = new ObservableCollection<SymbolGroupItem>();

        public ReadOnlyObservableCollection<SymbolGroupItem> Group2 { get; private set; }
        private readonly ObservableCollection<SymbolGroupItem> group2 = new ObservableCollection<SymbolGroupItem>();

        #region 成交价格策略

        //对手价 
        public string BPriceStrategy 
        {
            get { return _BPriceStrategy; }
            set
            {
                _BPriceStrategy = value;
                OnPropertyChanged("BPriceStrategy");
            }
        }

        //对手价 
        public string SPriceStrategy 
        {
            get { return _SPriceStrategy; }
            set
            {
                _SPriceStrategy = value;
                OnPropertyChanged("SPriceStrategy");
            }
        }
        /// <summary>
        /// These defaults apply only to a new editor; when editing, the constructor overwrites them
        /// with the parent's strategies.
        /// </summary>
        private string _BPriceStrategy = "AT"; //对手价 
        private string _SPriceStrategy = "AT"; //对手价 
        #endregion

        #region 组1与组2的价格差

        /// <summary>
        /// Set only by CalcForwardSpread, so it follows the cached sums and the forward
        /// multipliers.
        /// </summary>
        private double _forwardSpread;
        public double ForwardSpread
        {
            get { return _forwardSpread; }
            private set
            {
                _forwardSpread = value;
                OnPropertyChanged("ForwardSpread");
            }
        }

        private double _backwardSpread;
        public double BackwardSpread
        {
            get { return _backwardSpread; }
            private set
            {
                _backwardSpread = value;
                OnPropertyChanged("BackwardSpread");
            }
        }

        /// <summary>
        /// Cached group totals of quantity times (last price + accrued interest). Only CalcSpread
        /// writes them, and the spread and weight methods read them, so CalcSpread has to run
        /// before those methods.
        /// </summary>
        private double sumG1;
        private double sumG2;

        #endregion

        #region 机会设置

        public OpportunitySetting ForwardOpportunitySetting { get; private set; }

        public OpportunitySetting BackwardOpportunitySetting { get; private set; }

        #endregion

        #region 订阅机制
        /// <summary>
        /// There is one proxy per group, each subscribed to knock price only, so each callback
        /// tells which group's weights need refreshing.
        /// </summary>
        private SubscribeProxy _subscribeProxyG1 = new SubscribeProxy(new[] { SymbolField.KnockPrice });
        private SubscribeProxy _subscribeProxyG2 = new SubscribeProxy(new[] { SymbolField.KnockPrice });
        #endregion


        internal SymbolPairEditor() : this(null)
        {
        }

        /// <summary>
        /// The six headers fix the layout for both export and import. Group 1 fills columns 1-6,
        /// column 7 stays empty, and group 2 starts at column Length + 2 = 8.
        /// </summary>
        private string[] _exportColumnHeaders = new [] { "代码", "名称", "数量", "状态", "最新价", "权重" };

        internal SymbolPairEditor(SymbolPair parent)
        {
            Parent = parent;

            Group1 = new ReadOnlyObservableCollection<SymbolGroupItem>(group1);
            Group2 = new ReadOnlyObservableCollection<SymbolGroupItem>(group2);

            // Editing branch: name, strategies, items and settings are taken from the parent; a
            // new editor gets fresh, empty settings instead.
            if (Parent != null)
            {
                PairName = Parent.PairName;

                BPriceStrategy = Parent.BPriceStrategy;
                SPriceStrategy = Parent.SPriceStrategy;

                foreach (var item in Parent.Group1)
                {
                    group1.Add(item.Clone());
                }

                foreach (var item in Parent.Group2)
                {
                    group2.Add(item.Clone());
                }

                ForwardOpportunitySetting = Parent.ForwardOpportunitySetting.Clone();
                BackwardOpportunitySetting = Parent.BackwardOpportunitySetting.Clone();
            }
            else
            {
                ForwardOpportunitySetting = new OpportunitySetting();
                BackwardOpportunitySetting = new OpportunitySetting();
            }
            
            //处理价差参数变化后需要重新计算价差
            BackwardOpportunitySetting.ValueChanged += BackwardOpportunitySettingOnValueChanged;
            // Only the spread for the changed side is recomputed, because sums and weights do not
            // depend on the multipliers.
            ForwardOpportunitySetting.ValueChanged += ForwardOpportunitySettingOnValueChanged;


            // Init and Update share one handler per group and are assigned before any
            // SubscribeAsync call, so callbacks from those subscriptions reach the recompute
            // logic.
            _subscribeProxyG1.Init = KnockPriceUpdateG1;
            _subscribeProxyG1.Update = KnockPriceUpdateG1;

            _subscribeProxyG2.Init = KnockPriceUpdateG2;
            _subscribeProxyG2.Update = KnockPriceUpdateG2;

            foreach (var item in group1)
            {
                _subscribeProxyG1.SubscribeAsync(item.Symbol);
            }

            foreach (var item in group2)
            {
                _subscribeProxyG2.SubscribeAsync(item.Symbol);
            }


            // Sums come first because both spread and weight methods divide by them. For a new
            // editor with empty groups this leaves spreads and weights at 0.
            CalcSpread();
            UpdateGroup1Weight();
            UpdateGroup2Weight();
        }

        /// <summary>
        /// A group 2 price change moves sumG2, which feeds both spreads and the group 2 weights.
        /// Group 1 weights divide only by sumG1, so they are not refreshed here.
        /// </summary>
        private void KnockPriceUpdateG2(object arg1, UpdateEventArgs arg2)
        {
            CalcSpread();
            UpdateGroup2Weight();
        }

        private void KnockPriceUpdateG1(object arg1, UpdateEventArgs arg2)
        {
            CalcSpread();
            UpdateGroup1Weight();
        }

        private void ForwardOpportunitySettingOnValueChanged()
        {
            CalcForwardSpread();
        }

        private void BackwardOpportunitySettingOnValueChanged()
        {
            CalcBackwardSpread();
        }

        /// <summary>
        /// Example: items (qty 100, last 10, interest 0) and (qty 200, last 5, interest 0) give a
        /// sum of 100*10 + 200*5 = 2000.
        /// </summary>
        private void CalcSpread()
        {
            //最新价 * 数量
            sumG1 = Group1.Sum(x => x.ExecuteQty * (x.Symbol.GetLastPrice() + x.Symbol.AccuredInterest));
            //最新价 * 数量
            sumG2 = Group2.Sum(x => x.ExecuteQty * (x.Symbol.GetLastPrice() + x.Symbol.AccuredInterest));
            
            CalcForwardSpread();
            CalcBackwardSpread();
        }

        /// <summary>
        /// Forward spread = (M1*sumG2 - M2*sumG1) / (M3*sumG1). With all multipliers 1, sumG1 = 100
        /// and sumG2 = 110, it is (110 - 100) / 100 = 0.1. A zero sumG1 or Multiplier3 would divide
        /// by zero, so the result is set to 0 instead.
        /// </summary>
        private void CalcForwardSpread()
        {
            if (sumG1 != 0 && ForwardOpportunitySetting.Multiplier3 != 0)
                ForwardSpread = (ForwardOpportunitySetting.Multiplier1 * sumG2 - ForwardOpportunitySetting.Multiplier2 * sumG1) / (ForwardOpportunitySetting.Multiplier3 * sumG1);
            else
                ForwardSpread = 0;
        }

        /// <summary>
        /// The numerator is mirrored, M1*sumG1 - M2*sumG2, but the divisor is still M3*sumG1, so
        /// the same inputs give (100 - 110) / 100 = -0.1. For that reason the guard is on sumG1
        /// here as well.
        /// </summary>
        private void CalcBackwardSpread()
        {
            if (sumG1 != 0 && BackwardOpportunitySetting.Multiplier3 != 0)
                BackwardSpread = (BackwardOpportunitySetting.Multiplier1 * sumG1 - BackwardOpportunitySetting.Multiplier2 * sumG2) / (BackwardOpportunitySetting.Multiplier3 * sumG1);
            else
                BackwardSpread = 0;
        }


        /// <summary>
        /// Weight is quantity times knock price over the group sum. With sumG1 = 2000, an item of
        /// 200 at 5 gets 1000 / 2000 = 0.5. An empty or zero-valued group sets every weight to 0
        /// rather than dividing by zero.
        /// </summary>
        private void UpdateGroup1Weight()
        {
            if (sumG1 != 0)
                foreach (var item in Group1)
                {
                    //权重 = 最新价 * 数量/总
                    item.Weight = item.ExecuteQty * item.Symbol.KnockPrice / sumG1;
                }
            else
                foreach (var item in Group1)
                {
                    item.Weight = 0;
                }
        }

        /// <summary>
        /// Same rule as UpdateGroup1Weight, divided by sumG2.
        /// </summary>
        private void UpdateGroup2Weight()
        {
            if (sumG2 != 0)
                foreach (var item in Group2)
                {
                    //权重 = 最新价 * 数量/总
                    item.Weight = item.ExecuteQty * item.Symbol.KnockPrice / sumG2;
                }
            else
                foreach (var item in Group2)
                {
                    item.Weight = 0;
                }
        }


        /// <summary>
        /// A symbol already in group 1 (matched with ==) has its quantity increased instead of
        /// being listed twice, so adding 100 and then 50 leaves one item with 150. SubscribeAsync
        /// is called in both cases, and then sums, spreads and group 1 weights are recomputed.
        /// </summary>
        internal void AddSymbolGroup1(SymbolBase symbol, long executeQty)
        {
            var symbolGroupItem = group1.FirstOrDefault(x => x.Symbol == symbol);

            if (symbolGroupItem != null)
                symbolGroupItem.ExecuteQty += executeQty;
            else
            {
                symbolGroupItem = new SymbolGroupItem(symbol) { ExecuteQty = executeQty };
                group1.Add(symbolGroupItem);
            }

            _subscribeProxyG1.SubscribeAsync(symbol);

            CalcSpread();
            UpdateGroup1Weight();
        }
        /// <summary>
        /// Group 2 counterpart of AddSymbolGroup1, with the same merge-by-symbol rule.
        /// </summary>
        internal void AddSymbolGroup2(SymbolBase symbol, long executeQty)
        {
            var symbolGroupItem = group2.FirstOrDefault(x => x.Symbol == symbol);

            if (symbolGroupItem != null)
                symbolGroupItem.ExecuteQty += executeQty;
            else
            {
                symbolGroupItem = new SymbolGroupItem(symbol) { ExecuteQty = executeQty };
                group2.Add(symbolGroupItem);
            }

            _subscribeProxyG2.SubscribeAsync(symbol);

            CalcSpread();
            UpdateGroup2Weight();
        }

        /// <summary>
        /// Drops the group 1 subscription for the removed item's symbol, then recomputes, so the
        /// totals cover only the remaining items.
        /// </summary>
        internal void RemoveElementFromgG1(SymbolGroupItem symbolGroupItem)
        {
            group1.Remove(symbolGroupItem);
            _subscribeProxyG1.UnSubscribe(symbolGroupItem.Symbol);

            CalcSpread();
            UpdateGroup1Weight();
        }

        internal void RemoveElementFromgG2(SymbolGroupItem symbolGroupItem)
        {
            group2.Remove(symbolGroupItem);
            _subscribeProxyG2.UnSubscribe(symbolGroupItem.Symbol);

            CalcSpread();
            UpdateGroup2Weight();
        }

        /// <summary>
        /// Points the item at the symbol QuotationCenter returns for symbolId and sets its
        /// quantity, then recomputes with the new price and quantity.
        /// </summary>
        internal void ModifyG1(SymbolGroupItem symbolGroupItem, string symbolId, long qty)
        {
            symbolGroupItem.Symbol = QuotationCenter.QuotCenter.GetSymbol(symbolId);
            symbolGroupItem.ExecuteQty = qty;

            CalcSpread();
            UpdateGroup1Weight();
        }

        internal void ModifyG2(SymbolGroupItem symbolGroupItem, string symbolId, long qty)
        {
            symbolGroupItem.Symbol = QuotationCenter.QuotCenter.GetSymbol(symbolId);
            symbolGroupItem.ExecuteQty = qty;

            CalcSpread();
            UpdateGroup2Weight();
        }

        /// <summary>
        /// Hands the whole editor to SymbolPair.AddOrUpdate and passes its bool/string result
        /// straight back.
        /// </summary>
        internal Tuple<bool, string> Commit()
        {
            return SymbolPair.AddOrUpdate(this);
        }

        /// <summary>
        /// Reads a sheet in the layout Export writes. A missing file throws ArgumentException, and
        /// a sheet name that matches no worksheet leaves both groups unchanged. Codes are added
        /// through AddSymbolGroup1/2, so existing items stay and repeated codes merge quantities.
        /// </summary>
        internal void Import(string sheetname,string strPath)
        {
            if (!File.Exists(strPath))
            {
                throw new ArgumentException("导入失败，指定文件不存在！");
            }
            using (FileStream fileStream = new FileStream(strPath, FileMode.Open, FileAccess.Read))
            using (ExcelPackage package = new ExcelPackage(fileStream))
            {
                var excelWorksheets = package.Workbook.Worksheets;

                var ws = excelWorksheets.FirstOrDefault(x => x.Name == sheetname);

                int cellColumn1 = 1; 
                int cellColumn2 = 1;
                if (ws != null)
                {
                    var totalrow = ws.Dimension.End.Row;
                    int i = 1;
                    // Finds the first non-empty cell in column 1 to pick the layout. The text 组合1
                    // means group 1 is read from column 1 and group 2 from column 8; any other
                    // text swaps the two blocks.
                    for (; i < totalrow; i++)
                    {
                        if (ws.Cells[i, 1].Value != null)
                        {
                            if (ws.Cells[i, 1].Value.ToString() == "组合1")
                            {
                                cellColumn1 = 1;
                                cellColumn2 = _exportColumnHeaders.Length + 2;
                                break;
                            }
                            cellColumn2 = 1;
                            cellColumn1 = _exportColumnHeaders.Length + 2;
                            break;
                        }
                    }
                    // Steps past the row holding that title, so row reading starts on the next
                    // row.
                    i++;

                    // Each row is read separately for both blocks; an empty code cell skips that
                    // block on that row.
                    for (; i <= totalrow; i++)
                    {
                        if (ws.Cells[i, cellColumn1].Value != null)
                        {
                            try
                            {
                                string strid = ws.Cells[i, cellColumn1].Value.ToString();

                                // One code can resolve to several symbols; only non-null ones of
                                // SymbolType.Stock are added.
                                List<SymbolBase> symbols = QuotationCenter.QuotCenter.GetSymbols(strid);
                                if (symbols == null)
                                {
                                    // An unknown code adds nothing to group 1; the group 2 cell
                                    // on the same row is still read.
                                    symbols = new List<SymbolBase>();
                                }
                                foreach (var symbolbase in symbols)
                                {
                                    if (symbolbase == null || symbolbase.SymbolType != SymbolType.Stock)
                                    {
                                        continue;
                                    }

                                    int qty;
                                    // The quantity is taken two columns right of the code, which
                                    // is the 数量 column of the header list. Text that does not
                                    // parse as int gives 0. An empty quantity cell throws on
                                    // ToString, and the catch below then skips the rest of that
                                    // cell.
                                    int.TryParse(ws.Cells[i, cellColumn1 + 2].Value.ToString(), out qty);

                                    AddSymbolGroup1(symbolbase, qty);
                                }
                            }
                            catch 
                            {
                            }
                        }

                        if (ws.Cells[i, cellColumn2].Value != null)
                        {
                            try
                            {
                                string strid2 = ws.Cells[i, cellColumn2].Value.ToString();
                                List<SymbolBase> symbols = QuotationCenter.QuotCenter.GetSymbols(strid2);

                                if (symbols == null)
                                {
                                    // Here continue moves straight to the next row. The group 2
                                    // cell is the last one read on a row, so nothing else on that
                                    // row is passed over.
                                    continue;
                                }
                                foreach (var symbolbase2 in symbols)
                                {
                                    if (symbolbase2 == null || symbolbase2.SymbolType != SymbolType.Stock)
                                    {
                                        continue;
                                    }

                                    int qty2;
                                    int.TryParse(ws.Cells[i, cellColumn2 + 2].Value.ToString(), out qty2);

                                    AddSymbolGroup2(symbolbase2, qty2);
                                }
                            }
                            catch 
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Row 1 holds the two merged group titles, row 2 the column headers, and data starts at
        /// row 3, with group 1 in columns 1-6 and group 2 in columns 8-13. FileMode.Create replaces
        /// an existing file.
        /// </summary>
        internal void Export(string filePath)
        {
            using (FileStream outfilestream = new FileStream(filePath, FileMode.Create))
            {
                using (ExcelPackage package = new ExcelPackage())
                {
                    var ws = package.Workbook.Worksheets.Add("配对交易");
                    int cellRow=1;
                    EnumDisplayConverter enConvert = new EnumDisplayConverter();
                    var count1 = Group1.Count;
                    int count2 = Group2.Count;
                    // Rows run to the length of the longer group; the shorter block leaves its
                    // remaining cells empty.
                    int nmaxcount = Math.Max(count1, count2);
                    int cellColumn1 = 1;
                    int cellColumn2 = _exportColumnHeaders.Length + 2;

                    ws.Cells[cellRow, cellColumn1].Value = "组合1";
                    ws.Cells[cellRow, cellColumn1, cellRow, _exportColumnHeaders.Length + cellColumn1 - 1].Merge = true;
                    ws.Cells[cellRow, cellColumn1, cellRow, _exportColumnHeaders.Length + cellColumn1 - 1].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                    ws.Cells[cellRow, cellColumn2].Value = "组合2";
                    ws.Cells[cellRow, cellColumn2, cellRow, _exportColumnHeaders.Length + cellColumn2 - 1].Merge = true;
                    ws.Cells[cellRow, cellColumn2, cellRow, _exportColumnHeaders.Length + cellColumn2 - 1].Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                    cellRow++;

                    int i = 0;
                    for (int j = cellColumn1; j < _exportColumnHeaders.Length + cellColumn1; j++)
			        {
                        ws.Cells[cellRow, j].Value = _exportColumnHeaders[i++];
			        }
                    
                    i = 0;
                    for (int j = cellColumn2; j < _exportColumnHeaders.Length + cellColumn2; j++)
                    {
                        ws.Cells[cellRow, j].Value = _exportColumnHeaders[i++];
                    }
                    cellRow++;

                    // k runs up to nmaxcount inclusive, so the last pass writes no item in either
                    // block and only advances cellRow.
                    for (var k = 0; k <= nmaxcount; k++)
                    {
                        if (k < Group1.Count)
                        {
                            // Cell order must match _exportColumnHeaders. Status goes through
                            // EnumDisplayConverter for its display text, and Weight is written
                            // with format P2, a percentage with two decimals.
                            List<string> llstrinfo = new List<string>()
                            {
                                Group1[k].Symbol.Code,
                                Group1[k].Symbol.Name, 
                                Group1[k].ExecuteQty.ToString(),
                                enConvert.Convert(Group1[k].Symbol.Status, null, null, null).ToString(),
                                Group1[k].Symbol.KnockPrice.ToString(),
                                Group1[k].Weight.ToString("P2")
                            };
                            int j = 0;
                            for (int n = cellColumn1; n < llstrinfo.Count+cellColumn1; n++)
                            {
                                ws.Cells[cellRow, n].Value = llstrinfo[j++];
                            }
                        }

                        if (k < Group2.Count)
                        {
                            List<string> llstrinfo = new List<string>()
                            {
                                Group2[k].Symbol.Code,
                                Group2[k].Symbol.Name, 
                                Group2[k].ExecuteQty.ToString(),
                                enConvert.Convert(Group2[k].Symbol.Status, null, null, null).ToString(),
                                Group2[k].Symbol.KnockPrice.ToString(),
                                Group2[k].Weight.ToString("P2")
                            };
                            int j = 0;
                            for (int n = cellColumn2; n < llstrinfo.Count + cellColumn2; n++)
                            {
                                ws.Cells[cellRow, n].Value = llstrinfo[j++];
                            }
                        }
                        cellRow++;
                    }
                    
                    // Last data row is two header rows plus nmaxcount items; for example, groups
                    // of 2 and 3 items give data rows 3-5 and totalrow 5. FreezePanes(3, 1) then
                    // keeps rows 1-2 in view while scrolling.
                    int totalrow = nmaxcount + 2; //真实行数 
                    int lastcolumnnum = _exportColumnHeaders.Length; //真实组合1最后列号 
                    //行冻结 
                    ws.View.FreezePanes(3, 1);

                    //表格1td填充背景色 
                    ws.Cells[1, 1, 2, _exportColumnHeaders.Length * 2 + 1].Style.Fill.PatternType = ExcelFillStyle.Solid;
                    // Header rows 1-2 are filled pink over both blocks, and column 7 between them
                    // is set back to white.
                    ws.Cells[1, 1, 2, lastcolumnnum].Style.Fill.BackgroundColor.SetColor(Color.Pink);
                    ws.Cells[1, lastcolumnnum + 2, 2, lastcolumnnum * 2 + 1].Style.Fill.BackgroundColor.SetColor(Color.Pink);

                    ws.Cells[1, lastcolumnnum + 1, 2, lastcolumnnum + 1].Style.Fill.BackgroundColor.SetColor(Color.White);

                    // Thin borders outline each block from row 1 to totalrow: left edges at
                    // columns 1 and 8, right edges at columns 6 and 13, and top and bottom lines
                    // across columns 1-13.
                    ws.Cells[1, 1, totalrow, 1].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    ws.Cells[1, lastcolumnnum + 2, totalrow, lastcolumnnum + 2].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    ws.Cells[1, 1, 1, lastcolumnnum].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    ws.Cells[1, lastcolumnnum + 1, 1, lastcolumnnum * 2 + 1].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                    ws.Cells[1, lastcolumnnum, totalrow, lastcolumnnum].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    ws.Cells[1, lastcolumnnum * 2 + 1, totalrow, lastcolumnnum * 2 + 1].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    ws.Cells[totalrow, 1, totalrow, lastcolumnnum].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                    ws.Cells[totalrow, lastcolumnnum + 1, totalrow, lastcolumnnum * 2 + 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;

                    package.SaveAs(outfilestream);
                }
            }
        }
        
        /// <summary>
        /// 获取价差历史数据
        /// </summary>
        /// <returns></returns>
        internal List<TrackingHistoryChartItemData> GetSpread(int sampleDay)
        {
            // The result is an empty list, never null, when the request fails, the reply has
            // another message code, or it carries an error code other than SUCCESS.
            List<TrackingHistoryChartItemData> list = new List<TrackingHistoryChartItemData>();
            // The request mirrors the editor's current state: both multiplier triples, the sample
            // day count and, for each group item, its exchange, code and quantity.
            QRYHisPairsSpreadREQ req = new QRYHisPairsSpreadREQ();
            req.ForwardPara1 = ForwardOpportunitySetting.Multiplier1;
            req.ForwardPara2 = ForwardOpportunitySetting.Multiplier2;
            req.ForwardPara3 = ForwardOpportunitySetting.Multiplier3;
            req.BackwardPara1 = BackwardOpportunitySetting.Multiplier1;
            req.BackwardPara2 = BackwardOpportunitySetting.Multiplier2;
            req.BackwardPara3 = BackwardOpportunitySetting.Multiplier3;
            req.SampleDay = sampleDay;            
            req.PairsTradeShouldQtyGroup1Group = new QRYHisPairsSpreadREQ.PairsTradeShouldQtyGroup1();
            foreach (var item in Group1)
            {
                req.PairsTradeShouldQtyGroup1Group.Items.Add(new QRYHisPairsSpreadREQ.PairsTradeShouldQtyGroup1.PairsTradeShouldQtyGroup1Item()
                {
                    ExchID = item.Symbol.ExchID,
                    ShouldQty = item.ExecuteQty,
                    StkID = item.Symbol.Code
                });
            }
            req.PairsTradeShouldQtyGroup2Group = new QRYHisPairsSpreadREQ.PairsTradeShouldQtyGroup2();
            foreach (var item in Group2)
            {
                req.PairsTradeShouldQtyGroup2Group.Items.Add(new QRYHisPairsSpreadREQ.PairsTradeShouldQtyGroup2.PairsTradeShouldQtyGroup2Item()
                {
                    ExchID = item.Symbol.ExchID,
                    ShouldQty = item.ExecuteQty,
                    StkID = item.Symbol.Code
                });
            }
            // Synchronous call with Timeout.Short; the calling thread waits for the response.
            var response = PairManagementCore.PlatformProxy.Request(Service.ConstService.Trade, req, Cubic.Connection.Timeout.Short);
            if (response != null && response.IsSuccess && response.Package != null && response.Package.MsgCode == QRYHisPairsSpreadANS.MSGCODE)
            {
                var ans = response.Package.Message as QRYHisPairsSpreadANS;
                // A reply with no ErrorMessage at all is treated as success.
                if (ans != null && (ans.ErrorMessage == null || ans.ErrorMessage.ErrCode == ErrorMessages.SUCCESS))
                {
                    if (ans.PairsSpreadGroupGroup != null)
                    {
                        foreach (var item in ans.PairsSpreadGroupGroup)
                        {
                            list.Add(new TrackingHistoryChartItemData()
                            {
                                TradeDay = DateTimeHelper.ToDateTime(item.TradeDay.Value),
                                ForwardSpread = item.ForwardSpread,
                                BackwardSpread = item.BackwardSpread
                            });
                        }
                        // Reversing puts the rows in the opposite order from the one the server
                        // sent.
                        list.Reverse();
                    }
                }
            }
            return list;
        }

        #region IDisposable 成员

        /// <summary>
        /// The IsDisposed checks let Dispose run more than once without disposing a proxy twice.
        /// </summary>
        public void Dispose()
        {
            if (!_subscribeProxyG1.IsDisposed)
            {
                _subscribeProxyG1.Dispose();
            }

            if (!_subscribeProxyG2.IsDisposed)
            {
                _subscribeProxyG2.Dispose();
            }
        }

        #endregion
    }
}
