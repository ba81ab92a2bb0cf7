/*
 * Builds and keeps one order record for an account from four kinds of protocol message: an order
 * query row, an order confirmation, a fill report and a fill with no order on record. Each
 * constructor copies the message fields and derives the unfilled quantity as order quantity minus
 * withdrawn minus filled, except the two fill constructors, which start it at zero. The
 * UpdateRecord overloads later overwrite the same record, dropping a message that carries a
 * sequence number lower than the stored one. The confirmation and fill overloads also check
 * IsCanUpdate's table of allowed status changes. IsCanWithdraw and ConvertToCancelOrderDetailsItem
 * then read the record to decide on and build a cancel request.
 */
using QuadeRia.Common.Core;
using System;
using QuadeRia.Common.Helpers;
using Protocol;
using QUABETRO;
using Cubic.Account;

namespace Cubic.Trade
{
    using QuadeRia.Common;

    public sealed class CNOrderRecord : OrderRecordBase
    {
        #region 构造函数
        /// <summary>
        /// Builds a record from one row of an account order query; the account number and name come
        /// from acctid, not from the row, and the row's fill quantity, amount and reckoning amount
        /// also seed the running totals.
        /// </summary>
        internal CNOrderRecord(Protocol.QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem item, AcctIDBase acctid)
        {
            this.SequenceNo = item.SequenceNo;
            this.InternalAcctId = item.InternalAcctId;
            this.AcctID = acctid.Account.AcctID;
            this.AcctName = acctid.Account.AcctName;

            this.LoginID = item.LoginID;
            this.AuthCode = item.AuthCode;
            this.F_hedgeFlag = FlagBase<string, F_HedgeFlag>.GetFlag(item.F_hedgeFlag);
            this.OrderMode = item.OrderMode;
            this.BSType = item.BSType;
            this.OCFlag = item.OCFlag;
            this.ContractNo = item.ContractNo;
            this.BatchSerialNo = item.BatchSerialNo;
            this.ExchID = item.ExchID;
            this.KnockQty = item.KnockQty;
            this.TotalKnockQty = KnockQty;
            this.OrderPrice = (double)item.OrderPrice;
            this.OrderQty = item.OrderQty;
            this.OrigSerialNo = item.OrigSerialNo;
            this.ByPatchSerialNo = item.ByPatchSerialNo;
            this.OrigSource = item.OrigSource;
            this.OrigChannel = item.OrigChannel;
            this.RegID = item.RegID;
            this.StkId = item.StkID;
            this.StkName = item.StkName;
            this.StatusCode = item.StatusCode;
            this.WithdrawQty = item.WithdrawQty;
            // A null market-order flag is stored as NorraBex.Trade.LimitOrderFalg, which
            // ConvertToCancelOrderDetailsItem turns back into null.
            this.MktOrderFlag = item.MktOrderFlag ?? NorraBex.Trade.LimitOrderFalg;

            // Unfilled quantity is what is neither filled nor withdrawn, e.g. order 100, filled
            // 30, withdrawn 20 gives 50.
            this.UnKnockQty = this.OrderQty - this.KnockQty - this.WithdrawQty;

            //以下数据需查交易所成交后更新
            this.KnockPrice = 0;
            this.KnockAvgPrice = (double)item.knockAvgPrice;
            this.KnockAmt = (double)item.KnockAmt;
            this.Commission = (double)item.Commission;
            // The row has a single commission figure, so it also serves as the total.
            this.TotalCommission = (double)item.Commission;
            this.F_MatchCondition = item.F_MatchCondition;
            this.F_OrderPriceType = item.F_OrderPriceType;
            this.StopPrice = (double)item.StopPrice;
            this.OptionUsedAssureFlag = item.OptionUsedAssureFlag;
            this.ReckoningAmt = (double)item.ReckoningAmt;
            this.TotalKnockAmt = KnockAmt;
            this.TotalReckoningAmt = ReckoningAmt;
            this.OrderTypeFlag = item.OrderTypeFlag;
            this.OrderTypeDetailFlag = item.OrderTypeDetailFlag;
            this.ErrCode = item.ErrCode;
            this.ErrMsg = item.ErrMsg;
            //为了解决服务器倒退分的问题,要加上try..catch..
            try
            {
                this.OrderTime = DateTimeHelper.ToDateTime(item.OrderTime);
            }catch(Exception ex)
            {
                // If the time cannot be converted the error is only logged, OrderTime keeps its
                // default value and construction goes on.
                LogHelper.LogErrMsg("更新委托时间异常 {0}", ex.Message.ToString());
            }
          
            try
            {
                // A last fill time of zero or below is not converted, so LastKnockTime stays
                // unset.
                if(item.LastKnockTime >0)
                this.LastKnockTime = DateTimeHelper.ToDateTime(item.LastKnockTime);
            }catch(Exception ex)
            {
                LogHelper.LogErrMsg("更新最后成交时间异常 {0}", ex.Message.ToString());
            }
            


        }
        #endregion

