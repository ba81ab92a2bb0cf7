/*
 * Serves as a launcher window for test tools, with its layout loaded from XAML when the window is
 * constructed. Most commands create a fresh test window and show it, passing this window in. The
 * execute command instead reads the CMDInput text and opens a console only when that text is
 * "cmd".
 */
using System;
using Cubic.Wizard;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;
using Cubic.TestWindow.TestWindows;

namespace Cubic.TestWindow
{
    public class TestMainWindow : WindowBase
    {
        #region CMDInput
        public String CMDInput
        {
            get { return (String)GetValue(CMDInputProperty); }
            set { SetValue(CMDInputProperty, value); }
        }
        /// <summary>
        /// Two-way binding by default lets a bound input write the typed text back here. The
        /// default is null, so ExecuteCmd sees null until something is entered.
        /// </summary>
        public static readonly DependencyProperty CMDInputProperty =
            DependencyProperty.Register("CMDInput", typeof(String), typeof(TestMainWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CMDInputChanged;
        #endregion


        public TestMainWindow()
        {
            // Loads the XAML from a relative URI at runtime. The bindings to the command
            // properties below only take effect after this call.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("TestMainWindow.xaml", UriKind.Relative));
        }


        public IControlCommand ExecuteCommand
        {
            get
            {
                // Every read of this property builds a new command object, and the lambda ignores
                // its parameter.
                return new ControlCommand(cc => ExecuteCmd());
            }
        }


        private void ExecuteCmd()
        {
            // The comparison is ordinal and ignores case, so "CMD" or "Cmd" also open the console.
            // Null or any other text does nothing.
            if ("cmd".Equals(CMDInput, StringComparison.OrdinalIgnoreCase))
            {
                ConsoleEx.OpenConsole();
            }
        }


        public IControlCommand OrderProxyCommand
        {
            get
            {
                // Each invocation creates a separate window instance, so triggering the command
                // twice opens two windows.
                return new ControlCommand(cc => new TradeOrderProxyTestWindow().Show(this));
            }
        }


        public IControlCommand PositionTestCommand
        {
            get
            {
                return new ControlCommand(cc => new PositionTestWindow().Show(this));
            }
        }


        public IControlCommand ChartTestCommand
        {
            get
            {
                return new ControlCommand(cc => new ChartTestWindow().Show(this));
            }
        }


        public IControlCommand CommonTestCommand
        {
            get
            {
                return new ControlCommand(cc => new CommonTest().Show(this));
            }
        }


        public IControlCommand ConnTestCommand
        {
            get
            {
                return new ControlCommand(cc => new ConnectionCenterTestWindow().Show(this));
            }
        }


        public IControlCommand DownloadKDataTestCommand
        {
            get
            {
                return new ControlCommand(cc => new DownloadKDataWindow().Show(this));
            }
        }


        public IControlCommand MemoryLeakDetectionCommand
        {
            get
            {
                return new ControlCommand(cc => new MemoryLeakDetectionWindow().Show(this));
            }
        }


        public IControlCommand BatchOrderTestCommand
        {
            get
            {
                // Follows the same launcher pattern: a new window is shown with this window as the
                // argument.
                return new ControlCommand(cc => new BatchOrderTestWindow().Show(this));
            }
        }
    }
}
