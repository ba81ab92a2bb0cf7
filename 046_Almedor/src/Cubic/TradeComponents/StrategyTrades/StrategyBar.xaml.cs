/*
 * Shows one trade strategy as a bar whose State and four icons (trigger, price, quantity,
 * withdraw) follow the bound TradeStrategy. Assigning Strategy runs OnStrategyChanged, which
 * derives State from AllowTrade and StrategyState, subscribes to change events on the strategy and
 * its execution, and raises PropertyChanged for the computed icon properties so bindings re-read
 * them. Later notifications are handed to the bar's Dispatcher, where they refresh State or an
 * icon and flash that icon. User actions bubble routed events carrying Strategy and
 * StrategyActivity up to ancestors. These actions are a double click on the main info, a double
 * click on an icon, and the close and allow-trade commands.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using Cubic.Quotation;
using Cubic.Wizard;
using StrategyTrade;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Commands;
using Cubic.Business;

namespace Cubic.TradeComponents.StrategyTrades
{
	/// <summary>
	/// StrategyBar.xaml 的交互逻辑
	/// </summary>
	public partial class StrategyBar : Grid, INotifyPropertyChanged, IDisposable
	{
		#region INotifyPropertyChanged 成员

		/// <summary>
		/// Serves the CLR properties that are computed or not dependency properties (AllowTrade,
		/// OCFlagVisibility, the icon sources), whose bindings refresh only when this event names
		/// them.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Invokes the handlers only when some are attached; once Dispose sets the event to null,
		/// calls do nothing.
		/// </summary>
		void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region 属性

		#region Symbol
		/// <summary>
		/// Symbol属性
		/// </summary>
		public static readonly DependencyProperty SymbolProperty =
			DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(StrategyBar),
													new FrameworkPropertyMetadata(null,
																					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
																					FrameworkPropertyMetadataOptions.Journal,
																					new PropertyChangedCallback((d, e) =>
																					{
                                                                                        // The callback is static, so the owning bar is
                                                                                        // recovered from d; any other owner type is skipped
                                                                                        // by the as-cast.
                                                                                        StrategyBar s = d as StrategyBar;
                                                                                        if (s != null)
                                                                                        {
                                                                                            SymbolBase sb = e.NewValue as SymbolBase;
                                                                                            if (sb != null)
                                                                                            {
                                                                                                // Only Future and Option symbols make the flag
                                                                                                // Visible; nothing here sets it back to Collapsed,
                                                                                                // so a later symbol of another type, or null, leaves
                                                                                                // it as it was.
                                                                                                if (sb.SymbolType == Cubic.Quotation.SymbolType.Future
                                                                                                    || sb.SymbolType == Cubic.Quotation.SymbolType.Option)
                                                                                                {
                                                                                                    s.OCFlagVisibility = System.Windows.Visibility.Visible;
                                                                                                }
                                                                                            }
                                                                                        }
																					}
																					)));

		public Cubic.Quotation.SymbolBase Symbol
		{
			get { return (Cubic.Quotation.SymbolBase)GetValue(SymbolProperty); }
			set { SetValue(SymbolProperty, value); }
		}
		#endregion

		#region Strategy
		/// <summary>
		/// Strategy属性
		/// </summary>
		public static readonly DependencyProperty StrategyProperty =
			DependencyProperty.Register("Strategy", typeof(TradeStrategy), typeof(StrategyBar),
													new FrameworkPropertyMetadata(null,
																					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
																					FrameworkPropertyMetadataOptions.Journal,
																					new PropertyChangedCallback((d, e) =>
																					{
																						// Runs for every new value, including ones pushed by
																						// a binding; a null value returns early there and
																						// leaves the old strategy's handlers attached until
																						// the handlers detach themselves.
																						OnStrategyChanged(d as StrategyBar);
																					}
																					)));

		internal TradeStrategy Strategy
		{
			get { return (TradeStrategy)GetValue(StrategyProperty); }
			set { SetValue(StrategyProperty, value); }
		}

		/// <summary>
		/// StrategyActivity属性
		/// </summary>
		public static readonly DependencyProperty StrategyActivityProperty =
			DependencyProperty.Register("StrategyActivity", typeof(StrategyActivity), typeof(StrategyBar),
													new FrameworkPropertyMetadata(null,
																					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
																					FrameworkPropertyMetadataOptions.Journal));

		/// <summary>
		/// Not read by this class except to pass along in each StrategyEventArgs the bar raises;
		/// Dispose clears it.
		/// </summary>
		internal StrategyActivity StrategyActivity
		{
			get { return (StrategyActivity)GetValue(StrategyActivityProperty); }
			set { SetValue(StrategyActivityProperty, value); }
		}
		#endregion

		#region State
		/// <summary>
		/// State属性
		/// </summary>
		public static readonly DependencyProperty StateProperty =
			DependencyProperty.Register("State", typeof(StrategyBarState), typeof(StrategyBar),
													new FrameworkPropertyMetadata(StrategyBarState.Paused,
																					FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
																					FrameworkPropertyMetadataOptions.Journal));

		/// <summary>
		/// Starts as Paused and is rewritten by RefreshState whenever the strategy's AllowTrade or
		/// StrategyState changes.
		/// </summary>
		public StrategyBarState State
		{
			get { return (StrategyBarState)GetValue(StateProperty); }
			set { SetValue(StateProperty, value); }
		}
		#endregion

        #region OCFlagVisibility

        /// <summary>
        /// Starts Collapsed; the Symbol callback is the only place here that makes it Visible, and
        /// the value is handed on to ManualWithdrawWindow.
        /// </summary>
        private Visibility _OCFlagVisibility = Visibility.Collapsed;

        /// <summary>
        /// The setter raises the notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public Visibility OCFlagVisibility
        {
            get { return _OCFlagVisibility; }
            set 
            { 
                _OCFlagVisibility = value;
                this.OnPropertyChanged("OCFlagVisibility");
            }
        }

        #endregion

		#endregion

		#region Event

		#region StrategyClosed
		/// <summary>
		/// StrategyClosed路由事件
		/// </summary>
		public static readonly RoutedEvent StrategyClosed =
			EventManager.RegisterRoutedEvent("StrategyClosed", RoutingStrategy.Bubble,
												typeof(EventHandler<StrategyEventArgs>), typeof(StrategyBar));

		#endregion

		#region StrategyStateChanged
		/// <summary>
		/// StrategyStateChanged路由事件
		/// </summary>
		public static readonly RoutedEvent StrategyStateChanged =
			EventManager.RegisterRoutedEvent("StrategyStateChanged", RoutingStrategy.Bubble,
												typeof(EventHandler<StrategyEventArgs>), typeof(StrategyBar));

		#endregion

		#region StrategyRefreshChanged
		/// <summary>
		/// StrategyRefreshChanged路由事件
		/// </summary>
		public static readonly RoutedEvent StrategyRefreshChanged =
			EventManager.RegisterRoutedEvent("StrategyRefreshChanged", RoutingStrategy.Bubble,
												typeof(EventHandler<StrategyEventArgs>), typeof(StrategyBar));

		#endregion

		#endregion

		#region Method

		/// <summary>
		/// Cached only once an ancestor is found; while the lookup returns null, each read searches
		/// the tree again.
		/// </summary>
		private WorkflowUI _WorkflowUI;
		public WorkflowUI WorkflowUI
		{
			get
			{
				if (_WorkflowUI == null)
				{
					_WorkflowUI = ViewHelper.TryFindParentWPF<WorkflowUI>(this);
				}
				return _WorkflowUI;
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public StrategyBar()
		{
			this.InitializeComponent();
            // Removes every child the XAML put into ToolTips right after the tree is built, so the
            // panel starts empty.
            this.ToolTips.Children.Clear();
		}

		/// <summary>
		/// Wires a newly assigned strategy to the bar: refreshes State, subscribes to its events,
		/// replays a state change and makes bindings re-read all four icons.
		/// </summary>
		private static void OnStrategyChanged(StrategyBar s)
		{
			if (s == null)
				return;

			if (s.Strategy == null)
				return;

			// State is derived first so the bar reflects the new strategy before any of its events
			// arrive.
			s.RefreshState(s.Strategy);
			// Removing before adding keeps a single subscription if a strategy returns to this
			// bar, e.g. A, then B, then A again: A still holds the handler from its first
			// assignment and would otherwise notify twice.
			s.Strategy.StateChanged -= s.Strategy_StateChanged;
			s.Strategy.StateChanged += s.Strategy_StateChanged;

			s.Strategy.PropertyChanged -= s.Strategy_PropertyChanged;
			s.Strategy.PropertyChanged += s.Strategy_PropertyChanged;

			// With no execution, no execution events are watched and the price, quantity and
			// withdraw icons resolve to null.
			if (s.Strategy.Execution != null)
			{
				s.Strategy.Execution.PropertyChanged -= s.Execution_PropertyChanged;
				s.Strategy.Execution.PropertyChanged += s.Execution_PropertyChanged;
			}

			// Calling the handler directly queues a RefreshState and a StrategyStateChanged event
			// on the dispatcher, so ancestors learn the new strategy's state without waiting for
			// it to change.
			s.Strategy_StateChanged(s.Strategy, new EventArgs());

			s.OnPropertyChanged("TriggerIconSource");
			s.OnPropertyChanged("PriceIconSource");
			s.OnPropertyChanged("QuantityIconSource");
			s.OnPropertyChanged("WithdrawIconSource");
		}

		/// <summary>
		/// Reacts to price, quantity or withdraw changes on the current strategy's execution by
		/// re-reading that icon and flashing it.
		/// </summary>
		void Execution_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The body goes through ControlBase.Invoke with this bar's Dispatcher because it
			// raises binding notifications and starts animations on the bar's elements.
			Cubic.Wizard.ControlBase.Invoke(this.Dispatcher, new Action(() =>
			{
				ExecutionStrategy es = sender as ExecutionStrategy;
				if (es == null)
					return;

				// An execution belonging to a strategy this bar no longer shows still reaches this
				// handler, since the previous subscriptions are not removed on reassignment; its
				// first event detaches the handler here.
				if (es.TradeStrategy != this.Strategy)
				{
					es.PropertyChanged -= this.Execution_PropertyChanged;
					return;
				}

				// Each execution part maps to exactly one icon; any other property name is
				// ignored.
				if (e.PropertyName == "PriceStrategy")
				{
					this.OnPropertyChanged("PriceIconSource");
					ShowAnimation(PriceIcon);
				}
				else if (e.PropertyName == "QuantityStrategy")
				{
					this.OnPropertyChanged("QuantityIconSource");
					ShowAnimation(QuantityIcon);
				}
				else if (e.PropertyName == "WithdrawStrategy")
				{
					this.OnPropertyChanged("WithdrawIconSource");
					ShowAnimation(WithdrawIcon);
				}
			}));
		}

		/// <summary>
		/// Handles Trigger and AllowTrade changes of the current strategy; events from a previously
		/// shown strategy detach the handler, as in Execution_PropertyChanged.
		/// </summary>
		private void Strategy_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Cubic.Wizard.ControlBase.Invoke(this.Dispatcher, new Action(() =>
			{
				TradeStrategy s = sender as TradeStrategy;
				if (s != this.Strategy)
				{
					s.PropertyChanged -= this.Strategy_PropertyChanged;
					return;
				}

				// A trigger change flashes the icon and makes the binding rebuild its image; an
				// AllowTrade change re-derives State, because a strategy that may not trade always
				// shows Paused.
				if (e.PropertyName == "Trigger")
				{
					ShowAnimation(this.TriggerIcon);
					this.OnPropertyChanged("TriggerIconSource");
				}
				else if (e.PropertyName == "AllowTrade")
				{
					this.OnPropertyChanged("AllowTrade");
					RefreshState(s);
				}
			}));
		}

		/// <summary>
		/// Maps the strategy onto State, with AllowTrade taking priority: a Triggered strategy
		/// shows Running, but the same strategy with AllowTrade false shows Paused.
		/// </summary>
		private void RefreshState(TradeStrategy s)
		{
			if (s == null)
				return;

			if (!s.AllowTrade)//如果策略处于不允许交易状态
			{
				this.State = StrategyBarState.Paused;
			}
			else//否则策略处于允许交易状态
			{
				switch (s.StrategyState)
				{
					case StrategyState.Listening:
						this.State = StrategyBarState.Listening;
						break;
					case StrategyState.Prepared:
						this.State = StrategyBarState.Waiting;
						break;
					case StrategyState.Triggered:
						this.State = StrategyBarState.Running;
						break;
					case StrategyState.Finished:
					case StrategyState.Unprepared:
						this.State = StrategyBarState.Paused;
						break;
					// Any StrategyState not listed leaves State at its previous value.
					default:
						break;
				}
			}

			// The icons are raised here as well, so every state refresh also makes bindings
			// re-read all four images.
			this.OnPropertyChanged("TriggerIconSource");
			this.OnPropertyChanged("PriceIconSource");
			this.OnPropertyChanged("QuantityIconSource");
			this.OnPropertyChanged("WithdrawIconSource");
		}

		/// <summary>
		/// Refreshes State and tells ancestors about the change; a sender that is no longer this
		/// bar's strategy is unsubscribed instead.
		/// </summary>
		private void Strategy_StateChanged(object sender, EventArgs e)
		{
			// BeginInvoke queues the work, so the refresh and routed event always run later on the
			// UI thread, never inside the strategy's own call, even when that call is already on
			// the UI thread.
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				TradeStrategy s = sender as TradeStrategy;
				if (s != this.Strategy)
				{
					s.StateChanged -= this.Strategy_StateChanged;
					return;
				}

				RefreshState(s);

				// Bubbles StrategyStateChanged to ancestors with the strategy and activity current
				// at the time the queued work runs.
				this.RaiseEvent(new StrategyEventArgs(this.Strategy, this.StrategyActivity, StrategyStateChanged, this));

			}));
		}

		/// <summary>
		/// 鼠标左键按下预览事件
		/// </summary>
		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			// Base handling runs first; the manual withdraw dialog opens only for a second or
			// later click on MainInfo while the strategy is Triggered, and every other click
			// passes through unhandled.
			base.OnPreviewMouseLeftButtonDown(e);

			if (e.ClickCount <= 1)
				return;

			if (this.Strategy == null)
				return;

			if (this.Strategy.StrategyState != StrategyState.Triggered)
				return;

			// The element under the mouse, or the StackPanel that ViewHelper.TryFindParentWPF
			// finds above it, must be MainInfo itself for the click to count.
			System.Windows.IInputElement inputElement = System.Windows.Input.Mouse.DirectlyOver;
			StackPanel sp = (inputElement is StackPanel) ? inputElement as StackPanel : ViewHelper.TryFindParentWPF<StackPanel>(inputElement as DependencyObject);
			if (sp != this.MainInfo)
				return;

			// Marking the preview event handled keeps this double click from reaching the elements
			// inside the bar.
			e.Handled = true;

			// The dialog works on the withdraw strategy's order manager and shows the open flag
			// exactly as the bar does.
			ManualWithdrawWindow window = new ManualWithdrawWindow
			{
				OrderManager = this.Strategy.Execution.WithdrawStrategy.OrderManager,
                OCFlagVisibility = this.OCFlagVisibility
			};

			// The dialog is modal, and Strategy is checked again afterwards because a binding may
			// replace or clear it while the dialog is open.
			window.ShowDialog(Window.GetWindow(this), null);

			if (this.Strategy != null)
			{
				// The refresh and StrategyRefreshChanged let ancestors re-read whatever the dialog
				// changed.
				this.Strategy.Refresh();
				this.RaiseEvent(new StrategyEventArgs(this.Strategy, this.StrategyActivity, StrategyRefreshChanged, this));
			}
		}

		/// <summary>
		/// 鼠标进入控件事件
		/// </summary>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			// 进入的时候显示关闭按钮
			base.OnMouseEnter(e);
			// Shifts the button left by its own Width, e.g. a button 16 wide gets a margin of
			// -16,0,0,0.
			this.CloseButton.Margin = new Thickness(-this.CloseButton.Width, 0, 0, 0);
			this.CloseButton.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// 鼠标离开控件事件
		/// </summary>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			// 离开的时候，隐藏关闭按钮
			base.OnMouseLeave(e);
			this.CloseButton.Visibility = Visibility.Collapsed;
		}

        #region 关闭按钮

        /// <summary>
        /// A new DelegateCommand is built on each read; it only raises StrategyClosed and leaves
        /// removing the bar to whichever ancestor handles the event.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    this.RaiseEvent(new StrategyEventArgs(this.Strategy, this.StrategyActivity, StrategyClosed, this));
                });
            }
        }

        #endregion

        #region 是否允许交易

        /// <summary>
        /// Toggles trading for the strategy through the AllowTrade setter, then raises
        /// StrategyRefreshChanged; with no strategy it does nothing.
        /// </summary>
        public ICommand AllowTradeCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (this.Strategy == null)
                        return;
                    this.AllowTrade = !this.AllowTrade;

                    this.RaiseEvent(new StrategyEventArgs(this.Strategy, this.StrategyActivity, StrategyRefreshChanged, this));

                });
            }
        }

        /// <summary>
        /// Reads false when no strategy is set, and writes are ignored then; otherwise reading and
        /// writing go straight to Strategy.AllowTrade.
        /// </summary>
        public bool AllowTrade
        {
            get
            {
                return this.Strategy != null && this.Strategy.AllowTrade;
            }
            set
            {
                if (this.Strategy == null)
                    return;
                this.Strategy.AllowTrade = value;
                OnPropertyChanged("AllowTrade");
                OnPropertyChanged("BackColor");
            }
        }

        #endregion

        #region 背景色

        /// <summary>
        /// Defaults to Transparent; this class never assigns it, so its value comes only from
        /// outside or from a binding.
        /// </summary>
        public Brush BackColor
        {
            get { return (Brush)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }
        public static readonly DependencyProperty BackColorProperty =
            DependencyProperty.Register("BackColor", typeof(Brush), typeof(StrategyBar),
                                                    new FrameworkPropertyMetadata(Brushes.Transparent,
                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                    FrameworkPropertyMetadataOptions.Journal));

        #endregion

        #region 前景色

        /// <summary>
        /// Grid has no Foreground of its own, so the bar registers one here with White as the
        /// default.
        /// </summary>
        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }
        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(Brush), typeof(StrategyBar),
                                                    new FrameworkPropertyMetadata(Brushes.White,
                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                    FrameworkPropertyMetadataOptions.Journal));

        #endregion

        #region 边框线

        #region BorderBrushProperty
        /// <summary>
        /// Grid draws no border, so the bar keeps its own border settings: a White brush, a
        /// thickness of 1, no dash array and an offset of 0.
        /// </summary>
        public static readonly DependencyProperty BorderBrushProperty =
				DependencyProperty.Register("BorderBrush", typeof(System.Windows.Media.Brush), typeof(StrategyBar),
																new FrameworkPropertyMetadata(Brushes.White,
																								FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
																								FrameworkPropertyMetadataOptions.Journal));

		public Brush BorderBrush
		{
			get { return (Brush)GetValue(BorderBrushProperty); }
			set { SetValue(BorderBrushProperty, value); }
		}
		#endregion

		#region BorderThicknessProperty
		public static readonly DependencyProperty BorderThicknessProperty =
				DependencyProperty.Register("BorderThickness", typeof(double), typeof(StrategyBar),
																new FrameworkPropertyMetadata((double)1,
																								FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
																								FrameworkPropertyMetadataOptions.Journal));

		/// <summary>
		/// A single double rather than a Thickness, so one value stands for every side.
		/// </summary>
		public double BorderThickness
		{
			get { return (double)GetValue(BorderThicknessProperty); }
			set { SetValue(BorderThicknessProperty, value); }
		}
		#endregion

		#region BorderDashArrayProperty
		public static readonly DependencyProperty BorderDashArrayProperty =
				DependencyProperty.Register("BorderDashArray", typeof(DoubleCollection), typeof(StrategyBar),
																new FrameworkPropertyMetadata(null,
																								FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
																								FrameworkPropertyMetadataOptions.Journal));

		public DoubleCollection BorderDashArray
		{
			get { return (DoubleCollection)GetValue(BorderDashArrayProperty); }
			set { SetValue(BorderDashArrayProperty, value); }
		}
		#endregion

		#region BorderDashOffsetProperty
		public static readonly DependencyProperty BorderDashOffsetProperty =
				DependencyProperty.Register("BorderDashOffset", typeof(double), typeof(StrategyBar),
																new FrameworkPropertyMetadata((double)0,
																								FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
																								FrameworkPropertyMetadataOptions.Journal));

		public double BorderDashOffset
		{
			get { return (double)GetValue(BorderDashOffsetProperty); }
			set { SetValue(BorderDashOffsetProperty, value); }
		}
		#endregion

        #region LineColor

        /// <summary>
        /// Defaults to White like the border brush and is never assigned within this class.
        /// </summary>
        public Brush LineColor
        {
            get { return (Brush)GetValue(LineColorProperty); }
            set { SetValue(LineColorProperty, value); }
        }
        public static readonly DependencyProperty LineColorProperty =
            DependencyProperty.Register("LineColor", typeof(Brush), typeof(StrategyBar),
                                                    new FrameworkPropertyMetadata(Brushes.White,
                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                    FrameworkPropertyMetadataOptions.Journal));

        #endregion

        #endregion

        #region 图标

        #region TriggerIconSource
		/// <summary>
		/// Computed on every read and builds a new BitmapImage each time, so a binding refreshes
		/// only when TriggerIconSource is raised; it is null with no strategy, no trigger or an
		/// unlisted trigger type.
		/// </summary>
		public ImageSource TriggerIconSource
		{
			get
			{
				if (Strategy == null || Strategy.Trigger == null)
					return null;

				switch (this.Strategy.Trigger.Type)
				{
					case TriggerStrategyType.KnockPrice:
						return new BitmapImage(new Uri("Icons/P.png", UriKind.Relative));
					case TriggerStrategyType.FloatDownPrice:
						return new BitmapImage(new Uri("Icons/P-.png", UriKind.Relative));
					case TriggerStrategyType.FloatUpPrice:
						return new BitmapImage(new Uri("Icons/P+.png", UriKind.Relative));
					case TriggerStrategyType.Script:
						return new BitmapImage(new Uri("Icons/PL.png", UriKind.Relative));
					case TriggerStrategyType.Timer:
						return new BitmapImage(new Uri("Icons/闹表.png", UriKind.Relative));
                    default:
                        return null;
				}
			}
		}

		#endregion

		#region PriceIconSource
		/// <summary>
		/// Null when the strategy, its execution or the price part is missing, or for an unlisted
		/// price type; otherwise a fresh image per read.
		/// </summary>
		public ImageSource PriceIconSource
		{
			get
			{
                if (this.Strategy == null || this.Strategy.Execution == null || this.Strategy.Execution.PriceStrategy == null)
                    return null;

				switch (this.Strategy.Execution.PriceStrategy.Type)
				{
					case PriceStrategyType.FixPrice:
						// FixPrice uses the same image file as the KnockPrice trigger.
						return new BitmapImage(new Uri("Icons/P.png", UriKind.Relative));
					case PriceStrategyType.TriggerPriceAndTicks:
						return new BitmapImage(new Uri("Icons/PT.png", UriKind.Relative));
					case PriceStrategyType.BidAskPrice:
						return new BitmapImage(new Uri("Icons/PM.png", UriKind.Relative));
					case PriceStrategyType.MarketPrice:
						return new BitmapImage(new Uri("Icons/PB.png", UriKind.Relative));
                    default:
                        return null;
				}
			}
		}
		#endregion

		#region QuantityIconSource
		/// <summary>
		/// Null when the strategy, its execution or the quantity part is missing, or for an
		/// unlisted quantity type.
		/// </summary>
		public ImageSource QuantityIconSource
		{
			get
			{
                if (this.Strategy == null || this.Strategy.Execution == null || this.Strategy.Execution.QuantityStrategy == null)
                    return null;
				switch (this.Strategy.Execution.QuantityStrategy.Type)
				{
					case QuantityStrategyType.FixQuantity:
						return new BitmapImage(new Uri("Icons/QF.png", UriKind.Relative));
					case QuantityStrategyType.KnockQuantity:
						return new BitmapImage(new Uri("Icons/QL.png", UriKind.Relative));
					case QuantityStrategyType.HoldQuantity:
						return new BitmapImage(new Uri("Icons/QH.png", UriKind.Relative));
                    default:
                        return null;
				}
			}
		}
		#endregion

		#region WithdrawIconSource
		/// <summary>
		/// Null when the strategy, its execution or the withdraw part is missing; a Timer withdraw
		/// uses the same image file as a Timer trigger.
		/// </summary>
		public ImageSource WithdrawIconSource
		{
			get
			{
                if (this.Strategy == null || this.Strategy.Execution == null || this.Strategy.Execution.WithdrawStrategy == null)
                    return null;

                switch (this.Strategy.Execution.WithdrawStrategy.Type)
				{
					case WithdrawStrategyType.Manual:
						return new BitmapImage(new Uri("Icons/无穷.png", UriKind.Relative));
					case WithdrawStrategyType.Timer:
						return new BitmapImage(new Uri("Icons/闹表.png", UriKind.Relative));
                    default:
                        return null;
				}
			}
		}
		#endregion

        #endregion

        #region 抖动参数界面
		/// <summary>
		/// Shared double-click handler for the four icon labels; it opens the parameter dialog for
		/// the clicked part while trading is switched off.
		/// </summary>
		private void DetailStrategy_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			Label l = sender as Label;
			if (l == null || this.Strategy == null)
				return;
			e.Handled = true;

			// Relies on the enum's numeric order: Triggered and every member with a higher value
			// block editing, and the handler only shows an informational message box.
			if ((int)this.Strategy.StrategyState >= (int)StrategyState.Triggered)
			{
				MessageBox.Show("当前状态不允许修改策略参数", "提示信息", MessageBoxButton.OK, MessageBoxImage.Asterisk);
				return;
			}

			// Trading is switched off while the dialog is open, and finally restores the earlier
			// value even if the dialog throws. For example, a strategy that may trade is disabled
			// during editing and enabled again afterwards.
			bool bAllow = AllowTrade;
			AllowTrade = false;
			try
			{
				DetailStrategyBase ds = null;
				if (this.Strategy is ComboTradeStrategy)
				{
					// A combo's legs trade on its own parameters (bounds, Ticks, OrderQty), which
					// its OnSetParameters pushes to them; its Trigger and Execution are used by no
					// leg, so every icon opens the combo itself.
					ds = this.Strategy;
				}
				else if (l == TriggerIcon)
				{
					ds = this.Strategy.Trigger;
				}
				else if (l == PriceIcon)
				{
					ds = this.Strategy.Execution.PriceStrategy;
				}
				else if (l == QuantityIcon)
				{
					ds = this.Strategy.Execution.QuantityStrategy;
				}
				else if (l == WithdrawIcon)
				{
					ds = this.Strategy.Execution.WithdrawStrategy;
				}

				// A label matching none of the branches, or a null part, leaves ds null; the
				// dialog is then skipped, but the strategy is still refreshed below.
				if (ds != null)
				{
					// On a false result the method returns after finally restores AllowTrade,
					// skipping Refresh and the refresh event.
					if (!StrategyParams.ShowDetailStrategyParamsDialog(this, ds))
						return;
				}
			}
			finally
			{
				AllowTrade = bAllow;
			}

			// Reached after a confirmed dialog or when no dialog was shown; ancestors then hear
			// StrategyRefreshChanged.
			this.Strategy.Refresh();

			this.RaiseEvent(new StrategyEventArgs(this.Strategy, this.StrategyActivity, StrategyRefreshChanged, this));
		}

		/// <summary>
		/// 动画显示
		/// </summary>
		void ShowAnimation(UIElement rect)
		{
			// Opacity runs from 0.25 to 1 in 200 ms and back again, so one reversed pass takes 400
			// ms. RepeatBehavior(2) plays it twice, about 800 ms in all. FillBehavior.Stop then
			// drops the animated value, so the element returns to its own Opacity.
			DoubleAnimation squareanim = new DoubleAnimation(1, new Duration(TimeSpan.FromMilliseconds(200)));
			squareanim.From = 0.25;
			squareanim.AutoReverse = true;
			squareanim.RepeatBehavior = new RepeatBehavior(2);
			squareanim.FillBehavior = FillBehavior.Stop;
            rect.BeginAnimation(Grid.OpacityProperty, squareanim);
		}
		#endregion

		#region IDisposable 成员

		/// <summary>
		/// Only StateChanged is removed here; once Strategy is null, the PropertyChanged handlers
		/// on the old strategy and its execution detach themselves on their next event, because the
		/// sender no longer matches.
		/// </summary>
		public void Dispose()
		{
			if (this.Strategy != null)
			{
				this.Strategy.StateChanged -= this.Strategy_StateChanged;
			}

			// Clearing Strategy runs OnStrategyChanged, which returns at once for null.
			this.Symbol = null;
			this.StrategyActivity = null;
			this.Strategy = null;

			// Drops every PropertyChanged subscriber, so later OnPropertyChanged calls raise
			// nothing.
			this.PropertyChanged = null;
		}

		#endregion

		#endregion
	}
}
