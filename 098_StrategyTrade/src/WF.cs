/*
 * Defines how activities are grouped, their execution states, and the callback type that receives
 * an activity's execution context.
 */
namespace StrategyTrade
{
    public enum ActivityComboType
    {
        Singleton,  // 单个活动
        Sequence,   // 顺序活动
        Pick        // 挑选活动
    }

    public enum ActivityState
    {
        Initialized, Executing, Closed
    }
    
    
    public delegate void ActivityEventHandler(ActivityExecutionContext context);
    
    
}
