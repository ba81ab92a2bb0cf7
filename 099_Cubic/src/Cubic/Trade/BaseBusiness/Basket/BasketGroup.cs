/*
 * Keeps one process-wide group of trading baskets. The first access to Basket builds it, pulling
 * baskets from the server and then the unsubmitted same-day baskets from the local database. Open
 * baskets live in BasketTabList, and fully executed ones are summarised as CompleteBasket entries
 * in FullKnockBasketTabList. Add builds a tab and may call a confirmation interface before listing
 * it; Delete either drops an unordered tab or moves a completed one into the completed list. The
 * static Dispose saves unordered tabs through BasketDBHelper, disposes every entry and stops the
 * group from being built again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Cubic.Quotation;
using Cubic.Trade.ViewInterface;
using Cubic.Trade.BaseBusiness.Basket;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Connection;

namespace Cubic.Trade.BaseBusiness.Basket
{
    /// <summary>
    /// 篮子管理类
    /// </summary>
    public sealed class BasketGroup
    {
        /// <summary>
        /// Single shared instance, created lazily by the Basket getter and cleared by the static
        /// Dispose.
        /// </summary>
        private static BasketGroup _BasketGroup = null;

        public static readonly BasketAutoSet AutoSet = new BasketAutoSet();

        public static IBasketTradeConfirmation IBasketTradeConfirmation;

        /// <summary>
        /// 篮子管理对象
        /// </summary>
        public static BasketGroup Basket
        {
            // Creates the group on first access, which runs Init and its server request; once
            // Dispose has set IsDispose, the getter keeps returning null.
            get
            {
                if (_BasketGroup == null && !IsDispose)
                {
                    //初始篮子
                    _BasketGroup = new BasketGroup();                    
                }
                return _BasketGroup;
            }
        }

        /// <summary>
        /// Backing delegate for BasketRemoveEvent; it is raised only from RemoveAllCompleteBasket,
        /// so removing an unordered tab does not notify handlers.
        /// </summary>
        private event EventHandler<BasketEventArgs> _BasketRemoveEvent;
        /// <summary>
        /// 篮子删除事件
        /// </summary>
        public event EventHandler<BasketEventArgs> BasketRemoveEvent
        {
            add
            {
                this._BasketRemoveEvent += value;
            }
            remove
            {
                this._BasketRemoveEvent -= value;
            }
        }

        /// <summary>
        /// Static counter for the numeric suffix in GetTabDisplay; every call takes the current
        /// value and then increments it.
        /// </summary>
        private static int _BasketIndex = 1;

        /// <summary>
        /// 篮子的集合
        /// </summary>
        public ObservableCollection<BasketTab> BasketTabList { get; set; }

        /// <summary>
        /// 已完成的篮子的集合
        /// </summary>
        public ObservableCollection<CompleteBasket> FullKnockBasketTabList { get; set; }

        /// <summary>
        /// 私有构造函数
        /// </summary>
        private BasketGroup()
        {
            // The counter is static and outlives the previous instance, so resetting it here makes
            // suffixes restart at 1 for each newly built group.
            _BasketIndex = 1;

            this.BasketTabList = new RWObservableCollection<BasketTab>();
            this.FullKnockBasketTabList = new RWObservableCollection<CompleteBasket>();

            // Init runs inside the constructor, so building the group waits on the server query
            // and the database read.
            this.Init();
        }

        /// <summary>
        /// 删除篮子
        /// </summary>
        /// <param name="tab"></param>
        public bool Delete(BasketTab tab)
        {
           // An ordered basket that is still executing cannot be deleted; the caller gets false
           // and the list is unchanged.
           if(tab.IsOrder && !tab.IsAllComplete)//删除已下单篮子
               return false;

           // A fully executed basket is moved to the completed list, and true is returned even
           // when it was not in BasketTabList.
           if (tab.IsAllComplete)//删除已下单且已完全成交的篮子
           {
               this.RemoveAllCompleteBasket(tab);
               return true;
           }

           // The remaining case is a basket that was never ordered; it is disposed only if it was
           // actually present in the list.
           bool res = this.BasketTabList.Remove(tab);
           if (res)
           {
               tab.Dispose();
           }
           return res;
        }

        /// <summary>
        /// 添加篮子
        /// </summary>
        /// <param name="basketStrategy">篮子策略</param>
        /// <param name="strategyPara">篮子策略参数</param>
        /// <param name="etfsymbol">篮子ETF标的</param>
        /// <param name="qstry">份额统一策略</param>
        /// <param name="pricestry">价格统一策略</param>
        /// <param name="bstype">篮子买卖类型</param>
        /// <param name="ordermode">篮子下单方式 AT、MKT</param>
        /// <param name="confirmation">篮子新建确认窗口</param>
        /// <param name="qtyType">可交易份额来源</param>
        /// <returns></returns>
        public BasketTab Add(long internalacctid, char basketStrategy, long strategyPara, SymbolBase etfsymbol, char qstry, string pricestry, 
            char bstype, int ordermode, QtyType qtyType, IBasketAddConfirmation confirmation)
        {
            // The new tab is not added to the list until the checks below pass.
            BasketTab basketTab = BasketTab.CreateBasketTab(internalacctid, basketStrategy, strategyPara, etfsymbol, qstry, pricestry, bstype, ordermode, qtyType);
            if (basketTab.AllBasketItems.Count == 0)
            {
                //打新篮子为算出数量，算出数量与打新篮子申赎的份额不一致时空篮子
                throw new Exception("篮子内没有可交易的商品！");
            }

            //检查是否需要对话框确认
            List<BasketItem> basketItems = new List<BasketItem>();
            // Items whose computed executable quantity differs from the requested quantity are
            // collected; for example, OrderQty 1000 with TotalExecuteQty 900 is listed for
            // confirmation.
            foreach (BasketItem item in basketTab.AllBasketItems)
            {
                if (item.TotalExecuteQty != item.OrderQty)
                {
                    basketItems.Add(item);
                }
            }
            // The confirmation interface is called only when at least one item differs, so it is
            // not used when all quantities match.
            if (basketItems.Count > 0)
            {
                List<BasketAddConfirmationItem> basketAddConfirmationItems = new List<BasketAddConfirmationItem>();
                foreach (BasketItem bitem in basketItems)
                {
                    BasketAddConfirmationItem item = new BasketAddConfirmationItem()
                    {
                        Symbol = bitem.Symbol,
                        ExecuteQty = bitem.TotalExecuteQty,
                        OrderQty = bitem.OrderQty,
                    };
                    basketAddConfirmationItems.Add(item);
                }
                BasketAddConfirmationInfo info = new BasketAddConfirmationInfo()
                {
                    Items = basketAddConfirmationItems,
                };

                // If the user declines, null is returned and the tab is not added to
                // BasketTabList.
                if (!confirmation.BasketAddConfirmation(info)) return null;
            }

            this.BasketTabList.Add(basketTab);
            return basketTab;
        }

        /// <summary>
        /// 初始化篮子
        /// </summary>
        private void Init()
        {
            //1 加载服务端数据
            this.LoadFromServer();

            
            //2 加载本地数据
            this.LoadFromLocal();
        }

        /// <summary>
        /// 加载本地数据
        /// </summary>
        private void LoadFromLocal()
        {
            //未提交的篮子
            try
            {
                // Local tabs are appended after the server tabs that Init loaded first.
                List<BasketTab> tabs = BasketDBHelper.GetNewBasket();
                if (tabs != null)
                {
                    foreach (BasketTab tab in tabs)
                    {
                        BasketTabList.Add(tab);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure is only logged, so construction continues with whatever server baskets
                // were already loaded.
                LogHelper.LogDebugMsg("加载本地未下单的篮子信息出错,错误信息：{0}", ex);
            }
        }

        /// <summary>
        /// 从服务器载入信息
        /// </summary>
        private void LoadFromServer()
        {
            Protocol.QRYBatchOrderANS ans = null;
            try
            {
                // A failed request, or a reply of another type, leaves ans null, and then nothing
                // is loaded from the server.
                ans = RequestCenter.ReqCenter.Request(new Protocol.QRYBatchOrderREQ(), Cubic.Connection.Timeout.Short) as Protocol.QRYBatchOrderANS;
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("QRYBatchOrderREQ，查询未完成篮子信息失败!", ex);
            }
            if (ans != null)
            {
                // The completed and running groups are each optional in the reply and are checked
                // separately.
                if (ans.CompleteBasketGroupGroup != null)
                {
                    foreach (Protocol.QRYBatchOrderANS.CompleteBasketGroup.CompleteBasketGroupItem item in ans.CompleteBasketGroupGroup.Items)
                    {
                        if (item != null)
                        {
                            string tabdisplay = "";
                            // Completed baskets are labelled with the symbol code when the id
                            // resolves, and with the basket name otherwise; each call uses up one
                            // suffix number.
                            var symbol = Quotation.QuotationCenter.QuotCenter.GetSymbol(item.BasketId);
                            if (symbol != null)
                            {
                                tabdisplay = GetTabDisplay(symbol.Code);//数据库保存的是全称，ETF查询时需根据代码查询
                            }
                            else
                            {
                                tabdisplay = GetTabDisplay(item.BasketName);
                            }
                            // Each item is added inside its own try, so one failing entry does not
                            // stop the rest; its suffix number is already used up by this point.
                            try
                            {
                                this.FullKnockBasketTabList.Add(new CompleteBasket()
                                {
                                    AcctID = TradeCenter.TraCenter.GetAcctID(item.InternalAcctId) as CNAcctID,
                                    BasketId = tabdisplay,
                                    BasketName = item.BasketName,
                                    StrategyName = BasketTab.GetStrategyName(item.BasketStrategy, item.QtyStrategy),
                                    StrategyParaText = item.StrategyParaText,
                                    BatchSerialNo = item.BatchSerialNo,
                                    BSType = item.BSType,
                                    KnockAmt = item.KnockAmt,
                                    OrderTime = ((long)item.OrderTime).ToDateTime(),
                                    ExpectedAmt = item.TotalAmt,
                                });
                            }
                            catch (Exception)
                            {
                                LogHelper.LogErrMsg("加载已完成的篮子失败BatchSerialNo:{0}", item.BatchSerialNo);
                            }
                        }
                    }
                }

                if (ans.RunningBasketGroupGroup != null)
                {
                    foreach (Protocol.QRYBatchOrderANS.RunningBasketGroup.RunningBasketGroupItem item in ans.RunningBasketGroupGroup.Items)
                    {
                        if (item != null)
                        {
                            try
                            {
                                // Running baskets are rebuilt as tabs, and a null result is
                                // skipped.
                                BasketTab tab = BasketTab.CreateBasketTab(item);
                                if (tab == null)
                                {
                                    continue;
                                }
                                // Tabs the server reports as already fully executed go into the
                                // completed list instead of BasketTabList.
                                if (!tab.IsAllComplete)
                                {
                                    BasketTabList.Add(tab);
                                }
                                else
                                {
                                    this.FullKnockBasketTabList.Add(new CompleteBasket()
                                    {
                                        AcctID = tab.CNAcctID,
                                        BasketId = tab.BasketID,
                                        BasketName = tab.BasketName,
                                        StrategyName = tab.StrategyName,
                                        StrategyParaText = tab.StrategyParaText,
                                        BatchSerialNo = tab.BatchSerialNo,
                                        BSType = tab.BSType,
                                        KnockAmt = tab.KnockAmt,
                                        OrderTime = tab.OrderTime,
                                        ExpectedAmt = tab.ExpectedAmt,
                                    });
                                    // The tab is disposed after its values are copied, since it is
                                    // not kept in either list.
                                    tab.Dispose();
                                }
                            }
                            catch (Exception ex)
                            {
                                // This per-item catch lets later running baskets keep loading
                                // after one fails.
                                LogHelper.LogErrMsg(ex, "加载未完成的篮子失败BatchSerialNo:{0}", item.BatchSerialNo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 删除已成交的篮子
        /// </summary>
        /// <param name="basket"></param>
        private  void RemoveAllCompleteBasket(BasketTab basket)
        {
            // Only baskets still in the list are processed, so a second call for the same basket
            // does nothing.
            if (BasketTabList.Contains(basket))
            {
                BasketTabList.Remove(basket);
                basket.Dispose();

                if (this._BasketRemoveEvent != null)
                {
                    // Handlers are called after the basket has been removed from the list and
                    // disposed.
                    this._BasketRemoveEvent(this, new BasketEventArgs(basket));
                }

                if (basket.IsAllComplete)
                {
                    // The BatchSerialNo check prevents a duplicate summary when the server load
                    // already added one for this batch.
                    if (FullKnockBasketTabList.FirstOrDefault(x => x.BatchSerialNo == basket.BatchSerialNo) == null)
                        FullKnockBasketTabList.Add(new CompleteBasket()
                        {
                            AcctID = basket.CNAcctID,
                            BasketId = basket.BasketID,
                            BasketName = basket.BasketName,
                            StrategyName = basket.StrategyName,
                            StrategyParaText = basket.StrategyParaText,
                            BatchSerialNo = basket.BatchSerialNo,
                            BSType = basket.BSType,
                            KnockAmt = basket.KnockAmt,
                            OrderTime = basket.OrderTime,
                            ExpectedAmt = basket.ExpectedAmt,
                        });
                }
            }
        }

        /// <summary>
        /// 根据ETF代码生成显示字符串
        /// </summary>
        /// <param name="basketId"></param>
        /// <returns></returns>
        internal static string GetTabDisplay(string basketId)
        {
            // The counter is post-incremented: with it at 1, "ABC" yields "ABC(1)" and the next
            // call uses 2.
            return string.Format("{0}({1})", basketId, (_BasketIndex++));
        }

        /// <summary>
        /// Set once the group is disposed; after that the Basket getter stops creating new
        /// instances.
        /// </summary>
        private static bool IsDispose = false;
        private void MyDispose()
        {
            //保存未下单的篮子信息
            try
            {
                // Saving happens before the tabs are disposed, so their data can still be read;
                // SaveNewBasket itself skips ordered tabs.
                BasketDBHelper.SaveNewBasket(BasketTabList.ToList());
            }
            catch (Exception ex)
            {
                // Save errors are logged and ignored, so every tab and every completed entry is
                // still disposed.
                LogHelper.LogDebugMsg("保存本地未下单的篮子信息出错,错误信息：{0}", ex);
            }

            foreach (BasketTab item in this.BasketTabList)
            {
                item.Dispose();
            }
            foreach (CompleteBasket item in this.FullKnockBasketTabList)
            {
                item.Dispose();
            }
        }

        public static void Dispose()
        {
            // Calling Dispose before the group exists changes nothing, and IsDispose stays false,
            // so a later access can still build the group.
            if (_BasketGroup != null)
            {
                _BasketGroup.MyDispose();
                // Clearing the field and setting IsDispose make later Basket accesses return null.
                _BasketGroup = null;

                IsDispose = true;
            }
        }
    }
}
