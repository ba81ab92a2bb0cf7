/*
 * Popup that opens below a target element and closes when the user clicks outside it. Popup and
 * Close only set the target and placement and switch IsOpen.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Cubic.Wizard
{
    /// <summary>
    /// 在指定元素旁弹出的浮动面板,点击面板以外的地方时关闭
    /// </summary>
    public class PopupWindow : Popup
    {
        public PopupWindow()
        {
            this.StaysOpen = false;
            this.Placement = PlacementMode.Bottom;
        }

        /// <summary>
        /// 在target下方弹出;rect给出相对target的位置区域
        /// </summary>
        public void Popup(UIElement target, Rect? rect = null)
        {
            this.PlacementTarget = target;
            // Rect.Empty lets WPF place the popup against the target's own bounds.
            this.PlacementRectangle = rect ?? Rect.Empty;
            this.IsOpen = true;
        }

        public void Close()
        {
            this.IsOpen = false;
        }
    }
}