        #region CTS_Confirm构造函数
        /// <summary>
        /// Builds a record from an order confirmation: no per-fill figures are taken from it, so
        /// the per-fill and total amounts start at zero while TotalKnockQty comes from the message.
        /// </summary>
        internal CNOrderRecord(Protocol.TRDOrderConfirmANS item, CNAcctID acctid)
        {
            this.SequenceNo = item.SequenceNo;
            this.InternalAcctId = item.InternalAcctId;
            this.LoginID = item.LoginID;
            this.AcctID = acctid.Account.AcctID;
            this.AcctName = acctid.Account.AcctName;
            this.AuthCode = item.AuthCode;
            this.F_hedgeFlag = FlagBase<string, F_HedgeFlag>.GetFlag(item.F_hedgeFlag);
            this.OrderMode = item.OrderMode;
            this.BatchSerialNo = item.BatchSerialNo;
            this.BSType = item.BSType;
            this.OCFlag = item.OCFlag;
            this.ContractNo = item.ContractNo;
            this.ExchID = item.ExchID;
            this.KnockQty = 0;
            this.KnockAvgPrice = 0;
            this.KnockAmt = 0;
            this.ReckoningAmt = 0;
            this.TotalKnockAmt = 0;
            this.TotalReckoningAmt = 0;
            this.TotalKnockQty = item.TotalKnockQty;
            // Unlike the query constructor, a time that cannot be converted is not caught here and
            // the exception leaves the constructor.
            this.OrderTime = DateTimeHelper.ToDateTime(item.OrderTime);
            this.OrderPrice = (double)item.OrderPrice;
            this.OrderQty = item.OrderQty;
            this.F_MatchCondition = item.F_MatchCondition;
            this.F_OrderPriceType = item.F_OrderPriceType;
            this.StopPrice = (double)item.StopPrice;
            this.OptionUsedAssureFlag = item.OptionUsedAssureFlag;
            this.OrigSerialNo = item.OrigSerialNo;
            this.ByPatchSerialNo = item.ByPatchSerialNo;
            // The confirmation's Source and Channel fill the OrigSource and OrigChannel fields.
            this.OrigSource = item.Source;
            this.OrigChannel = item.Channel;
            this.OrderTypeFlag = item.OrderTypeFlag;
            this.OrderTypeDetailFlag = item.OrderTypeDetailFlag;
            this.RegID = item.RegID;
            this.StatusCode = item.StatusCode;
            this.StkId = item.StkID;
            this.StkName = item.StkName;
            //序列号,成交量,合同
            this.UnKnockQty = item.OrderQty - item.TotalWithdrawQty - item.TotalKnockQty;
            // WithdrawQty takes the running withdrawn total, the same figure the unfilled quantity
            // above subtracts, e.g. order 100, withdrawn 10, filled 40 leaves 50.
            this.WithdrawQty = item.TotalWithdrawQty;
            this.MktOrderFlag = item.MktOrderFlag == null ? NorraBex.Trade.LimitOrderFalg : item.MktOrderFlag.Value;
            this.ErrCode = item.ErrCode;
            this.ErrMsg = item.ErrMsg;
        }
        #endregion

