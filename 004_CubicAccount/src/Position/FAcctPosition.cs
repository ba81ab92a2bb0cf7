/*
 * Keeps one futures account's futures and futures-option positions in the base class's
 * PositionMap. Request runs the first query and rebuilds the map through _InitData.
 * SyncPositionRequest re-queries and merges into existing records by key, and PositionUpdate
 * applies pushed futures holdings. All keys default a missing hedge flag to SPEC. Lookups differ:
 * GetFutureRecord falls back to CachePositionMap and creates an empty record there, while
 * GetOptionRecord returns null when nothing matches.
 */
using System;
using Cubic.Connection;

namespace Cubic.Account.Position
{
	public class FAcctPosition : AcctPositionBase, IOptionPosition
	{
		internal FAcctPosition(FAccountInfo acctid)
			: base(acctid)
		{
		}

		/// <summary>
		/// Returns true at once when positions are already loaded; otherwise it queries the trade
		/// service and records whether loading worked.
		/// </summary>
		internal override bool Request(Cubic.Connection.Timeout timeout)
		{
			if (IsPositionReady)
			{
				return true;
			}
			Protocol.QRYFuturePositionREQ request = new Protocol.QRYFuturePositionREQ();
			request.InternalAcctId = AcctID.InternalAcctId;
			ResponseItem res = ConnectionCenter.ConnCenter.Request(NorraBex.Service.ConstService.Trade_CNF, request, timeout);
			if (res != null && res.Package != null && res.Package.Message != null)
			{
				// The `as` cast yields null for any other message type, which makes _InitData
				// return false.
				IsPositionReady = _InitData(res.Package.Message as Protocol.QRYFuturePositionANS);
			}
			else
			{
				IsPositionReady = false;
			}
			if (IsUpdateLocalInfo && IsPositionReady)
			{
				IsUpdateLocalInfo = true;
			}
			return IsPositionReady;
		}

		/// <summary>
		/// Throws when there is no account. Unlike Request it runs even when positions are ready,
		/// and it does not clear the map, so records missing from the answer stay in place.
		/// </summary>
		public override void SyncPositionRequest(Timeout timeout)
		{
			if (AcctID == null)
			{
				throw new Exception("无帐号信息");
			}
			Protocol.QRYFuturePositionREQ request = new Protocol.QRYFuturePositionREQ();
			request.InternalAcctId = AcctID.InternalAcctId;
			Protocol.QRYFuturePositionANS ans = ConnectionHelper.Request<Protocol.QRYFuturePositionANS>(
				ConnectionCenter.ConnCenter,
				NorraBex.Service.ConstService.Trade_CNF,
				request,
				timeout);
			if (ans.FuturePositionGroupGroup != null)
			{
				foreach (Protocol.QRYFuturePositionANS.FuturePositionGroup.FuturePositionGroupItem item in ans.FuturePositionGroupGroup)
				{
					#region 期货数据填充
					// The hedge flag string is converted to F_HedgeFlag for the key. A matching
					// record is updated in place; otherwise a new one is created and added, unless
					// the factory returns null.
					FPositionKey key = GetFutureKey(item.StkID, item.ExchID, item.RegID, item.BSType, QuadeRia.Common.Core.FlagBase<string, Account.F_HedgeFlag>.GetFlag(item.F_hedgeFlag));
					FPositionRecord recond = GetPositionRecord(key) as FPositionRecord;
					if (recond != null)
					{
						recond.Update(item);
					}
					else
					{
						FPositionRecord newRecord = FPositionRecord.CreateFPositionRecord(item, AcctID);
						if (newRecord != null)
						{
							AddPositionMap(key, newRecord);
						}
					}
					#endregion
				}
			}
			if (ans.OptionFutPositionGroupGroup != null)
			{
				foreach (Protocol.QRYFuturePositionANS.OptionFutPositionGroup.OptionFutPositionGroupItem item in ans.OptionFutPositionGroupGroup)
				{
					#region 期权数据填充
					OPositionKey key = GetOptionKey(item.StkID, item.ExchID, item.RegID, item.BSType, QuadeRia.Common.Core.FlagBase<string, Account.F_HedgeFlag>.GetFlag(item.F_hedgeFlag));
					OPositionRecord recond = GetPositionRecord(key) as OPositionRecord;
					if (recond != null)
					{
						recond.Update(item);
					}
					else
					{
						OPositionRecord newRecord = OPositionRecord.CreateOPositionRecord(item, AcctID);
						if (newRecord != null)
						{
							AddPositionMap(key, newRecord);
						}
					}
					#endregion
				}
			}
		}

		/// <summary>
		/// Nothing is refreshed here after a reconnect.
		/// </summary>
		internal override void ReConnectComplete()
		{
		}

		/// <summary>
		/// 推送消息，判断消息并更新对象
		/// </summary>
		internal override bool PositionUpdate(Protocol.ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem positionItem)
		{
			bool result = true;
			try
			{
				// The whole key, side and hedge flag included, so long and short holdings of one
				// contract stay apart; a contract not held yet gets its record.
				FPositionKey key = GetFutureKey(positionItem.StkID, positionItem.ExchID, positionItem.RegID, positionItem.BSType, QuadeRia.Common.Core.FlagBase<string, Account.F_HedgeFlag>.GetFlag(positionItem.F_hedgeFlag));
				FPositionRecord recond = GetPositionRecord(key) as FPositionRecord;
				if (recond != null)
				{
					recond.Update(positionItem);
				}
				else
				{
					recond = FPositionRecord.CreateFPositionRecord(positionItem, AcctID);
					if (recond != null)
					{
						AddPositionMap(recond.GetKey(), recond);
					}
				}
			}
			catch (Exception e)
			{
				// Any exception is logged and reported as false instead of being thrown to the
				// push handler.
				result = false;
				QuadeRia.Common.Helpers.LogHelper.LogErrMsg("更新期货持仓失败 {0}", e.ToString());
			}
			return result;
		}



