using System.Windows.Controls;

namespace Cubic.DefaultWindow2
{
    /// <summary>
    /// 首页各行情区的标题文字：点击打开对应的行情窗口（DefaultWindow 的 Open*QuotationCommand 以它为发送者）。
    /// </summary>
    public class EditorTextBlock : TextBlock
    {
    }
}
