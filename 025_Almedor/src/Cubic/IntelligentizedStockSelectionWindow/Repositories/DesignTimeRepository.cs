/*
 * Implements IRepository with a fixed algorithm catalog and fixed stock query results. Favorites,
 * lines, stock types, sale category and query parameters are handed through to the Repository
 * singleton.
 */
using Cubic.Config.User;
using Cubic.IntelligentizedStockSelectionWindow.Models;
using Cubic.Quotation;
using System.Collections.Generic;

namespace Cubic.IntelligentizedStockSelectionWindow.Repositories
{
    public class DesignTimeRepository : IRepository
    {
        /// <summary>
        /// Returns two groups: IDs 1 to 3 with TypeID 1, and ID 4 with TypeID 2. Each title is one
        /// that Algorithm.AlgorithmEnum recognizes, so none maps to Unknown. The group IDs are not
        /// set and stay 0.
        /// </summary>
        public List<AlgorithmGroup> GetAlgorithmCategories()
        {
            return new List<AlgorithmGroup>
            {
                new AlgorithmGroup()
                {
                    GroupTitle = "人工智慧选股",
                    Algorithms = new List<Algorithm>()
                    {
                        new Algorithm(){Title="日线股价", ID=1, TypeID=1},
                        new Algorithm(){Title="分线股价", ID=2, TypeID=1},
                        new Algorithm(){Title="当日股价", ID=3, TypeID=1}
                    }
                },
                new AlgorithmGroup()
                {
                    GroupTitle = "K线区间选股",
                    Algorithms = new List<Algorithm>() 
                    { 
                        new Algorithm(){Title="K线区间", ID=4, TypeID=2} 
                    }
                }
            };
        }

        /// <summary>
        /// Favorite IDs are stored and read through Repository.GetInstance(), so they go to the
        /// same place as the catalog-independent data.
        /// </summary>
        public void SaveMyFavoriteAlgorithmIDs(IEnumerable<int> algorithmIDs)
        {
            Repository.GetInstance().SaveMyFavoriteAlgorithmIDs(algorithmIDs);
        }

        public List<int> GetMyFavoriteAlgorithmIDs()
        {
            return Repository.GetInstance().GetMyFavoriteAlgorithmIDs();
        }

        public List<Line> GetPredefinedLines()
        {
            return Repository.GetInstance().GetPredefinedLines();
        }

        public List<Line> GetCustomizedLines()
        {
            return Repository.GetInstance().GetCustomizedLines();
        }

        public void SaveCustomizedLines(List<Line> lines)
        {
            Repository.GetInstance().SaveCustomizedLines(lines);
        }

        public List<StockType> GetAllStockTypes()
        {
            return Repository.GetInstance().GetAllStockTypes();
        }

        /// <summary>
        /// Ignores queryParameters and calls the callback right away, on the calling thread, with
        /// four fixed stocks and a null exception. Each stock's symbol is looked up through
        /// QuotationCenter.QuotCenter.
        /// </summary>
        public void QueryStocks(QueryParametersBase queryParameters, System.Action<IEnumerable<Stock>, CallException> callback)
        {
            var center = QuotationCenter.QuotCenter;
            var stocks = new List<Stock>() { 
                                             new Stock(center.GetSymbol("600000"), 0.9), 
                                             new Stock(center.GetSymbol("600004"), 0.93), 
                                             new Stock(center.GetSymbol("600005"), 0.92),
                                             new Stock(center.GetSymbol("600006"), 0.79)};
            callback(stocks, null);
        }

        /// <summary>
        /// The synchronous overload returns the same four fixed stocks, built as a new list on each
        /// call, and also ignores queryParameters.
        /// </summary>
        public IEnumerable<Stock> QueryStocks(QueryParametersBase queryParameters)
        {
            var center = QuotationCenter.QuotCenter;
            var stocks = new List<Stock>() { 
                                             new Stock(center.GetSymbol("600000"), 0.9), 
                                             new Stock(center.GetSymbol("600004"), 0.93), 
                                             new Stock(center.GetSymbol("600005"), 0.92),
                                             new Stock(center.GetSymbol("600006"), 0.79)};
            return stocks;
        }

        /// <summary>
        /// Like the favorites and lines, the sale category and query parameters below come from the
        /// Repository singleton.
        /// </summary>
        public SaleCategory GetSaleCategory()
        {
            return Repository.GetInstance().GetSaleCategory();
        }

        public IntStockSelectionQueryParameters GetQueryParameters()
        {
            return Repository.GetInstance().GetQueryParameters();
        }

        public void SaveQueryPamameters(IntStockSelectionQueryParameters parameters)
        {
            Repository.GetInstance().SaveQueryPamameters(parameters);
        }
    }
}
