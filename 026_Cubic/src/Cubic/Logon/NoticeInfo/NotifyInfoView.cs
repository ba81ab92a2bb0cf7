/*
 * Builds a window whose content is a ListBox bound directly to the caller's notice list, showing
 * each NoticeTitle. The double-click handler reads whatever notice is selected when the click
 * lands and opens that one over this window.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.GlobalInfo;
using Cubic.Wizard;

namespace Cubic.Logon.NoticeInfo
{
    /// <summary>
    /// The list of system notices NoticeInfoManager shows; a double click opens the notice's text
    /// (NotifyInfoTextControl).
    /// </summary>
    public class NotifyInfoView : WindowBase
    {
        public NotifyInfoView(List<SystemManagementInfo> infos)
        {
            Caption = "系统通知";
            var list = new ListBox { ItemsSource = infos, DisplayMemberPath = "NoticeTitle", MinWidth = 300, MinHeight = 200 };
            list.MouseDoubleClick += (s, e) =>
            {
                var info = list.SelectedItem as SystemManagementInfo;
                // Skips the click when nothing is selected, so no text window opens.
                if (info != null)
                {
                    new NotifyInfoTextControl(info).Show(this.Window, false);
                }
            };
            Content = list;
        }
    }
}
