/*
 * Shows a two-section alert window and reports through IsSuccess whether the user confirmed it.
 * The sections are bound to the ESymbols and RSymbols collections. A caller creates the window,
 * fills the two collections and then shows it. On first activation, any section whose collection
 * is empty is collapsed through EVisibility or RVisibility. The OK command sets IsSuccess to true
 * before closing, while the cancel command only closes, so after the window shuts the caller can
 * read IsSuccess to learn which command ran.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using Cubic.Quotation;
using Cubic.GlobalInfo;
using Cubic.Account;

namespace Cubic.Business
{
    public class RiskMsgAlarmWindow : WindowBase
    {

        #region 依赖属性

        /// <summary>
        /// Visibility of the ESymbols section. It starts Visible, and the only change made to it in
        /// this class is to Collapsed, by OnFirstActived when ESymbols is empty.
        /// </summary>
        public Visibility EVisibility
        {
            get { return (Visibility)GetValue(EVisibilityProperty); }
            set { SetValue(EVisibilityProperty, value); }
        }
        public static readonly DependencyProperty EVisibilityProperty =
            DependencyProperty.Register("EVisibility", typeof(Visibility), typeof(RiskMsgAlarmWindow),

                new FrameworkPropertyMetadata(Visibility.Visible,

                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |

                    FrameworkPropertyMetadataOptions.Journal,

                    ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler EVisibilityChanged;
        /// <summary>
        /// Plays the same role as EVisibility, for the RSymbols section.
        /// </summary>
        public Visibility RVisibility
        {
            get { return (Visibility)GetValue(RVisibilityProperty); }
            set { SetValue(RVisibilityProperty, value); }
        }
        public static readonly DependencyProperty RVisibilityProperty =
            DependencyProperty.Register("RVisibility", typeof(Visibility), typeof(RiskMsgAlarmWindow),

                new FrameworkPropertyMetadata(Visibility.Visible,

                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |

                    FrameworkPropertyMetadataOptions.Journal,

                    ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler RVisibilityChanged;
        /// <summary>
        /// Symbols listed in the first section. The constructor gives it an empty collection, so
        /// callers can add to it directly before the window is first activated.
        /// </summary>
        public ObservableCollection<SymbolBase> ESymbols
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(ESymbolsProperty); }
            set { SetValue(ESymbolsProperty, value); }
        }
        public static readonly DependencyProperty ESymbolsProperty =
            DependencyProperty.Register("ESymbols", typeof(ObservableCollection<SymbolBase>), typeof(RiskMsgAlarmWindow),

                new FrameworkPropertyMetadata(null,

                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |

                    FrameworkPropertyMetadataOptions.Journal,

                    ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler ESymbolsChanged;
        public ObservableCollection<SymbolBase> RSymbols
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(RSymbolsProperty); }
            set { SetValue(RSymbolsProperty, value); }
        }
        public static readonly DependencyProperty RSymbolsProperty =
            DependencyProperty.Register("RSymbols", typeof(ObservableCollection<SymbolBase>), typeof(RiskMsgAlarmWindow),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler RSymbolsChanged;

        #endregion
        /// <summary>
        /// Stays false until the OK command runs with a host Window present. The cancel command
        /// never changes it, so a cancelled dialog reports false.
        /// </summary>
        public bool IsSuccess { get; private set; }

        #region 构造函数

        public RiskMsgAlarmWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("RiskMsgAlarmWindow.xaml", UriKind.Relative));

            // Each read of a Default*Command getter builds a new ControlCommand. Reading them once
            // here fixes the instances that the command properties hold from then on.
            this.OKButtonCommand = this.DefaultOKButtonCommand;

            this.CancelButtonCommand = this.DefaultCancelButtonCommand;

            this.IsSuccess = false;
            // Both collections exist before activation, so OnFirstActived can read Count on them.
            this.ESymbols = new ObservableCollection<SymbolBase>();
            this.RSymbols = new ObservableCollection<SymbolBase>();

        }

        /// <summary>
        /// The empty checks run once, at first activation, so symbols must be added before the
        /// window is shown. A section collapsed here is not made visible again if items arrive
        /// later.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            if (this.ESymbols.Count == 0)
                this.EVisibility = System.Windows.Visibility.Collapsed;
                
            if (this.RSymbols.Count == 0)
                this.RVisibility =System.Windows.Visibility.Collapsed;
        }
        #endregion
        #region 命令
        public IControlCommand OKButtonCommand
        {
            get { return (IControlCommand)GetValue(OKButtonCommandProperty); }
            set { SetValue(OKButtonCommandProperty, value); }
        }
        public static readonly DependencyProperty OKButtonCommandProperty =
            DependencyProperty.Register("OKButtonCommand", typeof(IControlCommand), typeof(RiskMsgAlarmWindow),
                new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// Builds a fresh command on every read. With no host Window the action does nothing, which
        /// leaves IsSuccess false and the window open.
        /// </summary>
        public IControlCommand DefaultOKButtonCommand
        {
            get
            {
                const string key = "DefaultOKButtonCommand";
                return new ControlCommand(cc =>
                {
                    if (this.Window != null)
                    {
                        this.IsSuccess = true;
                        this.Window.Close();
                        
                    }
                }, null, false, key);
            }
        }
        public IControlCommand CancelButtonCommand
        {
            get { return (IControlCommand)GetValue(CancelButtonCommandProperty); }
            set { SetValue(CancelButtonCommandProperty, value); }
        }
        public static readonly DependencyProperty CancelButtonCommandProperty =
            DependencyProperty.Register("CancelButtonCommand", typeof(IControlCommand), typeof(RiskMsgAlarmWindow),
                new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// Closes without touching IsSuccess, so it stays false after a cancel.
        /// </summary>
        public IControlCommand DefaultCancelButtonCommand
        {
            get
            {
                const string key = "DefaultCancelButtonCommand";
                return new ControlCommand(cc =>
                {
                    if (this.Window != null)
                        Window.Close();
                }, null, false, key);
            }
        }
        #endregion

    }
}
