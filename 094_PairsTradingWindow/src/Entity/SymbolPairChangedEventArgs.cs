/*
 * Event data carrying a SymbolPair and a single char that classifies the change made to that pair.
 */
using System;
using Cubic.Quotation;

namespace PairsTradingWindow.Entity
{
    internal class SymbolPairChangedEventArgs : EventArgs
    {
        internal SymbolPair Pair { get; private set; }
        internal char ChangedType { get; private set; }

        internal SymbolPairChangedEventArgs(SymbolPair pair, char changedtype)
        {
            Pair = pair;
            ChangedType = changedtype;
        }

    }
}
