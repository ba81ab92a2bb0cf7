/*
 * Supports weighted basket orders: it defines the per-symbol rows of a basket that has been sent,
 * picks a view template for each kind of basket item, and provides a static manager. The manager
 * loads strategy settings from user config and edits them in a dialog. It turns the selected
 * basket order into a sent trade item, and it saves and restores baskets in the user database. All
 * manager methods share the static config field. GetWeightGroup first rebuilds groups from stored
 * rows and then calls GetUnKnockData, which adds the server's open basket orders to groups whose
 * names match.
 */
using Cubic.Quotation;
using Cubic.Trade;
using System;
using System.Collections.Generic;
using System.Linq;
using BLToolkit.Data.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.Config;
using Cubic.Wizard;
using QuadeRia.Common.Database;
using Cubic.GlobalInfo;
using Cubic.Account;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;

namespace Cubic.WeightGroupOrderWindow
{
    /// <summary>
    /// One symbol's row in a basket that has been sent; the constructor passes 0 to the base and
    /// starts a quote subscription that Dispose releases.
    /// </summary>
    public class WeightOrderTradeDetail : WeightOrderDetailBase
    {
        BatchOrderProxyItemInfo batchOrderProxyItemInfo;
        /// <summary>
        /// Subscribes only to the suspended flag and the maximum and minimum order prices; the
        /// subscription is created with the object and started asynchronously in the constructor.
        /// </summary>
        SubscribeProxy subscribeProxy = new SubscribeProxy(new SymbolField[] { SymbolField.SuspendedFlag, SymbolField.MaxOrderPrice, SymbolField.MinOrderPrice });

        public WeightOrderTradeDetail(SymbolBase symbol)
            : base(symbol, 0)
        {
            subscribeProxy.SubscribeAsync(symbol);
        }

        /// <summary>
        /// Starts selected; like most setters here, it raises a change only when the value actually
        /// differs, so assigning the same value notifies no one.
        /// </summary>
        bool isSelected = true;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }
        /// <summary>
        /// Starts enabled; raises IsEnableSelected only on a real change.
        /// </summary>
        bool isEnableSelected = true;
        public bool IsEnableSelected
        {
            get
            {
                return isEnableSelected;
            }
            set
            {
                if (isEnableSelected != value)
                {
                    isEnableSelected = value;
                    OnPropertyChanged("IsEnableSelected");
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter raises the notification on every assignment,
        /// even when the same instance is assigned again.
        /// </summary>
        public BatchOrderProxyItemInfo BatchOrderProxyItemInfo
        {
            get
            {
                return batchOrderProxyItemInfo;
            }
            set
            {
                batchOrderProxyItemInfo = value;
                OnPropertyChanged("BatchOrderProxyItemInfo");
            }
        }

        /// <summary>
        /// Starts as "N"; the setter is internal, so only code in this assembly can change the
        /// status.
        /// </summary>
        string itemStatus = "N";
        /// <summary>
        /// 组合明细状态：N 正常，C 撤销 T 废弃
        /// </summary>
        public string ItemStatus
        {
            get
            {
                return itemStatus;
            }
            internal set
            {
                if (itemStatus != value)
                {
                    itemStatus = value;
                    OnPropertyChanged("ItemStatus");
                }
            }
        }
        /// <summary>
        /// Starts as '1' and notifies only when a different char is assigned.
        /// </summary>
        char status = '1';
        public char Status
        {
            get
            {
                return status;
            }
            set
            {
                if (status != value)
                {
                    status = value;
                    OnPropertyChanged("Status");
                }
            }
        }

        public DateTime LastFillTime { get; set; }
        /// <summary>
        /// The IsDisposed check means a second Dispose call does not dispose the subscription
        /// again; base cleanup always runs afterwards.
        /// </summary>
        public override void Dispose()
        {
            if (subscribeProxy != null && !subscribeProxy.IsDisposed)
            {
                subscribeProxy.Dispose();
            }
            base.Dispose();
        }
    }
    /// <summary>
    /// Maps WeightOrderItem to OrderTemplate, WeightOrderTemplateItem to MbTemplate and
    /// WeightOrderTradeItem to ExecuteTemplate; null or any other item gets no template.
    /// </summary>
    public class WeightOrderItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate MbTemplate
        {
            get;
            set;
        }

        public DataTemplate OrderTemplate
        {
            get;
            set;
        }

        public DataTemplate ExecuteTemplate
        {
            get;
            set;
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return null;
            }
            if (item is WeightOrderItem)
            {
                return OrderTemplate;
            }
            else if (item is WeightOrderTemplateItem)
            {
                return MbTemplate;
            }
            else if (item is WeightOrderTradeItem)
            {
                return ExecuteTemplate;
            }
            return null;
        }
    }
    public class WeightOrderManager
    {
        /// <summary>
        /// Public and static, so every caller shares one instance; each reload replaces it, and
        /// unsaved in-memory changes are lost.
        /// </summary>
        public static WeightGroupOrderConfig config;

