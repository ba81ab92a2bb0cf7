/*
 * Declares the handler signature for workflow UI events.
 */
namespace Cubic.TradeComponents.StrategyTrades
{
    internal delegate void WorkflowUIEventHandler(object sender, WorkflowUIEventArgs e);
}
