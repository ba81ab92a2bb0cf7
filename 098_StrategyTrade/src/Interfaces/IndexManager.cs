/*
 * Abstract, disposable source of Index objects, looked up one at a time by name or enumerated
 * together through Indexes.
 */
namespace StrategyTrade.Interfaces
{
    using Formula;
    using System;
    using System.Collections.Generic;

    public abstract class IndexManager : IDisposable
    {
        protected IndexManager()
        {
        }

        public abstract Index GetIndex(string name);
        public abstract void Dispose();

        public abstract IEnumerable<Index> Indexes { get; }
    }
}
