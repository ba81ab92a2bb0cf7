/*
 * Lists the lifecycle stages of a strategy, from unprepared through listening and triggering to
 * finished.
 */
using Log4cb;
using BLToolkit.Data;
using BLToolkit.DataAccess;

namespace StrategyTrade
{
    public enum StrategyState
    {
        Unprepared,     // 初始状态
        Prepared,       // 预状态，包含：数据准备完成、元素检查完成、相关资源锁定完成
        Listening,      // 侦听状态
        Triggered,      // 触发执行状态
        Finished        // 完成状态
    }    
    
    
}