        static WeightOrderManager()
        {
            ConfigTool.GetNodeInUserConfig<WeightGroupOrderConfig>(out config);
        }

        /// <summary>
        /// Reloads the shared config from user config, replacing whatever the static field held.
        /// </summary>
        public static void GetNodeInUSerConfig()
        {
            ConfigTool.GetNodeInUserConfig<WeightGroupOrderConfig>(out config);
        }

        /// <summary>
        /// 自动分配的设置
        /// </summary>
        internal static void AutoFillSetting(WindowBase wb,WeightOrderTradeItem tradeItem)
        {
            // Reloads first, so the dialog always opens with the saved settings, not with edits
            // that were made in memory and never saved.
            ConfigTool.GetNodeInUserConfig<WeightGroupOrderConfig>(out config);
            WeightStrategy strategyWindow = new WeightStrategy();
            strategyWindow.BSType = 'Z';
            strategyWindow.BuyStrategy = config.BuyPriceStrategy;
            strategyWindow.SellStrategy = config.SellPriceStrategy;
            strategyWindow.BuyWithUnit = config.BuyWithUnit;
            strategyWindow.SellWithUnit = config.SellWithUnit;
            strategyWindow.BuyWithdrawInterval = config.BuyWithdrawInterval;
            strategyWindow.SellWithdrawInterval = config.SellWithdrawInterval;
            strategyWindow.ShowDialog(wb);
            // Values are copied back and saved only when the user confirms; on cancel the freshly
            // reloaded config stays as it is.
            if (strategyWindow.IsSure)
            {
                config.BuyPriceStrategy = strategyWindow.BuyStrategy;
                config.SellPriceStrategy = strategyWindow.SellStrategy;
                config.BuyWithUnit = strategyWindow.BuyWithUnit;
                config.SellWithUnit = strategyWindow.SellWithUnit;
                config.BuyWithdrawInterval = strategyWindow.BuyWithdrawInterval;
                config.SellWithdrawInterval = strategyWindow.SellWithdrawInterval;
                ConfigTool.SaveUserConfig<WeightGroupOrderConfig>(config);
            }
        }

