/*
 * Shared settings: the performance-counter category prefix for each server type ("GateWay" for
 * Gateway, "CBS" for AppServer), and a 10,000 ms status read interval.
 */
using System;
using System.Collections.Generic;
using Mgmt.Models;

namespace Mgmt.Infrastructure
{
    public class GlobalConst
    {
        public static readonly Dictionary<ServerType, string> PerformanceCounterCategoryPrefixDic = new Dictionary<Models.ServerType, string>
        {
            {ServerType.Gateway,"GateWay"},
            {ServerType.AppServer,"CBS"}
        };

        public const Int32 ServerStatusReadIntervalMS = 10000;
    }
}
