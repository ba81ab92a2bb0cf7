/*
 * Provides a WPF toolbar with three quick-quantity buttons whose meaning depends on the active
 * AmountSetting. In ratio mode (Type 0) a button turns a ratio of an account total into an order
 * quantity, and in any other mode it adds a fixed step. AmountType selects one setting from
 * GlobalContext.UserContext.CommonAmountSetting, and AmountSettingRefresh subscribes to that
 * setting's ValueChanged. RefreshInfo then rebuilds AmountItem1 to AmountItem3 and MaxValue
 * whenever the setting or its values change. AmountClick receives the pressed AmountItem and
 * writes Amount, using WhoClick and IsMyClick to accumulate repeated presses; the subscription is
 * removed on a type switch and in OnDispose.
 */
using System;
using System.Windows;
using System.Windows.Input;

using Cubic.Trade;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using QuadeRia.Controls;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.CommonComponents;
using QuadeRia.Common.Commands;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// 金额快捷按钮条（按照约定比例或金额确定数量）
    /// </summary>
    public class AmountSelectToolBarPlus : WindowBase
    {
        #region 依赖属性
        /// <summary>
        /// Defaults to AmountType.Stock, which the constructor uses to pick the initial setting;
        /// AmountSettingRefresh maps only Stock, Credit, Future and Option.
        /// </summary>
        public static readonly DependencyProperty AmountTypeProperty = DependencyProperty.Register(
            "AmountType",
            typeof(AmountType),
            typeof(AmountSelectToolBarPlus),
            new FrameworkPropertyMetadata(AmountType.Stock, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 当前设置的金额类型
        /// </summary>
        public AmountType AmountType
        {
            get { return (AmountType)GetValue(AmountTypeProperty); }
            set { SetValue(AmountTypeProperty, value); }
        }
        /// <summary>
        /// Subscribed in the constructor so that AmountSettingRefresh re-runs when the type
        /// changes.
        /// </summary>
        public event PropertyChangedHandler AmountTypeChanged;

        public static readonly DependencyProperty AmountProperty = DependencyProperty.Register(
            "Amount", 
            typeof(long), 
            typeof(AmountSelectToolBarPlus), 
            new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 数量
        /// </summary>
        public long Amount
        {
            get { return (long)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }
        /// <summary>
        /// Handled by AmountSelectToolBarPlus_AmountChanged, which forgets the accumulating button
        /// when Amount changes from outside.
        /// </summary>
        public event PropertyChangedHandler AmountChanged;        

        public static readonly DependencyProperty AmountButtonVisibilityProperty = DependencyProperty.Register(
            "AmountButtonVisibility",
            typeof(Visibility),
            typeof(AmountSelectToolBarPlus),
            new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 金额按钮可见性
        /// </summary>
        public Visibility AmountButtonVisibility
        {
            get { return (Visibility)GetValue(AmountButtonVisibilityProperty); }
            set { SetValue(AmountButtonVisibilityProperty, value); }
        }
        public event PropertyChangedHandler AmountButtonVisibilityChanged;

        public static readonly DependencyProperty SettingButtonVisibilityProperty = DependencyProperty.Register(
            "SettingButtonVisibility",
            typeof(Visibility),
            typeof(AmountSelectToolBarPlus),
            new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 设置按钮可见性
        /// </summary>
        public Visibility SettingButtonVisibility
        {
            get { return (Visibility)GetValue(SettingButtonVisibilityProperty); }
            set { SetValue(SettingButtonVisibilityProperty, value); }
        }
        public event PropertyChangedHandler SettingButtonVisibilityChanged;

        public static readonly DependencyProperty GetTotalQtyFuncProperty = DependencyProperty.Register(
            "GetTotalQtyFunc",
            typeof(Func<Tuple<bool, long, long, long, bool>>),
            typeof(AmountSelectToolBarPlus),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 获取账户委托总可用量
        /// </summary>
        /// <returns>
        /// item1=是否可以获取;
        /// item2=总可买,或总可平量;
        /// item3=总可插量(正值);
        /// item4=总可插量(负值);
        /// item5=是否卖量(True)或买量(False)
        /// </returns>
        public Func<Tuple<bool, long, long, long, bool>> GetTotalQtyFunc
        {
            // Supplied by the host to report account totals at click time and used only in ratio
            // mode. AmountClick passes Item3 as the buy quantity and Item4 as the sell quantity to
            // OrderQtyHelper; a null tuple or a false Item1 leaves every quantity at 0.
            get { return (Func<Tuple<bool, long, long, long, bool>>)GetValue(GetTotalQtyFuncProperty); }
            set { SetValue(GetTotalQtyFuncProperty, value); }
        }
        public event PropertyChangedHandler GetTotalQtyFuncChanged;
        #endregion #region 依赖属性

        #region 属性
        private AmountItem amountItem1;
        /// <summary>
        /// 按钮1设置的金额
        /// </summary>
        public AmountItem AmountItem1
        {
            // RefreshInfo creates a new AmountItem on every refresh, and OnPropertyChanged tells
            // bindings about the replacement.
            get { return amountItem1; }
            private set
            {
                amountItem1 = value;
                OnPropertyChanged("AmountItem1");
            }
        }
        private AmountItem amountItem2;
        /// <summary>
        /// 按钮2设置的金额
        /// </summary>
        public AmountItem AmountItem2
        {
            get { return amountItem2; }
            private set
            {
                amountItem2 = value;
                OnPropertyChanged("AmountItem2");
            }
        }
        private AmountItem amountItem3;
        /// <summary>
        /// 按钮3设置的金额
        /// </summary>
        public AmountItem AmountItem3
        {
            get { return amountItem3; }
            private set
            {
                amountItem3 = value;
                OnPropertyChanged("AmountItem3");
            }
        }
        private long maxValue;
        /// <summary>
        /// 最大值
        /// </summary>
        public long MaxValue
        {
            // Set only by RefreshInfo from Setting.MaxAmount; while it is 0, value-mode presses
            // with positive steps never add anything because the sum must stay strictly below it.
            get { return maxValue; }
            private set
            {
                maxValue = value;
                OnPropertyChanged("MaxValue");
            }
        }
        /// <summary>
        /// 当前使用的金额设置
        /// </summary>
        private AmountSetting Setting;
        #endregion 属性

        #region 构造函数和公共方法

        public AmountSelectToolBarPlus()
        {
            // In the designer or off the UI thread, the control returns before reading global
            // settings or loading its XAML.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            AmountTypeChanged += new PropertyChangedHandler(AmountSelectToolBarPlus_AmountTypeChanged);
            // Runs the refresh once for the initial AmountType (Stock by default), so Setting,
            // MaxValue and the three items exist before the XAML is loaded; in value mode, Amount
            // starts at the setting's default.
            AmountSelectToolBarPlus_AmountTypeChanged();
            if (Setting.Type == 1)//值类型
            {
                Amount = Setting.DefaultAmount;
            }
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("AmountSelectToolBarPlus.xaml", UriKind.Relative));
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            // Subscribed last, so the initial default Amount above does not go through the
            // handler.
            AmountChanged += new PropertyChangedHandler(AmountSelectToolBarPlus_AmountChanged);       
        }
        protected override void OnFirstActived()
        {
            base.OnFirstActived();            
        }

        /// <summary>
        /// Detaches from the shared setting's ValueChanged so the setting no longer holds a
        /// reference to this control; removing a newly created delegate works because delegates
        /// compare equal by target and method.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            if (Setting != null)
            {
                Setting.ValueChanged -= new EventHandler(Setting_ValueChanged);
            }
        }

        /// <summary>
        /// 金额变化处理
        /// </summary>
        void AmountSelectToolBarPlus_AmountChanged()
        {
            // Presses set IsMyClick around their own assignment, and any other Amount change
            // forgets the accumulating button, so the next press starts from zero.
            if (!IsMyClick)
            {
                WhoClick = null;
            }
        }        

        /// <summary>
        /// 金额类型变化处理
        /// </summary>
        void AmountSelectToolBarPlus_AmountTypeChanged()
        {            
            AmountSettingRefresh();            
        }

        #endregion 构造函数和公共方法

        #region 其他方法
        /// <summary>
        /// Maps AmountType to a setting from the user context; types not listed in the switch leave
        /// settingWantTo null.
        /// </summary>
        private void AmountSettingRefresh()
        {
            AmountSetting settingWantTo = null;
            switch (AmountType)
            {
                case AmountType.Stock:
                    settingWantTo = GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting;
                    break;
                case AmountType.Credit:
                    settingWantTo = GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting;
                    break;
                case AmountType.Future:
                    settingWantTo = GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting;
                    break;
                case AmountType.Option:
                    settingWantTo = GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting;
                    break;
            }
            // Work happens only when the selected setting differs from the current one, so
            // re-selecting the same setting keeps the current subscription, items and WhoClick.
            if (settingWantTo != this.Setting)
            {
                if (this.Setting != null)
                {
                    // The old setting is unsubscribed before the switch so that its later changes
                    // stop refreshing this toolbar.
                    Setting.ValueChanged -= new EventHandler(Setting_ValueChanged);
                }
                Setting = settingWantTo;
                Setting.ValueChanged += new EventHandler(Setting_ValueChanged);
                RefreshInfo();
            }
        }

        void Setting_ValueChanged(object sender, EventArgs e)
        {
            // Any value change in the active setting rebuilds the button items and the cap.
            RefreshInfo();
        }

        /// <summary>
        /// 设置信息刷新
        /// </summary>
        private void RefreshInfo()
        {
            if (Setting != null)
            {
                MaxValue = Setting.MaxAmount;

                // Type 0 builds the items from Ratio1 to Ratio3, and any other type builds them
                // from Amount1 to Amount3; AmountClick branches on the same Type test.
                if (Setting.Type == 0)//比例类型
                {
                    AmountItem1 = new AmountItem(Setting.Type, Setting.Ratio1);
                    AmountItem2 = new AmountItem(Setting.Type, Setting.Ratio2);
                    AmountItem3 = new AmountItem(Setting.Type, Setting.Ratio3);
                }
                else//值类型
                {
                    AmountItem1 = new AmountItem(Setting.Type, Setting.Amount1);
                    AmountItem2 = new AmountItem(Setting.Type, Setting.Amount2);
                    AmountItem3 = new AmountItem(Setting.Type, Setting.Amount3);
                }
            }
            // WhoClick is cleared after every refresh, so the next value-mode press starts from
            // zero instead of adding to an amount built with old steps.
            WhoClick = null;
        }
        #endregion 其他方法

        #region ControlCommand
        public ICommand AmountClick 
        {
            get
            {
                // Each read returns a new command whose parameter is the AmountItem of the pressed
                // button; a null item or a missing Setting makes the press do nothing.
                return new DelegateCommand<AmountItem>(
                    item =>
                    {                        
                        if (item != null && Setting != null)
                        {                            
                            if (Setting.Type == 0)//比例类型
                            {
                                // These defaults apply when no totals are available: all
                                // quantities are zero and the sell branch is taken.
                                long maxCoverableVol = 0;
                                long totalAvailableBuyQty = 0;
                                long totalAvailableSellQty = 0;
                                bool isSellQty = true;

                                // Totals are fetched only for a nonzero item value, and the item
                                // converts the reported total Item2 through its Calculate method.
                                if (GetTotalQtyFunc != null && item.Value != 0)
                                {
                                    var tuple = GetTotalQtyFunc.Invoke();
                                    if (tuple != null && tuple.Item1)
                                    {
                                        maxCoverableVol = item.Calculate(tuple.Item2);
                                        totalAvailableBuyQty = tuple.Item3;
                                        totalAvailableSellQty = tuple.Item4;
                                        isSellQty = tuple.Item5;
                                    }
                                }
                                // IsMyClick wraps the assignment so the change handler keeps
                                // WhoClick.
                                IsMyClick = true;                                

                                // Item5 selects the adjustment: AdjustSellOrderQty receives both
                                // the sell and buy totals, while AdjustSellQtyByMinBuyQty uses
                                // only the buy total.
                                if (isSellQty)
                                {
                                    Amount = OrderQtyHelper.AdjustSellOrderQty(maxCoverableVol, totalAvailableSellQty, totalAvailableBuyQty);
                                }
                                else
                                {
                                    Amount = OrderQtyHelper.AdjustSellQtyByMinBuyQty(maxCoverableVol, totalAvailableBuyQty);
                                }
                                IsMyClick = false;
                            }
                            else//值类型
                            {
                                long amount = Amount;
                                // Value mode accumulates the same way: a different item restarts
                                // from 0, and the same item keeps adding.
                                if (WhoClick != item)//不是这个按钮点击的，金额从0开始
                                {
                                    amount = 0;
                                    WhoClick = item;
                                }
                                // The cap is strict. With MaxValue 1000 and a step of 400, presses
                                // give 400 and 800, then stay at 800 because 1200 is not below
                                // 1000.
                                if (amount + item.Value < MaxValue)
                                {
                                    amount += item.Value;
                                }
                                IsMyClick = true;
                                Amount = amount;
                                IsMyClick = false;
                            }                            
                        }
                    }
                    );
            }
        }
        /// <summary>
        /// 显示设置窗体
        /// </summary>
        public IControlCommand ShowSettingWindow
        {
            get
            {
                return new ControlCommand(
                  cc =>
                  {
                      // Opens the modal settings window for the current AmountType with this
                      // control as owner. On a true result in value mode, Amount is reset to the
                      // setting's default without IsMyClick, so WhoClick is cleared; item and cap
                      // updates arrive through Setting_ValueChanged if the setting raises it.
                      bool? result = new AmountSettingPlusWindow(AmountType).ShowDialog(this);
                      if (result == true && Setting != null && Setting.Type == 1)
                      {
                          Amount = Setting.DefaultAmount;
                      }
                  }, null, false, ""
                  );
            }
        }
        #endregion

        #region 按钮点击标志
        /// <summary>
        /// The AmountItem whose presses are accumulating, or null when there is none; AmountClick
        /// compares it with the pressed item.
        /// </summary>
        private AmountItem WhoClick;
        /// <summary>
        /// True only while a press writes Amount.
        /// </summary>
        private bool IsMyClick;
        #endregion
    }
}
