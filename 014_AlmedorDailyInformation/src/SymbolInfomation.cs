/*
 * Holds one information category for a symbol: its name, its sort key and its text.
 */
namespace Cubic.DailyInformation
{
    public class SymbolInfomation
    {
        /// <summary>
        /// The internal setter lets the window fill in text that is fetched later on demand.
        /// </summary>
        public string CategoryInfomation { get; internal set; }
        public string CategoryName { get; private set; }
        public int SortSerial { get; private set; }
        internal SymbolInfomation(
            string categoryInfomation,
            string categoryName,
            int sortSerial)
        {
            this.CategoryInfomation=categoryInfomation;
            this.CategoryName=categoryName;
            this.SortSerial=sortSerial;
        }
    }
}
