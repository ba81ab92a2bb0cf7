/*
 * Lists possible workflow states: initialized, running, paused, aborted, completed.
 */
namespace StrategyTrade
{
    /// <summary>
    /// 工作流状态
    /// </summary>
    public enum WorkflowState
    {
        Initialized,
        Running,
        Paused,
        Aborted,
        Completed
    }

    
    
}
