/*
 * Test window with commands acting on the shared connection center. One command closes all
 * connections and one reconnects each connection not already reconnecting automatically. Another
 * writes every client subscription to Temp\AllSubItems.txt under the execution path and offers to
 * open that file.
 */
using System;
using System.Linq;


using System.Windows;
using Cubic.Wizard;
using Cubic.Business;
using Cubic.Connection;
using static Cubic.Connection.ConnectionCenter;
using System.IO;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using NorraBex;
using System.Diagnostics;
using QuadeRia.Common.Helpers;

namespace Cubic.TestWindow
{
    public class ConnectionCenterTestWindow : WindowBase
    {

        #region  构造函数和析构函数
        public  ConnectionCenterTestWindow ()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("ConnectionCenterTestWindow.xaml", UriKind.Relative));

        }
        #endregion






        #region 命令

        /// <summary>
        /// 全部关闭命令
        /// </summary>
        public IControlCommand AllCloseCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    // Applies to every connection the center holds.
                    BusinessCenter.ConnectionCenter.AllClose();
                    return;
                });
            }
        }
       
        /// <summary>
        /// 全部连接连接命令
        /// </summary>
        public IControlCommand AllConnectCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    foreach (var item in BusinessCenter.ConnectionCenter.ConnectionInfos)
                    {
                        // Connections already retrying on their own are skipped, so a manual
                        // reconnect does not run on top of an automatic one.
                        if (item.IsAutoReConnecting)
                            continue;

                        BusinessCenter.ConnectionCenter.ReConnect(item);
                    }

                    return;
                });
            }
        }
       
        /// <summary>
        /// 所有客户端订阅项目的导出命令
        /// </summary>
        public IControlCommand ExportSubItemsCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    // Each entry is a three-item tuple; the file writes Item2, then Item1, then
                    // Item3 under the labels of the format string below.
                    var allsubitems = ConnectionCenter.ConnCenter.GetAllSubItems();
                    string tmepPath = Path.Combine(GlobalContext.ExecutionPath, "Temp");
                    // Creates the Temp folder only when missing; a failure is rethrown with the
                    // path in the message and the original error as inner exception.
                    if (!Directory.Exists(tmepPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(tmepPath);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("创建临时文件夹失败！" + tmepPath, ex);
                        }
                    }
                    tmepPath = Path.Combine(tmepPath, "AllSubItems.txt");
                    // Passing false overwrites any earlier export instead of appending to it.
                    using (StreamWriter sw = new StreamWriter(tmepPath, false))
                    {
                        // The first line holds the subscription count, followed by one line per
                        // subscription.
                        sw.WriteLine(string.Format("订阅总数：{0}条", allsubitems.Count));
                        foreach (var subitem in allsubitems)
                        {
                            sw.WriteLine(string.Format("订阅类别：{0}，订阅关键字：{1}，订阅使用的服务：{2}", subitem.Item2, subitem.Item1, subitem.Item3));
                        }

                    }
                    // The dialog defaults to No, so only an explicit Yes opens the file.
                    if (System.Windows.MessageBox.Show("客户端订阅列表已经导出到执行目录下的Temp\\AllSubItems.txt文件中。是否直接打开？", "导出成功", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        try
                        {
                            // Starts a process with the text file path as the file name; any
                            // failure is wrapped in a new exception.
                            Process p = new Process();
                            p.StartInfo.FileName = tmepPath;
                            p.Start();
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("打开文件出错!", ex);
                        }
                    }
                    return;
                });
            }
        }
       
        #endregion

    }
}
