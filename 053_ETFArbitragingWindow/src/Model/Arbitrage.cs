/*
 * Models one ETF arbitrage run for one account and one ETF, and drives it through three order
 * groups it owns: Basket for the component stocks, AROperater for subscription or redemption, and
 * FundOperater for the fund. When DPFlag is Discount the legs are buy stocks, subscribe, then sell
 * the fund; otherwise they are buy the fund, redeem, then sell the stocks. BuyStkOrFund places the
 * first leg and PROrSell places each later leg. The operators call back OrderComplete or
 * OrderFailed, which move OptStatus forward or back. A second constructor rebuilds a run from
 * query records, and RefreshEstimatesRealTimeEarnings turns the operators' amounts and fees into
 * earnings and cost for ArbitragingItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Trade;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using ETFArbitragingWindow.Annotations;
using ETFArbitragingWindow.Chart;
using QUABETRO;
using ETFArbMessages;
using System.Windows;
using System.Collections.ObjectModel;
using ETFArbMessages.QRYETFArbInfoANS.ETFArbBatchSerialNoGroup;
using ETFArbMessages.QRYETFArbInfoANS.ETFArbitragingInfos;

namespace ETFArbitragingWindow.Model
{
    /// <summary>
    /// Raises PropertyChanged for data binding. Each of its three operators is built with a
    /// reference back to this instance, and Dispose releases all three.
    /// </summary>
    public class Arbitrage : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Detail row shown in the UI. Whenever it is non-null, OptStatus, profit, earnings and
        /// cost are mirrored into it through the dispatcher.
        /// </summary>
        private ArbitragingItem _arbitragingItem;

        /// <summary>
        /// SelectedTabIndex=0(篮子)|SelectedTabIndex=1(赎回基金)|SelectedTabIndex=2(卖出基金)
        /// </summary>
        private int _selectedTabIndex;

        /// <summary>
        /// 组合代码 + 组合名称
        /// </summary>
        private string _codeInfo;

        /// <summary>
        /// 客户号
        /// </summary>
        public readonly CNAcctID CNAcctId;

        /// <summary>
        /// 申购赎回标识
        /// </summary>
        private DPFlag _dpFlag;

        /// <summary>
        /// 账户ID
        /// </summary>
        private long _internalAccountID;

        /// <summary>
        /// 交易品种ID
        /// </summary>
        private string _symbolID;

        /// <summary>
        /// 下单总量
        /// </summary>
        private long _orderQty;

        /// <summary>
        /// Component-stock leg: it buys in discount runs and sells in the other direction.
        /// </summary>
        private Basket _basket;

        /// <summary>
        /// Subscription ('A') or redemption ('R') leg, placed by PROrSell.
        /// </summary>
        private AROperater _arOperater;

        /// <summary>
        /// Fund leg: it sells in discount runs and buys in the other direction.
        /// </summary>
        private FundOperater _fundOperater;

        /// <summary>
        /// Total of fees on filled orders, recomputed by RefreshEstimatesRealTimeEarnings, which
        /// decides by phase which operators' fees count here.
        /// </summary>
        private double _knockFee;

        /// <summary>
        /// Total of fees on unfilled orders. In the early phases it also includes the AROperater
        /// fee, and RefreshEstimatesRealTimeEarnings recomputes it.
        /// </summary>
        private double _unknockFee;

        /// <summary>
        /// 预计现金差额
        /// </summary>
        private double _estimatesCashDiffAmt;

        /// <summary>
        /// 预期实时收益
        /// </summary>
        private double _estimatesRealTimeEarnings;

        /// <summary>
        /// EstimatesRealTimeEarnings divided by FundOperater.ExcuteQty.
        /// </summary>
        private double _realTimeEarningsPrice;

        /// <summary>
        /// Stays zero for a run built by the first constructor until BuyStkOrFund reads the number
        /// back from the operator that placed the first order. The restoring constructor takes it
        /// from the query record.
        /// </summary>
        private int _arbitrageNo;

        /// <summary>
        /// Looked up by SymbolID in both constructors and never reassigned. Its TargetCode gives
        /// FundSymbol, and for new runs its EstimateSettlementCashAmt seeds EstimatesCashDiffAmt.
        /// </summary>
        private readonly ETFSymbol _etfSymbol;
        private string _accountID;
        /// <summary>
        /// Collection supplied by the caller. It is only passed on to ChangeTbStatus once the run
        /// reaches AllCompleted.
        /// </summary>
        private readonly ObservableCollection<Arbitrage> _list;
        /// <summary>
        /// Current phase. It is written only through the OptStatus property, so every change is
        /// mirrored into ArbitragingItem.
        /// </summary>
        private OptStatus _optStatus;
        private double _fundPrice;
        private SAccountInfo _accountInfo;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dpFlag"></param>
        /// <param name="internalAccID"></param>
        /// <param name="symbolID"></param>
        /// <param name="orderQty"></param>
        /// <param name="priceInfo"></param>
        public Arbitrage(DPFlag dpFlag, long internalAccID, string symbolID, int orderQty, PriceInfo priceInfo,ObservableCollection<Arbitrage> list
            , Action<ObservableCollection<Arbitrage>> completeCallback)
        {
            //初始化变量
            DPFlag = dpFlag;
            // PriceInfo and the identifying fields are set before the operators are created
            // further down; those operators receive this instance.
            PriceInfo = priceInfo;
            InternalAccountID = internalAccID;
            ArbitragingItem = new ArbitragingItem();
            // First throws InvalidOperationException when no account matches InternalAccountID, so
            // the account must already be loaded in AccountCenter.
            AccountInfo =
                AccountCenter.Instance.AccountInfos.First(x => x.InternalAcctId == InternalAccountID) as SAccountInfo;
            AccountID = AccountInfo.AcctID;
            CNAcctId = TradeCenter.TraCenter.GetAcctID(InternalAccountID) as CNAcctID;
            SymbolID = symbolID;
            OrderQty = orderQty;
            // FirstOrDefault returns null when no ETF has this ServerCode. The following lines
            // read from the result directly, so SymbolID must name a listed ETF.
            _etfSymbol = QuotationCenter.QuotCenter.ETFSymbols.FirstOrDefault(x => x.ServerCode == SymbolID);
            // The per-unit estimate is scaled by the order quantity: an estimate of 1,200 with
            // orderQty 3 gives 3,600. The restoring constructor copies the server's total instead.
            EstimatesCashDiffAmt = _etfSymbol.EstimateSettlementCashAmt * orderQty;
            FundSymbol = QuotationCenter.QuotCenter.GetSymbol(_etfSymbol.TargetCode);
            CodeInfo = FundSymbol.Code + " " + FundSymbol.Name;
            OrderTime = DateTimeHelper.Now;
            _list = list;
            // Bound command that takes the target ParentWindow and runs PROrSell, which places the
            // next leg.
            PROrSellCommand = new DelegateCommand<ParentWindow>(PROrSell);
            // New runs pass true here and restored runs pass false. The operators are created only
            // after all the fields above are set.
            Basket = new Basket(this, true);
            AROperater = new AROperater(this);
            FundOperater = new FundOperater(this);
            // Price strategies follow the side each leg trades. Discount runs buy stocks and sell
            // the fund; other runs sell stocks and buy the fund.
            Basket.BasketAutoFillPriceStrategy = dpFlag == DPFlag.Discount ? ETFArbitrageSetting.BuyStockPriceStrategy : ETFArbitrageSetting.SellStockPriceStrategy;
            FundOperater.FundAutoFillPriceStrategy = dpFlag == DPFlag.Discount ? ETFArbitrageSetting.SellFundPriceStrategy : ETFArbitrageSetting.BuyFundPriceStrategy;

            // Auto-fill is only switched on here, never off. A false setting leaves whatever value
            // the operator was constructed with.
            if (dpFlag == DPFlag.Discount ? ETFArbitrageSetting.IsBuyStkAutoFill : ETFArbitrageSetting.IsSellStkAutoFill)
            {
                Basket.IsAutoFill = true;
            }
            if (dpFlag == DPFlag.Discount ? ETFArbitrageSetting.IsSellFundAutoFill : ETFArbitrageSetting.IsBuyFundAutoFill)
            {
                FundOperater.IsAutoFill = true;
            }

            // Withdraw intervals use the same side mapping as the price strategies above.
            Basket.BasketWithdrawInterval = dpFlag == DPFlag.Discount
                ? ETFArbitrageSetting.BuyStockWithdrawInterval
                : ETFArbitrageSetting.SellStockWithdrawInterval;
            FundOperater.FundWithdrawInterval = dpFlag == DPFlag.Discount
                ? ETFArbitrageSetting.SellFundWithdrawInterval
                : ETFArbitrageSetting.BuyFundWithdrawInterval;
        }

        /// <summary>
        /// Rebuilds a run from a query answer. Header fields come from the info item, and each
        /// batch serial number recorded for this ArbitrageNo is attached again to the operator that
        /// owns it.
        /// </summary>
        public Arbitrage(ETFArbitragingInfosItem etfArbitragingInfo, IEnumerable<ETFArbBatchSerialNoGroupItem> etfArbBatchSerialNoGroup, ObservableCollection<Arbitrage> list, PriceInfo priceInfo)
        {
            // Set first because the batch filter at the end of the constructor matches on it.
            ArbitrageNo = (int)etfArbitragingInfo.ArbitrageNo;
            // Created before OptStatus is assigned below, so the OptStatus setter has a row to
            // mirror the restored status into.
            ArbitragingItem = new ArbitragingItem();
            // ArbitrageType is cast through int, so its numeric values must match DPFlag's.
            DPFlag = (DPFlag)(int)etfArbitragingInfo.ArbitrageType;
            //客户账户
            InternalAccountID = (long)etfArbitragingInfo.InternalAcctId;
            AccountInfo = AccountCenter.Instance.AccountInfos.First(x => x.InternalAcctId == InternalAccountID) as SAccountInfo;
            AccountID = AccountInfo.AcctID;
            CNAcctId = TradeCenter.TraCenter.GetAcctID(InternalAccountID) as CNAcctID;
            PriceInfo = priceInfo;
            // Goes through the setter, which hands the value to the dispatcher for ArbitragingItem
            // before notifying.
            OptStatus = (OptStatus)(int)etfArbitragingInfo.OptStatus;
            //品种代码
            SymbolID = string.Concat(etfArbitragingInfo.ExchID, (string)etfArbitragingInfo.FundCode);
            // The original order time is restored from the record; new runs stamp the current time
            // instead.
            OrderTime = DateTimeHelper.ToDateTime((long)etfArbitragingInfo.OrderTime);
            OrderQty = (long)etfArbitragingInfo.OrderQty;
            _etfSymbol = QuotationCenter.QuotCenter.ETFSymbols.FirstOrDefault(x => x.ServerCode == SymbolID);
            FundSymbol = QuotationCenter.QuotCenter.GetSymbol(_etfSymbol.TargetCode);
            CodeInfo = FundSymbol.Code + " " + FundSymbol.Name;
            _list = list;
            // Taken as a total from the server, not multiplied by OrderQty as in the other
            // constructor.
            EstimatesCashDiffAmt = (double)etfArbitragingInfo.EstimateCashComponent;
            PROrSellCommand = new DelegateCommand<ParentWindow>(PROrSell);
            // This path passes false. FundOperater is created before AROperater here, the reverse
            // of the other constructor.
            Basket = new Basket(this,false);
            FundOperater = new FundOperater(this);
            AROperater = new AROperater(this);
            Basket.BasketAutoFillPriceStrategy = DPFlag == DPFlag.Discount ? ETFArbitrageSetting.BuyStockPriceStrategy : ETFArbitrageSetting.SellStockPriceStrategy;
            FundOperater.FundAutoFillPriceStrategy = DPFlag == DPFlag.Discount ? ETFArbitrageSetting.SellFundPriceStrategy : ETFArbitrageSetting.BuyFundPriceStrategy;

            if (DPFlag == DPFlag.Discount ? ETFArbitrageSetting.IsBuyStkAutoFill : ETFArbitrageSetting.IsSellStkAutoFill)
            {
                Basket.IsAutoFill = true;
            }
            if (DPFlag == DPFlag.Discount ? ETFArbitrageSetting.IsSellFundAutoFill : ETFArbitrageSetting.IsBuyFundAutoFill)
            {
                FundOperater.IsAutoFill = true;
            }
            Basket.BasketWithdrawInterval = DPFlag == DPFlag.Discount
                ? ETFArbitrageSetting.BuyStockWithdrawInterval
                : ETFArbitrageSetting.SellStockWithdrawInterval;
            FundOperater.FundWithdrawInterval = DPFlag == DPFlag.Discount
                ? ETFArbitrageSetting.SellFundWithdrawInterval
                : ETFArbitrageSetting.BuyFundWithdrawInterval;
            //实际套利成本
            Cost = (double)etfArbitragingInfo.FactCost;
            // Cost first takes the server's actual cost, and RefreshEstimatesRealTimeEarnings
            // later replaces it. Each batch is routed by the BSType of its local order record: in
            // the discount flow 'B' goes to Basket, 'A' to AROperater and any other type to
            // FundOperater.
            if (DPFlag == DPFlag.Discount)
            {
                // Only batches tagged with this run's ArbitrageNo are replayed out of the whole
                // group.
                var arbBatchSerialNoss = etfArbBatchSerialNoGroup.Where(x => x.ArbitrageNo == ArbitrageNo).Select(x => x.BatchSerialNo);
                foreach (var batchSerialNo in arbBatchSerialNoss)
                {
                    //在客户端中查找此BatchSerialNo对应的BSType
                    var orderRecord = TradeCenter.TraCenter.GetOrderRecordByFunc(x => x.BatchSerialNo == batchSerialNo && x.InternalAcctId == InternalAccountID).FirstOrDefault();
                    // A batch with no local order record for this account aborts the whole restore
                    // with NullReferenceException. The account's order records must therefore be
                    // available in TradeCenter first.
                    if (orderRecord == null)
                    {
                        throw new NullReferenceException(string.Format("无法找到对应的回报。BatchSerialNo={0},InternalAcctId={1}", batchSerialNo, InternalAccountID));
                    }
                    var bsType = orderRecord.BSType;
                    switch (bsType)
                    {
                        //买入
                        case 'B':
                            // Re-attached batches are stamped with the current time, not the
                            // original order time.
                            Basket.Order(batchSerialNo, DateTime.Now);
                            break;
                        //申购
                        case 'A':
                            // This Order overload takes only the serial number, unlike the call in
                            // PROrSell, which also passes the run number and callbacks.
                            AROperater.Order(batchSerialNo);
                            break;
                        default:
                            FundOperater.Order(batchSerialNo, DateTime.Now);
                            break;
                    }
                }
            }
            else
            {
                // Same replay for the other direction: 'S' goes to Basket, 'R' to AROperater, and
                // every other type to FundOperater.
                var arbBatchSerialNoss = etfArbBatchSerialNoGroup.Where(x => x.ArbitrageNo == ArbitrageNo).Select(x => x.BatchSerialNo);
                foreach (var batchSerialNo in arbBatchSerialNoss)
                {
                    //在客户端中查找此BatchSerialNo对应的BSType
                    var orderRecord = TradeCenter.TraCenter.GetOrderRecordByFunc(x => x.BatchSerialNo == batchSerialNo && x.InternalAcctId == InternalAccountID).FirstOrDefault();
                    if (orderRecord == null)
                    {
                        throw new NullReferenceException(string.Format("无法找到对应的回报。BatchSerialNo={0},InternalAcctId={1}", batchSerialNo, InternalAccountID));
                    }
                    var bsType = orderRecord.BSType;
                    switch (bsType)
                    {
                        //卖出
                        case 'S':
                            Basket.Order(batchSerialNo, DateTime.Now);
                            break;
                        //赎回
                        case 'R':
                            AROperater.Order(batchSerialNo);
                            break;
                        default:
                            FundOperater.Order(batchSerialNo, DateTime.Now);
                            break;
                    }
                }
            }
        }
        #endregion
        #region 下单
        /// <summary>
        /// 买入股票或基金
        /// </summary>
        /// <returns></returns>
        public bool BuyStkOrFund()
        {
            // Status moves to Buying before the order is tried. If the order call returns false,
            // the method returns false and Buying stays in place. Discount runs open by buying the
            // basket; other runs open by buying the fund.
            OptStatus = OptStatus.Buying;
            //买入股票
            if (DPFlag == DPFlag.Discount)
            {
                // Zero is passed as the arbitrage number for a first order, and OrderComplete is
                // registered as the completion callback. On success the operator's ArbitrageNo is
                // adopted.
                if (Basket.Order(0, OrderComplete))
                {
                    ArbitrageNo = Basket.ArbitrageNo;
                    // Inserted at index 0 so the newest operation is listed first. This entry
                    // carries OrderTime, while the fund branch stamps DateTime.Now.
                    GlobalInfo.MainWindowInstance.OperatingList.Insert(0, new OperatingRecord
                    {
                        ArbitrageNo = ArbitrageNo,
                        CodeInfo = FundSymbol.Code,
                        OptTime = OrderTime,
                        Operating = Operating.BuyStock,
                        InternalAccountID = InternalAccountID,
                        AccountID = AccountID
                    });
                    return true;
                }
            }
            else
            {
                //买入基金
                if (FundOperater.Order(0, OrderComplete))
                {
                    ArbitrageNo = FundOperater.ArbitrageNo;
                    GlobalInfo.MainWindowInstance.OperatingList.Insert(0, new OperatingRecord
                    {
                        ArbitrageNo = ArbitrageNo,
                        CodeInfo = FundSymbol.Code,
                        OptTime = DateTime.Now,
                        Operating = Operating.BuyFund,
                        InternalAccountID = InternalAccountID,
                        AccountID = AccountID
                    });
                    return true;
                }
            }
            // Reached only when the leg's Order call returned false.
            return false;
        }

        /// <summary>
        /// 申购或赎回基金
        /// </summary>
        /// <param name="parentWindow"></param>
        public void PROrSell(ParentWindow parentWindow)
        {
            // Stored so GetParentWindow can choose the main or detail window for this run.
            ParentWindow = parentWindow;
            if (DPFlag == DPFlag.Discount)
            {
                // Subscription may be placed from NotOpt as well as BuyCompleted, so it does not
                // wait for the basket to finish. If the operator refuses, the status falls back to
                // BuyCompleted or NotOpt depending on Basket.IsAllComplete.
                if (OptStatus == OptStatus.NotOpt || OptStatus == OptStatus.BuyCompleted)
                {
                    if (AROperater.Order(ArbitrageNo, OrderComplete, OrderFailed))
                    {
                        OptStatus = OptStatus.PurchasingOrRedeeming;
                        GlobalInfo.MainWindowInstance.OperatingList.Insert(0, new OperatingRecord
                        {
                            ArbitrageNo = ArbitrageNo,
                            CodeInfo = FundSymbol.Code,
                            OptTime = DateTime.Now,
                            Operating = Operating.Subscribe,
                            InternalAccountID = InternalAccountID,
                            AccountID = AccountID
                        });
                        SelectedTabIndex = 1;
                        //申购赎回说明篮子成分股订单已经下完
                        Basket.IsBeginAR = true;
                        // Recomputed after IsBeginAR is set. The discount earnings formulas add
                        // Basket.ApplyCashReplaceAmt to the stock outlay.
                        Basket.UpdateApplyCashReplaceAmt();
                    }
                    else
                        OptStatus = Basket.IsAllComplete ? OptStatus.BuyCompleted : OptStatus.NotOpt;
                }
                // This is a separate check, not an else. A call made after the subscription has
                // already completed goes straight to the sell leg, while a call that just placed
                // the subscription has set PurchasingOrRedeeming and skips this block.
                if (OptStatus == OptStatus.PurchasOrRedeemCompleted)
                {
                    if (FundOperater.Order(ArbitrageNo, OrderComplete))
                    {
                        OptStatus = OptStatus.Selling;

                        SelectedTabIndex = 2;
                        // From Selling on, the discount earnings formula reads the fund's KnockAmt
                        // and UnKnockAmt rather than ExpectedAmt.
                        FundOperater.ExpectedAmt = 0;
                        GlobalInfo.MainWindowInstance.OperatingList.Insert(0, new OperatingRecord
                        {
                            ArbitrageNo = ArbitrageNo,
                            CodeInfo = FundSymbol.Code,
                            OptTime = DateTime.Now,
                            Operating = Operating.SellFund,
                            InternalAccountID = InternalAccountID,
                            AccountID = AccountID
                        });
                    }
                }
            }
            else
            {
                // Redemption leg of the other direction, with the same fallback if the operator
                // refuses. Unlike subscription, it does not touch the basket flags.
                if (OptStatus == OptStatus.NotOpt || OptStatus == OptStatus.BuyCompleted)
                {
                    if (AROperater.Order(ArbitrageNo, OrderComplete, OrderFailed))
                    {
                        OptStatus = OptStatus.PurchasingOrRedeeming;
                        SelectedTabIndex = 1;
                        GlobalInfo.MainWindowInstance.OperatingList.Insert(0, new OperatingRecord
                        {
                            ArbitrageNo = ArbitrageNo,
                            CodeInfo = FundSymbol.Code,
                            OptTime = DateTime.Now,
                            Operating = Operating.Redemption,
                            InternalAccountID = InternalAccountID,
                            AccountID = AccountID
                        });
                    }
                    else
                        OptStatus = Basket.IsAllComplete ? OptStatus.BuyCompleted : OptStatus.NotOpt;
                }
                // After redemption completes, the basket is placed as the sell leg under the run's
                // existing ArbitrageNo.
                if (OptStatus == OptStatus.PurchasOrRedeemCompleted)
                {
                    //设置没有下单的证券信息，将篮子的证券信息转换成卖出篮子的证券信息
                    if (Basket.Order(ArbitrageNo, OrderComplete))
                    {
                        OptStatus = OptStatus.Selling;
                        SelectedTabIndex = 2;
                        // From Selling on, this side's earnings formula reads Basket.KnockAmt and
                        // UnKnockAmt rather than ExpectedAmt.
                        Basket.ExpectedAmt = 0d;
                        GlobalInfo.MainWindowInstance.OperatingList.Insert(0, new OperatingRecord
                        {
                            ArbitrageNo = ArbitrageNo,
                            CodeInfo = FundSymbol.Code,
                            OptTime = DateTime.Now,
                            Operating = Operating.SellStock,
                            InternalAccountID = InternalAccountID,
                            AccountID = AccountID
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 父窗口
        /// </summary>
        public ParentWindow ParentWindow { get; set; }

        /// <summary>
        /// 下单完成时执行
        /// </summary>
        /// <param name="sender"></param>
        internal void OrderComplete(Sender sender)
        {
            // Maps the reporting operator to the phase it finishes. Discount runs treat Basket,
            // AROperater and FundOperater as legs one, two and three; other runs use FundOperater,
            // AROperater and Basket. Each check uses <, so the status only moves forward: a late
            // Basket report after subscription has completed leaves PurchasOrRedeemCompleted
            // unchanged. This relies on OptStatus values being ordered along the flow.
            if (DPFlag == DPFlag.Discount)
            {
                if (sender == Sender.Basket && OptStatus < OptStatus.BuyCompleted)
                {
                    OptStatus = OptStatus.BuyCompleted;
                    // The tab index follows the phase: 1 for subscription or redemption, 2 for the
                    // final trade.
                    SelectedTabIndex = 1;
                }
                if (sender == Sender.AROperater && OptStatus < OptStatus.PurchasOrRedeemCompleted)
                {
                    OptStatus = OptStatus.PurchasOrRedeemCompleted;
                    SelectedTabIndex = 2;
                }
                if (sender == Sender.FundOperater && OptStatus < OptStatus.AllCompleted)
                {
                    OptStatus = OptStatus.AllCompleted;
                    // Final completion refreshes the main window's status through the dispatcher.
                    // This step is skipped when no main window instance exists.
                    if (GlobalInfo.MainWindowInstance != null)
                    {
                        CommonDispatcher.Dispatcher.Invoke(new Action(delegate
                        {
                                GlobalInfo.MainWindowInstance.ChangeTbStatus(_list);
                                if (ArbitragingItem != null)
                                {
                                    ArbitragingItem.OptStatus = OptStatus.AllCompleted;
                                }
                        }));
                    }
                }
            }
            else
            {
                // Here buying the fund is the first leg and selling the basket is the last.
                if (sender == Sender.FundOperater && OptStatus < OptStatus.BuyCompleted)
                {
                    OptStatus = OptStatus.BuyCompleted;
                    SelectedTabIndex = 1;
                }
                if (sender == Sender.AROperater && OptStatus < OptStatus.PurchasOrRedeemCompleted)
                {
                    OptStatus = OptStatus.PurchasOrRedeemCompleted;
                    SelectedTabIndex = 2;
                }
                if (sender == Sender.Basket && OptStatus < OptStatus.AllCompleted)
                {
                    OptStatus = OptStatus.AllCompleted;
                    if (GlobalInfo.MainWindowInstance != null)
                    {
                        CommonDispatcher.Dispatcher.Invoke(new Action(delegate
                        {
                            GlobalInfo.MainWindowInstance.ChangeTbStatus(_list);
                            if (ArbitragingItem != null)
                            {
                                ArbitragingItem.OptStatus = OptStatus.AllCompleted;
                            }
                        }));
                    }
                }
            }
        }

        internal void OrderFailed(Sender sender)
        {
            // Only AROperater failures are handled. Failures reported by the other operators leave
            // the status unchanged.
            if (sender != Sender.AROperater)
            {
                return;
            }
            // Rolls back to BuyCompleted when every basket order is complete, otherwise to NotOpt.
            // Both are states from which PROrSell places the subscription or redemption again.
            OptStatus = Basket.IsAllComplete ? OptStatus.BuyCompleted : OptStatus.NotOpt;
        }

        /// <summary>
        /// A null argument keeps the current PriceInfo. The new value must be in place before the
        /// two refresh calls, because GetBasketPriceStrategy reads PriceInfo.
        /// </summary>
        public void ChangePriceInfo(PriceInfo priceInfo = null)
        {
            if (priceInfo != null)
            {
                PriceInfo = priceInfo;
            }
            Basket.ChangePriceStrategy(GetBasketPriceStrategy());
            FundOperater.ChangePrice();
        }
        #endregion
        #region Property
        /// <summary>
        /// 当前界面显示的详情
        /// </summary>
        public ArbitragingItem ArbitragingItem
        {
            get { return _arbitragingItem; }
            set
            {
                if (Equals(value, _arbitragingItem)) return;
                _arbitragingItem = value;
                OnPropertyChanged("ArbitragingItem");
            }
        }

        /// <summary>
        /// SelectedTabIndex=0(篮子)|SelectedTabIndex=1(赎回基金)|SelectedTabIndex=2(卖出基金)
        /// </summary>
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                // There is no equality check, so every assignment raises PropertyChanged, even for
                // the same tab.
                _selectedTabIndex = value;
                OnPropertyChanged("SelectedTabIndex");
            }
        }

        /// <summary>
        /// 组合代码 + 组合名称
        /// </summary>
        public string CodeInfo
        {
            get { return _codeInfo; }
            set
            {
                if (value == _codeInfo) return;
                _codeInfo = value;
                OnPropertyChanged("CodeInfo");
            }
        }

        /// <summary>
        /// 订单时间
        /// </summary>
        public DateTime OrderTime
        {
            get { return _orderTime; }
            set
            {
                _orderTime = value;
                OnPropertyChanged("OrderTime");
            }
        }

        /// <summary>
        /// 申购赎回标识
        /// </summary>
        public DPFlag DPFlag
        {
            get { return _dpFlag; }
            set
            {
                _dpFlag = value;
                OnPropertyChanged("DPFlag");
            }
        }

        public OptStatus OptStatus
        {
            get { return _optStatus; }
            set
            {
                // A repeated value returns early, so neither ArbitragingItem nor listeners see a
                // duplicate change. The mirror into ArbitragingItem is handed to the dispatcher
                // before PropertyChanged is raised.
                if (value == _optStatus) return;
                _optStatus = value;
                CommonDispatcher.Dispatcher.Invoke(new Action(delegate
                {
                    if (ArbitragingItem != null)
                    {
                        ArbitragingItem.OptStatus = value;
                    }
                }));
                OnPropertyChanged("OptStatus");
            }
        }

        /// <summary>
        /// 账户ID
        /// </summary>
        public long InternalAccountID
        {
            get { return _internalAccountID; }
            set
            {
                _internalAccountID = value;
                OnPropertyChanged("InternalAccountID");
            }
        }

        /// <summary>
        /// 交易品种ID
        /// </summary>
        public string SymbolID
        {
            get { return _symbolID; }
            set
            {
                _symbolID = value;
                OnPropertyChanged("SymbolID");
            }
        }

        /// <summary>
        /// 下单总量
        /// </summary>
        public long OrderQty
        {
            get { return _orderQty; }
            set
            {
                _orderQty = value;
                OnPropertyChanged("OrderQty");
            }
        }

        /// <summary>
        /// 基金价格
        /// </summary>
        public double FundPrice
        {
            get { return _fundPrice; }
            set
            {
                // Comparison uses double.Equals, so assigning NaN twice does not notify a second
                // time, unlike ==, which would treat NaN as a new value.
                if (value.Equals(_fundPrice)) return;
                _fundPrice = value;
                OnPropertyChanged("FundPrice");
            }
        }

        /// <summary>
        /// 价格信息
        /// </summary>
        public PriceInfo PriceInfo { get; set; }

        /// <summary>
        /// Assigned once in each constructor; the other two operator properties follow the same
        /// pattern.
        /// </summary>
        public Basket Basket
        {
            get { return _basket; }
            set
            {
                _basket = value;
                OnPropertyChanged("Basket");
            }
        }

        public AROperater AROperater
        {
            get { return _arOperater; }
            set
            {
                _arOperater = value;
                OnPropertyChanged("AROperater");
            }
        }

        public FundOperater FundOperater
        {
            get { return _fundOperater; }
            set
            {
                _fundOperater = value;
                OnPropertyChanged("FundOperater");
            }
        }

        /// <summary>
        /// Filled-fee total, set by RefreshEstimatesRealTimeEarnings. It notifies only when the
        /// value changes.
        /// </summary>
        public double KnockFee
        {
            get { return _knockFee; }
            set
            {
                if (value.Equals(_knockFee)) return;
                _knockFee = value;
                OnPropertyChanged("KnockFee");
            }
        }

        public double UnknockFee
        {
            get { return _unknockFee; }
            set
            {
                if (value.Equals(_unknockFee)) return;
                _unknockFee = value;
                OnPropertyChanged("UnknockFee");
            }
        }

        /// <summary>
        /// 预计现金差额
        /// </summary>
        public double EstimatesCashDiffAmt
        {
            get { return _estimatesCashDiffAmt; }
            set
            {
                if (value.Equals(_estimatesCashDiffAmt)) return;
                _estimatesCashDiffAmt = value;
                OnPropertyChanged("EstimatesCashDiffAmt");
            }
        }

        /// <summary>
        /// 预期实时收益
        /// </summary>
        public double EstimatesRealTimeEarnings
        {
            get { return _estimatesRealTimeEarnings; }
            set
            {
                if (value.Equals(_estimatesRealTimeEarnings)) return;
                _estimatesRealTimeEarnings = value;
                OnPropertyChanged("EstimatesRealTimeEarnings");
            }
        }

        public double RealTimeEarningsPrice
        {
            get { return _realTimeEarningsPrice; }
            set
            {
                if (value.Equals(_realTimeEarningsPrice)) return;
                _realTimeEarningsPrice = value;
                OnPropertyChanged("RealTimeEarningsPrice");
            }
        }

        public int OrderMode { get { return 13; } }

        public int ArbitrageNo
        {
            get { return _arbitrageNo; }
            set
            {
                if (value == _arbitrageNo) return;
                _arbitrageNo = value;
                OnPropertyChanged("ArbitrageNo");
            }
        }
        #endregion

        /// <summary>
        /// Read-only; it holds the result of the constructors' symbol lookup.
        /// </summary>
        public ETFSymbol ETFSymbol
        {
            get
            {
                return _etfSymbol;
            }
        }

        /// <summary>
        /// 基金品种
        /// </summary>
        public SymbolBase FundSymbol { get; private set; }

        /// <summary>
        /// Copied from AccountInfo.AcctID in both constructors and stamped on each OperatingRecord.
        /// </summary>
        public string AccountID
        {
            get { return _accountID; }
            set
            {
                if (value == _accountID) return;
                _accountID = value;
                OnPropertyChanged("AccountID");
            }
        }

        public SAccountInfo AccountInfo
        {
            get { return _accountInfo; }
            set
            {
                if (Equals(value, _accountInfo)) return;
                _accountInfo = value;
                OnPropertyChanged("AccountInfo");
            }
        }

        public ICommand PROrSellCommand { get; set; }

        /// <summary>
        /// 获取下单窗口
        /// </summary>
        /// <returns></returns>
        public Window GetParentWindow()
        {
            // Any ParentWindow value other than MainWindow selects the detail window.
            return ParentWindow == ParentWindow.MainWindow ? GlobalInfo.MainWindowInstance.Window : GlobalInfo.DetailWindowInstance.Window;
        }

        /// <summary>
        /// 获取篮子价格策略
        /// </summary>
        /// <returns></returns>
        public string GetBasketPriceStrategy()
        {
            // Discount runs buy the basket, so they read the buy-side stock strategy; other runs
            // read the sell side.
            return DPFlag == DPFlag.Discount ? PriceInfo.BuyStkPriceStrategy : PriceInfo.SellStkPriceStrategy;
        }

        public char GetBasketBSType()
        {
            // These side codes are the BSType characters that the restoring constructor routes on:
            // 'B' or 'S' for the basket, 'A' or 'R' for subscription or redemption. The fund side
            // is always the opposite of the basket side.
            return DPFlag == DPFlag.Discount ? 'B' : 'S';
        }

        public char GetFundBSType()
        {
            return DPFlag == DPFlag.Discount ? 'S' : 'B';
        }

        public char GetARBSType()
        {
            return DPFlag == DPFlag.Discount ? 'A' : 'R';
        }
        /// <summary>
        /// 获取基金价格策略
        /// </summary>
        /// <returns></returns>
        public string GetFundPriceStrategy()
        {
            // Discount runs read BuyFundPriceStrategy and other runs read SellFundPriceStrategy.
            // GetFundPrice uses the same mapping, while GetIsPrice takes IsSellPrice for Discount.
            return DPFlag == DPFlag.Discount ? PriceInfo.BuyFundPriceStrategy : PriceInfo.SellFundPriceStrategy;
        }

        public double GetFundPrice()
        {
            return DPFlag == DPFlag.Discount ? PriceInfo.BuyFundPrice : PriceInfo.SellFundPrice;
        }

        public bool GetIsPrice()
        {
            return DPFlag == DPFlag.Discount ? PriceInfo.IsSellPrice : PriceInfo.IsBuyPrice;
        }

        /// <summary>
        /// Does nothing while FundOperater or Basket is null. Otherwise it sets KnockFee,
        /// UnknockFee, EstimatesRealTimeEarnings and Cost from the operators' amounts according to
        /// the current OptStatus, then derives the per-quantity value.
        /// </summary>
        public void RefreshEstimatesRealTimeEarnings()
        {
            if (FundOperater == null || Basket == null)
            {
                return;
            }
            // On the discount side, earnings are the fund proceeds minus the basket outlay and all
            // fees, plus the absolute cash difference when it is negative; a positive cash
            // difference is added to Cost instead. The AROperater fee counts as unfilled until the
            // subscription completes, then as filled.
            if (DPFlag == DPFlag.Discount)
            {
                switch (OptStatus)
                {
                    case OptStatus.Buying:
                    case OptStatus.BuyCompleted:
                        KnockFee = Basket.KnockFee;
                        UnknockFee = Basket.UnknockFee + AROperater.KnockFee + FundOperater.UnknockFee;
                        // Example in BuyCompleted: ExpectedAmt 100,000, basket UnKnockAmt 0,
                        // KnockAmt 98,000, ApplyCashReplaceAmt 500, fees 50 filled and 30
                        // unfilled, cash difference -200. Earnings = 100,000 - 98,500 - 80 + 200 =
                        // 1,620.
                        EstimatesRealTimeEarnings = FundOperater.ExpectedAmt - (Basket.UnKnockAmt + Basket.KnockAmt + Basket.ApplyCashReplaceAmt)
                            - (KnockFee + UnknockFee) + (Functions.LessThen(EstimatesCashDiffAmt, 0) ? Math.Abs(EstimatesCashDiffAmt) : 0);
                        Cost = Math.Abs(Basket.TotalReckoningAmt) + Basket.UnKnockAmt + UnknockFee + Basket.ApplyCashReplaceAmt +
                                              (Functions.GreatThen(EstimatesCashDiffAmt, 0) ? EstimatesCashDiffAmt : 0);
                        break;
                    case OptStatus.PurchasingOrRedeeming:
                        KnockFee = Basket.KnockFee;
                        UnknockFee = Basket.UnknockFee + AROperater.KnockFee + FundOperater.UnknockFee;
                        // From PurchasingOrRedeeming on, basket UnKnockAmt drops out of the
                        // earnings outlay, while Cost still includes it.
                        EstimatesRealTimeEarnings = FundOperater.ExpectedAmt - (Basket.KnockAmt + Basket.ApplyCashReplaceAmt) - (KnockFee + UnknockFee)
                            + (Functions.LessThen(EstimatesCashDiffAmt, 0) ? Math.Abs(EstimatesCashDiffAmt) : 0);
                        Cost = Math.Abs(Basket.TotalReckoningAmt) + Basket.UnKnockAmt + UnknockFee + Basket.ApplyCashReplaceAmt +
                                              (Functions.GreatThen(EstimatesCashDiffAmt, 0) ? EstimatesCashDiffAmt : 0);
                        break;
                    case OptStatus.PurchasOrRedeemCompleted:
                        KnockFee = Basket.KnockFee + AROperater.KnockFee;
                        UnknockFee = Basket.UnknockFee + FundOperater.UnknockFee;
                        EstimatesRealTimeEarnings = FundOperater.ExpectedAmt - (Basket.KnockAmt + Basket.ApplyCashReplaceAmt) - (KnockFee + UnknockFee)
                            + (Functions.LessThen(EstimatesCashDiffAmt, 0) ? Math.Abs(EstimatesCashDiffAmt) : 0);
                        // Cost now adds the FundOperater and AROperater filled fees on top of the
                        // unfilled-fee total.
                        Cost = Math.Abs(Basket.TotalReckoningAmt) + Basket.UnKnockAmt + UnknockFee + Basket.ApplyCashReplaceAmt + FundOperater.KnockFee + AROperater.KnockFee +
                                              (Functions.GreatThen(EstimatesCashDiffAmt, 0) ? EstimatesCashDiffAmt : 0);
                        break;
                    default:
                        KnockFee = Basket.KnockFee + AROperater.KnockFee + FundOperater.KnockFee;
                        UnknockFee = Basket.UnknockFee + FundOperater.UnknockFee;
                        // The default case covers Selling and later states. Expected fund proceeds
                        // are replaced by the fund's filled plus unfilled amounts.
                        EstimatesRealTimeEarnings = FundOperater.KnockAmt + FundOperater.UnKnockAmt
                            - (Basket.KnockAmt + Basket.ApplyCashReplaceAmt) - (KnockFee + UnknockFee)
                            + (Functions.LessThen(EstimatesCashDiffAmt, 0) ? Math.Abs(EstimatesCashDiffAmt) : 0);
                        Cost = Math.Abs(Basket.TotalReckoningAmt) + Basket.UnKnockAmt + UnknockFee + Basket.ApplyCashReplaceAmt +
                                              AROperater.KnockFee + FundOperater.KnockFee +
                                              (Functions.GreatThen(EstimatesCashDiffAmt, 0) ? EstimatesCashDiffAmt : 0);
                        break;
                }
            }
            else
            {
                // This side mirrors the discount side with the roles swapped. Proceeds come from
                // the basket and outlay from the fund; the cash difference counts toward earnings
                // when positive and toward Cost when negative.
                switch (OptStatus)
                {
                    case OptStatus.Buying:
                    case OptStatus.BuyCompleted:
                        KnockFee = FundOperater.KnockFee;
                        UnknockFee = Basket.UnknockFee + AROperater.KnockFee + FundOperater.UnknockFee;
                        EstimatesRealTimeEarnings = Basket.ExpectedAmt - (FundOperater.UnKnockAmt + FundOperater.KnockAmt)
                            - (KnockFee + UnknockFee) + (Functions.GreatThen(EstimatesCashDiffAmt, 0) ? EstimatesCashDiffAmt : 0);
                        Cost = Math.Abs(FundOperater.TotalReckoningAmt) + FundOperater.UnKnockAmt + UnknockFee +
                                              (Functions.LessThen(EstimatesCashDiffAmt, 0) ? Math.Abs(EstimatesCashDiffAmt) : 0);
                        break;
                    case OptStatus.PurchasingOrRedeeming:
                        KnockFee = FundOperater.KnockFee;
                        UnknockFee = Basket.UnknockFee + AROperater.KnockFee + FundOperater.UnknockFee;
                        // Once redemption is placed, the fund outlay is taken from
                        // FundOperater.CostAmount rather than from its filled and unfilled
                        // amounts.
                        EstimatesRealTimeEarnings = Basket.ExpectedAmt - FundOperater.CostAmount - (KnockFee + UnknockFee)
                            + (Functions.GreatThen(EstimatesCashDiffAmt, 0) ? EstimatesCashDiffAmt : 0);
                        Cost = Math.Abs(FundOperater.TotalReckoningAmt) + FundOperater.UnKnockAmt + UnknockFee + (Functions.LessThen(EstimatesCashDiffAmt, 0)
                                        ? Math.Abs(EstimatesCashDiffAmt) : 0);
                        break;
                    case OptStatus.PurchasOrRedeemCompleted:
                        KnockFee = FundOperater.KnockFee + AROperater.KnockFee;
                        UnknockFee = Basket.UnknockFee + FundOperater.UnknockFee;
                        EstimatesRealTimeEarnings = Basket.ExpectedAmt - FundOperater.CostAmount - (KnockFee + UnknockFee) +
                                            (Functions.GreatThen(EstimatesCashDiffAmt, 0) ? EstimatesCashDiffAmt : 0);
                        Cost = Math.Abs(FundOperater.TotalReckoningAmt) + AROperater.KnockFee + FundOperater.UnKnockAmt + UnknockFee + (Functions.LessThen(EstimatesCashDiffAmt, 0)
                                        ? Math.Abs(EstimatesCashDiffAmt) : 0);
                        break;
                    default:
                        KnockFee = Basket.KnockFee + AROperater.KnockFee + FundOperater.KnockFee;
                        UnknockFee = Basket.UnknockFee + FundOperater.UnknockFee;
                        // In the final phases, the basket's filled plus unfilled amounts serve as
                        // proceeds.
                        EstimatesRealTimeEarnings = Basket.KnockAmt + Basket.UnKnockAmt - FundOperater.CostAmount - (KnockFee + UnknockFee)
                            + (Functions.GreatThen(EstimatesCashDiffAmt, 0) ? EstimatesCashDiffAmt : 0);
                        Cost = Math.Abs(FundOperater.TotalReckoningAmt) + FundOperater.UnKnockAmt + AROperater.KnockFee + Basket.KnockFee + UnknockFee +
                                (Functions.LessThen(EstimatesCashDiffAmt, 0) ? Math.Abs(EstimatesCashDiffAmt) : 0);
                        break;
                }
            }
            // Division is done in double arithmetic, so an ExcuteQty of zero yields Infinity or
            // NaN rather than an exception. With earnings of 1,620 and ExcuteQty 100,000, the
            // result is 0.0162.
            RealTimeEarningsPrice = EstimatesRealTimeEarnings / FundOperater.ExcuteQty;
            if (ArbitragingItem != null)
            {
                // The three results are copied to the detail row through the dispatcher, after the
                // properties here have been updated.
                CommonDispatcher.Dispatcher.Invoke(new Action(delegate
                {
                    ArbitragingItem.Profit = RealTimeEarningsPrice;
                    ArbitragingItem.EstimatesRealTimeEarnings = EstimatesRealTimeEarnings;
                    ArbitragingItem.Cost = Cost;
                }));
            }
        }

        /// <summary>
        /// 参与套利的成本
        /// </summary>
        private double cost;

        public double Cost
        {
            get { return cost; }
            set
            {
                // Restored runs start with the server's FactCost; each refresh overwrites it.
                if (value.Equals(cost)) return;
                cost = value;
                OnPropertyChanged("Cost");
            }
        }

        #region INotifyPropertyChanged成员
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Holds MinValue until a constructor sets OrderTime.
        /// </summary>
        private DateTime _orderTime=DateTime.MinValue;

        /// <summary>
        /// 属性修改事件
        /// </summary>
        /// <param name="propertyName"></param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // instance, even if a handler is removed in between.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Disposes the basket first, then the subscription or redemption operator, then the fund
        /// operator.
        /// </summary>
        public void Dispose()
        {
            Basket.Dispose();
            AROperater.Dispose();
            FundOperater.Dispose();
        }
    }
}
