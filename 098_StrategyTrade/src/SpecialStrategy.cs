/*
 * Declares the serializable base for special detail strategies and registers LoopStrategy as a
 * known derived type.
 */
using System.Runtime.Serialization;

namespace StrategyTrade
{
    /// <summary>
    /// 特殊策略基类
    /// </summary>
    [DataContract]
    [KnownType(typeof(LoopStrategy))]
    public class SpecialStrategy : DetailStrategyBase
    {
        public SpecialStrategy()
        {
        }
    }
}
