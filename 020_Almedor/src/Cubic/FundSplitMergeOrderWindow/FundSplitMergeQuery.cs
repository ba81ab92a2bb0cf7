/*
 * Sends four request/answer queries through RequestCenter with the short timeout, each keyed by
 * the account's InternalAcctId, and maps the answers onto the window's models. A null answer or a
 * missing group yields an empty list or zero, not an exception. Check and GetOrderInput work on
 * the list that GetParameters returns and rely on its parent entry being marked IsParentFund.
 */
using System.Collections.Generic;
using System.Linq;
using Cubic.Account;
using Cubic.GlobalInfo;
using Cubic.Trade;
using Protocol;
using Timeout = Cubic.Connection.Timeout;

namespace Cubic.FundSplitMergeOrderWindow
{
    /// <summary>
    /// The LOF queries of 091 (Query service) that fill DefaultWindow's models, the check of a
    /// split/merge quantity and the order it sends.
    /// </summary>
    internal static class FundSplitMergeQuery
    {
        /// <summary>
        /// 分级基金母基 of the account (QRYSplitMainFundREQ).
        /// </summary>
        internal static List<FundInfo> GetMainFunds(AccountInfo acct)
        {
            // No answer, or no fund group in it, gives an empty list, so the window shows no
            // funds.
            var ans = RequestCenter.ReqCenter.Request<QRYSplitMainFundANS>(new QRYSplitMainFundREQ { InternalAcctId = acct.InternalAcctId }, Timeout.Short);
            if (ans == null || ans.SplitMainFundGroup == null)
                return new List<FundInfo>();
            // FundDisPlay joins code and name with a hyphen, e.g. code "A" and name "B" give
            // "A-B".
            return ans.SplitMainFundGroup.Items.Select(x => new FundInfo
            {
                ExchId = x.FundMarketID,
                FundCode = x.FundCode,
                FundName = x.FundName,
                FundDisPlay = string.Format("{0}-{1}", (string)x.FundCode, (string)x.FundName)
            }).ToList();
        }

        /// <summary>
        /// 分级基金持仓 of the account (QRYSplitLOFPositionREQ).
        /// </summary>
        internal static List<FundPosition> GetPositions(AccountInfo acct)
        {
            // Each position carries both the current and the usable quantity per fund; a missing
            // answer or group gives an empty list.
            var ans = RequestCenter.ReqCenter.Request<QRYSplitLOFPositionANS>(new QRYSplitLOFPositionREQ { InternalAcctId = acct.InternalAcctId }, Timeout.Short);
            if (ans == null || ans.SplitPositionGroup == null)
                return new List<FundPosition>();
            return ans.SplitPositionGroup.Items.Select(x => new FundPosition
            {
                ExchId = x.FundMarketID,
                FundCode = x.FundCode,
                FundName = x.FundName,
                CurrentQty = x.CurrentQty,
                UsableQty = x.UsableQty
            }).ToList();
        }

        /// <summary>
        /// The parent fund (first, IsParentFund) and its sub-funds (QRYLOFSplitMergeParamsInfoREQ).
        /// </summary>
        internal static List<FundParameter> GetParameters(AccountInfo acct, FundInfo fund)
        {
            var ans = RequestCenter.ReqCenter.Request<QRYLOFSplitMergeParamsInfoANS>(new QRYLOFSplitMergeParamsInfoREQ
            {
                InternalAcctId = acct.InternalAcctId,
                FundMarketID = fund.ExchId,
                FundCode = fund.FundCode
            }, Timeout.Short);
            var list = new List<FundParameter>();
            // An answer without a FundCode is treated like no answer. The window then has no
            // parent entry, and OrderCommand reports that no fund is chosen.
            if (ans == null || ans.FundCode == null)
                return list;
            // The parent entry is added first and is the only one with IsParentFund set; its
            // fields come from the top level of the answer.
            list.Add(new FundParameter
            {
                ExchId = ans.FundMarketID,
                FundCode = ans.FundCode,
                FundName = ans.FundName,
                SplitScale = ans.SplitMergeRate,
                MinSpitVol = ans.MinSplitMergeQty,
                FundPrice = ans.NewPrice,
                SplitStatus = ans.SplitStatus,
                IsParentFund = true
            });
            if (ans.SubFundGroup != null)
            {
                // Sub-funds take their rates, minimums and prices from the group items and record
                // the parent's code in ParentFundCode.
                list.AddRange(ans.SubFundGroup.Items.Select(x => new FundParameter
                {
                    ExchId = x.FundMarketID,
                    FundCode = x.FundCode,
                    FundName = x.FundName,
                    ParentFundCode = ans.FundCode,
                    SplitScale = x.SplitMergeRate,
                    MinSpitVol = x.MinSplitMergeQty,
                    FundPrice = x.NewPrice,
                    SplitStatus = x.SplitStatus
                }));
            }
            return list;
        }

