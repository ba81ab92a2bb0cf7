/*
 * Serializable strategy bar states; zero, the enum default, is not a named member.
 */
using System;

namespace Cubic.TradeComponents.StrategyTrades
{
    [Serializable]
    public enum StrategyBarState
    {
        Paused = 1,
        Waiting = 2,
        Listening = 3,
        Running = 4,
    }
}
