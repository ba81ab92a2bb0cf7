/*
 * Immutable record of one subscription: the symbol, the subscription type string and a callback
 * that takes a BroadcastItem, all set once in the constructor.
 */
using System;

namespace Cubic.Connection
{
    /// <summary>
    /// 一个订阅项：标的、订阅类型和收到广播时的回调
    /// </summary>
    public class SubscribeItemEx
    {
        public SubscribeItemEx(string symbol, string sType, Action<BroadcastItem> callBack)
        {
            this.Symbol = symbol;
            this.SType = sType;
            this.CallBack = callBack;
        }

        public string Symbol { get; private set; }

        public string SType { get; private set; }

        public Action<BroadcastItem> CallBack { get; private set; }
    }
}
