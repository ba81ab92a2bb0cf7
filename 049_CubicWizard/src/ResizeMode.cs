/*
 * Window edge-resize options stored as uint: none, normal or automatic.
 */
namespace Cubic.Wizard
{
    /// <summary>
    /// 窗体边缘调整方式
    /// </summary>
    public enum ResizeMode:uint
    {
        NoResize = 0,
        Normal = (1),
        AutoResize = (2)
    }
}
