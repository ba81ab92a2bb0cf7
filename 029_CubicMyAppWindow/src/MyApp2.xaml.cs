/*
 * Lays out the user's app tiles on a canvas and remembers where they sit. On load it first
 * restores tiles from the user config. If none come back, it builds default rows from the global
 * parameter config. On unload, and when the main window closes, it writes every tile's position
 * back to the user config. Only entries whose relation key appears in the user's menu entries
 * become tiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;
using Cubic.Config;
using Cubic.Config.Parameter;
using Cubic.Config.User;
using Cubic.Wizard;
using Cubic.GlobalInfo;

namespace Cubic.MyAppWindow
{
    /// <summary>
    /// MyApp2.xaml 的交互逻辑
    /// </summary>
    public class MyApp2 : WindowBase
    {
        /// <summary>
        /// Found once in the constructor; every load, save and layout step works on its children.
        /// </summary>
        Canvas myCanvas;
        /// <summary>
        /// A fixed tile size used for every tile and for the default grid spacing.
        /// </summary>
        double width = 90;
        double height = 90;
        public MyApp2()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("MyApp2.xaml", UriKind.Relative));
            myCanvas = this.GetElementByName<Canvas>("myCanvas");
            Loaded += new RoutedEventHandler(MyApp2_Loaded);
            Unloaded += new RoutedEventHandler(MyApp2_Unloaded);
        }

        /// <summary>
        /// Saves when the main window closes, so positions are kept on exit as well as on unload.
        /// </summary>
        void MainWindow_Closed(object sender, EventArgs e)
        {
            this.Save();
        }

        /// <summary>
        /// Rebuilds the saved list from scratch from the canvas tiles, storing each tile's relation
        /// key and its Canvas.Left and Canvas.Top. If the user config holds no such node, nothing
        /// is written.
        /// </summary>
        public void Save()
        {
            MyAppBetaPos app;
            //读用户目录
            ConfigTool.GetNodeInUserConfig<MyAppBetaPos>(out app);
            if (app != null)
            {
                app.MyAppBetaItem = new List<MyAppBetaItem>();
                foreach (var item in myCanvas.Children)
                {
                    if (item is MyApp2Item)
                    {
                        MyApp2Item appItem = item as MyApp2Item;
                        var left = (double)appItem.GetValue(Canvas.LeftProperty);
                        var top = (double)appItem.GetValue(Canvas.TopProperty);
                        app.MyAppBetaItem.Add(new MyAppBetaItem()
                        {
                            CubicRelation =appItem.MyCubicRelation,
                            Left = left,
                            Top = top
                        });
                    }
                }
                ConfigTool.SaveUserConfig(app);
            }
        }

        void MyApp2_Unloaded(object sender, RoutedEventArgs e)
        {
            // Loaded subscribes again on each load, so detaching here keeps only one handler
            // attached at a time.
            WindowManager.MainWindow.Closed -= MainWindow_Closed;
            Save();
        }
        void MyApp2_Loaded(object sender, RoutedEventArgs e)
        {
            WindowManager.MainWindow.Closed += MainWindow_Closed;
            if (!GetUserItem())
            {
                SetDefaultItem();
            }
        }

        //读用户目录
        bool GetUserItem()
        {
            myCanvas.Children.Clear();
            MyAppBetaPos app;
            ConfigTool.GetNodeInUserConfig<MyAppBetaPos>(out app);
            if (app != null && app.MyAppBetaItem != null)
            {
                foreach (var item in app.MyAppBetaItem)
                {
                    // A saved entry whose relation key no longer matches a menu entry is dropped,
                    // and it disappears from the config after the next save.
                    var menuItem = GlobalContext.UserContext.MenuInfos.FirstOrDefault((x) => x.CubicRelation == item.CubicRelation);
                    if (menuItem != null)
                    {
                        MyApp2Item etrItem = new MyApp2Item(myCanvas, menuItem.CubicRelation)
                        {
                            Width = width,
                            Height = height
                        };
                        etrItem.SetValue(Canvas.LeftProperty, item.Left);
                        etrItem.SetValue(Canvas.TopProperty, item.Top);
                        myCanvas.Children.Add(etrItem);
                    }
                }
            }
            // Returns true only if at least one tile was placed. An empty or missing saved list
            // sends the caller to the defaults.
            if (myCanvas.Children.Count > 0)
            {
                return true;
            }
            else
                return false;
        }
        void SetDefaultItem()
        {
            MyAppBeta app;
            //读全局目录
            ConfigTool.GetNodeInGloabalParaConfig<MyAppBeta>(out app);
            myCanvas.Children.Clear();
            if (app != null && app.MyAppTypes != null)
            {
                // Each app type with an item list gets one row. Tiles step 110 to the right (90
                // wide plus a 20 gap) and rows step 110 down, so the third tile of the second row
                // lands at left 220, top 110.
                double top = 0;
                double left;
                foreach (MyAppType appType in app.MyAppTypes)
                {
                    if (appType.MyAppItems != null)
                    {
                        left = 0;
                        foreach (var item in appType.MyAppItems)
                        {
                            var menuItem = GlobalContext.UserContext.MenuInfos.FirstOrDefault((x) => x.CubicRelation == item.CubicRelation);
                            if (menuItem != null)
                            {
                                MyApp2Item etrItem = new MyApp2Item(myCanvas, menuItem.CubicRelation)
                                {
                                    Width = width,
                                    Height = height
                                };
                                etrItem.SetValue(Canvas.LeftProperty, left);
                                etrItem.SetValue(Canvas.TopProperty, top);
                                myCanvas.Children.Add(etrItem);
                                left = left + etrItem.Width + 20;
                            }
                        }
                        // The row advances even when none of the type's items matched a menu
                        // entry, which leaves an empty row.
                        top = top + height + 20;
                    }
                }
            }
        }
    }
}
