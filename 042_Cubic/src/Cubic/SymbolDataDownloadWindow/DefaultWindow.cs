/*
 * Runs the selected downloads one after another on a background task. Each download gets the
 * shared cancellation source and a callback that posts progress to the UI dispatcher. taskToken
 * serves as the busy flag: it is set on the UI thread when a run starts and cleared through the
 * dispatcher when the task ends. While it is set, a second Download click does nothing. Cancel
 * only signals the source, and each downloader decides when to stop.
 */
namespace Cubic.SymbolDataDownloadWindow
{
	#region Using Directives
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Input;
	using Cubic.Wizard;
	using QuadeRia.Common;
	using QuadeRia.Common.Commands;
	using QuadeRia.Common.Helpers;
	#endregion

	/// <summary>
	/// History data download (088 Menu DataDownload): runs the chosen downloads (day lines, minute
	/// lines) one after another, showing progress; Cancel stops between symbols.
	/// </summary>
	public class DefaultWindow : WindowBase
	{
		public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress", typeof(double), typeof(DefaultWindow));
		CancellationTokenSource taskToken;

		public DefaultWindow()
		{
			// The list is filled before the view loads because the property raises no change
			// notice.
			this.Downloads = new List<IDownload> { new DayLineDownloader(), new MinuteLineDownloader() };
			Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
		}

		public List<IDownload> Downloads { get; private set; }

		/// <summary>Progress of the running download, 0 to 1.</summary>
		public double Progress
		{
			get { return (double)GetValue(ProgressProperty); }
			set { SetValue(ProgressProperty, value); }
		}

		public ICommand DownloadCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					var selected = this.Downloads.Where(x => x.IsSelect).ToList();
					// Nothing starts if a run is active or any selected download fails its check.
					// With nothing selected, All returns true, and the task starts and ends at
					// once.
					if (this.taskToken != null || !selected.All(x => x.VerifyData()))
						return;
					var token = this.taskToken = new CancellationTokenSource();
					Task.Factory.StartNew(() =>
					{
						try
						{
							foreach (var download in selected)
							{
								// A false return stops the remaining downloads. Progress goes
								// through BeginInvoke because the dependency property must be set
								// on the UI thread.
								if (!download.Download(token, p => CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => this.Progress = p))))
									break;
							}
						}
						catch (Exception ex)
						{
							LogHelper.LogErrMsg(ex);
						}
						finally
						{
							// Cleared in finally, so a new run can start after success, cancel or
							// an exception alike.
							CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => this.taskToken = null));
						}
					});
				});
			}
		}

		public ICommand CancelCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					if (this.taskToken != null)
						this.taskToken.Cancel();
				});
			}
		}
	}
}
