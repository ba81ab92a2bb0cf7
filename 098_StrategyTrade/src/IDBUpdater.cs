/*
 * Declares a versioned database update and a per-table data-preservation check.
 */
using QuadeRia.Common.Database;

namespace StrategyTrade
{
    public interface IDBUpdater
    {
        void UpdateDB(int version, DBConnection conn);

        bool NeedPreserveData(string tableName);
    }
}
