/*
 * Loads and saves the current user's stock condition orders in the local user database, with a
 * mode flag that picks one account type. GetData reads the rows for the user's auth code, keeps
 * those whose account is known, login-checked and of the mode's type, and turns each row into a
 * ConditionOrderItem, decoding every condition column through SetCondition. SaveData rewrites the
 * stored rows for those same accounts inside one transaction, encoding each condition through
 * OrderItemToString in the "Option^Content^Relation" form that SetCondition reads back. Both
 * methods share UnresolvedRecords, so set-aside rows are restored only if GetData has run for that
 * mode before SaveData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BLToolkit.Data.Linq;
using Cubic.Account;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Trade;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;

namespace Cubic.StockConditionOrderWindow
{
	static class DataAccess
	{
		/// <summary>
		/// Holds the rows GetData could not show, keyed by the mode flag; each GetData call
		/// replaces the list for its mode, and SaveData reinserts from it.
		/// </summary>
		private static Dictionary<bool, List<STOCKCONDITIONORDER>> UnresolvedRecords = new Dictionary<bool, List<STOCKCONDITIONORDER>>();

		internal static ObservableCollection<ConditionOrderItem> GetData(bool isCreditMode)
		{
			var ConditionOrderItems = new ObservableCollection<ConditionOrderItem>();
			// The list is reset so that rows from an earlier load of this mode are not written
			// back twice.
			UnresolvedRecords[isCreditMode] = new List<STOCKCONDITIONORDER>();
			IQueryable<STOCKCONDITIONORDER> results;
			using (DBConnection conn = GlobalContext.UserContext.UserDB.GetConnection())
			{
				results = from x in STOCKCONDITIONORDER.Records where x.AuthCode == GlobalContext.UserContext.AuthCode select x;

				if (results != null)
				{
					// A failure while reading stops the load, is logged and is passed on to the
					// caller.
					try
					{
						foreach (STOCKCONDITIONORDER result in results)
						{
							AccountInfo accountInfo = AccountCenter.Instance.GetAccount(result.InternalAcctId);
							if (accountInfo != null)
							{
								if (!accountInfo.IsLoginCheck)
									continue;
							}
							else
								continue;
							// When isCreditMode is true only SPOT accounts pass, otherwise only
							// CASHFLOW; SaveData uses the same test to choose which rows to
							// delete.
							if (accountInfo.AcctAttribute != (isCreditMode ? ACCOUNTTYPE.SPOT : ACCOUNTTYPE.CASHFLOW))
								continue;
							ConditionOrderItem item = new ConditionOrderItem();
							item.AcctID = TradeCenter.TraCenter.GetAcctID(result.InternalAcctId);
							item.OrderSymbol = QuotationCenter.QuotCenter.GetSymbol(result.SymbolID);
							item.OrderTypeDetailFlag = result.OrderTypeDetailFlag;
							item.BSType = result.BSType;
							item.MktPrice = result.MktPrice;
							item.OrderPrice = result.OrderPrice;
							item.OrderQty = result.OrderQty;
							item.SourceSymbol = QuotationCenter.QuotCenter.GetSymbol(result.SourceSymbolID);
							// Items whose source symbol can't be resolved are dropped from the
							// list and kept aside, per mode, so that SaveData writes them back.
							if (item.SourceSymbol != null)
							{
								item.KnockPrice = new CKnockPrice();
								// Each condition column fills a fresh instance; an empty or
								// malformed column returns before IsChecked or any other member is
								// set.
								SetCondition(item.KnockPrice, result.KnockPriceCondition);
								item.Diff = new CDiff();
								SetCondition(item.Diff, result.DiffCondition);
								item.DiffRate = new CDiffRate();
								SetCondition(item.DiffRate, result.DiffRateCondition);
								item.SellPrice = new CSellPrice();
								SetCondition(item.SellPrice, result.SellPriceCondition);
								item.BuyPrice = new CBuyPrice();
								SetCondition(item.BuyPrice, result.BuyPriceCondition);
								item.TotalKnockQty = new CTotalKnockQty();
								SetCondition(item.TotalKnockQty, result.TotalKnockQtyCondition);
								item.CompareSymbol = QuotationCenter.QuotCenter.GetSymbol(result.CompareSymbolID);
								item.Spread = new CSpread();
								SetCondition(item.Spread, result.SpreadCondition);
								item.Time = new CTime();
								SetCondition(item.Time, result.TimeCondition);
								item.Warning = result.Warning;

								item.Refreash();

								ConditionOrderItems.Add(item);
							}
							else
								UnresolvedRecords[isCreditMode].Add(result);
						}
					}
					catch (Exception ex)
					{
						LogHelper.LogErrMsg(ex, "本地数据库加载条件单设置出错");
						throw;
					}
				}
			}
			return ConditionOrderItems;
		}

		private static void SetCondition(ConditionBase condition, string conditonStr)
		{
			if (string.IsNullOrWhiteSpace(conditonStr))
			{
				condition = null;
				return;
			}
			// "A^10.5^B" splits into three parts and is used, while "10.5" alone gives one part
			// and is skipped.
			string[] conditionSerStr = conditonStr.Split('^');
			if (conditionSerStr.Length != 3)
			{
				condition = null;
				return;
			}
			condition.IsChecked = true;
			if (conditionSerStr[0].ToString().Equals(ModeFactory._GradeOrEqual.Name))
				condition.Option = ModeFactory._GradeOrEqual;
			else if (conditionSerStr[0].ToString().Equals(ModeFactory._LessOrEqual.Name))
				condition.Option = ModeFactory._LessOrEqual;
			// Only the time of day is used, so it is re-anchored to today's date on load. For
			// example, "09:30:00" becomes today at 09:30.
			if (condition is CTime)
				condition.Content = DateTime.Today.Add(DateTime.Parse(conditionSerStr[1]).TimeOfDay);
			else
				condition.Content = Convert.ToDouble(conditionSerStr[1]);

			if (conditionSerStr[2].ToString().Equals(ModeFactory._And.Name))
				condition.Relation = ModeFactory._And;
			else if (conditionSerStr[2].ToString().Equals(ModeFactory._Or.Name))
				condition.Relation = ModeFactory._Or;
		}

		/// <summary>
		/// A null collection returns without touching the database.
		/// </summary>
		internal static void SaveData(ObservableCollection<ConditionOrderItem> ConditionOrderRecords, bool isCreditMode)
		{
			if (ConditionOrderRecords == null)
				return;
			using (DBConnection conn = GlobalContext.UserContext.UserDB.GetConnection())
			{
				// All deletes and inserts below run in one transaction that is committed only at
				// the end.
				conn.BeginTransaction();
				var accountInfos = AccountCenter.Instance.AccountInfos;
				List<long> accountList = new List<long>();
				if (accountInfos != null)
				{
					foreach (var item in accountInfos)
					{
						if (item.AcctAttribute == (isCreditMode ? ACCOUNTTYPE.SPOT : ACCOUNTTYPE.CASHFLOW) && item.IsLoginCheck)
						{
							// Rows of this mode's login-checked accounts are deleted and then
							// rewritten from the collection; rows of other accounts stay as they
							// are.
							STOCKCONDITIONORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode && x.InternalAcctId == item.InternalAcctId).Delete();
						}
						// Every known account, whatever its type or login state, goes into
						// accountList, so the next delete removes only rows whose account is no
						// longer known; with no known accounts that delete is skipped.
						accountList.Add(item.InternalAcctId);
					}
				}

				if (accountList.Count > 0)
				{
					STOCKCONDITIONORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode && !accountList.Contains(x.InternalAcctId)).Delete();
				}

				foreach (var item in ConditionOrderRecords)
				{
					STOCKCONDITIONORDER stockConOrder = new STOCKCONDITIONORDER();
					stockConOrder.AuthCode = GlobalContext.UserContext.AuthCode;
					// Each item needs AcctID, OrderSymbol and SourceSymbol set; only CompareSymbol
					// may be null, and it is then stored as an empty string.
					stockConOrder.InternalAcctId = item.AcctID.Account.InternalAcctId;
					stockConOrder.SymbolID = item.OrderSymbol.ServerCode;
					stockConOrder.OrderTypeDetailFlag = item.OrderTypeDetailFlag;
					stockConOrder.BSType = item.BSType;
					stockConOrder.MktPrice = item.MktPrice;
					stockConOrder.OrderPrice = item.OrderPrice;
					stockConOrder.OrderQty = item.OrderQty;
					stockConOrder.SourceSymbolID = item.SourceSymbol.ServerCode;
					// Unchecked conditions are stored as null, which SetCondition treats as empty
					// on the next load.
					stockConOrder.KnockPriceCondition = OrderItemToString(item.KnockPrice);
					stockConOrder.DiffCondition = OrderItemToString(item.Diff);
					stockConOrder.DiffRateCondition = OrderItemToString(item.DiffRate);
					stockConOrder.SellPriceCondition = OrderItemToString(item.SellPrice);
					stockConOrder.BuyPriceCondition = OrderItemToString(item.BuyPrice);
					stockConOrder.TotalKnockQtyCondition = OrderItemToString(item.TotalKnockQty);
					stockConOrder.SpreadCondition = OrderItemToString(item.Spread);
					stockConOrder.CompareSymbolID = item.CompareSymbol == null ? string.Empty : item.CompareSymbol.ServerCode;
					stockConOrder.TimeCondition = OrderItemToString(item.Time);
					stockConOrder.Warning = item.Warning;
					stockConOrder.Insert();
				}

				// The restore test uses the same mode type, login check and auth code as the
				// delete above, so a row is reinserted only if its old copy was deleted in this
				// transaction.
				List<STOCKCONDITIONORDER> unresolved;
				// Records GetData kept aside are written back when their account was cleared above.
				if (UnresolvedRecords.TryGetValue(isCreditMode, out unresolved))
					foreach (var record in unresolved)
						if (record.AuthCode == GlobalContext.UserContext.AuthCode && accountInfos != null && accountInfos.Any(a => a.InternalAcctId == record.InternalAcctId && a.AcctAttribute == (isCreditMode ? ACCOUNTTYPE.SPOT : ACCOUNTTYPE.CASHFLOW) && a.IsLoginCheck))
							record.Insert();

				conn.CommitTransaction();
			}
		}

		/// <summary>
		/// Produces the string SetCondition parses; for example, a Content of 10.5 gives
		/// "&lt;Option.Name&gt;^10.5^&lt;Relation.Name&gt;". A CTime Content is a date and time,
		/// which SetCondition reduces to its time of day.
		/// </summary>
		private static string OrderItemToString(ConditionBase item)
		{
			if (!item.IsChecked)
				return null;

			return string.Format("{0}^{1}^{2}", item.Option.Name, item.Content, item.Relation.Name);
		}
	}
}
