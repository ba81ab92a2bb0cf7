/*
 * A panel of order actions for one PairOrderProcess: withdraw, fill, automatic fill and stop, plus
 * opening the automatic fill settings dialog. The constructor reads the withdraw timeout from the
 * global parameter config into WithdrawTimeout. The AutoFill command passes that value on to
 * PairOrderProcess.AutoFill. Each command getter builds a new ControlCommand whose action calls
 * into the current PairOrderProcess and does nothing while it is null.
 */
using QuadeRia.Common.Helpers;
using Cubic.Config.Parameter;
using Cubic.Wizard;
using PairsTradingWindow.Control;
using PairsTradingWindow.Entity;
using PairsTradingWindow.Trade;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PairsTradingWindow.Component
{
    /// <summary>
    /// OrderDetailPanel.xaml 的交互逻辑
    /// </summary>
    public class OrderDetailPanel : WindowBase
    {
        /// <summary>
        /// PairOrderProcess is the order flow that every order command acts on. It starts null, and
        /// in that state the withdraw, fill, auto-fill and stop commands have no effect.
        /// </summary>
        public static readonly DependencyProperty PairOrderProcessProperty = DependencyProperty.Register("PairOrderProcess", typeof(PairOrderProcess), typeof(OrderDetailPanel), new FrameworkPropertyMetadata(
            null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public PairOrderProcess PairOrderProcess
        {
            get { return (PairOrderProcess)GetValue(PairOrderProcessProperty); }
            set { SetValue(PairOrderProcessProperty, value); }
        }

        public event PropertyChangedHandler PairOrderProcessChanged;

        /// <summary>
        /// WithdrawTimeout defaults to 0 but is overwritten in the constructor with the configured
        /// value.
        /// </summary>
        public static readonly DependencyProperty WithdrawTimeoutProperty = DependencyProperty.Register("WithdrawTimeout", typeof(int), typeof(OrderDetailPanel), new FrameworkPropertyMetadata(
            0, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public int WithdrawTimeout
        {
            get { return (int)GetValue(WithdrawTimeoutProperty); }
            set { SetValue(WithdrawTimeoutProperty, value); }
        }


        public OrderDetailPanel()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("Component\\OrderDetailPanel.xaml", UriKind.Relative));
            WithdrawSetting config;
            // The timeout is read once at construction. A later change to the configured value
            // does not reach this panel unless WithdrawTimeout is set again.
            Cubic.Config.ConfigTool.GetNodeInGloabalParaConfig(out config);
            this.WithdrawTimeout = config.WithdrawTimeout;
        }

        public IControlCommand WithdrawOrder
        {
            get
            {
                string cs = "WithdrawOrder";
                return new ControlCommand(cc =>
                {
                    // The null check runs when the command executes, so it uses whichever
                    // PairOrderProcess is bound at that moment.
                    if (PairOrderProcess != null)
                    {
                        PairOrderProcess.WithdrawOrder();
                    }
                }, null, false, cs);
            }
        }

        public IControlCommand FillOrder
        {
            get
            {
                string cs = "FillOrder";
                return new ControlCommand(cc =>
                {
                    if (PairOrderProcess != null)
                    {
                        PairOrderProcess.FillOrder();
                    }
                }, null, false, cs);
            }
        }

        public IControlCommand AutoFill
        {
            get
            {
                string cs = "AutoFill";
                return new ControlCommand(cc =>
                {
                    if (PairOrderProcess != null)
                    {
                        // WithdrawTimeout is two-way bindable, so the value passed is the current
                        // one, which may have changed since construction.
                        PairOrderProcess.AutoFill(WithdrawTimeout);
                    }
                }, null, false, cs);
            }
        }

        public IControlCommand StopAutoFill
        {
            get
            {
                string cs = "StopAutoFill";
                return new ControlCommand(cc =>
                {
                    if (PairOrderProcess != null)
                    {
                        PairOrderProcess.StopAutoFill();
                    }
                }, null, false, cs);
            }
        }
        public IControlCommand AutoFillSetting
        {
            get
            {
                string cs = "AutoFillSetting";
                return new ControlCommand(cc =>
                {
                    // Opening the settings dialog does not depend on PairOrderProcess, so this
                    // command works even when no order flow is bound.
                    new PairsTradingWindow.Control.AutoFillSetting().ShowDialog(this, null);
                }, null, false, cs);
            }
        }
    }
}
