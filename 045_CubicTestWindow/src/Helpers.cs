namespace Cubic.TestWindow
{
    /// <summary>
    /// 控制台接收退出信号
    /// </summary>
    delegate bool ConsoleCtrlDelegate(int dwCtrlType);

    /// <summary>
    /// 行情数据列表
    /// </summary>
    public enum ChartMode
    {
        /// <summary>
        /// 分钟类型
        /// </summary>
        Onemin = 1,
        /// <summary>
        /// Values run in order from 1, so the minute periods are 1 to 5.
        /// </summary>
        Fivemin = 2,
        Fifteenmin = 3,
        Thirtymin = 4,
        Sixtymin = 5,

        /// <summary>
        /// 天周期类型
        /// </summary>
        Day = 6,
        /// <summary>
        /// The day-based periods follow the minute periods, from 6 to 10.
        /// </summary>
        Week = 7,
        Month = 8,
        Quarterly = 9,
        Year = 10
    }
}
