/*
 * Provides the data behind the intelligent stock-selection window as a single shared instance that
 * is reached through GetInstance. Algorithm categories come from the server through a blocking
 * request and are cached after the first successful fetch. Chart lines come from two places: the
 * predefined set lives in the user config, and the custom set lives in the user database, keyed by
 * the current auth code. Favorite algorithm IDs and query parameters are written back through
 * ConfigTool into the static Config, which the private constructor loads once. Stock queries, both
 * blocking and callback-based, share convertParameters to turn a QueryParametersBase into an
 * ALGOIntSelectStockREQ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.IntelligentizedStockSelectionWindow.Models;
using Cubic.GlobalInfo;
using Protocol;
using QUABETRO;
using Cubic.Quotation;
using Cubic.Connection;
using QuadeRia.Common.Database;
using BLToolkit.Data.Linq;
using NorraBex;
using Formula;
using Cubic.Config;
using Cubic.Config.User;

namespace Cubic.IntelligentizedStockSelectionWindow.Repositories
{
    /// <summary>
    /// Singleton implementation of IRepository; all cached and configuration state is held in
    /// static fields, so every caller sees the same data.
    /// </summary>
    public class Repository : IRepository
    {
        /// <summary>
        /// Runs once, from the static initializer of _repostory, and fills the static Config from
        /// the IntStockSelectionSettings node of the user config.
        /// </summary>
        private Repository()
        {
            Cubic.Config.ConfigTool.GetNodeInUserConfig<IntStockSelectionSettings>(out Config);
        }
        /// <summary>
        /// Always returns the same instance, created when the type is initialized.
        /// </summary>
        public static Repository GetInstance()
        {
            return _repostory;
        }

        /// <summary>
        /// 获取选股条件的分类。
        /// </summary>
        /// <returns></returns>
        public List<AlgorithmGroup> GetAlgorithmCategories()
        {
            // Once a remote fetch has succeeded, the cached list is returned as is and the server
            // is never asked again.
            if (_algorithmsUpdated) return _algorithmCategories;

            List<AlgorithmGroup> algorithms;
            var tried = tryGetAlgorithmCategoriesRemote(out algorithms);
            // Only a successful fetch is cached; after a failure the empty list is returned and
            // the next call tries the server again.
            if (tried)
            {
                _algorithmCategories = algorithms;
                _algorithmsUpdated = true;
            }

            return algorithms;
        }

        /// <summary>
        /// Sends a blocking QRYIntSelectStockALGOREQ with the short timeout and maps each returned
        /// group and its children into AlgorithmGroup and Algorithm objects; returns false, with an
        /// empty list, when there is no answer or it has no group list.
        /// </summary>
        private bool tryGetAlgorithmCategoriesRemote(out List<AlgorithmGroup> algorithms)
        {
            algorithms = new List<AlgorithmGroup>();
            var success = false;

            QRYIntSelectStockALGOREQ request = new QRYIntSelectStockALGOREQ();
            QRYIntSelectStockALGOANS response = GlobalInfo.RequestCenter.ReqCenter.Request(request, Timeout.Short) as QRYIntSelectStockALGOANS;
            if (response != null && response.IntSelectStockGroupGroup != null)
            {
                foreach (var item in response.IntSelectStockGroupGroup)
                {
                    var algr = new AlgorithmGroup() { ID = (int)item.IntSelectStockType, GroupTitle = (string)item.IntSelectStockName };
                    algr.Algorithms = new List<Algorithm>();

                    // A group whose child collection has no items is kept, with an empty
                    // Algorithms list.
                    if (item.IntSelectStockAlgoGroupGroup.Items != null)
                    {
                        foreach (var child in item.IntSelectStockAlgoGroupGroup.Items)
                        {
                            Algorithm algt = new Algorithm() { ID = (int)child.SelectStockID, Title = (string)child.SelectStockName, Description = (string)child.SelectStockDesc, TypeID = (int)child.IntSelectStockType };
                            algr.Algorithms.Add(algt);
                        }
                    }
                    algorithms.Add(algr);
                }
                // A response that has a group list but no groups still counts as success, so an
                // empty result gets cached.
                success = true;
            }

            return success;
        }

        /// <summary>
        /// 获取预定义的线。
        /// </summary>
        /// <returns></returns>
        public List<Line> GetPredefinedLines()
        {
            var predefinedLines = Config.PredefinedLines;

            var results = new List<Line>();
            // When the config has no predefined lines, the built-in default set is written into
            // the in-memory Config; it reaches disk only when a later call saves Config.
            if (predefinedLines.Items == null || predefinedLines.Items.Count == 0)
            {
                predefinedLines.Items = new List<LineInfo>
                {
                    new LineInfo { PointsString = "(0,18.57);(1,17.82);(2,16.47);(3,15.44);(4,14.15);(5,12.61);(6,11.21);(7,9.86);(8,8.60);(9,7.15);(10,5.88);(11,5.03);(12,4.54);(13,4.11);(14,3.63);(15,3.08);(16,2.64);(17,2.55);(18,1.56);(19,0.03)" },
                    new LineInfo { PointsString = "(0,19);(1,17.49);(2,16.33);(3,15.10);(4,13.93);(5,12.72);(6,11.15);(7,9.62);(8,8.30);(9,7.81);(10,7.44);(11,7.44);(12,8.52);(13,8.88);(14,8.93);(15,8.46);(16,7.29);(17,5.93);(18,4.12);(19,2.62)"},
                    new LineInfo { PointsString = "(0,18.92);(1,16.22);(2,13.74);(3,11.03);(4,8.34);(5,6.80);(6,5.67);(7,5.49);(8,5.41);(9,5.30);(10,5.49);(11,6.14);(12,6.60);(13,6.88);(14,7.07);(15,7.07);(16,7.07);(17,7.07);(18,7.07);(19,7.07)" },
                    new LineInfo { PointsString = "(0,0.30);(1,1.24);(2,2.12);(3,3.06);(4,3.96);(5,5.03);(6,6.28);(7,7.51);(8,8.88);(9,10.37);(10,12.30);(11,13.88);(12,15.16);(13,16.27);(14,17.01);(15,17.30);(16,17.49);(17,17.86);(18,18.14);(19,18.64)" },
                    new LineInfo { PointsString = "(0,0.07);(1,1.62);(2,3.47);(3,5.26);(4,6.66);(5,7.94);(6,9.08);(7,10.55);(8,12.06);(9,13.37);(10,14.62);(11,15.85);(12,16.84);(13,17.58);(14,17.68);(15,16.24);(16,14.00);(17,12.28);(18,11.26);(19,10.51)" },
                    new LineInfo { PointsString = "(0,18.92);(1,16.01);(2,13.88);(3,12.49);(4,10.95);(5,8.20);(6,5.58);(7,4.72);(8,4.28);(9,4.00);(10,3.44);(11,2.79);(12,2.60);(13,2.60);(14,2.60);(15,2.60);(16,2.60);(17,2.60);(18,2.60);(19,2.69)" },
                    new LineInfo{ PointsString = "(0,0);(1,1.38);(2,2.71);(3,3.84);(4,4.79);(5,5.94);(6,7.09);(7,8.21);(8,9.33);(9,10.51);(10,11.79);(11,13.03);(12,14.09);(13,15.62);(14,17.45);(15,19);(16,19);(17,19);(18,19);(19,19)" },
                    new LineInfo { PointsString = "(0,0.19);(1,2.95);(2,5.26);(3,6.88);(4,8.06);(5,9.12);(6,10.37);(7,11.62);(8,13.15);(9,16.42);(10,19);(11,19);(12,19);(13,17.51);(14,16.16);(15,15.82);(16,16.25);(17,16.93);(18,17.96);(19,17.96)" },
                    new LineInfo { PointsString = "(0,0.20);(1,2.12);(2,3.78);(3,5.51);(4,7.30);(5,8.80);(6,10.27);(7,11.48);(8,12.72);(9,13.97);(10,15.08);(11,15.92);(12,16.75);(13,17.53);(14,17.96);(15,17.58);(16,16.36);(17,14.69);(18,13.31);(19,12.34)" },
                };
            }
            // Entries whose point string fails to parse are dropped, so the result can hold fewer
            // lines than the config.
            foreach (var item in predefinedLines.Items)
            {
                var line = Line.TryDeserialize(item.PointsString);
                if (line != null)
                {
                    results.Add(line);
                }
            }
            return results;
        }

        /// <summary>
        /// 获取自定义的线。
        /// </summary>
        /// <returns></returns>
        public List<Line> GetCustomizedLines()
        {
            // Returns the current user's lines in ascending Sequence order, which is the order
            // SaveCustomizedLines wrote them in.
            var lines = new List<Line>();

            using (var db = GlobalContext.UserContext.UserDB.GetConnection())
            {
                var records = from x in LineRecord.Records where x.AuthCode == GlobalContext.UserContext.AuthCode orderby x.Sequence select x;
                if (records != null)
                {
                    foreach (var record in records)
                    {
                        // The TryDeserialize result is added even when it is null, so every stored
                        // record keeps its position in the list.
                        var line = Line.TryDeserialize(record.Line);
                        lines.Add(line);
                    }
                }
            }

            return lines;
        }
        /// <summary>
        /// 保存自定义的线。
        /// </summary>
        /// <param name="lines"></param>
        public void SaveCustomizedLines(List<Line> lines)
        {
            // Replaces the user's whole saved set inside one transaction: all rows for the auth
            // code are deleted and the list is then reinserted.
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                conn.BeginTransaction();
                LineRecord.Records.Delete(x => x.AuthCode == GlobalContext.UserContext.AuthCode);
                // Sequence starts at 1 and follows list order; for three lines the rows get 1, 2
                // and 3, and GetCustomizedLines sorts by this value to rebuild the order.
                int seq = 0;
                foreach (var item in lines)
                {
                    seq++;
                    string lineStr = null;
                    // A null entry is stored with a null Line, so its position is still recorded.
                    if (item != null)
                    {
                        lineStr = item.Serialize();
                    }
                    LineRecord.Records.Insert(() => new LineRecord { AuthCode = GlobalContext.UserContext.AuthCode, Sequence = seq, Line = lineStr });
                }
                conn.CommitTransaction();
            }
        }

        /// <summary>
        /// 保存常用的选股条件的ID序列。
        /// </summary>
        /// <param name="algorithmIDs"></param>
        public void SaveMyFavoriteAlgorithmIDs(IEnumerable<int> algorithmIDs)
        {
            var myAlgorithmIDs = Config.MyFavoriteAlgorithmIDs;

            // With null input the stored list is left unchanged, but Config is still saved below.
            if (algorithmIDs != null)
            {
                var ids = from id in algorithmIDs select new AlgorithmID() { ID = id };

                // The existing IDs are cleared before the new ones are added, so the call replaces
                // the list rather than merging into it; the order of the input is kept.
                myAlgorithmIDs.Items.Clear();
                myAlgorithmIDs.Items.AddRange(ids.ToList());
            }

            //保存在用户的本地配置文件中	
            ConfigTool.SaveUserConfig(Config);
        }

        /// <summary>
        /// 获取常用的选股条件的ID序列。
        /// </summary>
        /// <returns></returns>
        public List<int> GetMyFavoriteAlgorithmIDs()
        {
            var myAlgorithmIDs = Config.MyFavoriteAlgorithmIDs;
            var items = myAlgorithmIDs.Items;
            // Returns null when the config has no item list, which callers can tell apart from an
            // empty favorites list.
            if (items != null)
            {
                var ids = from n in items select n.ID;
                return ids.ToList();
            }
            return null;
        }

        /// <summary>
        /// 获取所有的股票类型。
        /// </summary>
        /// <returns></returns>
        public List<StockType> GetAllStockTypes()
        {
            // Stock types come from the global constant table under the StkType key; each entry's
            // InteriorId becomes the ID and its DisplayName the name, and an empty list is
            // returned when the table has nothing.
            var sts = GlobalConst.GetGlobalConstDataList("StkType");
            var results = new List<StockType>();
            if (sts != null && sts.Count > 0)
            {
                foreach (var item in sts)
                {
                    StockType st = new StockType
                    {
                        ID = item.InteriorId,
                        Name = item.DisplayName
                    };
                    results.Add(st);
                }
            }
            return results;
        }

        /// <summary>
        /// 查询股票。
        /// </summary>
        /// <param name="queryParameters">查询条件。</param>
        /// <param name="callback">查询后的回调。</param>
        public void QueryStocks(QueryParametersBase queryParameters, Action<IEnumerable<Stock>, CallException> callback)
        {
            // Without a callback there is nowhere to deliver results, so no request is sent.
            if (callback == null) return;
            var conn = ConnectionCenter.ConnCenter;
            var request = new ALGOIntSelectStockREQ();
            request.AuthCode = GlobalContext.UserContext.AuthCode;
            convertParameters(queryParameters, request);
            // Handles the asynchronous response: when the response succeeds, each entry's StkID is
            // resolved to a symbol and wrapped with its correlation coefficient; otherwise an
            // error carrying the response's message, or a fixed no-response message, is reported.
            Action<ResponseItem> callBack = (response) =>
            {
                ALGOIntSelectStockANS ansMessage = null;
                if (response != null && response.IsSuccess == true)
                {
                    ansMessage = response.Package.Message as ALGOIntSelectStockANS;
                    var stocks = new List<Stock>();
                    if (ansMessage != null && ansMessage.AlgoStockGroup != null)
                    {
                        var quotClient = QuotationCenter.QuotCenter;
                        foreach (var item in ansMessage.AlgoStockGroup)
                        {
                            var symbol = quotClient.GetSymbol(item.StkID);
                            Stock stock = new Stock(symbol, item.RelatedCoefficient);
                            stocks.Add(stock);
                        }
                    }
                    // A successful response with no stock group still delivers an empty list, not
                    // null.
                    invoke(() => { callback(stocks, null); });
                }
                else
                {
                    invoke(() => { callback(null, new CallException(response == null ? "没有收到应答消息。" : response.ErrorMessage)); });
                }
            };
            // Exceptions raised while sending the request are reported through the same callback,
            // so the caller gets exactly one outcome from this path.
            try
            {
                conn.RequestAsync(Service.ConstService.Query, request, callBack, Timeout.TwoMinLong);
            }
            catch (Exception ex)
            {
                invoke(() => { callback(null, new CallException(ex.Message)); });
            }
        }

        /// <summary>
        /// Every QueryStocks callback, whether for success or failure, passes through
        /// CommonDispatcher.Dispatcher.Invoke.
        /// </summary>
        private void invoke(Action action)
        {
            QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(action);
        }

        /// <summary>
        /// 查询股票。
        /// </summary>
        /// <param name="queryParameters">查询条件。</param>
        public IEnumerable<Stock> QueryStocks(QueryParametersBase queryParameters)
        {
            // Blocking version of the query; it waits up to the two-minute timeout and returns an
            // empty list when no usable answer arrives.
            List<Stock> stockResults = new List<Stock>();
            var conn = ConnectionCenter.ConnCenter;
            ALGOIntSelectStockREQ reqMessage = new ALGOIntSelectStockREQ();
            reqMessage.AuthCode = GlobalContext.UserContext.AuthCode;
            convertParameters(queryParameters, reqMessage);

            ALGOIntSelectStockANS ansMessage = GlobalInfo.RequestCenter.ReqCenter.Request(reqMessage, Timeout.TwoMinLong) as ALGOIntSelectStockANS;
            if (ansMessage != null && ansMessage != null && ansMessage.AlgoStockGroup != null)
            {
                var quotClient = QuotationCenter.QuotCenter;
                foreach (var item in ansMessage.AlgoStockGroup)
                {
                    // Here the symbol key is ExchID joined with StkID as a string.
                    var symbol = quotClient.GetSymbol(item.ExchID + (string)item.StkID);
                    Stock stock = new Stock(symbol, item.RelatedCoefficient);
                    stockResults.Add(stock);
                }
            }
            return stockResults;
        }

        /// <summary>
        /// Copies the fields common to all algorithms and then the fields specific to each
        /// algorithm kind; queryParameters must be the subtype that matches
        /// Algorithm.AlgorithmEnum, because the cast result below is used without a check.
        /// </summary>
        private static void convertParameters(QueryParametersBase queryParameters, ALGOIntSelectStockREQ request)
        {
            request.SelectStockName = queryParameters.Algorithm.Title;
            request.SelectStockID = queryParameters.Algorithm.ID;
            request.NewPrice1 = queryParameters.MinPrice == null ? null : (DoubleField)queryParameters.MinPrice;
            request.NewPrice2 = queryParameters.MaxPrice == null ? null : (DoubleField)queryParameters.MaxPrice;
            // The guard keeps the conversion from millions to units finite: 5 (million) becomes
            // 5,000,000. When the bound is null, the lifted comparison is false and the request
            // field is left unset.
            if (double.MaxValue / 1000000 > queryParameters.MinTotalMktKnockAmtMillion) request.TotalMktKnockAmt1 = queryParameters.MinTotalMktKnockAmtMillion == null ? null : (DoubleField)(queryParameters.MinTotalMktKnockAmtMillion * 1000000);
            if (double.MaxValue / 1000000 > queryParameters.MaxTotalMktKnockAmtMillion) request.TotalMktKnockAmt2 = queryParameters.MaxTotalMktKnockAmtMillion == null ? null : (DoubleField)(queryParameters.MaxTotalMktKnockAmtMillion * 1000000);
            request.TotalMktKnockQty1 = queryParameters.MinTotalMktKnockQty == null ? null : (Int64Field)queryParameters.MinTotalMktKnockQty;
            request.TotalMktKnockQty2 = queryParameters.MaxTotalMktKnockQty == null ? null : (Int64Field)queryParameters.MaxTotalMktKnockQty;
            // Exchanges are serialized to a string by Helper.SerializeExchanges before being
            // placed in the request.
            request.ExchList = (StringField)(Helper.SerializeExchanges(queryParameters.Exchange));
            request.StkTypeList = queryParameters.StockTypes;
            switch (queryParameters.Algorithm.AlgorithmEnum)
            {
                // The daily, minute and K-line kinds send the datum date as DateTime ticks
                // together with their own interval; the minute kind also sends a search target.
                case AlgorithmEnum.Daily:
                    var p = queryParameters as QueryParametersDaily;
                    request.SearchDate = p.DatumDate.Ticks;
                    request.SearchInterval = p.Interval;
                    request.SampleDataGroup = getSampleData(p.SamplePoints);
                    break;
                case AlgorithmEnum.Minute:
                    var m = queryParameters as QueryParametersMinute;
                    request.SearchTarget = m.SearchTarget;
                    request.SearchDate = m.DatumDate.Ticks;
                    request.SearchInterval = m.Interval;
                    request.SampleDataGroup = getSampleData(m.SamplePoints);
                    break;
                // The intraday kind sends no search date and always uses an interval of 1.
                case AlgorithmEnum.Today:
                    var t = queryParameters as QueryParametersToday;
                    request.SampleDataGroup = getSampleData(t.SamplePoints);
                    request.SearchInterval = 1;
                    break;
                case AlgorithmEnum.KLine:
                    var k = queryParameters as QueryParametersKLine;
                    request.SearchDate = k.DatumDate.Ticks;
                    request.SearchInterval = k.SearchInterval;
                    request.SampleDataGroup = getSampleData(k.SamplePoints);
                    break;
                // Any other algorithm kind sends only the common fields set above.
                default:
                    break;
            }
        }

        /// <summary>
        /// Turns a plain series into sample items whose SamplePoint is the list index; for example,
        /// [10.5, 11.2] becomes points 0→10.5 and 1→11.2. Null or empty input yields an empty
        /// SampleData, not null.
        /// </summary>
        private static ALGOIntSelectStockREQ.SampleData getSampleData(List<double> sample)
        {
            var sampleData = new ALGOIntSelectStockREQ.SampleData();
            if (sample != null && sample.Count > 0)
            {
                for (int i = 0; i < sample.Count; i++)
                {
                    var item = new ALGOIntSelectStockREQ.SampleData.SampleDataItem() { SamplePoint = i, SampleData1 = sample[i] };
                    sampleData.Items.Add(item);
                }
            }
            return sampleData;
        }

        /// <summary>
        /// Overload for bar data: each index carries high, low, open and close instead of a single
        /// value, with the same indexing and the same empty-input behavior.
        /// </summary>
        private static ALGOIntSelectStockREQ.SampleData getSampleData(List<LineData> sample)
        {
            var sampleData = new ALGOIntSelectStockREQ.SampleData();
            if (sample != null && sample.Count > 0)
            {
                for (int i = 0; i < sample.Count; i++)
                {
                    var item = new ALGOIntSelectStockREQ.SampleData.SampleDataItem() { SamplePoint = i, HighPrice = sample[i].High, Lowprice = sample[i].Low, OpenPrice = sample[i].Open, Closeprice = sample[i].Close };
                    sampleData.Items.Add(item);
                }
            }
            return sampleData;
        }

        /// <summary>
        /// 获取当前的销售模式。
        /// </summary>
        public SaleCategory GetSaleCategory()
        {
            // Reads the SaleCategory node from the user config on every call; it is not cached in
            // Config.
            SaleCategory category;
            ConfigTool.GetNodeInUserConfig(out category);
            return category;
        }

        /// <summary>
        /// Returns the query-parameter object held inside the shared Config.
        /// </summary>
        public IntStockSelectionQueryParameters GetQueryParameters()
        {
            return Config.IntStockSelectionQueryParameters;
        }

        public void SaveQueryPamameters(IntStockSelectionQueryParameters parameters)
        {
            // Saves the whole shared Config through ConfigTool, the same save used for the
            // favorites.
            ConfigTool.SaveUserConfig(Config);
        }

        /// <summary>
        /// Static cache flag read by GetAlgorithmCategories; it is set only after a successful
        /// remote fetch and is never reset.
        /// </summary>
        private static bool _algorithmsUpdated = false;
        private static List<AlgorithmGroup> _algorithmCategories = null;
        //公共字段
        public static IntStockSelectionSettings Config;
        /// <summary>
        /// Static fields initialize in textual order, so Config is still unset until this
        /// constructor runs and fills it.
        /// </summary>
        private static Repository _repostory = new Repository();
    }
}
