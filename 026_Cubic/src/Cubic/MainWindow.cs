using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.GlobalInfo;
using Cubic.Wizard;

namespace Cubic
{
    /// <summary>
    /// The main window: the server's menu (UserContext.MenuInfos, by product) over the MDI area
    /// that plug-in windows open in. A menu entry opens its window by key through WindowCreator.
    /// </summary>
    public class MainWindow : Window
    {
        public MainWindow()
        {
            Title = "Cubic";
            var menu = new Menu();
            foreach (var product in GlobalContext.UserContext.MenuInfos.Where(x => x.IsDisplay != 'N').GroupBy(x => x.ProductName))
            {
                var productItem = new MenuItem { Header = product.Key };
                foreach (var info in product)
                {
                    var item = new MenuItem { Header = info.FuncName, Tag = info.CubicRelation };
                    item.Click += (s, e) => OpenWindow((string)((MenuItem)s).Tag);
                    productItem.Items.Add(item);
                }
                menu.Items.Add(productItem);
            }

            WindowManager.MDIClient = new MDIClient();
            var panel = new DockPanel();
            DockPanel.SetDock(menu, Dock.Top);
            panel.Children.Add(menu);
            panel.Children.Add(WindowManager.MDIClient);
            Content = panel;
            WindowManager.MainWindow = this;
        }

        private static void OpenWindow(string key)
        {
            WindowBase window = WindowManager.WindowCreator.CreateWindowByKey(key);
            if (window != null)
            {
                window.Show();
            }
        }
    }
}
