/*
 * Normal, Add and Update take the underlying values 0, 1 and 2 by declaration order.
 */
namespace FSArbitragingWindow
{
    /// <summary>
    /// 帐户单元格的状态：查看、新增、修改（各用一个模板）
    /// </summary>
    public enum OperateMode
    {
        Normal,
        Add,
        Update
    }
}
