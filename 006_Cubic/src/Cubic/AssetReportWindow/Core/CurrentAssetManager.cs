/*
 * Keeps the list of account items, the subset of checked assets and the per-type asset totals
 * current, and writes them to an Excel workbook. The constructor creates the all-account summary
 * first, adds an item for each known account (each starts checked) and refreshes them all. Account
 * status, info and RTS events are handled on CommonDispatcher before the collections change.
 * Ticking or unticking an item moves its asset in or out of CheckedAccounts and recomputes that
 * type's summary, and the summaries then feed AllAccountSummary. Dispose unhooks the account
 * events and disposes each asset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Current.Accounts;
using Cubic.AssetReportWindow.Current.Asset;
using QuadeRia.Common;
using System.ComponentModel;
using QuadeRia.Common.Collections.ObjectModel;
using Cubic.Business;
using QuadeRia.Common.Utils;
using System.IO;
using OfficeOpenXml;
using System.Text;
using System.Threading;
using OfficeOpenXml.Style;
using QuadeRia.Common.Helpers;
using Protocol;

namespace Cubic.AssetReportWindow.Core
{
	internal class CurrentAssetManager
	{
		#region 属性
		public AutoSortedObservableCollection<AccountItem> Accounts { get; private set; }
		public AutoSortedObservableCollection<IAsset> CheckedAccounts { get; private set; }
		public AutoSortedObservableCollection<AccountTypeSummary> TypeSummary { get; private set; }

		#endregion

		/// <summary>
		/// Milliseconds passed to Thread.Sleep before a batched quotation refresh.
		/// </summary>
		private static readonly int DueTime = 3000;
		/// <summary>
		/// Static, so every manager instance shares this lock object.
		/// </summary>
		private static object quotationlock = new object();
		private AutoUpdatePositionLocalInfo AutoInfo;
		/// <summary>
		/// Holds the sum of every other summary in TypeSummary. Both refresh overloads skip it
		/// while summing and then overwrite it.
		/// </summary>
		private readonly AccountTypeSummary AllAccountSummary;

		private readonly AccountFactory Factory = new AccountFactory();

		#region 构造函数
		internal CurrentAssetManager()
		{
			Accounts = new AutoSortedObservableCollection<AccountItem>(
				ListSortDirection.Ascending,
				new AccountComparer());
			CheckedAccounts = new AutoSortedObservableCollection<IAsset>(
				ListSortDirection.Ascending,
				new AccountComparer());
			// No comparer is passed here, unlike the two account collections above.
			TypeSummary = new AutoSortedObservableCollection<AccountTypeSummary>(
				ListSortDirection.Ascending,
				null);

			AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;
			AutoInfo = new AutoUpdatePositionLocalInfo();

			// This must come before any AddItem call, because the refresh overloads write
			// AllAccountSummary.TotalAsset.
			AllAccountSummary = TryAddAccountTypeSummary(AccountTypeInfo.AllAccount);

			foreach (var acctInfo in BusinessCenter.AccountCenter.AccountInfos)
			{
				AddItem(Factory.CreateAccount(acctInfo));
			}

			RefreshAccount(true, null);
		}
		#endregion

		#region 内部方法

		internal void Dispose()
		{
			if (AutoInfo != null && !AutoInfo.IsDisposed)
			{
				AutoInfo.Dispose();
				AutoInfo = null;
			}
			AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;
			foreach (var item in Accounts)
			{
				item.Asset.Dispose();
				item.Asset.Account.AccountInfoUpdateEvent -= Account_AccountInfoUpdateEvent;
				item.Asset.Account.AccountRTSEvent -= Account_AccountRTSEvent;
			}
		}

		private void Account_AccountRTSEvent(object sender, AccountRTSEventArgs e)
		{
			// Only account-exception messages are handled. Other RTS codes and payloads that are
			// not RTSAccountExceptionInfoANS are ignored.
			if (e.Message.Code == RTSAccountExceptionInfoANS.MSGCODE)
			{
				var info = e.Message as RTSAccountExceptionInfoANS;
				if (info != null)
				{
					CommonDispatcher.Dispatcher.Invoke(new Action(delegate
					{
						var find = Accounts.FirstOrDefault(x => x.Asset.Account.InternalAcctId == info.InternalAcctId);
						// An id that matches no tracked account is dropped.
						if (find == null)
						{
							return;
						}
						find.Asset.Account.HasUnValid = true;
						RefreshAccount(false, new List<AccountInfo>() { find.Asset.Account });
					}));
				}
			}
		}

		private AccountTypeSummary TryAddAccountTypeSummary(AccountTypeInfo typeinfo)
		{
			var find = TypeSummary.FirstOrDefault(x => x.TypeInfo == typeinfo);
			if (find == null)
			{
				find = new AccountTypeSummary(typeinfo);
				TypeSummary.Add(find);
			}
			return find;
		}
		private bool TryRemoveAccountTypeSummary(AccountTypeInfo typeinfo)
		{
			var find = TypeSummary.FirstOrDefault(x => x.TypeInfo == typeinfo);
			if (find == null)
			{
				return false;
			}
			else
			{
				// If any checked asset still has this type, the summary stays and only its total
				// is recomputed. Otherwise it is removed and all totals are summed again.
				if (CheckedAccounts.Any(x => x.TypeInfo == typeinfo))
				{
					RefreshAccountTypeSummary(find);
					return false;
				}
				else
				{
					TypeSummary.Remove(find);
					RefreshAccountTypeSummary(true, null);
					return true;
				}
			}
		}
		/// <summary>
		/// 刷新汇总资金根据TypeInfo
		/// </summary>
		private void RefreshAccountTypeSummary(AccountTypeSummary summary)
		{
			if (summary == null)
			{
				return;
			}
			// Only the summary passed in is recomputed from CheckedAccounts. Every other summary
			// adds its stored total. Example: A stored at 100 and B recomputed as 30+20 make
			// AllAccountSummary 150.
			double currentrmb = 0, assetrmb;
			lock (TypeSummary)
			{
				currentrmb = 0;
				foreach (var item in TypeSummary)
				{
					if (item != AllAccountSummary)
					{
						if (item == summary)
						{
							assetrmb = 0;
							lock (CheckedAccounts)
							{
								assetrmb = 0;
								foreach (var i in CheckedAccounts.Where(x => x.TypeInfo == item.TypeInfo).ToList())
								{
									assetrmb += i.TotalAsset;
								}
								item.TotalAsset = assetrmb;
							}
						}
						currentrmb += item.TotalAsset;
					}
				}
				AllAccountSummary.TotalAsset = currentrmb;
			}
		}

		private void RefreshAccountTypeSummary(bool isall, List<AccountTypeInfo> typeitems)
		{
			double currentrmb = 0, assetrmb;
			// Locks TypeSummary and then CheckedAccounts, the same order as the other overload.
			// When isall is false, typeitems must not be null.
			lock (TypeSummary)
			{
				currentrmb = 0;
				foreach (var item in TypeSummary)
				{
					if (item != AllAccountSummary)
					{
						if (isall || typeitems.Contains(item.TypeInfo))
						{
							assetrmb = 0;
							lock (CheckedAccounts)
							{
								assetrmb = 0;
								foreach (var i in CheckedAccounts.Where(x => x.TypeInfo == item.TypeInfo).ToList())
								{
									assetrmb += i.TotalAsset;
								}
								item.TotalAsset = assetrmb;
							}
						}
						currentrmb += item.TotalAsset;
					}
				}
				AllAccountSummary.TotalAsset = currentrmb;
			}
		}
		private AccountItem AddItem(IAsset acct)
		{
			AccountItem ret = null;
			if (acct != null)
			{
				ret = new AccountItem(acct);
				ret.CheckChanged += item_CheckChanged;
				acct.Account.AccountInfoUpdateEvent += Account_AccountInfoUpdateEvent;
				acct.Account.AccountRTSEvent += Account_AccountRTSEvent;
				lock (Accounts)
				{
					Accounts.Add(ret);
				}

				// Adding an item checked also adds it to CheckedAccounts and updates its type
				// summary.
				AddOrRemoveCheckedList(ret);
			}
			return ret;
		}

		private void AddOrRemoveCheckedList(AccountItem acct)
		{
			if (acct == null)
			{
				return;
			}
			if (acct.IsChecked)
			{
				CheckedAccounts.Add(acct.Asset);
				var typeitem = TryAddAccountTypeSummary(acct.Asset.TypeInfo);
				RefreshAccountTypeSummary(typeitem);
			}
			else
			{
				CheckedAccounts.Remove(acct.Asset);
				TryRemoveAccountTypeSummary(acct.Asset.TypeInfo);
			}
		}
		private void item_CheckChanged(object sender, EventArgs e)
		{
			AddOrRemoveCheckedList(sender as AccountItem);
		}
		/// <summary>
		/// 行情的更新条件是主账户，只要在一个主账户里，所有的行情都会更新，如果仅仅是为了更新行情不能够一个一个的资金账号的更新
		/// </summary>

		private bool updateFlag;
		private void Account_AccountInfoUpdateEvent(object sender, AccountInfoUpdateArgs e)
		{
			// Quotation-only updates are batched. The first one sets updateFlag and queues a job
			// that waits DueTime and then refreshes every account. Further quotation updates are
			// dropped until the finally block clears the flag.
			if (e.IsOnlyQuotation)
			{
				if (updateFlag)
				{
					return;
				}
				lock (quotationlock)
				{
					updateFlag = true;
				}

				ThreadPool.QueueUserWorkItem(
					delegate
					{
						try
						{
							Thread.Sleep(DueTime);
							CommonDispatcher.Dispatcher.Invoke(new Action(delegate
							{
								if (Accounts != null && Accounts.Count > 0)
								{
									foreach (var item in Accounts)
									{
										RefreshAccount(item.Asset.Account);
									}
								}
							}));
						}
						catch (Exception exp)
						{
							LogHelper.LogErrMsg("资产报告延迟刷新界面异常 {0}", exp);
						}
						finally
						{
							lock (quotationlock)
							{
								updateFlag = false;
							}
						}
					});

				return;
			}

			// A full update refreshes only the sending account. It also clears updateFlag, so the
			// next quotation update queues a new delayed refresh even if one is still waiting.
			CommonDispatcher.Dispatcher.Invoke(new Action(delegate
			{
				RefreshAccount(e.UpdateAccount);
				lock (quotationlock)
				{
					updateFlag = false;
				}
			}));
		}

		#region Iaccount变化
		private void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
		{
			// Only additions are handled. If the factory returns no asset, AddItem returns null
			// and AddNewAccount is not raised.
			if (e.NewAccount != null)
			{
				CommonDispatcher.Dispatcher.Invoke(new Action(delegate
				{
					var item = AddItem(Factory.CreateAccount(e.NewAccount));
					if (item != null)
					{
						RefreshAccount(e.NewAccount);
						OnAddNewAccount(item);
					}
				}));
			}

		}

		public event EventHandler<AddNewAccountArgs> AddNewAccount;

		private void OnAddNewAccount(AccountItem item)
		{
			var handler = AddNewAccount;
			if (handler != null)
			{
				handler(this, new AddNewAccountArgs(item));
			}
		}

		#endregion

		#region 按照条件刷新以及分类汇总
		/// <summary>
		/// 刷新账户资金
		/// </summary>
		/// <param name="isall">是否刷新全部</param>
		/// <param name="needrefreshacct">如果不是全刷新，那么传入需要更新的账号</param>
		private void RefreshAccount(bool isall, List<AccountInfo> needrefreshacct)
		{
			// The HashSet removes duplicates, so each type is recomputed once however many
			// accounts share it.
			var accountTypeInfos = new HashSet<AccountTypeInfo>();
			// When isall is false, needrefreshacct must not be null, because its Count is read
			// here.
			int count = isall ? Accounts.Count : needrefreshacct.Count;
			// The refresh runs inside a ProcessTime scope with a 20 ms threshold.
			using (new ProcessTime(string.Format("刷新{0}个资金账号耗时大于20ms", count), false, 20))
			{
				foreach (var item in Accounts)
				{
					if (isall || needrefreshacct.Contains(item.Asset.Account))
					{
						item.Asset.Refresh();
						accountTypeInfos.Add(item.Asset.TypeInfo);
					}
				}
				RefreshAccountTypeSummary(false, accountTypeInfos.ToList());
			}
		}
		/// <summary>
		/// 刷新资金账户以及分类汇总
		/// </summary>
		/// <param name="accountInfo">刷新账号</param>
		private void RefreshAccount(AccountInfo accountInfo)
		{
			if (Accounts != null && Accounts.Count > 0)
			{
				var find = Accounts.FirstOrDefault(x => x.Asset.Account == accountInfo);
				//修改为更新对应账户的值
				if (find != null)
				{
					find.Asset.Refresh();
					RefreshAccountTypeSummary(false, new List<AccountTypeInfo>() { find.Asset.TypeInfo });
				}
			}
		}
		#endregion

		internal void SaveToExcel(string excelpath)
		{
			// FileMode.Create replaces any file that already exists at excelpath.
			using (FileStream file = new FileStream(excelpath, FileMode.Create))
			{
				using (var package = new ExcelPackage())
				{
					var sheet = package.Workbook.Worksheets.Add("汇总");
					for (int i = 1; i <= 50; i++)
					{
						var column = sheet.Column(i);
						column.Width = 14;
						column.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
					}

					// Row 1 spans two columns per summary. Three summaries merge A1:F1 into one
					// cell that holds the joined summary text.
					sheet.Cells[1, 1, 1, 2 * TypeSummary.Count].Merge = true;
					ExcelHelper.SetRangeStyle(sheet, 1, 1, 1, 2 * TypeSummary.Count, ExcelCellStyle.TypeSummaryStyle);
					StringBuilder builder = new StringBuilder();
					foreach (var item in TypeSummary)
					{
						builder.Append(string.Format("{0}{1}{2:N2},",
							item.TypeInfo.TypeName, item.TypeInfo.TotalAssetName, item.TotalAsset));
					}
					// Drops the trailing comma left by the loop.
					if (builder.Length > 0)
					{
						builder.Remove(builder.Length - 1, 1);
					}

					sheet.Cells[1, 1].Value = builder.ToString();

					// Row 2 stays blank, because rownumber is increased before each account
					// header. The same step leaves one blank row between account blocks.
					int rownumber = 2;
					foreach (var acct in CheckedAccounts)
					{
						var expdata = acct.GetExportData();
						if (expdata != null)
						{
							rownumber++;
							// The account header is merged across two columns for each header info
							// and styled by the account's type.
							sheet.Cells[rownumber, 1, rownumber, 2 * expdata.Header.InfoCount].Merge = true;
							ExcelHelper.SetRangeStyle(sheet, rownumber, 1, rownumber, 2 * expdata.Header.InfoCount, ExcelCellStyle.GetStyle(acct.TypeInfo));
							sheet.Cells[rownumber, 1].Value = expdata.Header.ToString();
							rownumber++;

							// begin and end cover the rows of the account's tables, without its
							// header. That span is passed to ExcelHelper.WorkWithGroups.
							int begin = rownumber;
							foreach (var table in expdata.Tables)
							{
								ExcelHelper.SetRangeStyle(sheet, rownumber, 1, rownumber, table.Columns.Count, ExcelCellStyle.PositionHeaderStyle);
								for (int i = 0; i < table.Columns.Count; i++)
								{
									sheet.Cells[rownumber, i + 1].Value = table.Columns[i].ColumnName;
								}
								rownumber++;

								foreach (var item in table)
								{
									for (int colnum = 0; colnum < table.Columns.Count; colnum++)
									{
										// Worksheet cells are 1-based, so table column colnum goes
										// to sheet column colnum + 1.
										sheet.Cells[rownumber, colnum + 1].Value = item[colnum];
									}
									rownumber++;
								}
							}
							int end = rownumber - 1;

							ExcelHelper.WorkWithGroups(sheet, begin, end, 2);
						}
					}
					package.SaveAs(file);
				}
			}
		}
		#endregion

		/// <summary>
		/// Sorts by Account.SequenceNo in ascending order. The same reference gives 0 and null
		/// sorts first. Items are compared through their assets.
		/// </summary>
		private sealed class AccountComparer : IComparer<AccountItem>, IComparer<IAsset>
		{
			internal AccountComparer()
			{
			}

			public int Compare(AccountItem x, AccountItem y)
			{
				if (x == y)
				{
					return 0;
				}
				if (x == null)
				{
					return -1;
				}
				if (y == null)
				{
					return 1;
				}
				return Compare(x.Asset, y.Asset);
			}

			public int Compare(IAsset x, IAsset y)
			{
				if (x == y)
				{
					return 0;
				}
				if (x == null)
				{
					return -1;
				}
				if (y == null)
				{
					return 1;
				}
				return Comparer<int>.Default.Compare(x.Account.SequenceNo, y.Account.SequenceNo);
			}
		}
	}
}
