/*
 * Provides a WPF toolbar with three quick-amount buttons and a settings button, whose dependency
 * properties a hosting view can bind two-way. Choosing AmountType takes one of the per-instrument
 * AmountSetting objects from GlobalContext.UserContext.CommonAmountSetting and seeds Amount and
 * MaxValue from it. Each button command adds its configured step to Amount. Repeated presses of
 * the same button keep adding, while pressing another button or changing Amount from outside
 * restarts from zero. WhoClick and IsMyClick carry that state between the commands and the
 * AmountChanged handler, and the settings command edits the shared AmountSetting in a modal
 * window.
 */
using System;
using System.Windows;

using Cubic.Wizard;
using Cubic.Business;
using Cubic.GlobalInfo;
using QuadeRia.Controls;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;


namespace Cubic.CommonComponents
{
    /// <summary>
    /// 金额快捷按钮条
    /// </summary>
    public class AmountSelectToolBar : WindowBase
    {

        #region DependencyProperty#最大值#金额#金额类型#金额设置#金额按钮可见性#设置按钮可见性
        /// <summary>
        /// 最大值的DependencyProperty的基础实现
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(long), typeof(AmountSelectToolBar), new FrameworkPropertyMetadata(long.MaxValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 最大值
        /// </summary>
        public long MaxValue
        {
            // Defaults to long.MaxValue, so there is effectively no cap until AmountType matches a
            // handled value and MaxValue is copied from AmountSetting.MaxAmount.
            get { return (long)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// 金额的DependencyProperty的基础实现
        /// </summary>
        public static readonly DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(long), typeof(AmountSelectToolBar), new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 金额
        /// </summary>
        public long Amount
        {
            // Holds the quantity the buttons build up; it starts at 0 and is overwritten with
            // DefaultAmount whenever AmountType selects a setting.
            get { return (long)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }

        /// <summary>
        /// Handled by AmountSelectToolBar_AmountChanged, which uses it to detect Amount changes
        /// that did not come from a button.
        /// </summary>
        public event PropertyChangedHandler AmountChanged;

        /// <summary>
        /// 金额类型的DependencyProperty的基础实现
        /// </summary>
        public static readonly DependencyProperty AmountTypeProperty = DependencyProperty.Register("AmountType", typeof(int), typeof(AmountSelectToolBar), new FrameworkPropertyMetadata(-1,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 金额类型
        /// </summary>
        public int AmountType
        {
            // The values 0 to 5 each map to one per-instrument setting in
            // AmountSelectToolBar_AmountTypeChanged; the default -1 and any other value leave
            // AmountSetting, Amount and MaxValue unchanged.
            get { return (int)GetValue(AmountTypeProperty); }
            set { SetValue(AmountTypeProperty, value); }
        }
        /// <summary>
        /// Subscribed in the constructor so that a later change of AmountType re-seeds the setting,
        /// the amount and the cap.
        /// </summary>
        public event PropertyChangedHandler AmountTypeChanged;

        /// <summary>
        /// 金额设置的DependencyProperty的基础实现
        /// </summary>
        public static readonly DependencyProperty AmountSettingProperty = DependencyProperty.Register("AmountSetting", typeof(AmountSetting), typeof(AmountSelectToolBar), new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 金额设置
        /// </summary>
        public AmountSetting AmountSetting
        {
            // Stays null until AmountType matches a handled value; the button commands and
            // ShowResetWindow read it directly, so they need a matched type first.
            get { return (AmountSetting)GetValue(AmountSettingProperty); }
            set { SetValue(AmountSettingProperty, value); }
        }


        /// <summary>
        /// 金额按钮可见性的DependencyProperty的基础实现
        /// </summary>
        public static readonly DependencyProperty AmountButtonVisibilityProperty = DependencyProperty.Register("AmountButtonVisibility", typeof(Visibility), typeof(AmountSelectToolBar), new FrameworkPropertyMetadata(Visibility.Visible,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 金额按钮可见性
        /// </summary>
        public Visibility AmountButtonVisibility
        {
            get { return (Visibility)GetValue(AmountButtonVisibilityProperty); }
            set { SetValue(AmountButtonVisibilityProperty, value); }
        }
        public event PropertyChangedHandler AmountButtonVisibilityChanged;
        /// <summary>
        /// 设置按钮可见性的DependencyProperty的基础实现
        /// </summary>
        public static readonly DependencyProperty SettingButtonVisibilityProperty = DependencyProperty.Register("SettingButtonVisibility", typeof(Visibility), typeof(AmountSelectToolBar), new FrameworkPropertyMetadata(Visibility.Visible,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 设置按钮可见性
        /// </summary>
        public Visibility SettingButtonVisibility
        {
            get { return (Visibility)GetValue(SettingButtonVisibilityProperty); }
            set { SetValue(SettingButtonVisibilityProperty, value); }
        }
        public event PropertyChangedHandler SettingButtonVisibilityChanged;

        #endregion

        #region 构造函数
        /// <summary>
        /// 金额快捷按钮条控制项
        /// </summary>
        public AmountSelectToolBar()
        {
            // Loads the XAML before anything else so the visual tree exists even when the
            // constructor returns early below.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("AmountSelectToolBar.xaml", UriKind.Relative));
            // In the designer or off the UI thread, no handlers are attached and no global
            // settings are read, so the control is only a visual shell there.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            AmountTypeChanged += new PropertyChangedHandler(AmountSelectToolBar_AmountTypeChanged);
            // Runs the type handler once by hand so the AmountType value present at construction
            // is applied; with the default -1 no branch matches and nothing is set.
            AmountSelectToolBar_AmountTypeChanged();
            // Subscribed after the initial seeding, so the Amount assigned above does not pass
            // through the change handler.
            AmountChanged += new PropertyChangedHandler(AmountSelectToolBar_AmountChanged);

        }

        /// <summary>
        /// 金额变化处理
        /// </summary>
        private void AmountSelectToolBar_AmountChanged()
        {
            // Button commands set IsMyClick around their own assignment. Any other change of
            // Amount, such as a binding or the reset window, clears WhoClick so the next button
            // press counts from zero.
            if (!IsMyClick)
            {
                WhoClick = 0;
            }
        }

        /// <summary>
        /// 金额类型变化处理
        /// </summary>
        private void AmountSelectToolBar_AmountTypeChanged()
        {
            //设置期货
            if (AmountType == 1)
            {
                // The setting is taken by reference from the user context, so edits made through
                // ShowResetWindow change that shared object; Amount and MaxValue are then reset
                // from it, and the same three steps repeat for each type.
                AmountSetting = GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting;
                Amount = AmountSetting.DefaultAmount;
                MaxValue = AmountSetting.MaxAmount;
            }
            else if (this.AmountType == 2)//设置一篮子
            {
                AmountSetting = GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting;
                Amount = AmountSetting.DefaultAmount;
                MaxValue = AmountSetting.MaxAmount;
            }
            else if (this.AmountType == 3)//设置期权
            {
                AmountSetting = GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting;
                Amount = AmountSetting.DefaultAmount;
                MaxValue = AmountSetting.MaxAmount;
            }
            else if (this.AmountType == 4)//设置信用
            {
                AmountSetting = GlobalContext.UserContext.CommonAmountSetting.CreditAmountSetting;
                Amount = AmountSetting.DefaultAmount;
                MaxValue = AmountSetting.MaxAmount;
            }
            else if (this.AmountType == 5)//设置ETFAR
            {
                AmountSetting = GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting;
                Amount = AmountSetting.DefaultAmount;
                MaxValue = AmountSetting.MaxAmount;
            }
            else if (this.AmountType == 0)//设置证券
            {
                AmountSetting = GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting;
                Amount = AmountSetting.DefaultAmount;
                MaxValue = AmountSetting.MaxAmount;
            }
        }
        #endregion

        #region ControlCommand
        #region 按钮命令成员
        #region 按钮1
        /// <summary>
        /// 按钮1
        /// </summary>
        public IControlCommand Button1
        {
            // Each read returns a new ControlCommand wrapping the same handler; Button2 and
            // Button3 repeat this logic with Amount2, Amount3 and click ids 2 and 3.
            get
            {
                var controlCommandName = "Button1";

                return new ControlCommand(
                  cc =>
                    {
                        #region 按下按钮处理
                        long amount = Amount;
                        // A press on a different button than the previous one discards the current
                        // Amount and starts from 0, while repeated presses on button 1 keep
                        // adding.
                        if (WhoClick != 1)
                        {
                            amount = 0;
                            WhoClick = 1;
                        }
                        // The step is only added while the sum stays strictly below MaxValue.
                        // Example: with MaxValue 1000 and Amount1 300, presses give 300, 600 and
                        // 900, then stay at 900 because 1200 is not below 1000; a sum of exactly
                        // 1000 is also refused.
                        if (amount + AmountSetting.Amount1 < MaxValue)
                        {
                            amount += AmountSetting.Amount1;
                        }
                        // IsMyClick is true only for this assignment, so the change handler knows
                        // the new Amount came from a button and keeps WhoClick.
                        IsMyClick = true;
                        Amount = amount;
                        IsMyClick = false;
                        #endregion
                    }, null, false, controlCommandName
                  );
            }
        }
        #endregion
        #region 按钮2
        /// <summary>
        /// 按钮2
        /// </summary>
        public IControlCommand Button2
        {
            get
            {
                var controlCommandName = "Button2";

                return new ControlCommand(
                  cc =>
                  {
                      #region 按下按钮处理
                      long amount = Amount;
                      if (WhoClick != 2)
                      {
                          amount = 0;
                          WhoClick = 2;
                      }
                      // This is the same strict cap as button 1. For example, a first press with
                      // Amount2 500 and MaxValue 500 sets Amount to 0, because 0 + 500 is not
                      // below 500.
                      if (amount + AmountSetting.Amount2 < MaxValue)
                      {
                          amount += AmountSetting.Amount2;
                      }
                      IsMyClick = true;
                      Amount = amount;
                      IsMyClick = false;
                      #endregion
                  }, null, false, controlCommandName
                  );
            }
        }
        #endregion
        #region 按钮3
        /// <summary>
        /// 按钮3
        /// </summary>
        public IControlCommand Button3
        {
            get
            {
                var controlCommandName = "Button3";

                return new ControlCommand(
                  cc =>
                  {
                      #region 按下按钮处理
                      long amount = Amount;
                      if (WhoClick != 3)
                      {
                          amount = 0;
                          WhoClick = 3;
                      }
                      if (amount + AmountSetting.Amount3 < MaxValue)
                      {
                          amount += AmountSetting.Amount3;
                      }
                      IsMyClick = true;
                      Amount = amount;
                      IsMyClick = false;
                      #endregion
                  }, null, false, controlCommandName
                  );
            }
        }
        #endregion
        /// <summary>
        /// 显示设置窗体
        /// </summary>
        public IControlCommand ShowResetWindow
        {
            get
            {
                return new ControlCommand(
                  cc =>
                  {
                      // Opens the editor prefilled with the three step sizes and the default
                      // amount; ShowDialog blocks until the window closes, with this control's
                      // Window as owner.
                      AmountResetWindow amountWindow = new AmountResetWindow();
                      amountWindow.InitAmount(AmountSetting.Amount1,AmountSetting.Amount2,AmountSetting.Amount3,AmountSetting.DefaultAmount);
                      amountWindow.ShowDialog(Window);
                      // On a save, the new values are written into the AmountSetting object
                      // itself, so every holder of that object sees them. Amount is then set to
                      // the new default without IsMyClick, which clears WhoClick if the change
                      // handler runs.
                      if (amountWindow.SaveSuccess)
                      {
                          AmountSetting.Amount3 = amountWindow.Amount3;
                          AmountSetting.Amount2 = amountWindow.Amount2;
                          AmountSetting.Amount1 = amountWindow.Amount1;
                          AmountSetting.DefaultAmount = amountWindow.DefaultAmount;
                          Amount = amountWindow.DefaultAmount;
                      }
                  },null,false,""
                  );

            }
        }



        #endregion
        #region 按钮点击标志
        /// <summary>
        /// Id of the button whose presses are accumulating, 1 to 3, or 0 when there is none;
        /// external Amount changes reset it to 0.
        /// </summary>
        private int WhoClick;
        /// <summary>
        /// True only during a button's own Amount assignment.
        /// </summary>
        private bool IsMyClick;
        #endregion

        #endregion
    }

}