        /// <summary>
        /// 可拆分/可合并数量 (QRYLOFSplitQtyREQ; QueryType '0' split, '1' merge).
        /// </summary>
        internal static long GetUsableQty(AccountInfo acct, FundInfo fund, bool isSplit)
        {
            var ans = RequestCenter.ReqCenter.Request<QRYLOFSplitQtyANS>(new QRYLOFSplitQtyREQ
            {
                InternalAcctId = acct.InternalAcctId,
                FundMarketID = fund.ExchId,
                FundCode = fund.FundCode,
                QueryType = isSplit ? '0' : '1'
            }, Timeout.Short);
            // A missing answer or UsableQty gives 0, which makes Check reject every positive
            // quantity.
            return ans == null || ans.UsableQty == null ? 0 : (long)ans.UsableQty;
        }

        /// <summary>
        /// The first thing wrong with the quantity, or null: above zero, within the usable quantity
        /// and a whole multiple of the parent fund's 最小拆分份额.
        /// </summary>
        internal static string Check(long qty, long usableQty, FundParameter parent)
        {
            // Rules are checked in order, and only the first failure is returned. For example, qty
            // 1500 with usable 2000 and MinSpitVol 1000 passes the first two rules but fails the
            // third, since 1500 % 1000 is 500.
            if (qty <= 0)
                return "请输入数量";
            if (qty > usableQty)
                return "数量超过可用数量";
            // Requiring MinSpitVol > 0 avoids a modulo by zero and drops the multiple rule when no
            // minimum is given; a null parent also skips it.
            if (parent != null && parent.MinSpitVol > 0 && qty % parent.MinSpitVol != 0)
                return string.Format("数量须为{0}的整数倍", parent.MinSpitVol);
            return null;
        }

        /// <summary>
        /// One FundSplitMergeOrderItem (基金拆分合并 "JD"; detail "06" split, "07" merge, the flags
        /// 010's confirmation keys on) on the parent fund with the limit flag, as 018's ARItem orders,
        /// its sub-funds at qty times their rate.
        /// </summary>
        internal static OrderInput GetOrderInput(AccountInfo acct, List<FundParameter> parameters, bool isSplit, long qty)
        {
            // Throws if no entry is marked IsParentFund, so callers must pass the list from
            // GetParameters with its parent present.
            var parent = parameters.First(x => x.IsParentFund);
            var input = new OrderInput();
            // Split is sent as BSType 'S' and merge as 'B'. The registration ID is chosen by the
            // parent's exchange. Each sub-fund quantity is qty times its rate cast to long, which
            // drops any fraction, e.g. 1000 at rate 0.5 gives 500.
            input.OrderList.Add(new FundSplitMergeOrderItem
            {
                InternalAcctId = acct.InternalAcctId,
                RegID = acct.GetMainRegIDByExchID(parent.ExchId),
                ExchID = parent.ExchId,
                StkID = parent.FundCode,
                BSType = isSplit ? 'S' : 'B',
                MktOrderFlag = ' ',
                OrderQty = qty,
                OrderTypeFlag = "JD",
                OrderTypeDetailFlag = isSplit ? "06" : "07",
                FundSplitMergeInfos = parameters.Where(x => !x.IsParentFund).Select(x => new FundSplitMergeParameter
                {
                    FundCode = x.FundCode,
                    FundName = x.FundName,
                    SplitMergeRate = x.SplitScale,
                    OrderQty = (long)(qty * x.SplitScale)
                }).ToList()
            });
            // The input holds exactly one order item, whatever the number of sub-funds.
            return input;
        }
    }
}
