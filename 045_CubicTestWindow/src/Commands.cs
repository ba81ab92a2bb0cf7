/*
 * Console commands for the test window, each a static method tagged with ConsoleCommandAttribute
 * giving its typed command word and display name; "dump" writes a memory image.
 */
using System;
using System.Linq.Expressions;
using QuadeRia.Common.Helpers;
using System.IO;



namespace Cubic.TestWindow
{
    internal static class Commands
    {
        internal static readonly char SpaceMark = ' ';

        [ConsoleCommand(Command = "test", CommandName = "临时写的空测试命令")]
        internal static void TestFunc(string cmd)
        {
            Console.WriteLine("没什么可展示的，显示一下时间吧。");
            Console.WriteLine("当前时间" + DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }


        [ConsoleCommand(Command = "mytest", CommandName = "我的测试命令")]
        internal static void GCTest(string cmd)
        {
        }

        [ConsoleCommand(Command = "dump", CommandName = "导出内存镜像")]
        internal static void Dump(string cmd)
        {
            // The dump is only attempted without a debugger attached; with one, a message is
            // printed instead.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                // The file name is the local time to the second, e.g. 20240101120000.dmp, under
                // Dumps in the application base directory.
                string filename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dumps", DateTime.Now.ToString("yyyyMMddHHmmss") + ".dmp");
                QuadeRia.Common.Utils.MiniDump.Dump(filename);
                Console.WriteLine("内存镜像已经导出到客户端目录下的Dumps文件夹。");
                Console.WriteLine("路径为：" + filename);
            }
            else
            {
                Console.WriteLine("当前处于调试状态，导出镜像操作无法完成。");
            }
        }
    }
}
