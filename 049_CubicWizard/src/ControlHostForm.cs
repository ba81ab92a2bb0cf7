/*
 * Borderless WinForms form that stays out of the taskbar and serves as a surface for hosted
 * controls.
 */
using System.Windows.Forms;

namespace Cubic.Wizard
{
    /// <summary>
    /// 承载WinForms控件的无边框窗体,由WFControlHost放入WPF窗体中
    /// </summary>
    public class ControlHostForm : Form
    {
        public ControlHostForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
        }
    }
}
