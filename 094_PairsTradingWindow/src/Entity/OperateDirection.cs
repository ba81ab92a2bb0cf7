using System.ComponentModel.DataAnnotations;

namespace PairsTradingWindow.Entity
{
    /// <summary>
    /// 运算方向
    /// </summary>
    public enum OperateDirection : short
    {
        /// <summary>正向</summary>
        [Display(Name = "正向")]
        Forward = 0,

        /// <summary>反向</summary>
        [Display(Name = "反向")]
        Backward = 1
    }
}
