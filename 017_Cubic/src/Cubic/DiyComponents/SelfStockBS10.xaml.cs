/*
 * Shows live quotation data for one stock as bar widths: an inner-to-outer volume ratio and twenty
 * depth bars, ten for buy levels and ten for sell levels. It also exposes buy, sell and knock
 * order commands. A SymbolId value, which reaches the control directly or through a SymbolID
 * trigger, is resolved through the quotation center. The subscription proxy is then pointed at
 * that symbol, and its updates flow through SP_Update into SymbolCallback, which turns quantities
 * into star GridLengths on the dispatcher thread. Symbol tracking starts on first activation, area
 * flags follow the user config, a market close resets the bars, and OnDispose releases the proxy
 * and the handlers.
 */
using System;

namespace Cubic.DiyComponents
{
	/// <summary>
	/// SelfStockBS10.xaml 的交互逻辑
	/// </summary>
	public class SelfStockBS10 : Wizard.WindowBase
	{
		/// <summary>
		/// Star width set from InnerVolume divided by OuterVolume in SymbolCallback, or 1* when
		/// OuterVolume is 0 and after a symbol reset or market close. Before any of these run it
		/// holds the registered default of 0*.
		/// </summary>
		public System.Windows.GridLength WidthRate
		{
			// GetValue returns the effective value, so a binding or style can supply it. The cast
			// holds because the property is registered with type GridLength.
			get { return (System.Windows.GridLength)GetValue(WidthRateProperty); }
			set { SetValue(WidthRateProperty, value); }
		}