        #region 成交信息构造函数
        /// <summary>
        /// Builds a record from a fill report alone: order fields such as quantity, price, login
        /// and serial numbers are not set, the internal account id comes from acctid, and the
        /// running totals equal this one fill.
        /// </summary>
        internal CNOrderRecord(Protocol.TRDKnockExecutionANS item, CNAcctID acctid)
        {
            this.SequenceNo = item.SequenceNo;
            this.InternalAcctId = acctid.Account.InternalAcctId;
            this.AcctID = acctid.Account.AcctID;
            this.AcctName = acctid.Account.AcctName;
            //序列号,成交量,价格
            this.F_hedgeFlag = FlagBase<string, F_HedgeFlag>.GetFlag(item.F_hedgeFlag);
            this.BSType = item.BSType;
            this.OCFlag = item.OCFlag;
            this.ContractNo = item.ContractNo;
            this.ExchID = item.ExchID;
            this.TotalKnockQty = this.KnockQty = item.KnockQty;
            this.KnockAvgPrice = (double)item.KnockPrice;
            this.TotalKnockAmt = this.KnockAmt = (double)item.KnockAmt;
            this.TotalReckoningAmt = this.ReckoningAmt = (double)item.ReckoningAmt;
            this.Commission = (double)item.Commission;
            this.TotalCommission = (double)item.TotalCommission;
            this.F_MatchCondition = item.F_MatchCondition;
            this.F_OrderPriceType = item.F_OrderPriceType;
            this.StopPrice = (double)item.StopPrice;
            this.OptionUsedAssureFlag = item.OptionUsedAssureFlag;
            this.OrderTypeFlag = item.OrderTypeFlag;
            this.OrderTypeDetailFlag = item.OrderTypeDetailFlag;
            this.StatusCode = item.StatusCode;
            this.StkId = item.StkID;
            this.StkName = item.StkName;
            // Unfilled quantity starts at zero; OrderQty is not set here, so it cannot be derived.
            this.UnKnockQty = 0;
            try
            { 
            this.LastKnockTime = DateTimeHelper.ToDateTime(item.KnockTime);
                }
            catch(Exception e)
            {
                LogHelper.LogErrMsg("更新最后成交时间异常 {0}", e.Message.ToString());
            }
            // The market-order flag is not read from the fill; the record is marked with the
            // limit-order value.
            this.MktOrderFlag = NorraBex.Trade.LimitOrderFalg;
        }
        #endregion
        /// <summary>
        /// 无委托成交构造函数
        /// </summary>
        /// <param name="item"></param>
        /// <param name="acctid"></param>
        internal CNOrderRecord(Protocol.QRYNoOrderKnockExecutionANS.AcctNoOrderKnockGroup.AcctNoOrderKnockGroupItem item, CNAcctID acctid)
        {
            // Same steps as the fill constructor, but the sequence number is narrowed to int and
            // the fill's own commission also serves as the total commission.
            this.SequenceNo = (int)item.SequenceNo;
            this.InternalAcctId = acctid.Account.InternalAcctId;
            this.AcctID = acctid.Account.AcctID;
            this.AcctName = acctid.Account.AcctName;

            this.F_hedgeFlag = FlagBase<string, F_HedgeFlag>.GetFlag(item.F_hedgeFlag);
            this.BSType = item.BSType;
            this.OCFlag = item.OCFlag;
            this.ContractNo = item.ContractNo;
            this.ExchID = item.ExchID;
            this.TotalKnockQty = this.KnockQty = item.KnockQty;
            this.KnockAvgPrice = (double)item.KnockPrice;
            this.TotalKnockAmt = this.KnockAmt = (double)item.KnockAmt;
            this.TotalReckoningAmt = this.ReckoningAmt = (double)item.ReckoningAmt;
            this.Commission = (double)item.Commission;
            this.TotalCommission = (double)item.Commission;
            this.F_MatchCondition = item.F_MatchCondition;
            this.F_OrderPriceType = item.F_OrderPriceType;
            this.StopPrice = (double)item.StopPrice;
            this.OptionUsedAssureFlag = item.OptionUsedAssureFlag;
            this.StatusCode = item.StatusCode;
            this.StkId = item.StkID;
            this.StkName = item.StkName;
            this.UnKnockQty = 0;
            try
            {
                this.LastKnockTime = DateTimeHelper.ToDateTime(item.KnockTime);
            }
            catch (Exception e)
            {
                LogHelper.LogErrMsg("更新最后成交时间异常 {0}", e.Message.ToString());
            }
            this.MktOrderFlag = NorraBex.Trade.LimitOrderFalg;
            this.OrderTypeFlag = item.OrderTypeFlag;
            this.OrderTypeDetailFlag = item.OrderTypeDetailFlag;
        }
        /// <summary>
        /// Overwrites the record with a fresh query row; a row older than the stored sequence
        /// number is ignored, an equal one is applied, and no status-transition check is made, so
        /// the row can set any status.
        /// </summary>
        internal override void UpdateRecord(Protocol.QRYAcctOrderANS.AcctOrderInfo.AcctOrderInfoItem item)
        {
            if (this.SequenceNo > item.SequenceNo)
                return;

            #region 根据其他接口处理过的数据,再处理一次查询返回...

            this.SequenceNo = item.SequenceNo;
            this.StatusCode = item.StatusCode;
            this.ContractNo = item.ContractNo;
            // Recomputed from the row in long arithmetic, e.g. order 100, withdrawn 20, filled 50
            // gives 30.
            this.UnKnockQty = (long)item.OrderQty - (long)item.WithdrawQty - (long)item.KnockQty;

            // The row has one figure each for quantity, amount, reckoning amount and commission,
            // so the per-fill and total fields are set alike.
            this.TotalKnockQty = item.KnockQty;
            this.WithdrawQty = item.WithdrawQty;
            this.KnockQty = item.KnockQty;
            this.ReckoningAmt = (double)item.ReckoningAmt;
            this.TotalReckoningAmt = (double)item.ReckoningAmt;

            this.KnockAvgPrice = (double)item.knockAvgPrice;
            this.KnockAmt = (double)item.KnockAmt;
            this.TotalKnockAmt = (double)item.KnockAmt;

            this.Commission = (double)item.Commission;
            this.TotalCommission = (double)item.Commission;
            this.ErrMsg = item.ErrMsg;
            try
            {
                // Only a non-zero time is converted; a failed conversion is logged and the
                // previous LastKnockTime stays.
                if (item.LastKnockTime != 0)
                    this.LastKnockTime = DateTimeHelper.ToDateTime(item.LastKnockTime);
            }catch(Exception ex)
            {
                LogHelper.LogErrMsg("处理最后成交时间异常 {0}", ex.Message.ToString());
            }
            
            #endregion
        }

