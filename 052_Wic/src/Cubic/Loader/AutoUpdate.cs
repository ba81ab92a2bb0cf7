/*
 * Runs the upgrade window and returns its report. When the window loads, it sets the AppDomain
 * CloseWelcomeFlag to true, so Program's poller closes the splash screen. Any exception is shown
 * in a message box and reported as Failed with UpgradeModuleUpgraded false.
 */
using UpgradeUtilities;

namespace Cubic.Loader
{
	public class AutoUpdate
	{
		public UpgradeReport UpdateFrameworkAndBasicApps()
		{
			try
			{
				UpgradeWindow upgradeWindow = new UpgradeWindow();
				upgradeWindow.Loaded += upgradeWindow_Loaded;
				return upgradeWindow.StartUpgrade();
			}
			catch (System.Exception ex)
			{
				System.Windows.MessageBox.Show(ex.ToString(), "错误信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
				return new UpgradeReport
				{
					Result = UpgradeResult.Failed,
					UpgradeModuleUpgraded = false
				};
			}
		}

		private void upgradeWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			UpgradeWindow upgradeWindow = sender as UpgradeWindow;
			upgradeWindow.Loaded -= upgradeWindow_Loaded;
			System.AppDomain.CurrentDomain.SetData("CloseWelcomeFlag", true);
		}
	}
}
