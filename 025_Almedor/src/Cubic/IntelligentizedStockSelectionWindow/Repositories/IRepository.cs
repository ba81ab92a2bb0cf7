/*
 * Declares the data access the stock-selection window relies on: algorithm categories, favourite
 * algorithm IDs, predefined and customized lines, stock types, sale category, saved query
 * parameters and stock queries.
 */
using System;
using System.Collections.Generic;
using Cubic.IntelligentizedStockSelectionWindow.Models;
using Cubic.Config.User;

namespace Cubic.IntelligentizedStockSelectionWindow.Repositories
{
    public interface IRepository
    {
        List<AlgorithmGroup> GetAlgorithmCategories();

        List<int> GetMyFavoriteAlgorithmIDs();

        void SaveMyFavoriteAlgorithmIDs(IEnumerable<int> algorithmIDs);

        List<Line> GetPredefinedLines();

        List<Line> GetCustomizedLines();

        List<StockType> GetAllStockTypes();

        void SaveCustomizedLines(List<Line> lines);

        /// <summary>
        /// Returns nothing; the stocks or a CallException are handed to the callback.
        /// </summary>
        void QueryStocks(QueryParametersBase queryParameters,
                         Action<IEnumerable<Stock>, CallException> callback);

        /// <summary>
        /// Overload that returns the stocks directly, with no error value.
        /// </summary>
        IEnumerable<Stock> QueryStocks(QueryParametersBase queryParameters);

        SaleCategory GetSaleCategory();

        IntStockSelectionQueryParameters GetQueryParameters();

        void SaveQueryPamameters(IntStockSelectionQueryParameters parameters);
    }
}