		/// <summary>
		/// 获取期货买卖仓位
		/// </summary>
		/// <param name="f_hf"></param>
		/// <returns></returns>
		public FBSPositionRecord GetFutureBSRecord(string stkid, char exch, string regid, F_HedgeFlag f_hf = null)
		{
			// Builds a new wrapper on every call that pairs the 'B' and 'S' records for the same
			// contract and hedge flag.
			return new FBSPositionRecord(stkid, exch, regid, AcctID)
			{
				FBPositionRecord = GetFutureRecord(stkid, exch, regid, 'B', f_hf),
				FSPositionRecord = GetFutureRecord(stkid, exch, regid, 'S', f_hf)
			};
		}


		/// <summary>
		/// 获取期货仓位FPositionRecord
		/// </summary>
		/// <param name="f_hf"></param>
		/// <returns></returns>
		public FPositionRecord GetFutureRecord(string stkid, char exch, string regid, char bstype, F_HedgeFlag f_hf = null)
		{
			// Checks PositionMap first without a lock, then CachePositionMap under its SyncRoot. A
			// miss creates an empty record and caches it, so repeated calls for the same key
			// return the same instance.
			FPositionKey key = new FPositionKey(exch, stkid, regid, bstype, f_hf ?? Account.F_HedgeFlag.SPEC);
			PositionRecordBase value;
			if (this.PositionMap.TryGetValue(key, out value))
			{
				return value as FPositionRecord;
			}
			lock (this.CachePositionMap.SyncRoot)
			{
				if (this.CachePositionMap.TryGetValue(key, out value))
				{
					return value as FPositionRecord;
				}
				FPositionRecord newPos = new FPositionRecord(key, AcctID);
				this.CachePositionMap.Add(key, newPos);
				return newPos;
			}
		}

		/// <summary>
		/// 获取期权买卖仓位
		/// </summary>
		/// <param name="f_hf"></param>
		/// <returns></returns>
		public OBSPositionRecord GetOptionBSRecord(string stkid, char exch, string regid, F_HedgeFlag f_hf = null)
		{
			return new OBSPositionRecord(stkid, exch, regid, AcctID)
			{
				OBPositionRecord = GetOptionRecord(stkid, exch, regid, 'B', f_hf),
				OSPositionRecord = GetOptionRecord(stkid, exch, regid, 'S', f_hf)
			};
		}

		/// <summary>
		/// 获取期权仓位数据
		/// </summary>
		/// <param name="f_hf"></param>
		/// <returns></returns>
		public OPositionRecord GetOptionRecord(string stkid, char exch, string regid, char bstype, F_HedgeFlag f_hf = null)
		{
			PositionRecordBase value;
			// Looks only in PositionMap and returns null when the key is absent or holds another
			// record type.
			OPositionKey key = new OPositionKey(exch, stkid, regid, bstype, f_hf ?? Account.F_HedgeFlag.SPEC);
			OPositionRecord result = null;
			if (this.PositionMap.TryGetValue(key, out value))
			{
				result = value as OPositionRecord;
			}
			return result;
		}

		/// <summary>
		/// A null hedge flag becomes SPEC here too, so these keys match those built by the public
		/// lookups.
		/// </summary>
		private FPositionKey GetFutureKey(string stkid, char exch, string regid, char bstype, F_HedgeFlag f_hf = null)
		{
			return new FPositionKey(exch, stkid, regid, bstype, f_hf ?? Account.F_HedgeFlag.SPEC);
		}

		private OPositionKey GetOptionKey(string stkid, char exch, string regid, char bstype, F_HedgeFlag f_hf = null)
		{
			return new OPositionKey(exch, stkid, regid, bstype, f_hf ?? Account.F_HedgeFlag.SPEC);
		}
		#region - 初始化持仓数据 -
		/// <summary>
		/// A null answer returns false and leaves the map untouched. Otherwise the map is cleared
		/// and refilled, and the method returns true even if both groups are null and the map ends
		/// up empty.
		/// </summary>
		private bool _InitData(Protocol.QRYFuturePositionANS ans)
		{
			if (ans == null)
			{
				return false;
			}
			this.PositionMap.Clear();
			if (ans.FuturePositionGroupGroup != null)
			{
				foreach (Protocol.QRYFuturePositionANS.FuturePositionGroup.FuturePositionGroupItem item in ans.FuturePositionGroupGroup)
				{
					#region 期货数据填充
					FPositionRecord newRecord = FPositionRecord.CreateFPositionRecord(item, AcctID);
					if (newRecord != null)
					{
						AddPositionMap(newRecord.GetKey(), newRecord);
					}
					#endregion
				}
			}
			if (ans.OptionFutPositionGroupGroup != null)
			{
				foreach (Protocol.QRYFuturePositionANS.OptionFutPositionGroup.OptionFutPositionGroupItem item in ans.OptionFutPositionGroupGroup)
				{
					#region 期权数据填充
					OPositionRecord newRecord = OPositionRecord.CreateOPositionRecord(item, AcctID);
					if (newRecord != null)
					{
						AddPositionMap(newRecord.GetKey(), newRecord);
					}
					#endregion
				}
			}
			return true;
		}
		#endregion
	}
}
