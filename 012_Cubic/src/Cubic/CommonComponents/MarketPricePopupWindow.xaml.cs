/*
 * A reusable popup, driven through WindowBase, that lists MarketPrice items and reports the one
 * picked. The first Show builds the window off-screen, sizes it to its content and moves it next
 * to OpenButton through SetLocation. Later calls only bring back a hidden window. Picking a price
 * sets Result and hides the popup, and losing focus hides it too. While IsReuse is true the window
 * is kept rather than closed, so it can be shown again. The owner window's minimize hides the
 * popup, and its close closes it.
 */
using System.Windows;
using System;
using Cubic.Wizard;

namespace Cubic.CommonComponents
{
	/// <summary>
	/// Interaction logic for MarketPricePopupWindow.xaml
	/// </summary>
	public class MarketPricePopupWindow : WindowBase
	{
		#region Public Properties
		
		public System.Collections.Generic.List<MarketPrice> MarketPriceList
		{
			get
			{				
				return (System.Collections.Generic.List<MarketPrice>)GetValue(MarketPriceListProperty);
			}		
			set
			{
				SetValue(MarketPriceListProperty, value);
			}			
		}
			
		public MarketPrice Result
		{
			get
			{				
				return (MarketPrice)GetValue(ResultProperty);
			}		
			set
			{
				SetValue(ResultProperty, value);
			}			
		}
			
        /// <summary>
        /// 打开该弹出窗口的按钮
        /// </summary>
        public System.Windows.Controls.Control OpenButton { get; set; }

        /// <summary>
        /// 所有者窗口
        /// </summary>
        public GroupWindow OwnerWindow
        {
            get { return ownerWindow; }
            // Detaches the handlers from the previous owner before attaching them to the new one,
            // so reassigning the owner does not leave duplicate handlers. Assigning null just
            // detaches.
            set
            {
                if (ownerWindow != null)
                {
                    ownerWindow.StateChanged -= new EventHandler(OwnerWindow_StateChanged);
                    ownerWindow.Closed -= new EventHandler(ownerWindow_Closed);
                }
                ownerWindow = value;
                if (ownerWindow != null)
                {
                    ownerWindow.StateChanged += new EventHandler(OwnerWindow_StateChanged);
                    ownerWindow.Closed += new EventHandler(ownerWindow_Closed);
                }                
            }
        }

        private GroupWindow ownerWindow;

        public bool IsReuse { get; set; }
        
		#endregion
    
        public MarketPricePopupWindow()      
        {
            // The XAML is loaded by hand from a relative URI. IsReuse defaults to true, so
            // CloseWindow hides the popup instead of leaving it open.
            System.Windows.Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("MarketPricePopupWindow.xaml", UriKind.Relative));
            IsReuse = true;            
            SelectedMarketPriceChanged += new PropertyChangedHandler(MarketPricePopupWindow_SelectedMarketPriceChanged);
        }

        /// <summary>
        /// Subscribed in the constructor. A null selection is ignored. Result is set before the
        /// window is hidden, so code reading Result after the popup disappears sees the chosen
        /// price.
        /// </summary>
        void MarketPricePopupWindow_SelectedMarketPriceChanged()
        {
            if (SelectedMarketPrice != null)
            {
                Result = SelectedMarketPrice;
                CloseWindow();
            }
        }

        /// <summary>
        /// The first call discards any owner argument. It creates the window at -10000,-10000 with
        /// NaN size, so it can lay itself out off-screen before SetLocation moves it into place.
        /// Deactivated is attached through BeginInvoke, so a deactivation raised while this show is
        /// still being processed does not reach CloseWindow.
        /// </summary>
        public override void Show(Window owner = null, bool keepRelation = false, Rect? rect = null)
        {
            if (Window == null)
            {
                owner = null;
                base.Show(owner, keepRelation, new Rect() { X = -10000, Y = -10000, Width = double.NaN, Height = double.NaN });
                SetLocation();
                if (Window != null)
                {
                    Window.SizeToContent = SizeToContent.WidthAndHeight;
                    Dispatcher.BeginInvoke(new System.Action(() => Window.Deactivated += new EventHandler(Window_Deactivated)));
                }
            }
            else
            {
                if (Window != null)
                {
                    // Only a Hidden window is re-shown. UpdateLayout runs before SetLocation so
                    // the ActualWidth and ActualHeight it reads are current.
                    if (Window.Visibility == Visibility.Hidden)
                    {
                        Window.UpdateLayout();
                        SetLocation();
                        this.Window.Visibility = System.Windows.Visibility.Visible;
                        Window.UpdateLayout();
                    }
                }
            }
        }       