        /// <summary>
        /// Applies an order confirmation; false means the message was dropped and the record left
        /// as it was.
        /// </summary>
        internal override bool UpdateRecord(Protocol.TRDOrderConfirmANS confirmRTS)
        {
            //若收到回报从来的序列号比记录的序列号还小,回报丢掉不处理，解决从柜台委托查询回报到Tap层交易回报过来数据不同步的问题。
            if(confirmRTS.SequenceNo != null && this.SequenceNo > confirmRTS.SequenceNo)
            {
                    return false;
                }
            // A status change IsCanUpdate does not allow is logged and dropped; since IsCanUpdate
            // admits DF only from DI, a DF confirmation that passes here lands in the DF branch
            // below, so DF itself is never stored.
            if (!IsCanUpdate(this.StatusCode, confirmRTS.StatusCode))
            {
                LogHelper.LogErrMsg("收到的回报异常UniqueBizID：{0}", confirmRTS.UniqueBizID);
                return false;
            }
            // A DI confirmation only changes the status; quantities, contract number and sequence
            // number are left as they are.
            if (confirmRTS.StatusCode == "DI")
            {
                this.StatusCode = confirmRTS.StatusCode;
                return true;
            }
            if (confirmRTS.StatusCode == "DF" && this.StatusCode == "DI")
            {
                // After DI, a DF falls back by fill progress: nothing filled gives NS, part filled
                // gives EP, and a fill total at or above the order quantity leaves DI in place;
                // true is returned in each case.
                if (this.TotalKnockQty == 0)
                {
                    this.StatusCode = "NS";
                }
                else if (this.TotalKnockQty > 0 && this.TotalKnockQty < this.OrderQty)
                {
                    this.StatusCode = "EP";
                }
                return true;
            }

            #region 替换数据
            // The withdrawn figure is the confirmation's running total, replacing, not adding to,
            // the stored one.
            this.WithdrawQty = (long)confirmRTS.TotalWithdrawQty;
            this.ContractNo = confirmRTS.ContractNo;
            this.StatusCode = confirmRTS.StatusCode;
            this.ErrCode = confirmRTS.ErrCode;
            this.ErrMsg = confirmRTS.ErrMsg;
            // A confirmation with no sequence number keeps the record's current sequence number.
            if (confirmRTS.SequenceNo != null)
                this.SequenceNo = (int)confirmRTS.SequenceNo;
            // Uses the message's order quantity but the record's own fill total, e.g. order 100,
            // withdrawn 20, filled 30 gives 50.
            this.UnKnockQty = (long)confirmRTS.OrderQty - this.WithdrawQty - this.TotalKnockQty;
            #endregion
            return true;
        }
        /// <summary>
        /// A fill of this order: the figures of this fill and the order's running totals are
        /// taken from the message; an older message or a status change that is not allowed is
        /// dropped (false).
        /// </summary>
        internal override bool UpdateRecord(Protocol.TRDKnockExecutionANS knockRTS)
        {
            // A message without a sequence number skips the staleness check.
            if (knockRTS.SequenceNo != null && this.SequenceNo > knockRTS.SequenceNo)
            {
                return false;
            }
            // A repeat of the current status is accepted without consulting IsCanUpdate, so
            // further fills under EA or NS still apply; any other change must be allowed by the
            // table.
            if (this.StatusCode != knockRTS.StatusCode && !IsCanUpdate(this.StatusCode, knockRTS.StatusCode))
            {
                LogHelper.LogErrMsg("收到的成交回报异常UniqueBizID：{0}", knockRTS.UniqueBizID);
                return false;
            }
            if (knockRTS.SequenceNo != null)
            {
                this.SequenceNo = (int)knockRTS.SequenceNo;
            }
            this.StatusCode = knockRTS.StatusCode;
            // Per-fill fields describe just this fill, while the Total fields below are replaced
            // with the message's running totals rather than summed here.
            this.KnockQty = knockRTS.KnockQty;
            this.KnockPrice = (double)knockRTS.KnockPrice;
            this.KnockAmt = (double)knockRTS.KnockAmt;
            this.ReckoningAmt = (double)knockRTS.ReckoningAmt;
            this.Commission = (double)knockRTS.Commission;
            this.TotalKnockQty = knockRTS.TotalKnockQty;
            this.TotalKnockAmt = (double)knockRTS.TotalKnockAmt;
            this.TotalReckoningAmt = (double)knockRTS.TotalReckoningAmt;
            this.TotalCommission = (double)knockRTS.TotalCommission;
            this.KnockAvgPrice = (double)knockRTS.knockAvgPrice;
            // Uses the record's OrderQty and WithdrawQty with the new fill total, e.g. order 100,
            // withdrawn 0, filled 60 gives 40.
            this.UnKnockQty = this.OrderQty - this.WithdrawQty - this.TotalKnockQty;
            // This conversion is not guarded, so a time that cannot be converted throws after
            // every field above has already been overwritten.
            this.LastKnockTime = DateTimeHelper.ToDateTime(knockRTS.KnockTime);
            return true;
        }

