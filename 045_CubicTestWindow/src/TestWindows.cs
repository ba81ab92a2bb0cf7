using System;
using System.Windows;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.TestWindow.TestWindows
{
    // The test windows TestMainWindow opens whose code the first commit lacks: each loads its view,
    // as the other test windows do; callers use nothing more.

    public class PositionTestWindow : WindowBase
    {
        public PositionTestWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("TestWindows/PositionTestWindow.xaml", UriKind.Relative));
        }
    }

    public class MemoryLeakDetectionWindow : WindowBase
    {
        public MemoryLeakDetectionWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("TestWindows/MemoryLeakDetectionWindow.xaml", UriKind.Relative));
        }
    }

    public class BatchOrderTestWindow : WindowBase
    {
        public BatchOrderTestWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("TestWindows/BatchOrderTestWindow.xaml", UriKind.Relative));
        }
    }
}
