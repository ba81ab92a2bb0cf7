/*
 * Event data for a batch state change, carrying the old and new state codes that the State setter
 * in BatchOrderProxyChild passes on.
 */
using System;
using System.Xml.Serialization;
using QuadeRia.Common;
using Cubic.Connection;
using Protocol;
namespace Cubic.Trade
{
    /// <summary>
    /// 大批次状态改变事件参数
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        public Char OldState { get; private set; }

        public Char NewState { get; private set; }

        public StateChangedEventArgs(Char oldState, Char newState)
        {
            OldState = oldState;
            NewState = newState;
        }
    }    
}