        //状态转化合理性
        private bool IsCanUpdate(string nowstatus,string targetstatus)
        {
            // Status-transition table used by the confirmation and fill updates; canUpdate starts
            // false, so a current status outside the seven listed codes, including DF, null or
            // empty, allows nothing.
            bool canUpdate = false;
            if(nowstatus=="NI")//未委托状态
            {
                // From NI any of the six other listed statuses may follow.
                canUpdate=(targetstatus=="NS")||(targetstatus=="NF")||(targetstatus=="DI")
                    ||(targetstatus=="DS")||(targetstatus=="EP")||(targetstatus=="EA");
            }
            else if(nowstatus=="NS")//已委托状态
            {
                // NS cannot go back to NI or repeat NS.
                canUpdate=(targetstatus=="DI")||(targetstatus=="DS")
                    ||(targetstatus=="EP")||(targetstatus=="EA")||(targetstatus=="NF");
            }
            else if(nowstatus=="NF")//废单
            {
                // NF, DS and EA are final: no status may follow them.
                canUpdate=false;
            }
            else if(nowstatus=="DI")//提交柜台状态
            {
                // DI is the only status from which DF is accepted.
                canUpdate=(targetstatus=="NS")||(targetstatus=="DS")
                    ||(targetstatus=="DF")||(targetstatus=="NF")||(targetstatus=="EP")||(targetstatus=="EA");
            }
            else if(nowstatus=="DS")//提交柜台成功完成
            {
                canUpdate=false;
            }
            else if(nowstatus=="EP")//部成
            {
                // EP may repeat, so successive partial fills pass, but it cannot return to NS or
                // become NF.
                canUpdate=(targetstatus=="DI")||(targetstatus=="DS")
                    ||(targetstatus=="EP")||(targetstatus=="EA");
            }
            else if(nowstatus=="EA")//完成
            {
                canUpdate=false;
            }
            return canUpdate;
        }

