/*
 * Holds the provider names Access and SQLite as string constants.
 */
namespace StrategyTrade
{
    internal static class DataProviderName
    {
        public const string Access = "Access";
        public const string SQLite = "SQLite";
    }
}
