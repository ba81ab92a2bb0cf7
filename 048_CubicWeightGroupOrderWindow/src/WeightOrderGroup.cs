/*
 * View model for one weight-order group. It keeps a tab list that starts with a template tab, plus
 * the chosen account, fund strategy, fund ratio and buy and sell price strategies. Changing the
 * account, the strategy or the ratio recomputes CalAmount from the account's assets.
 * AddWeightOrderItems checks these choices and snapshots them, together with the template's
 * details, into a new order tab named by GetOrderName, then selects that tab. Dispose disposes
 * every tab, the template included.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using QuadeRia.Common;
using Cubic.Config;
using Cubic.GlobalInfo;
using Cubic.CommonDefinition;
using Cubic.CommonComponents;
using Cubic.Connection;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using System.ComponentModel.DataAnnotations;
using Cubic.Quotation;
using System.Diagnostics.CodeAnalysis;
using Cubic.Business;

namespace Cubic.WeightGroupOrderWindow
{
    /// <summary>
    /// 权重委托组
    /// </summary>
    public class WeightOrderGroup : NotifyObjectBase, IDisposable
    {
        /// <summary>
        /// Static, so every group shares one config object.
        /// </summary>
        public static WeightGroupOrderConfig config;

        /// <summary>
        /// 委托组的名称
        /// </summary>
        private string groupName;
        /// <summary>
        /// Strategy tuple: a code character, a display name and a description; GetCalAmount and
        /// AddWeightOrderItems branch on the code.
        /// </summary>
        private Tuple<char, string, string> selectedStrategy;
        private int buyWithUnit;
        private int sellWithUnit;
        AccountInfo myAccount;
        private double calAmount;
        /// <summary>
        /// 该委托组的Tab集合
        /// </summary>
        public ObservableCollection<IControlTemplateItem> WeightOrderItems { get; set; }

        /// <summary>
        /// 该委托组的模板集合
        /// </summary>
        public readonly WeightOrderTemplateItem WeightOrderTemplateItem = new WeightOrderTemplateItem("模板");

        /// <summary>
        /// The template tab is put first in WeightOrderItems and selected at the start.
        /// </summary>
        public WeightOrderGroup(string groupName)
        {
            GroupName = groupName;
            WeightOrderItems = new ObservableCollection<IControlTemplateItem>();
            WeightOrderItems.Add(WeightOrderTemplateItem);
            SelectedItem = WeightOrderTemplateItem;

            // Codes '0' and '4' take total assets scaled by the ratio, '1' takes usable funds
            // scaled by the ratio, and '2' and '3' take total assets with no ratio.
            StrategyDataSource = new ObservableCollection<Tuple<char, string, string>>();
            StrategyDataSource.Add(new Tuple<char, string, string>('0', "总资产",""));
            StrategyDataSource.Add(new Tuple<char, string, string>('1', "可用资金",""));
            StrategyDataSource.Add(new Tuple<char, string, string>('2', "模板股卖出", @"模板中的代码持仓全部或按比例卖出"));
            StrategyDataSource.Add(new Tuple<char, string, string>('3', "持仓股卖出", @"账户下所有持仓全部或按比例卖出"));
            StrategyDataSource.Add(new Tuple<char, string, string>('4', "总资产(仅卖出)", @"按资产权重配比，仅卖出委托多余部分，不买入"));

            // The price strategy list needs at least one entry, because its first entry is
            // selected below.
            OrderStrategyDataSource = GlobalConst.GetGlobalConstDataList("PriceStrategy");
            SellWithUnit = 0;
            AmountRate = 100;
            BuyWithUnit=0;
            SellWithUnit = 0;

            // Setting the strategy resets AmountRate to 100 and recomputes CalAmount, which stays
            // 0 here because no account has been chosen yet.
            SelectedStrategy = StrategyDataSource[0];
            SelectedSellStrategy = OrderStrategyDataSource[0];
            SelectedBuyStrategy = OrderStrategyDataSource[0];
            // Each new group reloads the static config, replacing what any earlier group loaded.
            ConfigTool.GetNodeInUserConfig<WeightGroupOrderConfig>(out config);
        }

        public string GroupName
        {
            get
            {
                return groupName;
            }
            set
            {
                groupName = value;
                OnPropertyChanged("GroupName");
            }
        }
        /// <summary>
        /// 选中的资金策略字段
        /// </summary>
        public Tuple<char, string, string> SelectedStrategy
        {
            get { return selectedStrategy; }
            // There is no equality check, so assigning the same tuple again still resets the ratio
            // to 100.
            set
            {
                selectedStrategy = value;
                OnPropertyChanged("SelectedStrategy");

                OnSelectedStrategyChanged();
            }
        }

        private void OnSelectedStrategyChanged()
        {
            // A new strategy restarts at 100 percent. If the ratio was already 100, its setter
            // does nothing, so the recompute is called explicitly.
            AmountRate = 100;

            GetCalAmount();
        }

        /// <summary>
        /// 买委托ETF
        /// </summary>
        public int BuyWithUnit
        {
            get
            {
                return buyWithUnit;
            }
            set
            {
                if (buyWithUnit != value)
                {
                    buyWithUnit = value;
                    OnPropertyChanged("BuyWithUnit");
                    OnBuyWithUnitChanged();
                }
            }
        }

        private void OnBuyWithUnitChanged()
        {
        }

        /// <summary>
        /// 卖委托ETF
        /// </summary>
        public int SellWithUnit
        {
            get
            {
                return sellWithUnit;
            }
            set
            {
                if (sellWithUnit != value)
                {
                    sellWithUnit = value;
                    OnPropertyChanged("SellWithUnit");
                    OnSellWithUnitChanged();
                }
            }
        }

        private void OnSellWithUnitChanged()
        {
        }

        /// <summary>
        /// 选中的账号
        /// </summary>
        public AccountInfo MyAccount
        {
            get
            {
                return myAccount;
            }
            set
            {
                // A different account recomputes CalAmount from that account's assets.
                if (myAccount != value)
                {
                    myAccount = value;
                    OnPropertyChanged("MyAccount");
                    OnAccountChanged();
                }
            }
        }
        private void OnAccountChanged()
        {
            GetCalAmount();
        }

        public double CalAmount
        {
            get { return calAmount; }
            set
            {
                if (calAmount != value)
                {
                    calAmount = value;
                    OnPropertyChanged("CalAmount");
                }
            }
        }
        /// <summary>
        /// 获取计算的金额
        /// </summary>
        public void GetCalAmount()
        {
            // Example: with TotalAssets 200000, UsableAmt 80000 and AmountRate 50, strategy '0' or
            // '4' gives 100000, '1' gives 40000, and '2' or '3' gives 200000.
            if (MyAccount != null && SelectedStrategy!=null)
            {
                double calAmt = 0;
                // The asset fields are read through SAccountInfo, so the chosen account has to be
                // of that type.
                SAccountInfo acc = MyAccount as SAccountInfo;
                if (SelectedStrategy.Item1 != '1')
                {
                    calAmt = acc.TotalAssets;
                }
                else
                {
                    calAmt = acc.UsableAmt;
                }
                if (SelectedStrategy.Item1 == '2' || SelectedStrategy.Item1 == '3')
                {
                    CalAmount = calAmt;
                }
                else
                {
                    CalAmount = calAmt * AmountRate / 100;
                }
            }
            else
            {
                // Without both an account and a strategy, the amount is 0.
                CalAmount = 0;
            }
        }

        /// <summary>
        /// The ratio is a percentage of the base amount, where 100 means the whole amount; only a
        /// real change recomputes CalAmount.
        /// </summary>
        private double amountRate;
        /// <summary>
        /// 资金比率
        /// </summary>
        public double AmountRate
        {
            get { return amountRate; }
            set
            {
                if (amountRate != value)
                {
                    amountRate = value;
                    OnPropertyChanged("AmountRate");
                    OnAmountRateChanged();
                }
            }
        }

        private void OnAmountRateChanged()
        {
            GetCalAmount();
        }

        /// <summary>
        /// 资金策略的数据源
        /// </summary>
        public ObservableCollection<Tuple<char, string,string>> StrategyDataSource { get; set; }

        /// <summary>
        /// 价格策略的数据源
        /// </summary>
        public List<GlobalConst> OrderStrategyDataSource { get; set; }
       

        private GlobalConst selectedBuyStrategy;
        /// <summary>
        /// 选中的委托买的价格策略
        /// </summary>
        public GlobalConst SelectedBuyStrategy
        {
            get { return selectedBuyStrategy; }
            set
            {
                if (selectedBuyStrategy != value)
                {
                    selectedBuyStrategy = value;
                    OnPropertyChanged("SelectedBuyStrategy");
                }
            }
        }
        private GlobalConst selectedSellStrategy;
        /// <summary>
        /// 选中的委托卖的价格策略
        /// </summary>
        public GlobalConst SelectedSellStrategy
        {
            get { return selectedSellStrategy; }
            set
            {
                if (selectedSellStrategy != value)
                {
                    selectedSellStrategy = value;
                    OnPropertyChanged("SelectedSellStrategy");
                }
            }
        }

        /// <summary>
        /// 取得委托名称
        /// </summary>
        /// <returns>自动生成的委托名称</returns>
        public string GetOrderName()
        {
            // Returns the lowest-numbered name 委托n that no tab uses yet, counting from 1. With
            // tabs 模板, 委托1 and 委托3, it returns 委托2.
            string itemName = "";
            int count = 1;
            while (true)
            {
                itemName = string.Format("委托{0}", count++);
                if (!this.WeightOrderItems.Any(x => x.ItemName == itemName))
                {
                    break;
                }
            }
            return itemName;
        }
        private IControlTemplateItem selectedItem;
        /// <summary>
        /// 选中的Tab
        /// </summary>
        public IControlTemplateItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    OnPropertyChanged("SelectedItem");
                    OnSelectedItemChanged();
                }
            }
        }

        private void OnSelectedItemChanged()
        {
        }

        /// <summary>
        /// 添加权重委托到Tab
        /// </summary>
        public void AddWeightOrderItems()
        {
            try
            {
                // Each failed check throws into the catch below, so nothing is added and the
                // caller never sees an exception.
                if (MyAccount == null)
                {
                    throw new Exception("无帐号信息");
                }
                if (SelectedStrategy == null)
                {
                    throw new Exception("无策略信息");
                }
                // Strategy '3' sells existing holdings, so it may go ahead with an empty template;
                // every other strategy needs at least one template detail.
                if (SelectedStrategy.Item1 != '3')
                {
                    if (WeightOrderTemplateItem.OrderTemplateDetails == null || WeightOrderTemplateItem.OrderTemplateDetails.Count == 0)
                    {
                        throw new Exception("无委托明细");
                    }
                }
                string name = GetOrderName();
                Tuple<char, string,string> tempStrategy = new Tuple<char, string, string>(SelectedStrategy.Item1, SelectedStrategy.Item2, SelectedStrategy.Item3);
                WeightOrderItem item = null;
                if (SelectedStrategy.Item1 == '3')
                {
                    // The price strategies' InteriorIds are read here; a null selection raises an
                    // exception that the catch reports.
                    item = new WeightOrderItem(name, MyAccount, tempStrategy, AmountRate, CalAmount, SelectedBuyStrategy.InteriorId, SelectedSellStrategy.InteriorId, BuyWithUnit, SellWithUnit);
                }
                else
                {
                    // ToList gives the order its own list of the current template details. Later
                    // additions or removals in the template do not change that list, but the
                    // detail objects themselves are shared.
                    item = new WeightOrderItem(name, MyAccount, tempStrategy, AmountRate, CalAmount, SelectedBuyStrategy.InteriorId, SelectedSellStrategy.InteriorId, BuyWithUnit, SellWithUnit, WeightOrderTemplateItem.OrderTemplateDetails.ToList());
                }
                // The new tab is appended after the existing ones and becomes the selected tab.
                WeightOrderItems.Add(item);
                SelectedItem = item;
            }
            catch (Exception exp)
            {
                // The full exception text goes to the log, and its message is shown to the user in
                // an error box.
                LogHelper.LogErrMsg(exp.ToString());
                MessageBox.Show(string.Format("无法添加委托:{0}", exp.Message.ToString()), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #region IDisposable 成员

        /// <summary>
        /// 析构
        /// </summary>
        public void Dispose()
        {
            // The template tab is one of WeightOrderItems, so it is disposed here as well.
            foreach (var item in WeightOrderItems)
            {
                item.Dispose();
            }
        }

        #endregion
    }
}
