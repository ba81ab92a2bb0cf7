/*
 * Bar data for one instrument keyed by integer index, with events for ticks and updates. It also
 * carries identity, period, ex-dividend settings, the real bar count and a left-shift count.
 */
using System;
using System.Collections.Generic;

namespace Formula
{
    /// <summary>
    /// 行情数据源
    /// </summary>
    public interface ILineDataSource : IDictionary<int, LineData>, IDisposable
    {
        event Action<ILineDataSource, bool> Tick;
        event Action<ILineDataSource> Updated;
        string StkName { get; set; }
        string StkID { get; set; }
        string ExchID { get; set; }
        ExdividendType ExType { get; set; }
        List<ExdividendInfo> ExdividendInfos { get; set; }

        Period Period { get; set; }
        int PeriodN { get; set; }
        //行情实际行数
        int RealCount { get; }

        int LeftShiftCount { get; set; }
    }
}
