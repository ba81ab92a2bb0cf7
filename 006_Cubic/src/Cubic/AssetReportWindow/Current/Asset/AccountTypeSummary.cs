/*
 * Holds the running total for one account type. Setting TotalAsset raises a change notification
 * only when the value actually changes. Summaries order themselves by the SN of their type info.
 */
using Cubic.AssetReportWindow.Core;
using System;
using System.Collections.Generic;

namespace Cubic.AssetReportWindow.Current.Asset
{
	public sealed class AccountTypeSummary : NotifyObject, IComparable<AccountTypeSummary>
	{
		#region 属性
		public AccountTypeInfo TypeInfo { get; private set; }

		private double totalAsset;
		public double TotalAsset
		{
			get
			{
				return totalAsset;
			}
			internal set
			{
				// An exact double match skips the notification, so rewriting the same total causes
				// no UI churn.
				if (totalAsset == value)
				{
					return;
				}
				totalAsset = value;
				OnPropertyChanged(() => TotalAsset);
			}
		}
		#endregion

		#region 构造函数
		internal AccountTypeSummary(AccountTypeInfo typeinfo)
		{
			// A null type info is refused, because CompareTo and the manager's lookups read
			// TypeInfo without checks.
			if (typeinfo == null)
			{
				throw new ArgumentNullException("typeinfo");
			}
			TypeInfo = typeinfo;
		}

		#endregion

		/// <summary>
		/// A null other sorts first; ties in SN compare equal.
		/// </summary>
		public int CompareTo(AccountTypeSummary other)
		{
			if (other == null)
			{
				return 1;
			}
			return Comparer<int>.Default.Compare(TypeInfo.SN, other.TypeInfo.SN);
		}
	}
}