        /// <summary>
        /// Builds the cancel-request item for this order from the stored identifying fields.
        /// </summary>
        internal override Protocol.TRDCancelOrderREQ.CancelOrderDetails.CancelOrderDetailsItem ConvertToCancelOrderDetailsItem()
        {
            // The limit-order marker is sent as a null market-order flag, mirroring how the
            // constructors turned a null flag into that marker.
            return new Protocol.TRDCancelOrderREQ.CancelOrderDetails.CancelOrderDetailsItem()
            {
                OrigSerialNo = this.OrigSerialNo,
                ExchID = this.ExchID,
                BatchSerialNo = this.BatchSerialNo,
                BSType = this.BSType,
                ContractNo = this.ContractNo,
                F_hedgeFlag = (string)this.F_hedgeFlag,
                InternalAcctId = this.InternalAcctId,
                MktOrderFlag = this.MktOrderFlag == NorraBex.Trade.LimitOrderFalg ? null : (CharField)this.MktOrderFlag,
                OCFlag = this.OCFlag,
                OrderPrice = (double)this.OrderPrice,
                OrderQty = this.OrderQty,
                OrderTypeDetailFlag = this.OrderTypeDetailFlag,
                OrderTypeFlag = this.OrderTypeFlag,
                RegID = this.RegID,
                StkID = this.StkId,
            };
        }

        #region 是否可以撤单

        /// <summary>
        /// 是否可以撤单
        /// </summary>
        /// <returns>是否可以撤单</returns>
        public override bool IsCanWithdraw(bool isManualWithdraw)
        {
            //若无法委托(未委托 委托失败 无法返回合同不可撤单)
            if (this.StatusCode == "DS" || this.StatusCode == "NI"
                || string.IsNullOrWhiteSpace(this.StatusCode))
            {
                // This check comes first, so manual and automatic withdrawals are both refused for
                // these statuses.
                return false;
            }

            //修正委托状态为DI, 过了10秒后还收不到响应, 则允许手动撤单
            if (!isManualWithdraw && "DI".Equals(this.StatusCode))
            {
                // The wait is timed from SetLastUpdateTime and a record with no time is refused;
                // e.g. 12 s since the last update gives 12000 ms, over the 10000 ms limit, so the
                // usual quantity and contract checks decide.
                if (this.LastUpdateTime != null
                    && (DateTimeHelper.Now - this.LastUpdateTime.Value).TotalMilliseconds > 10000)
                {
                    return this.UnKnockQty > 0
                        && !string.IsNullOrWhiteSpace(this.ContractNo);
                }
                else
                {
                    // Within 10 seconds of the last update an automatic withdrawal of a DI order
                    // is refused; a manual one skips this wait and goes to the checks below.
                    return false;
                }
            }

            // 未成交数量必须大于0
            // 合同不允许为空
            return this.UnKnockQty > 0
                && !string.IsNullOrWhiteSpace(this.ContractNo);
        }
        #endregion

        #region 设置最后更新时间

        /// <summary>
        /// 设置最后更新时间
        /// </summary>
        public override void SetLastUpdateTime()
        {
            // IsCanWithdraw measures its 10-second DI wait from this time.
            this.LastUpdateTime = DateTimeHelper.Now;
        }
        #endregion


        #region 属性
        /// <summary>
        /// Converted from the message string by FlagBase.GetFlag in each constructor and cast back
        /// to a string for cancel requests.
        /// </summary>
        public F_HedgeFlag F_hedgeFlag { get; private set; }

        /// <summary>
        /// 普通交易：32--限价委托 01--市价委托
        /// 期权交易：32--限价委托 01--市价委托
        /// </summary>

        public string F_MatchCondition { get; private set; }
        ///<summary>
        /// 普通交易：不适用
        /// 期权交易(仅供参考)：1--T0费率优惠 2--T2费率优惠 − 全额
        ///                      3--T0费率优惠 − 0.5 个最小变动 4--T2费率优惠 − 0.5 个最小变动
        ///                      5--T0 费率优惠 - 1 个最小变动 6--T2 费率优惠 - 1 个最小变动
        ///                      7--T0 费率优惠 - 2 个最小变动 8--T2 费率优惠 - 2 个最小变动
        /// 新加委托价格类型说明(可以为空):T0-1-ALL T0-2-ALL T2-1-ALL T2-2-ALL  T0-1-MIN T0-2-MIN T2-1-MIN T2-2-MIN
        /// 默认值：1--T0 费率优惠 - 全额
        /// </summary>
        public string F_OrderPriceType { get; private set; }

        /// <summary>
        /// 触发价格
        /// </summary>
        public ExDouble StopPrice { get; private set; }

        /// <summary>
        /// 期权真实持仓、备兑标志
        /// 0-- 开仓全额担保，平仓非备兑;
        /// 1-- 开仓非全额担保，平仓非备兑;
        /// 2-- 平仓备兑。
        /// 仅当股票开仓时有效
        /// </summary>
        public short OptionUsedAssureFlag { get; private set; }

        #endregion
    }
}
