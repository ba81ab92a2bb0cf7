using System;
using System.Windows;
using System.Windows.Threading;

namespace Cubic.CommonComponents
{
	/// <summary>
	/// WebBrowserWindow.xaml 的交互逻辑
	/// </summary>
	public partial class WebBrowserWindow : Window
	{
		private string url;
		private DispatcherTimer timer;

		public WebBrowserWindow(string url)
		{
			InitializeComponent();

			this.url = url;
			this.Loaded += LoginReminder_Loaded;
		}

		void LoginReminder_Loaded(object sender, RoutedEventArgs e)
		{
			if (!string.IsNullOrEmpty(url))
			{
				if (url.ToUpper().IndexOf("HTTP://") != 0 && url.ToUpper().IndexOf("HTTPS://") != 0)
				{
					url = "http://" + url;
				}

				Uri uri;
				if (Uri.TryCreate(url, UriKind.Absolute, out uri))
				{
					timer = new DispatcherTimer();
					timer.Tick += _timer_Tick;
					timer.Interval = TimeSpan.FromMilliseconds(100);
					this.Closed += (o, args) =>
					{
						if (timer != null)
						{
							timer.Stop();
						}
					};

					Wb.LoadCompleted += (o, args) =>
					{
						timer.Start();
					};

					Wb.Navigate(uri);
				}
			}
		}

		/// <summary>
		/// Stopping first keeps ticks from overlapping; the timer restarts only while Source is
		/// non-null.
		/// </summary>
		void _timer_Tick(object sender, EventArgs e)
		{
			timer.Stop();

			//如果打不开设定的页面，则自动关闭窗口不提示
			if (Wb.Source == null)
			{
				Close();

				timer.Stop();
				timer = null;

				return;
			}

			timer.Start();
		}
	}
}
