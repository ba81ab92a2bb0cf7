using System;

namespace Cubic.Quotation
{
    /// <summary>
    /// 自定义合约信息变化参数
    /// </summary>
    public class ComboSymbolsChangedArgs : EventArgs
    {
        /// <summary>
        /// 变化类型
        /// </summary>
        public char ChangedType { get; private set; }
        /// <summary>
        /// 变化合约
        /// </summary>
        public CustomComboSymbol ChangedItem { get; private set; }
        /// <summary>
        /// 合约信息变化参数 构造函数
        /// </summary>
        /// <param name="changedtype">变化类型</param>
        /// <param name="changeditem">变化合约</param>
        internal ComboSymbolsChangedArgs(char changedtype, CustomComboSymbol changeditem)
        {
            // The constructor is internal, so only this assembly can raise these args; the setters
            // are private, so handlers see fixed values.
            ChangedType = changedtype;
            ChangedItem = changeditem;
        }

    }


}
