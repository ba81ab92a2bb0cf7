/*
 * Plain data holder pairing a line name with an integer identifier.
 */
namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// 画线方法对象
    /// </summary>
    public class LineDrawMethod
    {
        public string LineName { get; set; }
        /// <summary>
        /// Any integer is accepted; nothing here enforces uniqueness.
        /// </summary>
        public int LineID { get; set; }
    }
}
