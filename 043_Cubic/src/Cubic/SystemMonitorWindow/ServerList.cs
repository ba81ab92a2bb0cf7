using System;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;

namespace Cubic.SystemMonitorWindow
{
    /// <summary>
    /// The server categories of the window in an accordion, one section per category.
    /// </summary>
    public class ServerList : UserControl
    {
        public ServerList()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ServerList.xaml", UriKind.Relative));
        }

        public Accordion Accordion
        {
            get { return (Accordion)FindName("Accordion"); }
        }

        public void SetSelectedItem(int index)
        {
            Accordion.SelectedIndex = index;
        }
    }
}
