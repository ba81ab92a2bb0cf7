/*
 * Shows a live order book for an option symbol and turns its volumes and quantities into
 * star-sized column widths. A change of SymbolId looks the symbol up in the quotation center,
 * resets the widths, subscribes SP to the fields in SubscribeFields and paints once. Each later
 * Init or Update from SP calls SymbolCallback on the dispatcher, which recomputes the widths.
 * Orientation picks the template and also how the ten level widths map to buy and sell levels. The
 * three area flags mirror the user's SaleCategory config, which is read only in OnFirstActived,
 * and the three order commands open an OrderWindow for the current symbol.
 */
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.Business;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.Wizard;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cubic.DiyComponents
{
  public class OptionBS5 : WindowBase
  {
    /// <summary>
    /// Width of the volume column. It starts at 1* and returns to 1* on every reset. SymbolCallback
    /// sets it to InnerVolume / OuterVolume, so an inner volume of 300 and an outer volume of 200
    /// give 1.5*.
    /// </summary>
    public static readonly DependencyProperty WidthRateProperty = DependencyProperty.Register("WidthRate", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(1.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    /// <summary>
    /// WidthRate1 through WidthRate10 each hold the star width of one order-book level, and all
    /// start at 0*. Which buy or sell level fills which slot depends on Orientation, as shown in
    /// SymbolCallback.
    /// </summary>
    public static readonly DependencyProperty WidthRate1Property = DependencyProperty.Register("WidthRate1", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(0.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty WidthRate2Property = DependencyProperty.Register("WidthRate2", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(0.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty WidthRate3Property = DependencyProperty.Register("WidthRate3", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(0.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty WidthRate4Property = DependencyProperty.Register("WidthRate4", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(0.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty WidthRate5Property = DependencyProperty.Register("WidthRate5", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(0.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty WidthRate6Property = DependencyProperty.Register("WidthRate6", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(0.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty WidthRate7Property = DependencyProperty.Register("WidthRate7", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(0.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty WidthRate8Property = DependencyProperty.Register("WidthRate8", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(0.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty WidthRate9Property = DependencyProperty.Register("WidthRate9", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(0.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty WidthRate10Property = DependencyProperty.Register("WidthRate10", typeof (GridLength), typeof (OptionBS5), new FrameworkPropertyMetadata(new GridLength(0.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    /// <summary>
    /// The three area flags keep this space default until OnFirstActived copies them from
    /// SaleCategory. After that they follow each config change.
    /// </summary>
    public static readonly DependencyProperty BuyAreaFlagProperty = DependencyProperty.Register("BuyAreaFlag", typeof (char), typeof (OptionBS5), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty SellAreaFlagProperty = DependencyProperty.Register("SellAreaFlag", typeof (char), typeof (OptionBS5), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    public static readonly DependencyProperty KnockAreaFlagProperty = DependencyProperty.Register("KnockAreaFlag", typeof (char), typeof (OptionBS5), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    /// <summary>
    /// Defaults to Vertical. Each of the two values selects a matching TemplateKey in
    /// OptionBS5_OrientationChanged and OnFirstActived.
    /// </summary>
    public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof (Orientation), typeof (OptionBS5), new FrameworkPropertyMetadata(Orientation.Vertical, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    /// <summary>
    /// Id text that arrives through the SymbolID trigger or a binding. The symbol it resolves to is
    /// kept in Symbol.
    /// </summary>
    public static readonly DependencyProperty SymbolIdProperty = DependencyProperty.Register("SymbolId", typeof (string), typeof (OptionBS5), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    /// <summary>
    /// The symbol whose data drives the widths. SymbolCallback ignores any update whose symbol is
    /// not this same instance.
    /// </summary>
    public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof (SymbolBase), typeof (OptionBS5), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
    /// <summary>
    /// The order commands have no default in their metadata. The constructor fills them with the
    /// Default* commands, but only outside design mode and only on the main thread.
    /// </summary>
    public static readonly DependencyProperty BuyOrderProperty = DependencyProperty.Register("BuyOrder", typeof (ICommand), typeof (OptionBS5), new FrameworkPropertyMetadata(new PropertyChangedCallback(ControlBase.DefaultControlCommandChangedCallback)));
    public static readonly DependencyProperty SellOrderProperty = DependencyProperty.Register("SellOrder", typeof (ICommand), typeof (OptionBS5), new FrameworkPropertyMetadata(new PropertyChangedCallback(ControlBase.DefaultControlCommandChangedCallback)));
    public static readonly DependencyProperty KnockOrderProperty = DependencyProperty.Register("KnockOrder", typeof (ICommand), typeof (OptionBS5), new FrameworkPropertyMetadata(new PropertyChangedCallback(ControlBase.DefaultControlCommandChangedCallback)));
    /// <summary>
    /// User config node filled in OnFirstActived. It is null until then, which is why OnDispose
    /// checks it before detaching.
    /// </summary>
    private SaleCategory MyConfig;
    /// <summary>
    /// Quote subscription for the current symbol, built once per control with SubscribeFields.
    /// OnDispose disposes it and sets it to null.
    /// </summary>
    private SubscribeProxy SP =
            new SubscribeProxy(SubscribeFields);
    /// <summary>
    /// Fields requested from the quote feed. They include inner and outer volume and five price and
    /// quantity levels on each side, which are the values SymbolCallback reads.
    /// </summary>
    private static SymbolField[] SubscribeFields = new SymbolField[27]
    {
      SymbolField.KnockPrice,
      SymbolField.VolumeRate,
      SymbolField.VolumeDiff,
      SymbolField.InnerVolume,
      SymbolField.OuterVolume,
      SymbolField.BuyPrice1,
      SymbolField.BuyPrice2,
      SymbolField.BuyPrice3,
      SymbolField.BuyPrice4,
      SymbolField.BuyPrice5,
      SymbolField.SellPrice1,
      SymbolField.SellPrice2,
      SymbolField.SellPrice3,
      SymbolField.SellPrice4,
      SymbolField.SellPrice5,
      SymbolField.BuyQty1,
      SymbolField.BuyQty2,
      SymbolField.BuyQty3,
      SymbolField.BuyQty4,
      SymbolField.BuyQty5,
      SymbolField.SellQty1,
      SymbolField.SellQty2,
      SymbolField.SellQty3,
      SymbolField.SellQty4,
      SymbolField.SellQty5,
      SymbolField.ContractTimes,
      SymbolField.PositDiff
    };

    public GridLength WidthRate
    {
      get
      {
        return (GridLength) this.GetValue(WidthRateProperty);
      }
      set
      {
        this.SetValue(WidthRateProperty, value);
      }
    }

    /// <summary>
    /// The constructor listens only to SymbolIdChanged and OrientationChanged. The other change
    /// events declared in this class have no listener in it.
    /// </summary>
    public event PropertyChangedHandler WidthRateChanged;

    public GridLength WidthRate1
    {
      get
      {
        return (GridLength) this.GetValue(WidthRate1Property);
      }
      set
      {
        this.SetValue(WidthRate1Property, value);
      }
    }

    public event PropertyChangedHandler WidthRate1Changed;

    public GridLength WidthRate2
    {
      get
      {
        return (GridLength) this.GetValue(WidthRate2Property);
      }
      set
      {
        this.SetValue(WidthRate2Property, value);
      }
    }

    public event PropertyChangedHandler WidthRate2Changed;

    public GridLength WidthRate3
    {
      get
      {
        return (GridLength) this.GetValue(WidthRate3Property);
      }
      set
      {
        this.SetValue(WidthRate3Property, value);
      }
    }

    public event PropertyChangedHandler WidthRate3Changed;

    public GridLength WidthRate4
    {
      get
      {
        return (GridLength) this.GetValue(WidthRate4Property);
      }
      set
      {
        this.SetValue(WidthRate4Property, value);
      }
    }

    public event PropertyChangedHandler WidthRate4Changed;

    public GridLength WidthRate5
    {
      get
      {
        return (GridLength) this.GetValue(WidthRate5Property);
      }
      set
      {
        this.SetValue(WidthRate5Property, value);
      }
    }

    public event PropertyChangedHandler WidthRate5Changed;

    public GridLength WidthRate6
    {
      get
      {
        return (GridLength) this.GetValue(WidthRate6Property);
      }
      set
      {
        this.SetValue(WidthRate6Property, value);
      }
    }

    public event PropertyChangedHandler WidthRate6Changed;

    public GridLength WidthRate7
    {
      get
      {
        return (GridLength) this.GetValue(WidthRate7Property);
      }
      set
      {
        this.SetValue(WidthRate7Property, value);
      }
    }

    public event PropertyChangedHandler WidthRate7Changed;

    public GridLength WidthRate8
    {
      get
      {
        return (GridLength) this.GetValue(WidthRate8Property);
      }
      set
      {
        this.SetValue(WidthRate8Property, value);
      }
    }

    public event PropertyChangedHandler WidthRate8Changed;

    public GridLength WidthRate9
    {
      get
      {
        return (GridLength) this.GetValue(WidthRate9Property);
      }
      set
      {
        this.SetValue(WidthRate9Property, value);
      }
    }

    public event PropertyChangedHandler WidthRate9Changed;

    public GridLength WidthRate10
    {
      get
      {
        return (GridLength) this.GetValue(WidthRate10Property);
      }
      set
      {
        this.SetValue(WidthRate10Property, value);
      }
    }

    public event PropertyChangedHandler WidthRate10Changed;

    public char BuyAreaFlag
    {
      get
      {
        return (char) this.GetValue(BuyAreaFlagProperty);
      }
      set
      {
        this.SetValue(BuyAreaFlagProperty, value);
      }
    }

    public event PropertyChangedHandler BuyAreaFlagChanged;

    public char SellAreaFlag
    {
      get
      {
        return (char) this.GetValue(SellAreaFlagProperty);
      }
      set
      {
        this.SetValue(SellAreaFlagProperty, value);
      }
    }

    public event PropertyChangedHandler SellAreaFlagChanged;

    public char KnockAreaFlag
    {
      get
      {
        return (char) this.GetValue(KnockAreaFlagProperty);
      }
      set
      {
        this.SetValue(KnockAreaFlagProperty, value);
      }
    }

    public event PropertyChangedHandler KnockAreaFlagChanged;

    public Orientation Orientation
    {
      get
      {
        return (Orientation) this.GetValue(OrientationProperty);
      }
      set
      {
        this.SetValue(OrientationProperty, value);
      }
    }

    public event PropertyChangedHandler OrientationChanged;

    /// <summary>
    /// Loads the XAML before anything else. The wiring below runs only in a running application and
    /// only on the main thread.
    /// </summary>
    public OptionBS5()
    {
      Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionBS5.xaml", UriKind.Relative));
      // In the designer or off the main thread the constructor returns here. The order commands
      // then stay null and no handlers are attached. OnDispose still removes the market handler,
      // and removing a handler that was never added has no effect.
      if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
        return;
      // Each Default* getter builds a new command, so these assignments fix one command instance
      // per control.
      this.SellOrder = this.DefaultSellOrder;
      this.BuyOrder = this.DefaultBuyOrder;
      this.KnockOrder = this.DefaultKnockOrder;
      this.SymbolIdChanged += new PropertyChangedHandler(this.OptionBS5_SymbolIdChanged);
      // This is an event on the shared quotation center, so it outlives this control. OnDispose
      // removes the handler again.
      QuotationCenter.QuotCenter.MarketStatusChangedEvent += new EventHandler<MarketStatusChangedArgs>(this.Market_MarketStatusChangedEvent);
      this.OrientationChanged += new PropertyChangedHandler(this.OptionBS5_OrientationChanged);
    }

    /// <summary>
    /// Only swaps the template key. Widths computed under the old orientation keep their old
    /// mapping until the next update reaches SymbolCallback.
    /// </summary>
    private void OptionBS5_OrientationChanged()
    {
      if (this.Orientation == Orientation.Horizontal)
      {
        this.TemplateKey = "HorizontalTemplate";
      }
      else
      {
        if (this.Orientation != Orientation.Vertical)
          return;
        this.TemplateKey = "VerticalTemplate";
      }
    }

    /// <summary>
    /// Copies all three flags on any property change of the config, whichever property the event
    /// names.
    /// </summary>
    private void MyConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      this.BuyAreaFlag = this.MyConfig.BuyAreaCategory;
      this.SellAreaFlag = this.MyConfig.SellAreaCategory;
      this.KnockAreaFlag = this.MyConfig.KnockAreaCategory;
    }

    /// <summary>
    /// On first activation this picks the template for the current Orientation, reads the config
    /// and then runs the SymbolId handler. That way an id set before activation is resolved now. If
    /// the id was already resolved, the symbol found is the same one and the handler changes
    /// nothing.
    /// </summary>
    protected override void OnFirstActived()
    {
      base.OnFirstActived();
      if (this.Orientation == Orientation.Horizontal)
      {
        this.TemplateKey = "HorizontalTemplate";
      }
      else if (this.Orientation == Orientation.Vertical)
      {
        this.TemplateKey = "VerticalTemplate";
      }
      // Fills MyConfig through the out parameter. The next line dereferences it, so it must come
      // back non-null.
      ConfigTool.GetNodeInUserConfig<SaleCategory>(out this.MyConfig);
      this.MyConfig.PropertyChanged += new PropertyChangedEventHandler(this.MyConfig_PropertyChanged);
      this.BuyAreaFlag = this.MyConfig.BuyAreaCategory;
      this.SellAreaFlag = this.MyConfig.SellAreaCategory;
      this.KnockAreaFlag = this.MyConfig.KnockAreaCategory;
      this.OptionBS5_SymbolIdChanged();
    }

    /// <summary>
    /// Undoes the setup: detaches the config handler, disposes the quote subscription and removes
    /// the market handler.
    /// </summary>
    public override void OnDispose()
    {
      base.OnDispose();
      if (this.MyConfig != null)
        this.MyConfig.PropertyChanged -= new PropertyChangedEventHandler(this.MyConfig_PropertyChanged);
      if (this.SP != null && !this.SP.IsDisposed)
      {
        this.SP.Dispose();
        // Because SP is set to null, a second OnDispose skips the dispose.
        this.SP = null;
      }
      QuotationCenter.QuotCenter.MarketStatusChangedEvent -= new EventHandler<MarketStatusChangedArgs>(this.Market_MarketStatusChangedEvent);
    }

    /// <summary>
    /// A SymbolID trigger that resolves to a symbol other than an option stops here and is not passed
    /// to the base class. Option symbols, null values and unknown ids are forwarded unchanged.
    /// </summary>
    public override void OnTrigger(TriggerInfo source, string name, object value)
    {
      // GetSymbol receives value.ToString(), so any non-null value is treated as an id.
      if (name == "SymbolID" && value != null)
      {
        SymbolBase symbol = Cubic.Business.BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
        if (symbol != null && symbol.SymbolType != SymbolType.Option)
          return;
      }
      base.OnTrigger(source, name, value);
    }

    /// <summary>
    /// Resolves SymbolId into Symbol, with three cases. A different symbol is resubscribed and
    /// painted. The same symbol changes nothing. An id that resolves to nothing clears the
    /// subscription, the widths and Symbol.
    /// </summary>
    private void OptionBS5_SymbolIdChanged()
    {
      SymbolBase symbol = Cubic.Business.BusinessCenter.QuotationCenter.GetSymbol(this.SymbolId);
      if (symbol != null && symbol != this.Symbol)
      {
        // The old subscription is dropped before Symbol changes. Any late update from it also
        // fails the identity check in SymbolCallback.
        this.SP.UnSubscribeAll();
        this.Symbol = symbol;
        // The widths are reset so the previous symbol's book does not stay on screen while the new
        // data arrives.
        this.WidthRate = new GridLength(1.0, GridUnitType.Star);
        this.WidthRate1 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate2 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate3 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate4 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate5 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate6 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate7 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate8 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate9 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate10 = new GridLength(0.0, GridUnitType.Star);
        // The initial snapshot and later updates both go through SP_Update, so they are painted
        // the same way.
        this.SP.Init = new Action<object, UpdateEventArgs>(this.SP_Update);
        this.SP.Update = new Action<object, UpdateEventArgs>(this.SP_Update);
        this.SP.SubscribeAsync(this.Symbol, null, Timeout.None);
        // Paints immediately from whatever data the symbol already holds, without waiting for the
        // first callback.
        this.SymbolCallback(this.Symbol);
      }
      // A resolved symbol, new or unchanged, stops here. Only an id that resolves to nothing falls
      // through to the clearing code.
      if (symbol != null)
        return;
      this.SP.UnSubscribeAll();
      this.WidthRate = new GridLength(1.0, GridUnitType.Star);
      this.WidthRate1 = new GridLength(0.0, GridUnitType.Star);
      this.WidthRate2 = new GridLength(0.0, GridUnitType.Star);
      this.WidthRate3 = new GridLength(0.0, GridUnitType.Star);
      this.WidthRate4 = new GridLength(0.0, GridUnitType.Star);
      this.WidthRate5 = new GridLength(0.0, GridUnitType.Star);
      this.WidthRate6 = new GridLength(0.0, GridUnitType.Star);
      this.WidthRate7 = new GridLength(0.0, GridUnitType.Star);
      this.WidthRate8 = new GridLength(0.0, GridUnitType.Star);
      this.WidthRate9 = new GridLength(0.0, GridUnitType.Star);
      this.WidthRate10 = new GridLength(0.0, GridUnitType.Star);
      // With Symbol null, the market handler no longer matches any market and the order commands
      // do nothing.
      this.Symbol = null;
    }

    /// <summary>
    /// Runs on the dispatcher. The widths are reset only when the current symbol's own market
    /// changes to Open; the next SP update paints them again.
    /// </summary>
    private void Market_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
    {
      CommonDispatcher.Dispatcher.Invoke(new Action(() =>
      {
        // Examples: another market opening, or this market closing, leaves the widths as they are.
        if (this.Symbol == null || this.Symbol.Market != e.Market || e.Market.Status != MarketStatus.Open)
          return;
        this.WidthRate = new GridLength(1.0, GridUnitType.Star);
        this.WidthRate1 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate2 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate3 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate4 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate5 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate6 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate7 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate8 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate9 = new GridLength(0.0, GridUnitType.Star);
        this.WidthRate10 = new GridLength(0.0, GridUnitType.Star);
      }), new object[0]);
    }

    /// <summary>
    /// Recomputes the volume width and the ten level widths on the dispatcher. symb is the symbol
    /// the update came from.
    /// </summary>
    private void SymbolCallback(SymbolBase symb)
    {
      CommonDispatcher.Dispatcher.Invoke(new Action(() =>
      {
        // Drops updates for any symbol other than the current one, such as a late update from a
        // symbol that was just replaced.
        if (this.Symbol != symb)
          return;
        // All values below are read from the result of Clone. If that result is not a SymbolBase,
        // nothing is painted.
        SymbolBase symbolBase = this.Symbol.Clone() as SymbolBase;
        if (symbolBase == null)
          return;
        // Ratio of inner to outer volume as a star width, for example 300 / 200 = 1.5*. The + 0.0
        // forces floating-point division. A zero outer volume falls back to 1*.
        if (symbolBase.OuterVolume != 0L)
          this.WidthRate = new GridLength((symbolBase.InnerVolume + 0.0) / symbolBase.OuterVolume, GridUnitType.Star);
        else
          this.WidthRate = new GridLength(1.0, GridUnitType.Star);
        // Horizontal layout: buy levels 1 to 5 go to WidthRate1 to WidthRate5, and sell levels 1
        // to 5 go to WidthRate6 to WidthRate10. Each side is scaled by its own largest quantity.
        if (this.Orientation == Orientation.Horizontal)
        {
          long maxBuyQty = Math.Max(symbolBase.BuyQty1, Math.Max(symbolBase.BuyQty2, Math.Max(symbolBase.BuyQty3, Math.Max(symbolBase.BuyQty4, symbolBase.BuyQty5))));
          long maxSellQty = Math.Max(symbolBase.SellQty1, Math.Max(symbolBase.SellQty2, Math.Max(symbolBase.SellQty3, Math.Max(symbolBase.SellQty4, symbolBase.SellQty5))));
          // Each level uses r = qty / max and the star width r / (1 − r). For this width x, x / (x
          // + 1) = r. Example: qty 25 and max 100 give r 0.25 and 0.333*. The level that equals
          // max has r = 1, which would divide by zero, so it gets 1000* instead.
          if (maxBuyQty != 0L)
          {
            if (1.0 - (double) (symbolBase.BuyQty1 + 0) / maxBuyQty > 0.0)
              this.WidthRate1 = new GridLength((double) (symbolBase.BuyQty1 + 0) / maxBuyQty / (1.0 - (double) (symbolBase.BuyQty1 + 0) / maxBuyQty), GridUnitType.Star);
            else
              this.WidthRate1 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.BuyQty2 + 0) / maxBuyQty > 0.0)
              this.WidthRate2 = new GridLength((double) (symbolBase.BuyQty2 + 0) / maxBuyQty / (1.0 - (double) (symbolBase.BuyQty2 + 0) / maxBuyQty), GridUnitType.Star);
            else
              this.WidthRate2 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.BuyQty3 + 0) / maxBuyQty > 0.0)
              this.WidthRate3 = new GridLength((double) (symbolBase.BuyQty3 + 0) / maxBuyQty / (1.0 - (double) (symbolBase.BuyQty3 + 0) / maxBuyQty), GridUnitType.Star);
            else
              this.WidthRate3 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.BuyQty4 + 0) / maxBuyQty > 0.0)
              this.WidthRate4 = new GridLength((double) (symbolBase.BuyQty4 + 0) / maxBuyQty / (1.0 - (double) (symbolBase.BuyQty4 + 0) / maxBuyQty), GridUnitType.Star);
            else
              this.WidthRate4 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.BuyQty5 + 0) / maxBuyQty > 0.0)
              this.WidthRate5 = new GridLength((double) (symbolBase.BuyQty5 + 0) / maxBuyQty / (1.0 - (double) (symbolBase.BuyQty5 + 0) / maxBuyQty), GridUnitType.Star);
            else
              this.WidthRate5 = new GridLength(1000.0, GridUnitType.Star);
          }
          // The sell side uses the same formula. When a side's max is 0, its five widths keep
          // whatever they held, such as the 0* from the last reset.
          if (maxSellQty != 0L)
          {
            if (1.0 - (double) (symbolBase.SellQty1 + 0) / maxSellQty > 0.0)
              this.WidthRate6 = new GridLength((double) (symbolBase.SellQty1 + 0) / maxSellQty / (1.0 - (double) (symbolBase.SellQty1 + 0) / maxSellQty), GridUnitType.Star);
            else
              this.WidthRate6 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.SellQty2 + 0) / maxSellQty > 0.0)
              this.WidthRate7 = new GridLength((double) (symbolBase.SellQty2 + 0) / maxSellQty / (1.0 - (double) (symbolBase.SellQty2 + 0) / maxSellQty), GridUnitType.Star);
            else
              this.WidthRate7 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.SellQty3 + 0) / maxSellQty > 0.0)
              this.WidthRate8 = new GridLength((double) (symbolBase.SellQty3 + 0) / maxSellQty / (1.0 - (double) (symbolBase.SellQty3 + 0) / maxSellQty), GridUnitType.Star);
            else
              this.WidthRate8 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.SellQty4 + 0) / maxSellQty > 0.0)
              this.WidthRate9 = new GridLength((double) (symbolBase.SellQty4 + 0) / maxSellQty / (1.0 - (double) (symbolBase.SellQty4 + 0) / maxSellQty), GridUnitType.Star);
            else
              this.WidthRate9 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.SellQty5 + 0) / maxSellQty > 0.0)
            {
              this.WidthRate10 = new GridLength((double) (symbolBase.SellQty5 + 0) / maxSellQty / (1.0 - (double) (symbolBase.SellQty5 + 0) / maxSellQty), GridUnitType.Star);
              // These returns only end the lambda early. No code follows the branches.
              return;
            }
            this.WidthRate10 = new GridLength(1000.0, GridUnitType.Star);
            return;
          }
        }
        else
        {
          // Vertical layout: one common max is taken over all ten quantities, so both sides share
          // one scale.
          long maxQty = Math.Max(symbolBase.BuyQty1, Math.Max(symbolBase.BuyQty2, Math.Max(symbolBase.BuyQty3, Math.Max(symbolBase.BuyQty4, Math.Max(symbolBase.BuyQty5, Math.Max(symbolBase.SellQty1, Math.Max(symbolBase.SellQty2, Math.Max(symbolBase.SellQty3, Math.Max(symbolBase.SellQty4, symbolBase.SellQty5)))))))));
          if (maxQty != 0L)
          {
            // Buy levels 1 to 5 map in order to WidthRate6 to WidthRate10.
            if (1.0 - (double) (symbolBase.BuyQty1 + 0) / maxQty > 0.0)
              this.WidthRate6 = new GridLength((double) (symbolBase.BuyQty1 + 0) / maxQty / (1.0 - (double) (symbolBase.BuyQty1 + 0) / maxQty), GridUnitType.Star);
            else
              this.WidthRate6 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.BuyQty2 + 0) / maxQty > 0.0)
              this.WidthRate7 = new GridLength((double) (symbolBase.BuyQty2 + 0) / maxQty / (1.0 - (double) (symbolBase.BuyQty2 + 0) / maxQty), GridUnitType.Star);
            else
              this.WidthRate7 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.BuyQty3 + 0) / maxQty > 0.0)
              this.WidthRate8 = new GridLength((double) (symbolBase.BuyQty3 + 0) / maxQty / (1.0 - (double) (symbolBase.BuyQty3 + 0) / maxQty), GridUnitType.Star);
            else
              this.WidthRate8 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.BuyQty4 + 0) / maxQty > 0.0)
              this.WidthRate9 = new GridLength((double) (symbolBase.BuyQty4 + 0) / maxQty / (1.0 - (double) (symbolBase.BuyQty4 + 0) / maxQty), GridUnitType.Star);
            else
              this.WidthRate9 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.BuyQty5 + 0) / maxQty > 0.0)
              this.WidthRate10 = new GridLength((double) (symbolBase.BuyQty5 + 0) / maxQty / (1.0 - (double) (symbolBase.BuyQty5 + 0) / maxQty), GridUnitType.Star);
            else
              this.WidthRate10 = new GridLength(1000.0, GridUnitType.Star);
            // Sell levels map in reverse, level 1 to WidthRate5 up to level 5 to WidthRate1.
            // WidthRate1 to WidthRate10 therefore run sell 5 down to sell 1, then buy 1 up to buy
            // 5. Example: BuyQty1 = 80 as the max and SellQty5 = 40 give WidthRate6 = 1000* and
            // WidthRate1 = 0.5 / 0.5 = 1*.
            if (1.0 - (double) (symbolBase.SellQty1 + 0) / maxQty > 0.0)
              this.WidthRate5 = new GridLength((double) (symbolBase.SellQty1 + 0) / maxQty / (1.0 - (double) (symbolBase.SellQty1 + 0) / maxQty), GridUnitType.Star);
            else
              this.WidthRate5 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.SellQty2 + 0) / maxQty > 0.0)
              this.WidthRate4 = new GridLength((double) (symbolBase.SellQty2 + 0) / maxQty / (1.0 - (double) (symbolBase.SellQty2 + 0) / maxQty), GridUnitType.Star);
            else
              this.WidthRate4 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.SellQty3 + 0) / maxQty > 0.0)
              this.WidthRate3 = new GridLength((double) (symbolBase.SellQty3 + 0) / maxQty / (1.0 - (double) (symbolBase.SellQty3 + 0) / maxQty), GridUnitType.Star);
            else
              this.WidthRate3 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.SellQty4 + 0) / maxQty > 0.0)
              this.WidthRate2 = new GridLength((double) (symbolBase.SellQty4 + 0) / maxQty / (1.0 - (double) (symbolBase.SellQty4 + 0) / maxQty), GridUnitType.Star);
            else
              this.WidthRate2 = new GridLength(1000.0, GridUnitType.Star);
            if (1.0 - (double) (symbolBase.SellQty5 + 0) / maxQty > 0.0)
            {
              this.WidthRate1 = new GridLength((double) (symbolBase.SellQty5 + 0) / maxQty / (1.0 - (double) (symbolBase.SellQty5 + 0) / maxQty), GridUnitType.Star);
              return;
            }
            this.WidthRate1 = new GridLength(1000.0, GridUnitType.Star);
          }
        }
      }), new object[0]);
    }

    /// <summary>
    /// SP callback for both Init and Update. A sender that is not a SymbolBase arrives as null and
    /// is compared against Symbol like any other.
    /// </summary>
    private void SP_Update(object sender, UpdateEventArgs e)
    {
      this.SymbolCallback(sender as SymbolBase);
    }

    /// <summary>
    /// Uses the same SymbolID name that OnTrigger checks.
    /// </summary>
    [AutoTrigger("SymbolID", AutoTriggerMode.TwoWay)]
    public string SymbolId
    {
      get
      {
        return (string) this.GetValue(OptionBS5.SymbolIdProperty);
      }
      set
      {
        this.SetValue(OptionBS5.SymbolIdProperty, value);
      }
    }

    /// <summary>
    /// The constructor attaches OptionBS5_SymbolIdChanged to this event.
    /// </summary>
    public event PropertyChangedHandler SymbolIdChanged;

    public SymbolBase Symbol
    {
      get
      {
        return (SymbolBase) this.GetValue(OptionBS5.SymbolProperty);
      }
      set
      {
        this.SetValue(OptionBS5.SymbolProperty, value);
      }
    }

    public event PropertyChangedHandler SymbolChanged;

    public ICommand BuyOrder
    {
      get
      {
        return (ICommand) this.GetValue(OptionBS5.BuyOrderProperty);
      }
      set
      {
        this.SetValue(OptionBS5.BuyOrderProperty, value);
      }
    }

    /// <summary>
    /// Each get builds a new command. Running it with a price opens an OrderWindow for the buy area
    /// with the current symbol's server code and the option trade type. With no symbol, it does
    /// nothing.
    /// </summary>
    public ICommand DefaultBuyOrder
    {
      get
      {
        return new DelegateCommand<double>(price =>
        {
          if (this.Symbol == null)
            return;
          OrderWindow.Show(this.Symbol.ServerCode, price, false, new BSArea?(BSArea.BuyArea), this, TradeType.Option);
        });
      }
    }

    public ICommand SellOrder
    {
      get
      {
        return (ICommand) this.GetValue(OptionBS5.SellOrderProperty);
      }
      set
      {
        this.SetValue(OptionBS5.SellOrderProperty, value);
      }
    }

    /// <summary>
    /// Same as DefaultBuyOrder, but it opens the OrderWindow for the sell area.
    /// </summary>
    public ICommand DefaultSellOrder
    {
      get
      {
        return new DelegateCommand<double>(price =>
        {
          if (this.Symbol == null)
            return;
          OrderWindow.Show(this.Symbol.ServerCode, price, false, new BSArea?(BSArea.SellArea), this, TradeType.Option);
        });
      }
    }

    public ICommand KnockOrder
    {
      get
      {
        return (ICommand) this.GetValue(OptionBS5.KnockOrderProperty);
      }
      set
      {
        this.SetValue(OptionBS5.KnockOrderProperty, value);
      }
    }

    /// <summary>
    /// Same pattern again, for the knock area.
    /// </summary>
    public ICommand DefaultKnockOrder
    {
      get
      {
        return new DelegateCommand<double>(price =>
        {
          if (this.Symbol == null)
            return;
          OrderWindow.Show(this.Symbol.ServerCode, price, false, new BSArea?(BSArea.KnockArea), this, TradeType.Option);
        });
      }
    }
  }
}