        /// <summary>
        /// Turns the group's selected order item into a sent trade item; a null group or a
        /// non-order selection throws before any prompt.
        /// </summary>
        public static void CreateWeightOrderTradeItem(WeightOrderGroup group, WindowBase window)
        {
            if (group == null)
            {
                throw new Exception("WeightOrderGroup is null");
            }
            var item = group.SelectedItem as WeightOrderItem;
            if (item == null)
            {
                throw new Exception("WeightOrderItem is null");
            }
            // An order item with no details returns silently, with no message.
            if (item.OrderItemDetails == null || item.OrderItemDetails.Count == 0)
                return;
            #region 所有证券都为零
            // Compares the total count with the count of zero quantities; for example, 3 details
            // all with OrderQty 0 gives 3 == 3, so it warns and stops.
            if (item.OrderItemDetails.Count() == item.OrderItemDetails.Count(x => x.OrderQty == 0))
            {
                MessageBox.Show("当前所有证券委托数量为零，不能继续委托！", "提示", MessageBoxButton.OK,
                MessageBoxImage.Warning, MessageBoxResult.OK);
                return;
            }
            #endregion
            #region 所有证券都停牌
            // Stops only when every symbol is suspended; partial suspension falls through to the
            // confirmation below.
            if (item.OrderItemDetails.Count() == item.OrderItemDetails.Count(x => x.Symbol.Status == SymbolStatus.Suspension))
            {
                MessageBox.Show("当前所有证券停牌，不能继续委托！", "提示", MessageBoxButton.OK,
                MessageBoxImage.Warning, MessageBoxResult.OK);
                return;
            }
            #endregion
            #region 有停牌，或可买数量不足
            // Counts sell rows whose OrderQty is below TargetOrderQty; buy rows never count here.
            var countSumUnUsableQty = item.OrderItemDetails.Count(x => x.OrderQty < x.TargetOrderQty && x.BSType == 'S');
            var countSunSuspendQty = item.OrderItemDetails.Count(x => x.Symbol.Status == SymbolStatus.Suspension);
            // With 2 suspended and 1 short sell, the prompt reads
            // "委托中有2支证券停牌,有1支证券可卖数量小于目标委托量（含停牌）,是否继续?"; with neither, no prompt is shown.
            string message = "委托中";
            if (countSunSuspendQty > 0)
            {
                message += string.Format("有{0}支证券停牌,", countSunSuspendQty);
            }
            if (countSumUnUsableQty > 0)
            {
                message += string.Format("有{0}支证券可卖数量小于目标委托量（含停牌）,", countSumUnUsableQty);
            }
            MessageBoxResult mr;
            if (countSumUnUsableQty > 0 || countSunSuspendQty > 0)
            {
                mr = MessageBox.Show(string.Format("{0}是否继续?", message), "提示", MessageBoxButton.YesNo,
               MessageBoxImage.Question, MessageBoxResult.Yes);
                if (mr == MessageBoxResult.No)
                {
                    return;
                }
            }
            // A separate prompt when usable funds are below the estimated buy amount; answering No
            // cancels the whole order.
            if (item.Account.UsableAmt < item.EstimateBuyAmount)
            {
                mr = MessageBox.Show("可用资金可能不足，是否继续？", "提示", MessageBoxButton.YesNo,
              MessageBoxImage.Question, MessageBoxResult.Yes);
                if (mr == MessageBoxResult.No)
                {
                    return;
                }
            }
            #endregion
            List<OrderItem> orderitemlist = new List<OrderItem>();
            // Suspended rows, sells with no usable quantity and rows with zero quantity are
            // skipped, so the sent list can be shorter than the details; price strategy is the buy
            // one for 'B' and the sell one otherwise.
            foreach (var orderitem in item.OrderItemDetails)
            {
                if (orderitem.Symbol.Status == SymbolStatus.Suspension)
                {
                    continue;
                }
                if (orderitem.BSType == 'S' && orderitem.UsableQty == 0)
                {
                    continue;
                }
                if (orderitem.OrderQty == 0)
                {
                    continue;
                }
                orderitemlist.Add(new OrderItem
                {
                    InternalAcctId = item.Account.InternalAcctId,
                    StkID = orderitem.Symbol.TradeCode,
                    BSType = orderitem.BSType,
                    ExchID = orderitem.Symbol.ExchID,
                    PriceStrategy = orderitem.BSType == 'B' ? orderitem.BuyStrategy : orderitem.SellStrategy,
                    OrderPrice = orderitem.OrderPrice,
                    MktOrderFlag = NorraBex.Trade.LimitOrderFalg,
                    OrderQty = orderitem.OrderQty,
                    RegID = item.Account.GetMainRegIDByExchID(orderitem.Symbol.ExchID),
                    OrderTypeFlag = "0",
                    OrderTypeDetailFlag = "00"
                });
            }
            // The trade item copies name, group, account, strategy and amounts from the order
            // item, together with the filtered order list.
            WeightOrderTradeItem orderTradeItem =
               new WeightOrderTradeItem(item.ItemName, group.GroupName, item.Account.AcctID, item.Strategy, item.CalAmount, item.AmountRate,orderitemlist);
            try
            {
                // If SendOrder throws, the group is left unchanged and control goes to the catch
                // below.
                orderTradeItem.SendOrder(window);
   
                // Replaces the order item at the same index so its position in the list is kept;
                // the old item is disposed only after it has left the list and the selection has
                // moved to the new item.
                var groupindex = group.WeightOrderItems.IndexOf(item);
                group.WeightOrderItems.RemoveAt(groupindex);
                group.WeightOrderItems.Insert(groupindex,orderTradeItem);
                group.SelectedItem = orderTradeItem;
                item.Dispose();
            }
            catch (Exception e)
            {
                // On failure the new trade item is disposed, the original order item stays in the
                // group, and a message is shown only when the exception text is not blank.
                orderTradeItem.Dispose();
                if (!string.IsNullOrWhiteSpace(e.Message))
                {
                    MessageBox.Show(e.Message.ToString(), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// 保存权重分组
        /// </summary>
        internal static void SaveWeightGroup(List<WeightOrderGroup> grouplist)
        {
            // Deleting everything first and then inserting again makes the saved set match
            // grouplist exactly. An empty grouplist wipes all of this user's baskets. The deletes
            // and inserts share one transaction, so an exception partway through, such as a group
            // with no selected strategy, commits nothing and leaves the stored rows as they were.
            // A group with no account yet (新建组合) has no row to write and is left out before
            // anything is deleted.
            grouplist = grouplist.Where(g => g.MyAccount != null).ToList();
            // The connection is disposed at the end of the block; the transaction is begun on it
            // before any delete.
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                conn.BeginTransaction();
                //把原来的东西全部删除了
                //删除所有分组
                ModelBase<WEIGHTGROUP>.Records.Delete(x => x.AUTHCODE == GlobalContext.UserContext.AuthCode);
                //删除所有明细
                ModelBase<WEIGHTGROUPDETAIL>.Records.Delete(x => x.AUTHCODE == GlobalContext.UserContext.AuthCode);
                //重新生成新的
                foreach (var g in grouplist)
                {
                    //插入分组
                    WEIGHTGROUP group = new WEIGHTGROUP()
                    {
                        AMOUNTRATE = g.AmountRate,
                        AUTHCODE = GlobalContext.UserContext.AuthCode,
                        BUYSTRATEGY = g.SelectedBuyStrategy.InteriorId,
                        BUYWITHUNIT = g.BuyWithUnit,
                        GROUPNAME = g.GroupName,
                        INTERNALACCTID = g.MyAccount.InternalAcctId,
                        SELLSTRATEGY = g.SelectedSellStrategy.InteriorId,
                        SELLWITHUNIT = g.SellWithUnit,
                        STRATEGY = g.SelectedStrategy.Item1.ToString(),
                    };
                    // Each group row is inserted before its details; detail rows carry only auth
                    // code and group name to link them back to the group.
                    group.Insert();
                    //插入分组明细
                    foreach (var detail in g.WeightOrderTemplateItem.OrderTemplateDetails)
                    {
                        WEIGHTGROUPDETAIL groupDetail = new WEIGHTGROUPDETAIL()
                        {
                            AUTHCODE = GlobalContext.UserContext.AuthCode,
                            GROUPNAME = g.GroupName,
                            SERVERCODE = detail.Symbol.ServerCode,
                            WEIGHT = detail.TargetWeight
                        };
                        groupDetail.Insert();
                    }
                }
                // Committing only after every insert keeps the deletes from taking effect alone.
                conn.CommitTransaction();
            }
        }

        /// <summary>
        /// 获取权重分组
        /// </summary>
        internal static List<WeightOrderGroup> GetWeightGroup()
        {
            // Rebuilds groups from the current user's stored rows, in the order the query returns
            // them.
            List<WeightOrderGroup> grouplist = new List<WeightOrderGroup>();
            using (GlobalContext.UserContext.UserDB.GetConnection())
            {
                //下载分组
                var list = ModelBase<WEIGHTGROUP>.Records.Where(x => x.AUTHCODE == GlobalContext.UserContext.AuthCode).ToList();
                foreach (var item in list)
                {
                    WeightOrderGroup group = new WeightOrderGroup(item.GROUPNAME);
                    group.AmountRate = item.AMOUNTRATE;
                    // The account and each strategy are looked up from stored ids; FirstOrDefault
                    // leaves a selection null when the stored id is no longer in its data source.
                    group.MyAccount = AccountCenter.Instance.GetAccount(item.INTERNALACCTID);
                    group.SelectedBuyStrategy = group.OrderStrategyDataSource.FirstOrDefault(x => x.InteriorId == item.BUYSTRATEGY);
                    group.SelectedSellStrategy = group.OrderStrategyDataSource.FirstOrDefault(x => x.InteriorId == item.SELLSTRATEGY);
                    group.SelectedStrategy = group.StrategyDataSource.FirstOrDefault(x => x.Item1.ToString() == item.STRATEGY);
                    group.SellWithUnit = item.SELLWITHUNIT;
                    group.BuyWithUnit = item.BUYWITHUNIT;

                    List<WeightOrderTemplateDetail> detaillist = new List<WeightOrderTemplateDetail>();
                    //下载分组明细
                    var grouplistdetail = ModelBase<WEIGHTGROUPDETAIL>.Records.Where(x => x.AUTHCODE == GlobalContext.UserContext.AuthCode && x.GROUPNAME == item.GROUPNAME).ToList();
                    // Details are matched by auth code and group name, and each symbol is resolved
                    // from the quotation center by its server code.
                    foreach (var detail in grouplistdetail)
                    {
                        SymbolBase smb = QuotationCenter.QuotCenter.GetSymbol(detail.SERVERCODE);
                        WeightOrderTemplateDetail templateDetail = new WeightOrderTemplateDetail(smb, detail.WEIGHT);
                        detaillist.Add(templateDetail);
                    }
                    // All details of a group are added in one call after the loop.
                    group.WeightOrderTemplateItem.AddItems(detaillist);
                    grouplist.Add(group);
                }
            }
            // Runs after the database connection is closed; it only adds trade items to groups
            // that were already built.
            GetUnKnockData(grouplist);
            return grouplist;
        }

        /// <summary>
        /// 获取未成交的组合信息
        /// </summary>
        private static void GetUnKnockData(List<WeightOrderGroup> groupList)
        {
            // Asks the server for group orders with OrderMode 16 and a short timeout; an exception
            // is logged and treated like an empty answer, so the groups are returned unchanged.
            Protocol.QRYGroupOrderANS orderAns = null;
            try
            {
                orderAns = RequestCenter.ReqCenter.Request(
                    new Protocol.QRYGroupOrderREQ() { OrderMode = 16 }, Connection.Timeout.Short) as Protocol.QRYGroupOrderANS;
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex);
            }
            if (orderAns == null || orderAns.GroupOrderInfoGroup == null)
            {
                return;
            }
                // Server entries are matched to groups by BasketName equal to GroupName; one group
                // can receive several trade items, one for each batch.
                foreach (var group in groupList)
                {
                    //按分组名称取得
                    var groupList2 = orderAns.GroupOrderInfoGroup.Where(x => x.BasketName == group.GroupName).ToList();
                    foreach (var nextGroup in groupList2)
                    {
                        //按批次查得单笔交易订单
                        var order = TradeCenter.TraCenter.GetOrderRecordByFunc(x => x.BatchSerialNo == nextGroup.BatchSerialNo).FirstOrDefault();
                        if(order != null)
                        {
                            var account =TradeCenter.TraCenter.GetAcctID(order.InternalAcctId);
                            if(account !=null)
                            {
                                // The quantity strategy is matched by Item1; if it is not found,
                                // the trade item is created with a null strategy.
                                var strategy = group.StrategyDataSource.FirstOrDefault(x => x.Item1 == nextGroup.QtyStrategy);
                                group.WeightOrderItems.Add(
                                   new WeightOrderTradeItem(account.Account.AcctID, group.GetOrderName(), nextGroup.BatchSerialNo, nextGroup.TotalAmt, nextGroup.rate, strategy, DateTimeHelper.ToDateTime(nextGroup.OrderTime)));
                            }
                        }
                    }
                }
        }
    }
}
