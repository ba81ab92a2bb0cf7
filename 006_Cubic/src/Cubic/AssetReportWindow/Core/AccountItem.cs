/*
 * Wraps one asset as a row the user can tick in or out of the report. Every change to IsChecked
 * raises a property notification and then the internal CheckChanged event.
 */
using Cubic.AssetReportWindow.Current.Asset;
using System;
namespace Cubic.AssetReportWindow.Core
{
	public sealed class AccountItem : NotifyObject
	{
		#region 属性
		public bool IsChecked
		{
			get
			{
				return isChecked;
			}
			set
			{
				// The setter does not compare old and new values, so setting the same value still
				// raises both notifications and CheckChanged.
				isChecked = value;
				OnPropertyChanged(() => IsChecked);
				OnCheckChanged();
			}
		}

		public IAsset Asset { get; private set; }
        #endregion

        /// <summary>
        /// Items start checked, so a newly wrapped asset counts toward the totals at once.
        /// </summary>
        private bool isChecked = true;

		#region 构造函数
		internal AccountItem(IAsset asset)
		{
			Asset = asset;
		}

		#endregion

		#region 内部CheckChanged
		internal event EventHandler CheckChanged;
		private void OnCheckChanged()
		{
			var handler = CheckChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
		#endregion
	}

	public sealed class AddNewAccountArgs : EventArgs
	{
		public AccountItem NewAccount { get; private set; }

		/// <summary>
		/// Refuses a null item, so handlers can read NewAccount without a null check.
		/// </summary>
		internal AddNewAccountArgs(AccountItem acct)
		{
			if (acct == null)
			{
				throw new ArgumentNullException("acct");
			}
			NewAccount = acct;
		}
	}
}