        private void OwnerWindow_StateChanged(object sender, EventArgs e)
        {
            // Minimizing the owner only hides the popup. Restoring the owner does not bring it
            // back; the next Show does.
            if (OwnerWindow.WindowState == WindowState.Minimized && Window != null)
            {
                Window.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void ownerWindow_Closed(object sender, EventArgs e)
        {
            Close();
        }

        private void CloseWindow()
        {
            // Requires Window to be non-null. When IsReuse is false, this method leaves the window
            // as it is.
            if (Window.IsVisible && IsReuse)
            {
                Window.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            CloseWindow();
        }
        /// <summary>
        /// Positioning rules: if the popup fits to the right of the button's screen X with a 2-unit
        /// margin, its left edge aligns with the button. Otherwise, if the button's right edge is
        /// farther from the screen's left than the popup is wide, their right edges align. Failing
        /// both, the popup is centred in the work area. In the first two cases it opens above the
        /// button when there is room, and below it otherwise. For example, with a 1920-wide work
        /// area, a button at X 1800 that is 60 wide, and a 300-wide popup, 1800 + 302 does not fit,
        /// so left = 1860 - 300 = 1560.
        /// </summary>
        public void SetLocation()
        {
            Rect windowRect = QuadeRia.Common.Helpers.ViewHelper.GetWindowRect(this.Window);
            if (OpenButton != null && System.Windows.Window.GetWindow(OpenButton) != null)
            {
                double top;
                double left = 0;
                Point p = this.OpenButton.PointToScreen(new Point(0, 0));
                if (p.X + this.Window.ActualWidth + 2 < SystemParameters.WorkArea.Width)
                {
                    left = p.X;
                    // The popup goes above the button only when the button's screen Y exceeds the
                    // popup height plus 2. For example, Y 100 with a 200-high popup puts it below
                    // the button, at 100 plus the button height.
                    if (p.Y > this.Window.ActualHeight + 2)
                    {
                        top = p.Y - this.Window.ActualHeight;
                    }
                    else
                    {
                        top = p.Y + this.OpenButton.ActualHeight;
                    }
                }
                else if (p.X + this.OpenButton.ActualWidth > this.Window.ActualWidth)
                {
                    left = p.X + this.OpenButton.ActualWidth - this.Window.ActualWidth;
                    if (p.Y > this.Window.ActualHeight + 2)
                    {
                        top = p.Y - this.Window.ActualHeight;
                    }
                    else
                    {
                        top = p.Y + this.OpenButton.ActualHeight;
                    }
                }
                else
                {
                    left = (SystemParameters.WorkArea.Width - this.ActualWidth) / 2;
                    top = (SystemParameters.WorkArea.Height - this.Window.ActualHeight) / 2;
                }

                // The size captured in windowRect at the start is kept; only the position changes.
                QuadeRia.Common.Helpers.ViewHelper.MoveWindow(new System.Windows.Interop.WindowInteropHelper(this.Window).Handle,
                new Rect
                {
                    X = left,
                    Y = top,
                    Width = windowRect.Width,
                    Height = windowRect.Height
                }, false);
            }
            else
            {

                // Used when there is no OpenButton or it is not in any window: the popup is
                // centred in the work area.
                var p = new Point((SystemParameters.WorkArea.Width - this.ActualWidth) / 2, (SystemParameters.WorkArea.Height - this.Window.ActualHeight) / 2);

                QuadeRia.Common.Helpers.ViewHelper.MoveWindow(new System.Windows.Interop.WindowInteropHelper(this.Window).Handle,
                new Rect
                {
                    X = p.X,
                    Y = p.Y,
                    Width = windowRect.Width,
                    Height = windowRect.Height
                }, false);
            }
        }
        
        #region Interface DependencyProperty Accessor

        /// <summary>
        /// 当前选中的价格
        /// </summary>
        public MarketPrice SelectedMarketPrice
        {
            get { return (MarketPrice) GetValue(SelectedMarketPriceProperty); }
            set { SetValue(SelectedMarketPriceProperty, value); }
        }

        /// <summary>
        /// 选中的止损或保护价发生变化
        /// </summary>
        public event PropertyChangedHandler SelectedMarketPriceChanged;

		#endregion      

		#region Interface DependencyProperty
		
		/// <summary>
		/// Identified the Cubic.CommonComponents.MarketPricePopupWindow.MarketPriceList dependency property.
		/// </summary>
		public static readonly DependencyProperty MarketPriceListProperty =
			DependencyProperty.Register( "MarketPriceList", typeof( System.Collections.Generic.List<MarketPrice> ), typeof( MarketPricePopupWindow ),
			                             new FrameworkPropertyMetadata( null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,ControlBase.DefaultPropertyChangedCallback ) );
		
		/// <summary>
		/// Identified the Cubic.CommonComponents.MarketPricePopupWindow.Result dependency property.
		/// </summary>
		public static readonly DependencyProperty ResultProperty =
			DependencyProperty.Register( "Result", typeof( MarketPrice ), typeof( MarketPricePopupWindow ),
			                             new FrameworkPropertyMetadata( null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,ControlBase.DefaultPropertyChangedCallback ) );
		
		/// <summary>
		/// Identified the Cubic.CommonComponents.MarketPricePopupWindow.SelectedMarketPrice dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedMarketPriceProperty =
			DependencyProperty.Register("SelectedMarketPrice", typeof(MarketPrice), typeof(MarketPricePopupWindow),
			                            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

		#endregion		
	}    
}
