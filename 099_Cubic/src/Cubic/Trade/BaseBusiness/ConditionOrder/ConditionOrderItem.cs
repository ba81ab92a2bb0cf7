/*
 * Describes one condition order: its code, the boolean C# expression text, the order to place, the
 * symbols the expression reads and its clause list. The public properties are fixed at
 * construction. The manager fills Method with the compiled expression and Sp with the quote
 * subscription, and uses IsPending so the same item is not sent twice at once.
 */
using System.Collections.Generic;
using System.Reflection;
using Cubic.Quotation;

namespace Cubic.Trade.BaseBusiness.ConditionOrder
{
    public class ConditionOrderItem
    {
        public int ConditionCode
        {
            get;
            private set;
        }
        public string ConditionString
        {
            get;
            private set;
        }
        public OrderInput Input
        {
            get;
            private set;
        }
        public SymbolBase SourceSymbol
        {
            get;
            private set;
        }
        public SymbolBase TargetSymbol
        {
            get;
            private set;
        }
       
        public List<ConditionDetail> ConditionDetail
        {
            get;
            private set;
        }

        public ConditionOrderItem(int conditionCode, string conditionString, OrderInput input, SymbolBase sourceSymbol, List<ConditionDetail> conditiondetail, SymbolBase targetSymbol = null)
        {
            ConditionCode = conditionCode;
            ConditionString = conditionString;
            Input = input;
            SourceSymbol = sourceSymbol;
            TargetSymbol = targetSymbol;
            this.ConditionDetail = conditiondetail;
        }
        /// <summary>
        /// Set under lock on the item while SentOrder runs; cleared afterwards only if the item is
        /// still registered.
        /// </summary>
        internal bool IsPending = false;
        internal MethodInfo Method = null;
        internal SubscribeProxy Sp = null;
    }
}
