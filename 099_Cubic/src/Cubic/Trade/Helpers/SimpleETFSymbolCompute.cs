/*
 * Works out, for one ETF and one trading account, how much ETF creation and redemption the
 * account's positions and funds support. Every figure is read from the ETFSymbol and Account
 * handed to the base constructor. Each method that walks the constituents first copies the list
 * under the collection's SyncRoot lock and then iterates the copy. The creation-capacity method
 * takes the smaller of an in-kind limit and a cash-ratio limit as a starting quantity. It then
 * steps that quantity down one unit at a time through CanSubscriptQtyVerification until the cash
 * ratio and the account's usable funds both allow it. Both steps ask GetConstituentCanSubscriptQty
 * how many shares of a constituent the account can deliver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;
using Cubic.Account;
using QuadeRia.Common.Utils;
using Cubic.Account.Position;

namespace Cubic.Trade.Helpers
{
    /// <summary>
    /// The subclass adds no fields; each override works only from the ETFSymbol, the Account and
    /// IsApply exposed by ETFSymbolComputeBase.
    /// </summary>
    internal class SimpleETFSymbolCompute : ETFSymbolComputeBase
    {
        /// <summary>
        /// All three arguments, including the optional bApply flag, are passed to the base
        /// constructor unchanged.
        /// </summary>
        internal SimpleETFSymbolCompute(ETFSymbol etfsymbol, SAccountInfo account,bool bApply=true)
            : base(etfsymbol, account, bApply)
        {

        }

        /// <summary>
        /// 获取成份品种，持有的现金替代品种最小可卖出数量
        /// </summary>
        /// <returns></returns>
        internal override long GetCanSellBasketQty()
        {
            long nResult = 0;
            // long.MaxValue marks that no constituent has constrained the result yet; the end of
            // the method turns an untouched sentinel into 0.
            long minCanSellQty = long.MaxValue;
            List<ETFSymbol.Constituent> constituents = null;
            // Taking the copy under the lock keeps the loop off a list that another thread may be
            // changing.
            lock (((ICollection)ETFSymbol.Constituents).SyncRoot)
            {
                constituents = ETFSymbol.Constituents.ToList();
            }

            foreach (ETFSymbol.Constituent constituent in constituents)
            {
                // A constituent with no resolved Symbol, or with no position record, makes the
                // whole basket unsellable, so the result is forced to 0.
                if (constituent.Symbol == null)//找到不到对应的证券代码
                {
                    minCanSellQty = 0;
                    break;
                }
                SPositionRecord stkPosRecord = Account.Position.GetRecord(constituent.StkID, constituent.ExchID, null);
                if (stkPosRecord == null)
                {
                    minCanSellQty = 0;
                    break;
                }
                // Only replace flags '0' and '1' limit the result, and only when the constituent
                // is not suspended; other flags and suspended constituents are skipped.
                if (constituent.ReplaceFlag == '1' || constituent.ReplaceFlag == '0')
                {//现金或则证券商品
                    //只考虑可交易的商品
                    if (constituent.Symbol.SuspendedFlag == 'F')
                    {
                        // Integer division floors the basket count; for example, UsableQty 1050
                        // with ExecuteQty 100 gives 10. A zero ExecuteQty leaves the minimum
                        // unchanged.
                        minCanSellQty = constituent.ExecuteQty == 0 ? minCanSellQty : Math.Min(minCanSellQty, (stkPosRecord.UsableQty / constituent.ExecuteQty));
                        if (minCanSellQty <= 0)
                            break;
                    }


                }
            }
            // An empty list, or one whose constituents all were skipped, leaves the sentinel in
            // place and yields 0; a negative minimum also yields 0.
            if (minCanSellQty == Int64.MaxValue || minCanSellQty < 0)
                nResult = 0;
            else
                nResult = minCanSellQty;
            return nResult;
        }

        /// <summary>
        /// 根据申赎的份额
        /// 计算出股票账户目前可赎回最大份数(100%现金替代的成份证券，其权益分派所对应的证券份额，必需要从股票账户转到资金账户才能用来赎回) 
        /// </summary>
        /// <returns></returns>
        internal override Tuple<long, long> GetCanRedeemUnitQty()
        {
            // An unknown traded fund code throws, while a missing position simply returns (0, 0).
            SymbolBase targetSymbol = QuotationCenter.QuotCenter.GetSymbol(ETFSymbol.TargetCode);//对应的二级市场商品
            if (targetSymbol == null)
            {
                throw new ArgumentException("找不到ETF基金对应的二级市场商品");
            }
            SPositionRecord FundSymbolPosRecord = Account.Position.GetRecord(targetSymbol.Code, targetSymbol.ExchID, null);
            if (FundSymbolPosRecord == null)
            {
                return new Tuple<long, long>(0, 0);
            }
            long usableQty = 0;
            // ETF type "2" on exchange '1' leaves out today's opened quantity (TdOpenQty); every
            // other case adds it. ETFKnockQty is subtracted in both cases.
            if (ETFSymbol.ETFType == "2" && ETFSymbol.ExchID == '1')//华安上证180ETF现在可以跟券赎回了
            {
                usableQty = FundSymbolPosRecord.UsableQty - FundSymbolPosRecord.ETFKnockQty;
            }
            else
            {
                //今赎回转入的份额，目前credb实时资金不会变化
                usableQty = FundSymbolPosRecord.UsableQty + FundSymbolPosRecord.TdOpenQty - FundSymbolPosRecord.ETFKnockQty;
            }
            // Units are floored and a zero CreationRedemptionUnit is guarded; for example, usable
            // 2,500,000 with a unit of 1,000,000 returns (2, 2,500,000).
            long RedemptionUnit = ETFSymbol.CreationRedemptionUnit == 0 ? 0 : usableQty / ETFSymbol.CreationRedemptionUnit;
            return new Tuple<long, long>(RedemptionUnit, usableQty);
        }
        /// <summary>
        /// 获取某个成份证券，目前的可以对应的ETFLOF申购数量
        /// </summary>
        /// <param name="constituent"></param>
        /// <returns></returns>
        internal override long GetConstituentCanSubscriptQty(ETFSymbol.Constituent constituent)
        {
            // A missing position, or a replace flag other than '0' or '1', yields 0. The result
            // can go negative when ETFKnockQty exceeds the available quantity.
            if (constituent == null)
            {
                throw new ArgumentNullException("constituent");
            }
            long cansubscriptqty = 0;
            SPositionRecord stkPosRecord = Account.Position.GetRecord(constituent.StkID, constituent.ExchID, null);
            if (stkPosRecord == null)
            {
                return cansubscriptqty;
            }
            if (constituent.ReplaceFlag == '0' || constituent.ReplaceFlag == '1')
            {//现金或则证券商品
                if (ETFSymbol.ETFType == "2" && ETFSymbol.ExchID == '1')//华安上证180ETF现在可以跟券赎回了
                {
                    cansubscriptqty = stkPosRecord.UsableQty - stkPosRecord.ETFKnockQty;
                }
                else
                {
                    //现券申购中只要这个ETF的成份证券股份卖了都是不能当天用来申购返回54003,今天买放明天可以用来申购!!!
                    cansubscriptqty = stkPosRecord.UsableQty + stkPosRecord.TdOpenQty - stkPosRecord.ETFKnockQty;
                }
            }
            return cansubscriptqty;
        }
        /// <summary>
        /// 申赎结果市值(SSE)= 申赎份额 *（√ 现金替代标识 =0，或者√ 现金替代标识 = 1 且申赎预估现金替代标识 = 0 * （收盘价格+ 冲击成本 * 差价）+ √ 现金替代标识 =2，或则√ 现金替代标识 = 1 且申赎预估现金替代标识 =1 * （必须现金替代溢价比例* 现金替代金额 * （1+ 替代标识为4[替代比例的]溢价比例））+ √ 现金替代标识 = 3 * 现金替代金额 * （1+ 现金替代溢价比例）） + 基金当日公告的有效申购通用数据元
        /// 申赎结果市值(SZSE)= CreationRedemptionUnit（申赎单位）*【√ 现金替代标识 =0 * （最新交易价格+ 替代冲击成本）+ √ 现金替代标识 =1 * （最新交易价格+ 替代冲击成本）+ √ 现金替代标识 =2 * (必须现金替代*(1+替代行使的现金替代溢价比例))+ √ 现金替代标识 =3 * 现金替代金额 * （1+ 替代标识为4[替代比例的]溢价比例）】+ 基金当日公告的有效申购通用数据元
        /// </summary>
        /// <param name="applyQty"></param>
        /// <returns></returns>
        internal override double GetApplyCashReplaceTotalAmt(long applyQty)
        {
            // A zero quantity returns at once, before the constituent list is copied.
            if (applyQty == 0)
                return 0.0;
            double totalAmt = 0;
            List<ETFSymbol.Constituent> constituents = null;
            lock (((ICollection)ETFSymbol.Constituents).SyncRoot)
            {
                constituents = ETFSymbol.Constituents.ToList();
            }

            foreach (ETFSymbol.Constituent constituent in constituents)
            {

                // For these constituents only the shortfall beyond what the account can deliver is
                // priced. For example, with ExecuteQty 200, applyQty 3 and 450 deliverable, 150
                // shares are priced at close × (1 ± PremiumRate). With no position record, all 600
                // are priced.
                if (constituent.ReplaceFlag == '1' || (ETFSymbol.ExchID == '1' && constituent.ReplaceFlag == '3'))
                {//现金替代,上交所的深沽加现额替代
                    long realapplyqty = applyQty * constituent.ExecuteQty;
                    double closeprice = 0;
                    SPositionRecord stkPosRecord = Account.Position.GetRecord(constituent.StkID, constituent.ExchID, null);
                    if (stkPosRecord != null)
                    {
                        long cansubscriptqty = stkPosRecord.UsableQty + stkPosRecord.TdOpenQty - stkPosRecord.ETFKnockQty;
                        //实际申购数量=现金替换标识为1的股票数量*申购份额数-正股可用数量
                        long teststk = applyQty * constituent.ExecuteQty - cansubscriptqty;
                        // The clamp keeps surplus holdings from lowering the total.
                        realapplyqty = Math.Max(0, teststk);
                    }
                    // With no Symbol the close price stays 0, so the constituent adds nothing.
                    if (constituent.Symbol != null)
                    {
                        closeprice = constituent.Symbol.ClosePrice;
                    }
                    if (IsApply)
                        totalAmt = totalAmt + realapplyqty * closeprice * (1 + constituent.PremiumRate);
                    else
                        totalAmt = totalAmt + realapplyqty * closeprice * (1 - constituent.PremiumRate);
                }
                else if (constituent.ReplaceFlag == '3')
                {
                    // Off exchange '1', flag '3' costs ApplyCashReplaceAmt × (1 + PremiumRate) per
                    // unit, whatever the account holds.
                    if (IsApply)//申购情况，溢价成分不为0，同时替代金额也要计算计算进去
                        totalAmt = totalAmt + constituent.ApplyCashReplaceAmt * (1 + constituent.PremiumRate) * applyQty;
                    else//赎回情况，溢价成分始终是0
                        totalAmt = totalAmt + constituent.ApplyCashReplaceAmt * (1 + constituent.PremiumRate) * applyQty;
                }
                else if (constituent.ReplaceFlag == '2' || constituent.ReplaceFlag == '4')
                {//或则现金替代标识为2,4计算在内
                    // Flags '2' and '4' add their fixed cash amount per unit with no premium; all
                    // other flags add nothing.
                    totalAmt = totalAmt + constituent.ApplyCashReplaceAmt * applyQty;
                }

            }
            // The per-unit ExternalTotalAmount is added once per applied unit.
            totalAmt = totalAmt + ETFSymbol.ExternalTotalAmount * applyQty;
            return totalAmt;
        }

        /// <summary>
        /// item1是能申购最大数量
        /// item2是对应的总市值
        /// </summary>
        /// <returns></returns>
        internal override Tuple<long, double> GetCanSubscriptQtyAndRequiredUsableAmt()
        {
            // For the ETF types in the first list, creation is paid wholly in cash, so only usable
            // funds limit it.
            if (Functions.inList(ETFSymbol.ETFType, "3^4^6^7"))
            {//货币ETF or LOF类型
                // The per-unit cost is ExternalTotalAmount plus any positive SettlementCashAmt,
                // and a zero cost gives 0. For example, UsableAmt 10,500 with a cost of 1,000
                // truncates to 10 units and an amount of 10,000.
                var canPruchaseQty = Functions.Equal(ETFSymbol.ExternalTotalAmount + Math.Max(ETFSymbol.SettlementCashAmt, 0), 0) ? 0
                     : (long)(Account.UsableAmt / (ETFSymbol.ExternalTotalAmount + Math.Max(ETFSymbol.SettlementCashAmt, 0)));
                return new Tuple<long, double>(canPruchaseQty, canPruchaseQty * (ETFSymbol.ExternalTotalAmount + Math.Max(ETFSymbol.SettlementCashAmt, 0)));

            }
            else if (Functions.inList(ETFSymbol.ETFType, "1^2^5"))
            {//单市场成份混合型，双市场成份混合型，跨市场成份混合型
                // MaxValue sentinels stand for "not yet limited" until the constituent loop
                // narrows them.
                long cancashsubscriptqty = long.MaxValue;
                long canstksubscriptqty = long.MaxValue;
                long resultsubscriptqty = long.MaxValue;
                double baseFundPosValue_cash = 0.0;
                double baseFundPosValue_stk = 0.0;
                List<ETFSymbol.Constituent> constituents = null;
                lock (((ICollection)ETFSymbol.Constituents).SyncRoot)
                {
                    constituents = ETFSymbol.Constituents.ToList();
                }

                foreach (ETFSymbol.Constituent constituent in constituents)
                {
                    // Each in-kind constituent limits creation to floor(deliverable / ExecuteQty).
                    // A zero ExecuteQty or a negative quotient is skipped rather than counted as
                    // 0.
                    if (constituent.ReplaceFlag == '0') //现券替代证券商品
                    {
                        if (constituent.ExecuteQty == 0)
                            continue;

                        //检查这个证券的互斥ETF可否提供足够的申购数量
                        long mutex_canapplyqty = GetConstituentCanSubscriptQty(constituent);

                        var testcanapplyqty = mutex_canapplyqty / constituent.ExecuteQty;
                        if (testcanapplyqty < 0)
                            continue;

                        canstksubscriptqty = Math.Min(canstksubscriptqty, testcanapplyqty);
                    }
                    else if (constituent.ReplaceFlag == '1' && constituent.Symbol != null)//现金替代证券商品
                    {
                        //现金替代可以加上互斥ETF的现金替代数量
                        long mutex_constituent_qty = GetConstituentCanSubscriptQty(constituent);
                        // The first sum is the value of the cash-replaced shares the account
                        // holds; the second is the value of one basket of those shares, both at
                        // the close.
                        baseFundPosValue_cash += mutex_constituent_qty * constituent.Symbol.ClosePrice;
                        baseFundPosValue_stk += constituent.ExecuteQty * constituent.Symbol.ClosePrice;
                    }
                }
                double cashsubscriptAmt = 0;
                //只考虑QTP和QTm
                if (ETFSymbol.ExchID == '0')
                {
                    SymbolBase tragetSymbol = QuotationCenter.QuotCenter.GetSymbol(ETFSymbol.TargetCode);
                    if (tragetSymbol != null)
                        cashsubscriptAmt = ETFSymbol.CreationRedemptionUnit * tragetSymbol.ClosePrice;
                }
                else if (ETFSymbol.ExchID == '1')
                {
                    cashsubscriptAmt = ETFSymbol.NAVperCU;

                }
                // tt is the per-basket cash need left over after the MaxCashRatio allowance. For
                // example, basket value 50,000, ratio 0.5 and reference 80,000 give tt 10,000, so
                // holdings worth 35,000 allow 3 units.
                var tt = baseFundPosValue_stk - ETFSymbol.MaxCashRatio * cashsubscriptAmt;
                if (tt > 0)
                {
                    cancashsubscriptqty = (long)(baseFundPosValue_cash / tt);
                }
                else
                {
                    // When tt is not positive the cash ratio never binds. The limit becomes usable
                    // funds plus held value over the per-basket value of cash-replaced
                    // constituents. When there are none, the in-kind limit is used.
                    cancashsubscriptqty = baseFundPosValue_stk == 0 ? canstksubscriptqty
                     : (long)((Account.UsableAmt + baseFundPosValue_cash) / baseFundPosValue_stk);
                }

                // The sentinel survives when no constituent set either limit, and is then treated
                // as 0.
                if (cancashsubscriptqty == Int64.MaxValue)
                    cancashsubscriptqty = 0;
                resultsubscriptqty = Math.Min(canstksubscriptqty, cancashsubscriptqty);
                //其他情况的申购
                while (resultsubscriptqty > 0)
                {
                    // The search starts at the combined limit and stops at the first quantity that
                    // passes; the number of checks grows with that starting value.
                    if (CanSubscriptQtyVerification(resultsubscriptqty, constituents))
                    {
                        break;
                    }
                    resultsubscriptqty--;
                    if (resultsubscriptqty == 0)
                    {//一开始的时候resultsubscriptqty的值就为0
                        break;
                    }
                }
                var canPurchaseQty = resultsubscriptqty;

                double totalAmount = 0;
                double totalReplaceAmt = 0;
                double totalCashReplaceAmt = 0;
                foreach (ETFSymbol.Constituent constituent in constituents)
                {

                    // Flags '2', '3' and '4' cost a fixed amount per unit, with no premium added
                    // here.
                    if (constituent.ReplaceFlag == '2' || constituent.ReplaceFlag == '4' || constituent.ReplaceFlag == '3')
                    {
                        totalReplaceAmt = totalReplaceAmt + constituent.ApplyCashReplaceAmt * canPurchaseQty;
                    }
                    else if (constituent.ReplaceFlag == '1')
                    {
                        long needCashReplaceQty = GetConstituentCanSubscriptQty(constituent);
                        // Only the shortfall of a flag '1' constituent is bought, priced at close
                        // × (1 + PremiumRate); covered constituents and those with no Symbol add
                        // nothing.
                        var buyqty = constituent.ExecuteQty * canPurchaseQty - needCashReplaceQty;
                        if (buyqty > 0 && constituent.Symbol != null)
                        {
                            totalCashReplaceAmt = (totalCashReplaceAmt + constituent.Symbol.ClosePrice * (1 + constituent.PremiumRate) * (constituent.ExecuteQty * canPurchaseQty - needCashReplaceQty));
                        }
                    }

                }
                // Positive settlement cash per unit is added to the replacement costs to give the
                // funds the chosen quantity needs.
                totalAmount = totalReplaceAmt + totalCashReplaceAmt + Math.Max(ETFSymbol.SettlementCashAmt, 0) * canPurchaseQty;
                return new Tuple<long, double>(canPurchaseQty, totalAmount);
            }
            // Any ETF type outside both lists gets (0, 0).
            return new Tuple<long, double>(0, 0);

        }

        /// <summary>
        /// 这个函数，是为了确认申购数量时,确保每个成份证券都能提供，而且申购数量对应的市值不会大于申赎的资法
        /// </summary>
        /// <param name="cansubscriptqty"></param>
        /// <param name="constituents"></param>
        /// <returns></returns>
        private bool CanSubscriptQtyVerification(long cansubscriptqty, List<ETFSymbol.Constituent> constituents)
        {
            // A quantity passes only if every in-kind constituent can be delivered, the cash part
            // stays within MaxCashRatio and the account's funds cover the cost.
            bool bResult = false;
            if (cansubscriptqty == 0)
            {
                // Zero always passes, which lets the caller's descending search end on 0.
                return true;
            }
            double totalAmt = 0;

            foreach (ETFSymbol.Constituent constituent in constituents)
            {
                if (constituent.ReplaceFlag == '1')
                {
                    long testcansubscriptqty = GetConstituentCanSubscriptQty(constituent);
                    // Only the shortfall beyond what the account can deliver is priced at the
                    // close. A constituent whose Symbol is null adds nothing.
                    if (constituent.Symbol != null && cansubscriptqty * constituent.ExecuteQty > testcansubscriptqty)
                    {
                        totalAmt = totalAmt + (cansubscriptqty * constituent.ExecuteQty - testcansubscriptqty) * constituent.Symbol.ClosePrice;
                    }
                }
                else if (constituent.ReplaceFlag == '0')
                {//这种情况只要有一个成份证券的可申购数量不符合要求就当这个数量为0
                    // One in-kind constituent short of the needed shares fails the quantity at
                    // once.
                    if (cansubscriptqty * constituent.ExecuteQty > GetConstituentCanSubscriptQty(constituent))
                        return false;
                }
                else if (constituent.ReplaceFlag == '2' || constituent.ReplaceFlag == '3' || constituent.ReplaceFlag == '4')
                {
                    // Flags '2', '3' and '4' add their fixed per-unit cash with no premium.
                    totalAmt = totalAmt + cansubscriptqty * constituent.ApplyCashReplaceAmt;
                }
            }
            //取得价格
            double cashsubscriptAmt = 0;
            //只考虑QTP和QTm
            if (ETFSymbol.ExchID == '0')
            {
                // The reference value is chosen as in the caller, and is 0 on any other exchange,
                // so any positive cash amount then fails.
                SymbolBase tragetSymbol = QuotationCenter.QuotCenter.GetSymbol(ETFSymbol.TargetCode);
                if (tragetSymbol != null)
                    cashsubscriptAmt = ETFSymbol.CreationRedemptionUnit * tragetSymbol.ClosePrice;
            }
            else if (ETFSymbol.ExchID == '1')
            {
                cashsubscriptAmt = ETFSymbol.NAVperCU;

            }
            // Both sides are rounded to cents before comparing. For example, 3 units at a
            // reference of 80,000 and a ratio of 0.5 allow at most 120,000 of cash replacement.
            bResult = (Math.Round(totalAmt, 2) <= Math.Round(cansubscriptqty * cashsubscriptAmt * ETFSymbol.MaxCashRatio, 2));
            if (bResult)//进一步确认申购总市值能否小于账户可用资金
                                        bResult = (totalAmt + Math.Max(ETFSymbol.SettlementCashAmt, 0) * cansubscriptqty < Account.UsableAmt);
            return bResult;
        }
    }
}
