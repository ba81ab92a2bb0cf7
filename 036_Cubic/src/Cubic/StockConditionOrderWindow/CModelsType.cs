namespace Cubic.StockConditionOrderWindow
{
    #region using

    using System.ComponentModel.Design;
    using System.Net.NetworkInformation;
    using System.Runtime.Remoting;
    using System.Resources;
    using System.Timers;
    using System.Diagnostics.CodeAnalysis;

    using BLToolkit.Data;
    using BLToolkit.DataAccess;

    #endregion using
  
    #region using Cubic

    using Cubic.Business;
    using Cubic.Wizard;
    using Cubic.GlobalInfo;

    #endregion using Cubic

	/// <summary>
	/// 定义比较类型
	/// </summary>
	public enum ConditionMode
	{
        /// <summary>
        /// 大于
        /// </summary>
        Grade,
        /// <summary>
        /// 小于
        /// </summary>
        Less,
        /// <summary>
        /// 大于等于
        /// </summary>
        GradeAndeEqual,
        /// <summary>
        /// 小于等于
        /// </summary>
        LessAndEqual,
        /// <summary>
        /// 且
        /// </summary>
        And,
        /// <summary>
        /// 或
        /// </summary>
        Or,
        /// <summary>
        /// 空值
        /// </summary>
        NullValue
	}

    /// <summary>
    /// 条件'类型'
    /// </summary>
    internal enum ConditionType
    {
        /// <summary>
        /// Zero value, so a ConditionType that is never assigned reads as Default rather than as
        /// Compare or Rate; the explicit numbers keep 1 and 2 fixed if members are reordered or
        /// converted to and from integers.
        /// </summary>
        Default = 0x0,
        /// <summary>                         
        /// 默认比较条件                        
        /// </summary>   
        Compare = 1,
        /// <summary>
        /// 最新价与价次标志
        /// </summary>
        Rate = 2
    }
}
