/*
 * Lets a child control pass its mouse-down to the nearest enclosing WFControlBase.
 */
using System.Windows.Forms;

namespace Cubic.Wizard
{
    public static class WFControlHelper
    {
        /// <summary>
        /// 组合控件支持左键触发预览
        /// </summary>
        public static void RegisterPreviewMouseLeftButtonDownEvent(this Control control)
        {
            if (control == null)
            {
                return;
            }

            control.MouseDown += (sender, e) =>
            {
                // Only events raised on the control itself are handled.
                if (sender != control) { return; }
                Control wfb = control.Parent;
                // Walks up the parents; if no WFControlBase is found, nothing is called.
                while (!(wfb is WFControlBase) && wfb != null)
                {
                    wfb = wfb.Parent;
                }
                if (wfb != null)
                {
                    (wfb as WFControlBase).OnPreviewMouseLeftButtonDown(e);
                }
                
            };


        }
    }


}