		/// <summary>
		/// WidthRate
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRateProperty =
			System.Windows.DependencyProperty.Register("WidthRate", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		/// <summary>
		/// A Changed event is declared next to each bindable property here. In this class only
		/// SymbolIdChanged gets a handler attached, in OnFirstActived.
		/// </summary>
		public event Wizard.PropertyChangedHandler WidthRateChanged;

		/// <summary>
		/// Bar for the first buy level. Its star value is p/(1-p), where p is BuyQty1 divided by
		/// the largest of the ten buy quantities. The level holding that largest quantity gets
		/// 1000*, and resets set the bar to 0*. WidthRate2 to WidthRate10 follow the same rule for
		/// BuyQty2 to BuyQty10.
		/// </summary>
		public System.Windows.GridLength WidthRate1
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate1Property); }
			set { SetValue(WidthRate1Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate1 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate1Property =
			System.Windows.DependencyProperty.Register("WidthRate1", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate1Changed;

		public System.Windows.GridLength WidthRate2
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate2Property); }
			set { SetValue(WidthRate2Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate2 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate2Property =
			System.Windows.DependencyProperty.Register("WidthRate2", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate2Changed;

		public System.Windows.GridLength WidthRate3
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate3Property); }
			set { SetValue(WidthRate3Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate3 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate3Property =
			System.Windows.DependencyProperty.Register("WidthRate3", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate3Changed;

		public System.Windows.GridLength WidthRate4
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate4Property); }
			set { SetValue(WidthRate4Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate4 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate4Property =
			System.Windows.DependencyProperty.Register("WidthRate4", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate4Changed;

		public System.Windows.GridLength WidthRate5
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate5Property); }
			set { SetValue(WidthRate5Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate5 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate5Property =
			System.Windows.DependencyProperty.Register("WidthRate5", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate5Changed;

		public System.Windows.GridLength WidthRate6
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate6Property); }
			set { SetValue(WidthRate6Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate6 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate6Property =
			System.Windows.DependencyProperty.Register("WidthRate6", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate6Changed;

		public System.Windows.GridLength WidthRate7
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate7Property); }
			set { SetValue(WidthRate7Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate7 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate7Property =
			System.Windows.DependencyProperty.Register("WidthRate7", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate7Changed;

		public System.Windows.GridLength WidthRate8
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate8Property); }
			set { SetValue(WidthRate8Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate8 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate8Property =
			System.Windows.DependencyProperty.Register("WidthRate8", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate8Changed;

		public System.Windows.GridLength WidthRate9
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate9Property); }
			set { SetValue(WidthRate9Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate9 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate9Property =
			System.Windows.DependencyProperty.Register("WidthRate9", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate9Changed;

		/// <summary>
		/// Last buy-side bar. The sell side starts at WidthRate11, so WidthRate(10+n) is driven by
		/// SellQty n.
		/// </summary>
		public System.Windows.GridLength WidthRate10
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate10Property); }
			set { SetValue(WidthRate10Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate10 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate10Property =
			System.Windows.DependencyProperty.Register("WidthRate10", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate10Changed;

		/// <summary>
		/// First sell-level bar. It is computed from SellQty1 against the largest of the ten sell
		/// quantities, with the same p/(1-p) rule as the buy bars.
		/// </summary>
		public System.Windows.GridLength WidthRate11
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate11Property); }
			set { SetValue(WidthRate11Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate11 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate11Property =
			System.Windows.DependencyProperty.Register("WidthRate11", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate11Changed;

		public System.Windows.GridLength WidthRate12
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate12Property); }
			set { SetValue(WidthRate12Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate12 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate12Property =
			System.Windows.DependencyProperty.Register("WidthRate12", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate12Changed;

		public System.Windows.GridLength WidthRate13
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate13Property); }
			set { SetValue(WidthRate13Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate13 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate13Property =
			System.Windows.DependencyProperty.Register("WidthRate13", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate13Changed;

		public System.Windows.GridLength WidthRate14
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate14Property); }
			set { SetValue(WidthRate14Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate14 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate14Property =
			System.Windows.DependencyProperty.Register("WidthRate14", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate14Changed;

		public System.Windows.GridLength WidthRate15
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate15Property); }
			set { SetValue(WidthRate15Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate15 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate15Property =
			System.Windows.DependencyProperty.Register("WidthRate15", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate15Changed;

		public System.Windows.GridLength WidthRate16
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate16Property); }
			set { SetValue(WidthRate16Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate16 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate16Property =
			System.Windows.DependencyProperty.Register("WidthRate16", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate16Changed;

		public System.Windows.GridLength WidthRate17
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate17Property); }
			set { SetValue(WidthRate17Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate17 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate17Property =
			System.Windows.DependencyProperty.Register("WidthRate17", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate17Changed;

		public System.Windows.GridLength WidthRate18
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate18Property); }
			set { SetValue(WidthRate18Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate18 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate18Property =
			System.Windows.DependencyProperty.Register("WidthRate18", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate18Changed;

		public System.Windows.GridLength WidthRate19
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate19Property); }
			set { SetValue(WidthRate19Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate19 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate19Property =
			System.Windows.DependencyProperty.Register("WidthRate19", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate19Changed;

		/// <summary>
		/// Bar for SellQty10. Every width property is reset in three separate blocks: the
		/// new-symbol branch, the null-symbol branch and the market-closed handler. A new bar
		/// therefore has to be added to all three blocks and to SymbolCallback.
		/// </summary>
		public System.Windows.GridLength WidthRate20
		{
			get { return (System.Windows.GridLength)GetValue(WidthRate20Property); }
			set { SetValue(WidthRate20Property, value); }
		}

		/// <summary>
		/// Gets or sets WidthRate20 on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty WidthRate20Property =
			System.Windows.DependencyProperty.Register("WidthRate20", typeof(System.Windows.GridLength), typeof(SelfStockBS10), 
					new System.Windows.FrameworkPropertyMetadata(new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), 
							System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		public event Wizard.PropertyChangedHandler WidthRate20Changed;

		#region SaleArea
		/// <summary>
		/// Gets or sets BuyAreaFlag on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty BuyAreaFlagProperty =
			System.Windows.DependencyProperty.Register("BuyAreaFlag", typeof(char), typeof(SelfStockBS10), 
				new System.Windows.FrameworkPropertyMetadata(' ', 
					System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		/// <summary>
		/// Copied from MyConfig.BuyAreaCategory in OnFirstActived and on every config change. It
		/// holds the registered default, a space character, until one of those runs.
		/// </summary>
		public char BuyAreaFlag
		{
			get { return (char)GetValue(BuyAreaFlagProperty); }
			set { SetValue(BuyAreaFlagProperty, value); }
		}

		public event Wizard.PropertyChangedHandler BuyAreaFlagChanged;

		/// <summary>
		/// Gets or sets SellAreaFlag on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty SellAreaFlagProperty =
			System.Windows.DependencyProperty.Register("SellAreaFlag", typeof(char), typeof(SelfStockBS10), 
				new System.Windows.FrameworkPropertyMetadata(' ', 
					System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		/// <summary>
		/// Mirrors BuyAreaFlag, taking its value from MyConfig.SellAreaCategory at the same two
		/// points.
		/// </summary>
		public char SellAreaFlag
		{
			get { return (char)GetValue(SellAreaFlagProperty); }
			set { SetValue(SellAreaFlagProperty, value); }
		}

		public event Wizard.PropertyChangedHandler SellAreaFlagChanged;

		/// <summary>
		/// Gets or sets KnockAreaFlag on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty KnockAreaFlagProperty =
			System.Windows.DependencyProperty.Register("KnockAreaFlag", typeof(char), typeof(SelfStockBS10), 
				new System.Windows.FrameworkPropertyMetadata(' ', 
					System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		/// <summary>
		/// Mirrors BuyAreaFlag, taking its value from MyConfig.KnockAreaCategory at the same two
		/// points.
		/// </summary>
		public char KnockAreaFlag
		{
			get { return (char)GetValue(KnockAreaFlagProperty); }
			set { SetValue(KnockAreaFlagProperty, value); }
		}

		public event Wizard.PropertyChangedHandler KnockAreaFlagChanged;
		#endregion

		/// <summary>
		/// The 45 fields requested from the quotation feed for the current symbol. SymbolCallback
		/// reads only InnerVolume, OuterVolume, BuyQty1 to BuyQty10 and SellQty1 to SellQty10. The
		/// price and trade fields are subscribed along with them. The array is static and shared by
		/// every instance's proxy.
		/// </summary>
		private static readonly Quotation.SymbolField[] SubscribeFields = new []
		{
			Quotation.SymbolField.ClosePrice,

			Quotation.SymbolField.TotalKnockAmt,
			Quotation.SymbolField.KnockPrice,
			Quotation.SymbolField.InnerVolume,
			Quotation.SymbolField.OuterVolume,

			Quotation.SymbolField.BuyQty1, Quotation.SymbolField.BuyQty2, Quotation.SymbolField.BuyQty3, Quotation.SymbolField.BuyQty4, Quotation.SymbolField.BuyQty5, Quotation.SymbolField.BuyQty6, Quotation.SymbolField.BuyQty7, Quotation.SymbolField.BuyQty8, Quotation.SymbolField.BuyQty9, Quotation.SymbolField.BuyQty10, 
			Quotation.SymbolField.BuyPrice1, Quotation.SymbolField.BuyPrice2, Quotation.SymbolField.BuyPrice3, Quotation.SymbolField.BuyPrice4, Quotation.SymbolField.BuyPrice5, Quotation.SymbolField.BuyPrice6, Quotation.SymbolField.BuyPrice7, Quotation.SymbolField.BuyPrice8, Quotation.SymbolField.BuyPrice9, Quotation.SymbolField.BuyPrice10, 
			Quotation.SymbolField.SellQty1, Quotation.SymbolField.SellQty2, Quotation.SymbolField.SellQty3, Quotation.SymbolField.SellQty4, Quotation.SymbolField.SellQty5, Quotation.SymbolField.SellQty6, Quotation.SymbolField.SellQty7, Quotation.SymbolField.SellQty8, Quotation.SymbolField.SellQty9, Quotation.SymbolField.SellQty10,
			Quotation.SymbolField.SellPrice1, Quotation.SymbolField.SellPrice2, Quotation.SymbolField.SellPrice3, Quotation.SymbolField.SellPrice4, Quotation.SymbolField.SellPrice5, Quotation.SymbolField.SellPrice6, Quotation.SymbolField.SellPrice7, Quotation.SymbolField.SellPrice8, Quotation.SymbolField.SellPrice9, Quotation.SymbolField.SellPrice10
		};

		/// <summary>
		/// User settings node, filled by GetNodeInUserConfig in the constructor. It stays null when
		/// the constructor returns early, which is why every use checks it for null.
		/// </summary>
		private Config.User.SaleCategory MyConfig;

		/// <summary>
		/// Per-instance subscription proxy. It is created with SubscribeFields even in design mode,
		/// repointed at each new symbol in SelfStockBS10_SymbolIdChanged, and disposed and set to
		/// null in OnDispose.
		/// </summary>
		private Quotation.SubscribeProxy SP = new Cubic.Quotation.SubscribeProxy(SubscribeFields);

		/// <summary>
		/// Loads the XAML first so named parts and bindings exist. It then wires the commands, the
		/// config and the market-status handler, but only for a real run on the main thread.
		/// </summary>
		public SelfStockBS10()
		{
			// Parses SelfStockBS10.xaml into this instance, with the resource location built by
			// XamlHelper.GetRelativeUri.
			System.Windows.Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("SelfStockBS10.xaml", System.UriKind.Relative));

			// In the designer or on a non-main thread, the control stays a bare visual. The order
			// commands stay null, MyConfig stays null and no market-status handler is attached.
			if (QuadeRia.Common.Helpers.ViewHelper.IsInDesignMode || !QuadeRia.Common.ApplicaionHelper.IsInMainThread)
			{
				return;
			}


			// The default commands are assigned once here. Each Default getter builds a new
			// DelegateCommand on every read, so these three assignments fix the instances the
			// control keeps.
			SellOrder = DefaultSellOrder;
			BuyOrder = DefaultBuyOrder;
			KnockOrder = DefaultKnockOrder;

			// Fills MyConfig through the out parameter. The line below dereferences it without a
			// check, so this call must yield a node.
			Config.ConfigTool.GetNodeInUserConfig(out MyConfig);
			// Any property change on the config copies all three area categories, not only the one
			// that changed.
			MyConfig.PropertyChanged += MyConfig_PropertyChanged;
			// This subscription keeps the control reachable from QuotationCenter.QuotCenter until
			// OnDispose removes the handler.
			Quotation.QuotationCenter.QuotCenter.MarketStatusChangedEvent += Market_MarketStatusChangedEvent;
		}

		/// <summary>
		/// Copies the three category values from config into the bindable area flags. The property
		/// name in e is not examined.
		/// </summary>
		private void MyConfig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (MyConfig != null)
			{
				BuyAreaFlag = MyConfig.BuyAreaCategory;
				SellAreaFlag = MyConfig.SellAreaCategory;
				KnockAreaFlag = MyConfig.KnockAreaCategory;
			}
		}

		/// <summary>
		/// Releases what the constructor set up: the proxy, the config handler and the
		/// market-status handler. The base disposal runs first.
		/// </summary>
		public override void OnDispose()
		{
			base.OnDispose();
			// The IsDisposed check and the null assignment make a repeated OnDispose skip the
			// proxy instead of disposing it twice.
			if (SP != null && !SP.IsDisposed)
			{
				SP.Dispose();
				SP = null;
			}
			// MyConfig is null when the constructor returned early, and in that case no handler
			// was attached to it.
			if (MyConfig != null)
				MyConfig.PropertyChanged -= MyConfig_PropertyChanged;
			// Detaches the handler added in the constructor, so the quotation center no longer
			// calls into this control.
			Quotation.QuotationCenter.QuotCenter.MarketStatusChangedEvent -= Market_MarketStatusChangedEvent;
		}

		/// <summary>
		/// Symbol tracking starts on the first activation rather than in the constructor. Any
		/// SymbolId set before that point is handled by the direct call below.
		/// </summary>
		protected override void OnFirstActived()
		{
			base.OnFirstActived();
			// From here on, every raise of SymbolIdChanged re-resolves the symbol and moves the
			// subscription.
			SymbolIdChanged += SelfStockBS10_SymbolIdChanged;

			// Applies the SymbolId value present at activation, which was set before the handler
			// existed.
			SelfStockBS10_SymbolIdChanged();
			// The area flags are copied here as well as on config changes, so they match the
			// settings even if the config never changes afterwards.
			if (MyConfig != null)
			{
				BuyAreaFlag = MyConfig.BuyAreaCategory;
				SellAreaFlag = MyConfig.SellAreaCategory;
				KnockAreaFlag = MyConfig.KnockAreaCategory;
			}
		}

		/// <summary>
		/// Filters incoming SymbolID triggers. A code the quotation center knows, but whose symbol
		/// type is not Stock, is dropped before the base sees it. Other trigger names, null values
		/// and unknown codes all go on to base.OnTrigger.
		/// </summary>
		public override void OnTrigger(Wizard.TriggerInfo source, string name, object value)
		{
			if (name == "SymbolID" && value != null)
			{
				// value.ToString() is the lookup key. A null result means the code is unknown, and
				// such triggers are still passed on.
				var s = Business.BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
				if (s != null)
				{
					// Returning here skips base.OnTrigger entirely, so the base never receives a
					// non-stock symbol code.
					if (s.SymbolType != Quotation.SymbolType.Stock)
					{
						return;
					}
				}
			}
			base.OnTrigger(source, name, value);
		}

		/// <summary>
		/// Resolves SymbolId to a symbol object and moves the subscription to it, or clears
		/// everything when the lookup returns null. Resolving to the instance already in Symbol
		/// does nothing, so repeated events for one code neither resubscribe nor reset the bars.
		/// </summary>
		private void SelfStockBS10_SymbolIdChanged()
		{
			// SymbolId may be null or an unknown code. Both cases yield null here and take the
			// clearing branch further down.
			var s = Business.BusinessCenter.QuotationCenter.GetSymbol(SymbolId);
			if (s != null && s != Symbol)
			{
				// Old subscriptions are dropped before Symbol changes, so the proxy stops
				// delivering the previous symbol's updates.
				SP.UnSubscribeAll();
				Symbol = s;
				if (Symbol != null)
				{
					// Resets WidthRate to 1* and every depth bar to 0*, so bars from the previous
					// symbol are not shown while new data loads. A side whose largest quantity is
					// 0 keeps these zeros after SymbolCallback.
					WidthRate = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
					WidthRate1 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate2 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate3 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate4 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate5 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate6 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate7 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate8 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate9 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate10 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate11 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate12 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate13 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate14 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate15 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate16 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate17 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate18 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate19 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
					WidthRate20 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);

					// Both callbacks are set before SubscribeAsync, so data the proxy delivers for
					// this subscription reaches SP_Update from the start.
					SP.Init = SP_Update;
					SP.SimulateUpdate = SP_Update;
					SP.SubscribeAsync(Symbol);
					// Draws at once from what the symbol object already holds, without waiting for
					// the asynchronous subscription.
					SymbolCallback(Symbol);
				}
			}

			// Runs separately from the branch above. A null lookup result unsubscribes, clears
			// Symbol and resets every bar.
			if (s == null)
			{
				SP.UnSubscribeAll();
				Symbol = null;

				// The same reset layout as for a new symbol: a 1* ratio bar and empty depth bars.
				WidthRate = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
				WidthRate1 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate2 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate3 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate4 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate5 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate6 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate7 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate8 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate9 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate10 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate11 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate12 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate13 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate14 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate15 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate16 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate17 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate18 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate19 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
				WidthRate20 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
			}
		}

		/// <summary>
		/// Resets the bars to their idle layout when the current symbol's market reports Closed.
		/// Other statuses and other markets change nothing.
		/// </summary>
		private void Market_MarketStatusChangedEvent(object sender, Quotation.MarketStatusChangedArgs e)
		{
			// The body runs through CommonDispatcher's dispatcher, and Invoke waits for it to
			// finish. The dependency-property setters therefore run on that dispatcher's thread.
			QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new Action(() =>
				{
					// Symbol is read inside the dispatched delegate, so the check uses its value
					// at the time the body runs. With no current symbol, nothing is reset.
					if (Symbol != null && Symbol.Market == e.Market)
						if (e.Market.Status == Quotation.MarketStatus.Closed)
						{
							WidthRate = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
							WidthRate1 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate2 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate3 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate4 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate5 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate6 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate7 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate8 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate9 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate10 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate11 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate12 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate13 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate14 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate15 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate16 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate17 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate18 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate19 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);
							WidthRate20 = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star);

						}
				}));
		}

		/// <summary>
		/// Recomputes the widths from the given symbol's current data on the dispatcher thread. It
		/// is called right after subscribing and on each proxy update through SP_Update.
		/// </summary>
		private void SymbolCallback(Quotation.SymbolBase symb)
		{
			QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new Action(() =>
				{
					// Drops callbacks for a symbol that is no longer current, such as an update
					// that was queued before SymbolId moved to another code.
					if (Symbol != symb)
					{
						return;
					}
					// Values are read from the object Clone returns, not from Symbol itself. If
					// that object is not a SymbolBase, no width changes.
					var cloneSymbol = Symbol.Clone() as Quotation.SymbolBase;
					if (cloneSymbol != null)
					{
						#region Rate

						// A zero OuterVolume would make the division undefined, so WidthRate falls
						// back to 1* in that case.
						if (cloneSymbol.OuterVolume != 0)
						{
							// Adding 0.0 makes the division floating-point. InnerVolume 3000 over
							// OuterVolume 1500 gives 2*, and 1000 over 4000 gives 0.25* instead of
							// a truncated 0.
							WidthRate = new System.Windows.GridLength(((cloneSymbol.InnerVolume + 0.0) / cloneSymbol.OuterVolume), System.Windows.GridUnitType.Star);
						}
						else
						{
							WidthRate = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star);
						}
						// The largest of the ten buy quantities is the scale for every buy bar.
						// maxSellQty, on the next line, does the same for the sell side
						// independently.
						var maxBuyQty = Math.Max(cloneSymbol.BuyQty1, Math.Max(cloneSymbol.BuyQty2, Math.Max(cloneSymbol.BuyQty3, Math.Max(cloneSymbol.BuyQty4, Math.Max(cloneSymbol.BuyQty5, Math.Max(cloneSymbol.BuyQty6, Math.Max(cloneSymbol.BuyQty7, Math.Max(cloneSymbol.BuyQty8, Math.Max(cloneSymbol.BuyQty9, cloneSymbol.BuyQty10)))))))));
						var maxSellQty = Math.Max(cloneSymbol.SellQty1, Math.Max(cloneSymbol.SellQty2, Math.Max(cloneSymbol.SellQty3, Math.Max(cloneSymbol.SellQty4, Math.Max(cloneSymbol.SellQty5, Math.Max(cloneSymbol.SellQty6, Math.Max(cloneSymbol.SellQty7, Math.Max(cloneSymbol.SellQty8, Math.Max(cloneSymbol.SellQty9, cloneSymbol.SellQty10)))))))));
						// When the largest buy quantity is 0, this side is skipped entirely. The
						// buy bars then keep their previous values, which after a symbol switch
						// are the 0* reset values.
						if (maxBuyQty != 0)
						{
							// p = BuyQty1 / maxBuyQty lies between 0 and 1 for non-negative
							// quantities, and the star value p/(1-p) gives a column exactly the
							// share p beside a 1* sibling. Example: BuyQty1 300 with a maximum of
							// 1200 gives p 0.25 and a star of 0.25/0.75 ≈ 0.333. Then 0.333 /
							// (0.333 + 1) = 0.25.
							if (1 - (cloneSymbol.BuyQty1 + 0.0) / maxBuyQty > 0)
							{
								WidthRate1 = new System.Windows.GridLength(((cloneSymbol.BuyQty1 + 0.0) / maxBuyQty / (1 - (cloneSymbol.BuyQty1 + 0.0) / maxBuyQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								// The level holding the maximum has p = 1, where p/(1-p) has no
								// finite value, so 1000* is used instead. Beside a 1* sibling that
								// is 1000/1001, just under full width.
								WidthRate1 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							// Buy levels 2 to 10 repeat the same test and formula, each writing
							// its own bar from WidthRate2 to WidthRate10.
							if (1 - (cloneSymbol.BuyQty2 + 0.0) / maxBuyQty > 0)
							{
								WidthRate2 = new System.Windows.GridLength(((cloneSymbol.BuyQty2 + 0.0) / maxBuyQty / (1 - (cloneSymbol.BuyQty2 + 0.0) / maxBuyQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate2 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.BuyQty3 + 0.0) / maxBuyQty > 0)
							{
								WidthRate3 = new System.Windows.GridLength(((cloneSymbol.BuyQty3 + 0.0) / maxBuyQty / (1 - (cloneSymbol.BuyQty3 + 0.0) / maxBuyQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate3 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.BuyQty4 + 0.0) / maxBuyQty > 0)
							{
								WidthRate4 = new System.Windows.GridLength(((cloneSymbol.BuyQty4 + 0.0) / maxBuyQty / (1 - (cloneSymbol.BuyQty4 + 0.0) / maxBuyQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate4 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.BuyQty5 + 0.0) / maxBuyQty > 0)
							{
								WidthRate5 = new System.Windows.GridLength(((cloneSymbol.BuyQty5 + 0.0) / maxBuyQty / (1 - (cloneSymbol.BuyQty5 + 0.0) / maxBuyQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate5 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.BuyQty6 + 0.0) / maxBuyQty > 0)
							{
								WidthRate6 = new System.Windows.GridLength(((cloneSymbol.BuyQty6 + 0.0) / maxBuyQty / (1 - (cloneSymbol.BuyQty6 + 0.0) / maxBuyQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate6 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.BuyQty7 + 0.0) / maxBuyQty > 0)
							{
								WidthRate7 = new System.Windows.GridLength(((cloneSymbol.BuyQty7 + 0.0) / maxBuyQty / (1 - (cloneSymbol.BuyQty7 + 0.0) / maxBuyQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate7 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.BuyQty8 + 0.0) / maxBuyQty > 0)
							{
								WidthRate8 = new System.Windows.GridLength(((cloneSymbol.BuyQty8 + 0.0) / maxBuyQty / (1 - (cloneSymbol.BuyQty8 + 0.0) / maxBuyQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate8 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.BuyQty9 + 0.0) / maxBuyQty > 0)
							{
								WidthRate9 = new System.Windows.GridLength(((cloneSymbol.BuyQty9 + 0.0) / maxBuyQty / (1 - (cloneSymbol.BuyQty9 + 0.0) / maxBuyQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate9 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.BuyQty10 + 0.0) / maxBuyQty > 0)
							{
								WidthRate10 = new System.Windows.GridLength(((cloneSymbol.BuyQty10 + 0.0) / maxBuyQty / (1 - (cloneSymbol.BuyQty10 + 0.0) / maxBuyQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate10 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
						}
						// The sell side mirrors the buy side, scaling SellQty1 to SellQty10 by
						// maxSellQty into WidthRate11 to WidthRate20. A zero maximum leaves the
						// sell bars unchanged.
						if (maxSellQty != 0)
						{
							// Example: with maxSellQty 800, SellQty1 800 gives p = 1 and takes the
							// 1000* branch, while SellQty1 200 gives 0.25/0.75 ≈ 0.333*.
							if (1 - (cloneSymbol.SellQty1 + 0.0) / maxSellQty > 0)
							{
								WidthRate11 = new System.Windows.GridLength(((cloneSymbol.SellQty1 + 0.0) / maxSellQty / (1 - (cloneSymbol.SellQty1 + 0.0) / maxSellQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate11 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.SellQty2 + 0.0) / maxSellQty > 0)
							{
								WidthRate12 = new System.Windows.GridLength(((cloneSymbol.SellQty2 + 0.0) / maxSellQty / (1 - (cloneSymbol.SellQty2 + 0.0) / maxSellQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate12 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.SellQty3 + 0.0) / maxSellQty > 0)
							{
								WidthRate13 = new System.Windows.GridLength(((cloneSymbol.SellQty3 + 0.0) / maxSellQty / (1 - (cloneSymbol.SellQty3 + 0.0) / maxSellQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate13 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.SellQty4 + 0.0) / maxSellQty > 0)
							{
								WidthRate14 = new System.Windows.GridLength(((cloneSymbol.SellQty4 + 0.0) / maxSellQty / (1 - (cloneSymbol.SellQty4 + 0.0) / maxSellQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate14 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.SellQty5 + 0.0) / maxSellQty > 0)
							{
								WidthRate15 = new System.Windows.GridLength(((cloneSymbol.SellQty5 + 0.0) / maxSellQty / (1 - (cloneSymbol.SellQty5 + 0.0) / maxSellQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate15 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.SellQty6 + 0.0) / maxSellQty > 0)
							{
								WidthRate16 = new System.Windows.GridLength(((cloneSymbol.SellQty6 + 0.0) / maxSellQty / (1 - (cloneSymbol.SellQty6 + 0.0) / maxSellQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate16 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.SellQty7 + 0.0) / maxSellQty > 0)
							{
								WidthRate17 = new System.Windows.GridLength(((cloneSymbol.SellQty7 + 0.0) / maxSellQty / (1 - (cloneSymbol.SellQty7 + 0.0) / maxSellQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate17 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.SellQty8 + 0.0) / maxSellQty > 0)
							{
								WidthRate18 = new System.Windows.GridLength(((cloneSymbol.SellQty8 + 0.0) / maxSellQty / (1 - (cloneSymbol.SellQty8 + 0.0) / maxSellQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate18 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.SellQty9 + 0.0) / maxSellQty > 0)
							{
								WidthRate19 = new System.Windows.GridLength(((cloneSymbol.SellQty9 + 0.0) / maxSellQty / (1 - (cloneSymbol.SellQty9 + 0.0) / maxSellQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate19 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
							if (1 - (cloneSymbol.SellQty10 + 0.0) / maxSellQty > 0)
							{
								WidthRate20 = new System.Windows.GridLength(((cloneSymbol.SellQty10 + 0.0) / maxSellQty / (1 - (cloneSymbol.SellQty10 + 0.0) / maxSellQty)), System.Windows.GridUnitType.Star);
							}
							else
							{
								WidthRate20 = new System.Windows.GridLength(1000, System.Windows.GridUnitType.Star);
							}
						}
						#endregion
					}
				}));
		}

		/// <summary>
		/// Shared handler for the proxy's Init and SimulateUpdate. The sender is taken as the
		/// updated symbol, and SymbolCallback checks it against Symbol before using it.
		/// </summary>
		private void SP_Update(object sender, Quotation.UpdateEventArgs e)
		{
			SymbolCallback(sender as Quotation.SymbolBase);
		}

		/// <summary>
		/// Gets or sets SymbolID on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty SymbolIdProperty =
			System.Windows.DependencyProperty.Register("SymbolId", typeof(string), typeof(SelfStockBS10), 
				new System.Windows.FrameworkPropertyMetadata(null, 
					System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		/// <summary>
		/// Marked to take part in SymbolID triggers both ways. OnTrigger filters which symbols
		/// get through.
		/// </summary>
		[Wizard.AutoTrigger("SymbolID", Wizard.AutoTriggerMode.TwoWay)]
		public string SymbolId
		{
			get { return (string)GetValue(SymbolIdProperty); }
			set { SetValue(SymbolIdProperty, value); }
		}

		/// <summary>
		/// OnFirstActived attaches SelfStockBS10_SymbolIdChanged to this event. That handler takes
		/// no arguments and rereads SymbolId itself.
		/// </summary>
		public event Wizard.PropertyChangedHandler SymbolIdChanged;

		/// <summary>
		/// Gets or sets Symbol on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty SymbolProperty =
			System.Windows.DependencyProperty.Register("Symbol", typeof(Quotation.SymbolBase), typeof(SelfStockBS10), 
				new System.Windows.FrameworkPropertyMetadata(null, 
					System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, 
						Wizard.ControlBase.DefaultPropertyChangedCallback));

		/// <summary>
		/// Quotation object resolved from SymbolId by SelfStockBS10_SymbolIdChanged. SymbolCallback
		/// compares against it, and the order commands read its ServerCode.
		/// </summary>
		public Quotation.SymbolBase Symbol
		{
			get { return (Quotation.SymbolBase)GetValue(SymbolProperty); }
			set { SetValue(SymbolProperty, value); }
		}

		public event Wizard.PropertyChangedHandler SymbolChanged;

		#region 下单按钮
		/// <summary>
		/// Gets or sets BuyOrder on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty BuyOrderProperty =
			System.Windows.DependencyProperty.Register("BuyOrder", typeof(System.Windows.Input.ICommand), typeof(SelfStockBS10), 
				new System.Windows.FrameworkPropertyMetadata(Wizard.ControlBase.DefaultControlCommandChangedCallback));

		/// <summary>
		/// Command for the buy action. The constructor fills it with DefaultBuyOrder unless it
		/// returned early. Its metadata has only a change callback, so the default is null and no
		/// two-way binding flag is set.
		/// </summary>
		public System.Windows.Input.ICommand BuyOrder
		{
			get { return (System.Windows.Input.ICommand)GetValue(BuyOrderProperty); }
			set { SetValue(BuyOrderProperty, value); }
		}

		/// <summary>
		/// Builds a new command on every read. Only the instance assigned in the constructor is
		/// kept in BuyOrder.
		/// </summary>
		public System.Windows.Input.ICommand DefaultBuyOrder
		{
			get
			{
				// The double command parameter cc is passed straight to OrderWindow.Show, together
				// with the symbol's ServerCode and the buy area.
				return new QuadeRia.Common.Commands.DelegateCommand<double>(cc =>
				{
					// Symbol is read when the command executes, not when it was created, so the
					// command follows later symbol changes. With no current symbol, executing does
					// nothing.
					if (Symbol != null)
						Business.OrderWindow.Show(Symbol.ServerCode, cc, true, Business.BSArea.BuyArea, this, Business.TradeType.StockOrder);
				});
			}
		}

		/// <summary>
		/// Gets or sets SellOrder on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty SellOrderProperty =
			System.Windows.DependencyProperty.Register("SellOrder", typeof(System.Windows.Input.ICommand), typeof(SelfStockBS10), 
				new System.Windows.FrameworkPropertyMetadata(Wizard.ControlBase.DefaultControlCommandChangedCallback));

		/// <summary>
		/// Command for the sell action. It is filled with DefaultSellOrder in the constructor and
		/// has the same metadata as BuyOrder.
		/// </summary>
		public System.Windows.Input.ICommand SellOrder
		{
			get { return (System.Windows.Input.ICommand)GetValue(SellOrderProperty); }
			set { SetValue(SellOrderProperty, value); }
		}

		/// <summary>
		/// Same as DefaultBuyOrder except that it opens the order window with BSArea.SellArea.
		/// </summary>
		public System.Windows.Input.ICommand DefaultSellOrder
		{
			get
			{
				return new QuadeRia.Common.Commands.DelegateCommand<double>(cc =>
				{
					if (Symbol != null)
						Business.OrderWindow.Show(Symbol.ServerCode, cc, true, Business.BSArea.SellArea, this, Business.TradeType.StockOrder);
				});
			}
		}

		/// <summary>
		/// Gets or sets KnockOrder on SelfStockBS10.
		/// </summary>
		public static readonly System.Windows.DependencyProperty KnockOrderProperty =
			System.Windows.DependencyProperty.Register("KnockOrder", typeof(System.Windows.Input.ICommand), typeof(SelfStockBS10), 
				new System.Windows.FrameworkPropertyMetadata(Wizard.ControlBase.DefaultControlCommandChangedCallback));

		/// <summary>
		/// Command for the knock action. It is filled with DefaultKnockOrder in the constructor and
		/// has the same metadata as BuyOrder.
		/// </summary>
		public System.Windows.Input.ICommand KnockOrder
		{
			get { return (System.Windows.Input.ICommand)GetValue(KnockOrderProperty); }
			set { SetValue(KnockOrderProperty, value); }
		}

		/// <summary>
		/// Same as DefaultBuyOrder except that it opens the order window with BSArea.KnockArea.
		/// </summary>
		public System.Windows.Input.ICommand DefaultKnockOrder
		{
			get
			{
				return new QuadeRia.Common.Commands.DelegateCommand<double>(cc =>
				{
					if (Symbol != null)
						Business.OrderWindow.Show(Symbol.ServerCode, cc, true, Business.BSArea.KnockArea, this, Business.TradeType.StockOrder);
				});
			}
		}

		#endregion

	}
}
