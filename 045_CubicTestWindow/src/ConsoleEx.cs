/*
 * Opens a Win32 console beside the WPF process and runs a text command loop in it. The static
 * constructor scans the non-public static methods of Commands and registers each one that carries
 * exactly one ConsoleCommandAttribute as an Action<string> in CommandDic, under its Command key.
 * OpenConsole allocates the console, saves the current stdout handle and Console.Out, points
 * output at the new console and starts a background thread running DoWork. DoWork first blocks
 * Ctrl+C and removes the close entry from the window's system menu. It then reads lines and runs
 * exit, help or a registered command, until exit restores the saved output and frees the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Windows;

namespace Cubic.TestWindow
{
    static class ConsoleEx
    {
        [DllImport("kernel32.dll")]
        private static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        private static extern long FreeConsole();

        /// <summary>
        /// 将当前进程附加到某个控制台
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(IntPtr hWnd);

        [DllImport("User32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, IntPtr bRevert);

        [DllImport("User32.dll")]
        private static extern IntPtr RemoveMenu(IntPtr hMenu, uint uPosition, uint uFlags);

        /// <summary>
        /// 用来查询窗口句柄
        /// </summary>
        /// <param name="sClassName"></param>
        /// <param name="sAppName"></param>
        /// <returns></returns>
        [DllImport("User32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        extern static IntPtr FindWindow(string sClassName, string sAppName);

        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="nCmdShow"></param>
        /// <returns></returns>
        [DllImport("User32.dll", SetLastError = true)]
        extern static bool ShowWindow(IntPtr hWnd, uint nCmdShow);

        [DllImport("User32.dll")]
        extern static bool DestroyWindow(IntPtr hWnd);

        [DllImport("Kernel32")] static extern bool SetConsoleCtrlHandler(ConsoleCtrlDelegate HandlerRoutine, bool Add);

        const uint StdOutputHandle = 0xFFFFFFF5;

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetStdHandle(uint nStdHandle);

        [DllImport("kernel32.dll")]
        private static extern void SetStdHandle(uint nStdHandle, IntPtr handle);

        private static bool IsShow { get; set; }

        private static readonly string Help;

        private static readonly string CloseWindow;

        private static Dictionary<string, MyCommand> CommandDic = new Dictionary<string, MyCommand>();

        /// <summary>
        /// Fixed handle value that OpenConsole installs as standard output whenever the queried
        /// handle differs from it.
        /// </summary>
        private static readonly IntPtr defaultStdout = new IntPtr(7);

        /// <summary>
        /// Console.Out and the standard output handle as they were before redirection; the exit
        /// branch of DoWork puts them back.
        /// </summary>
        private static TextWriter currentwriter;

        private static IntPtr currentStdout;

        /// <summary>
        /// Held in a static field so the delegate passed to SetConsoleCtrlHandler stays reachable
        /// for the life of the process; a delegate created inline could be garbage-collected while
        /// native code still calls it.
        /// </summary>
        private static readonly ConsoleCtrlDelegate ctrlHandler = new ConsoleCtrlDelegate(HandlerRoutine);

        const int CTRL_CLOSE_EVENT = 2;
        const int CTRL_C_EVENT = 0;
        const int CTRL_BREAK_EVENT = 1;
        const int CTRL_LOGOFF_EVENT = 5;
        const int CTRL_SHUTDOWN_EVENT = 6;

        static ConsoleEx()
        {
            Help = "help";
            CloseWindow = "exit";
            // 通过反射来动态加载执行命令
            var allit = typeof(Commands).GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

            if (allit != null)
            {
                foreach (var item in allit)
                {
                    var ccs = item.GetCustomAttributes(typeof(ConsoleCommandAttribute), false);
                    // Methods with no ConsoleCommandAttribute, or with more than one, are skipped.
                    if (ccs != null && ccs.Count() == 1)
                    {
                        var cc = ccs[0] as ConsoleCommandAttribute;

                        if (cc != null && !string.IsNullOrWhiteSpace(cc.Command))
                        {
                            // 这里的当前命令的控制仅仅来自于命令的名称，框架并没有使用OverLoad的这种方式来判断
                            bool repath = false;
                            // The dictionary compares keys case-sensitively by default, so this
                            // loop makes the case-insensitive check that matching in ExeCommand
                            // needs.
                            foreach (var key in CommandDic.Keys)
                            {
                                if (key.Equals(cc.Command, StringComparison.OrdinalIgnoreCase))
                                {
                                    repath = true;
                                    break;
                                }
                            }

                            if (repath)
                                return;

                            try
                            {
                                // CreateDelegate throws when the method's signature does not fit
                                // Action<string>; the empty catch below turns that into a silent
                                // skip.
                                var act = Delegate.CreateDelegate(typeof(Action<string>), item) as Action<string>;
                                if (act != null)
                                {
                                    MyCommand mc = null;
                                    // Help shows CommandName; when it is blank, the Command key
                                    // itself is used as the display name.
                                    if (!string.IsNullOrWhiteSpace(cc.CommandName))
                                    {
                                        mc = new MyCommand(act, cc.CommandName);
                                    }
                                    else
                                    {
                                        mc = new MyCommand(act, cc.Command);
                                    }
                                    CommandDic.Add(cc.Command, mc);
                                }
                            }
                            catch (Exception)
                            { }
                        }
                    }
                }
            }
        }
        public static void OpenConsole()
        {
            if (IsShow)
            {
                return;
            }
            AllocConsole();

            // Saved before any redirection so the exit branch can hand output back to the writer
            // the process had before.
            currentwriter = Console.Out;
            currentStdout = GetStdHandle(StdOutputHandle);
            if (currentStdout != defaultStdout)
            {
                SetStdHandle(StdOutputHandle, defaultStdout);
            }
            // AutoFlush makes each Write reach the console at once, so the "->" prompt appears
            // before ReadLine blocks.
            StreamWriter writer = new StreamWriter(Console.OpenStandardOutput(), Encoding.Default);
            writer.AutoFlush = true;
            Console.SetOut(writer);

            // This title must stay equal to the one InitConsole passes to FindWindow, or the
            // lookup fails and the close entry is not removed.
            Console.Title = "测试控制台";


            Console.BackgroundColor = ConsoleColor.Black;
            Console.ForegroundColor = ConsoleColor.Cyan;
            // The buffer is set before the window because a window larger than its buffer is
            // rejected; 100x1000 leaves scrollback behind the 100x30 view.
            Console.SetBufferSize(100, 1000);
            Console.SetWindowSize(100, 30);
            Console.CursorVisible = true;
            Console.CursorLeft = 0;
            Console.CursorTop = 0;
            Console.InputEncoding = Encoding.Default;
            Console.WriteLine(string.Format("欢迎来到测试控制台，{0}=退出，{1}=查看帮助", CloseWindow, Help));
            Console.WriteLine("请不要使用其它方式关闭本窗口，否则会产生你不想看到的结果。");
            // Set before the worker starts so a second OpenConsole call returns early; Close
            // clears it again.
            IsShow = true;
            // A background thread, so an open console does not keep the process alive after the
            // application exits.
            Thread wkThread = new Thread(new ThreadStart(DoWork)) { Name = "测试控制台", IsBackground = true };
            wkThread.Start();
        }

        /// <summary>
        /// 防关闭
        /// </summary>
        private static void InitConsole()
        {
            // A failed registration is only reported; the command loop still runs.
            if (!SetConsoleCtrlHandler(ctrlHandler, true))
            {
                Console.WriteLine("注册系统事件失败，千万不要按下Ctrl+C，我是好人，相信我。 ~(-_-)~ \n");
            }

            IntPtr hWnd = FindWindow("ConsoleWindowClass", "测试控制台");
            int idx = 0;
            // The title set in OpenConsole may not be visible to FindWindow yet, so the lookup is
            // retried up to ten more times, 100 ms apart, about one second in all.
            while (hWnd == IntPtr.Zero && idx < 10)
            {
                hWnd = FindWindow("ConsoleWindowClass", "测试控制台");
                idx++;
                Thread.Sleep(100);
            }
            if (hWnd != IntPtr.Zero)
            {
                IntPtr hMenu = GetSystemMenu(hWnd, IntPtr.Zero);
                uint uFlags = 0xF060;
                // Removes the system-menu entry with command id 0xF060, looked up by command
                // (flags 0); the failure message below ties this entry to the close button.
                RemoveMenu(hMenu, uFlags, 0);//去掉菜单
            }
            else
            {
                Console.WriteLine("禁用关闭按钮竟然失败了！！！最好不要点击右上角的小叉叉哦，不然你一定会后悔的。");
            }
        }

        private static bool HandlerRoutine(int CtrlType)
        {
            // Returning true marks Ctrl+C as handled, so the process is not ended; every other
            // event returns false and passes to the next handler, whose default ends the process.
            if (CtrlType == CTRL_C_EVENT)//只有Ctrl-C是不可接受的，其他都OK
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static void DoWork()
        {
            InitConsole();

            while (true)
            {
                // 等待输入命令
                Console.Write("->");
                var str = Console.ReadLine();

                // 匹配命令
                if (str == null)
                {
                    // ReadLine returns null when input ends; a blank line is printed and the loop
                    // prompts again.
                    Console.WriteLine();
                    continue;
                }

                if (CloseWindow.Equals(str, StringComparison.OrdinalIgnoreCase))
                {
                    Console.CursorVisible = false;
                    Console.WriteLine("期待您再次使用测试控制台，再见。 ^o^");
                    Console.Write("正在退出：");
                    // Counts 3, 2, 1 in one cell: each digit is written, the cursor steps back one
                    // column, and a second later the next digit overwrites it.
                    for (int i = 3; i > 0; i--)
                    {
                        Console.Write(i);
                        Console.CursorLeft--;
                        Thread.Sleep(1000);
                    }
                    // Output is restored in the order it was redirected in OpenConsole, handle
                    // first and then writer, before Close frees the console.
                    SetStdHandle(StdOutputHandle, currentStdout);
                    Console.SetOut(currentwriter);
                    break;
                }

                // Exit and help are checked before the dictionary, so a registered command with
                // either name is never reached.
                if (Help.Equals(str, StringComparison.OrdinalIgnoreCase))
                {
                    Helpcmd();
                    continue;
                }

                // A throwing command prints its message and stack trace, and the loop goes on.
                try
                {
                    ExeCommand(str);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("命令处理发生了异常");
                    Console.WriteLine(ex.Message);
                    Console.WriteLine(ex.StackTrace);
                }
            }
            Close();
        }

        private static void ExeCommand(string cmd)
        {
            if (string.IsNullOrWhiteSpace(cmd))
                return;

            // A key matches when the line equals it, or starts with it followed by
            // Commands.SpaceMark, both ignoring case. The whole line, key included, is passed to
            // the command. If several keys match, the first in dictionary enumeration order wins;
            // with no match, Value is null.
            MyCommand mc = CommandDic.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.Key) && (cmd.StartsWith(x.Key + Commands.SpaceMark, StringComparison.OrdinalIgnoreCase) || cmd.Equals(x.Key, StringComparison.OrdinalIgnoreCase))).Value;
            if (mc != null)
            {
                Console.WriteLine("：开始执行命令 {0}。~~~~~~~~~~~~~", mc.CommandName);
                mc.Command(cmd);
                Console.WriteLine("：结束执行命令 {0}。~~~~~~~~~~~~~", mc.CommandName);
            }
            else
            {
                Console.WriteLine("：{0}不是正确的命令。", cmd);
            }


        }

        /// <summary>
        /// Clearing IsShow lets a later OpenConsole call create a new console.
        /// </summary>
        private static void Close()
        {
            FreeConsole();
            IsShow = false;
        }

        /// <summary>
        /// Lists exit and every registered key with its display name; help itself is not listed.
        /// </summary>
        private static void Helpcmd()
        {
            Console.WriteLine(string.Format("：{0} - {1}   不要走啊，我会想你的(^o^)", CloseWindow, "退出此窗口"));
            foreach (var item in CommandDic)
            {
                Console.WriteLine(string.Format("：{0} - {1}", item.Key, item.Value.CommandName));
            }
        }

    }

    /// <summary>
    /// Pairs a registered command delegate with the name shown in help and in the start and end
    /// lines printed by ExeCommand.
    /// </summary>
    internal class MyCommand
    {
        internal Action<string> Command { get; private set; }

        internal string CommandName { get; private set; }

        internal MyCommand(Action<string> cmd, string cmdname)
        {
            this.Command = cmd;
            this.CommandName = cmdname;
        }
    }
}
