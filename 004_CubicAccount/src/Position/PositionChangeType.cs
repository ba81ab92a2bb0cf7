using QuadeRia.Common;
using Cubic.Quotation;

namespace Cubic.Account.Position
{
    /// <summary>
    /// How a holding changed in a filtered list: Add, Remove or Update.
    /// </summary>
    public enum PositionChangeType
    {
        /// <summary>
        /// 新增
        /// </summary>
        Add,
        /// <summary>
        /// 移除
        /// </summary>
        Remove,
        /// <summary>
        /// 修改
        /// </summary>
        Update
    }
}
