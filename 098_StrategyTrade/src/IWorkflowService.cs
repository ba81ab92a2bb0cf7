namespace StrategyTrade
{
    /// <summary>
    /// A service a Workflow holds (AddService) and its activities look up by type (GetService).
    /// </summary>
    public interface IWorkflowService
    {
    }
}
