/*
 * Edits a list of keyboard-shortcut order templates and can also send the form's order at once.
 * Each template pairs a key combination with an account, symbol, side, price type, price, quantity
 * and, for futures, an open/close flag. Most order fields exist twice as dependency properties,
 * S-prefixed for stock and F-prefixed for futures. Private selector properties choose one set by
 * SFFlag, so the commands read and write only through the selectors. The list is shared with a
 * ShortCutManager instance, refilled from DataManage when an account's status changes with
 * IsLoginCheck set, and saved through DataManage on dispose. Add, update and double-click editing
 * all validate through illegal(), and the row being edited is held in UpDateShortCutInfo until it
 * is saved or abandoned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Business;
using Cubic.Wizard;
using System.Windows.Controls.Primitives;
using QuadeRia.Common;
using Cubic.CommonComponents;
using Cubic.Trade;
using QuadeRia.Common.Helpers;

using Cubic.GlobalInfo;
using System.Threading;
using QuadeRia.Common.Controls;
using System.Collections.ObjectModel;
using QuadeRia.Common.Commands;
namespace Cubic.StockShortCutOrderWindow
{
    /// <summary>
    ///StockShortCutOrder.xaml 的交互逻辑
    /// </summary>
    public partial class StockShortCutOrder : Cubic.Wizard.WindowBase
    {
        /// <summary>
        /// First half of the key combination, defaulting to "Ctrl". SetShortCutValue and
        /// UpdateShortCutInfo copy it into the record. IsModify never compares it, so a change to
        /// this key alone does not count as an unsaved edit. Like every property here, it binds
        /// two-way by default, so a XAML binding writes user input back without naming a mode.
        /// </summary>
        public static readonly DependencyProperty ShortCutKey1Property =
          DependencyProperty.Register("ShortCutKey1", typeof(string), typeof(StockShortCutOrder),
          new FrameworkPropertyMetadata("Ctrl",
          FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        /// <summary>
        /// WPF bindings call GetValue/SetValue on the dependency property directly, so any logic
        /// added to this wrapper would be skipped by bound changes.
        /// </summary>
        public string ShortCutKey1
        {
            get { return (string)GetValue(ShortCutKey1Property); }
            set { base.SetValue(ShortCutKey1Property, value); }
        }

        /// <summary>
        /// Backing delegate for ShortCutKey1Changed. It is null while no handler is attached.
        /// </summary>
        private PropertyChangedHandler _ShortCutKey1Changed;
        /// <summary>
        /// Attaching and detaching handlers is lock-free, so it can run from any thread without
        /// losing a concurrent subscription.
        /// </summary>
        public event PropertyChangedHandler ShortCutKey1Changed
        {
            add
            {
                // Snapshot of the current handler list. Delegates are immutable, so Combine builds
                // a new list rather than changing this one.
                PropertyChangedHandler handler = _ShortCutKey1Changed;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                // CompareExchange stores newHandler only if the field still holds the snapshot,
                // and it always returns what the field held. If another thread changed the field
                // in between, the returned value differs and the loop retries with it as the new
                // snapshot.
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _ShortCutKey1Changed, newHandler, handler)));
            }
            // Same retry loop as add. Delegate.Remove drops the last matching entry, returns the
            // list unchanged when value is absent, and returns null once the last handler is
            // removed.
            remove
            {
                PropertyChangedHandler handler = _ShortCutKey1Changed;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _ShortCutKey1Changed, newHandler, handler)));
            }
        }
        /// <summary>
        /// Second half of the key combination, defaulting to "0". OrderByShortCutInfo sorts on it,
        /// IsModify compares it, and the login refill uses it together with key 1 and the account
        /// to skip rows already listed.
        /// </summary>
        public static readonly DependencyProperty ShortCutKey2Property =
    DependencyProperty.Register("ShortCutKey2", typeof(string), typeof(StockShortCutOrder),
    new FrameworkPropertyMetadata("0",
    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public string ShortCutKey2
        {
            get { return (string)GetValue(ShortCutKey2Property); }
            set { base.SetValue(ShortCutKey2Property, value); }
        }

        private PropertyChangedHandler _ShortCutKey2Changed;
        /// <summary>
        /// Same lock-free add/remove pattern as ShortCutKey1Changed, applied to the ShortCutKey2
        /// value.
        /// </summary>
        public event PropertyChangedHandler ShortCutKey2Changed
        {
            add
            {
                PropertyChangedHandler handler = _ShortCutKey2Changed;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _ShortCutKey2Changed, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _ShortCutKey2Changed;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _ShortCutKey2Changed, newHandler, handler)));
            }
        }
        /// <summary>
        /// Account chosen in the form, null until the user picks one. illegal() rejects null.
        /// SetShortCutValue, UpdateShortCutInfo and DirectOrder all use its InternalAcctId, so none
        /// of them may run without passing illegal() first.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty =
    DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(StockShortCutOrder),
    new FrameworkPropertyMetadata(null,
    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { base.SetValue(AcctIDProperty, value); }
        }

        private PropertyChangedHandler _AcctIDChanged;
        /// <summary>
        /// Lock-free subscription list for the selected account, built the same way as
        /// ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler AcctIDChanged
        {
            add
            {
                PropertyChangedHandler handler = _AcctIDChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _AcctIDChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _AcctIDChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _AcctIDChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Stock symbol, defaulting to null. It is read and written through SymbolID while SFFlag
        /// is 'S', and it is cleared whenever SFFlag changes to 'S' or 'F'.
        /// </summary>
        public static readonly DependencyProperty SSymbolIDProperty =
     DependencyProperty.Register("SSymbolID", typeof(string), typeof(StockShortCutOrder),
     new FrameworkPropertyMetadata(null,
     FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public string SSymbolID
        {
            get { return (string)GetValue(SSymbolIDProperty); }
            set { base.SetValue(SSymbolIDProperty, value); }
        }

        private PropertyChangedHandler _SSymbolIDChanged;
        /// <summary>
        /// Lock-free subscription list. OnFirstActived attaches the SymbolID relay here.
        /// </summary>
        public event PropertyChangedHandler SSymbolIDChanged
        {
            add
            {
                PropertyChangedHandler handler = _SSymbolIDChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SSymbolIDChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _SSymbolIDChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SSymbolIDChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Stock order price, starting at 0. illegal() rejects a value of 0 or below only when the
        /// stock market-price flag is ' '.
        /// </summary>
        public static readonly DependencyProperty SPriceProperty =
    DependencyProperty.Register("SPrice", typeof(double), typeof(StockShortCutOrder),
    new FrameworkPropertyMetadata((double)0,
    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public double SPrice
        {
            get { return (double)GetValue(SPriceProperty); }
            set { base.SetValue(SPriceProperty, value); }
        }

        private PropertyChangedHandler _SPriceChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler SPriceChanged
        {
            add
            {
                PropertyChangedHandler handler = _SPriceChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SPriceChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _SPriceChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SPriceChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Stock market-price flag, defaulting to ' '. illegal() treats ' ' as a priced order that
        /// needs a positive Price. SetShortCutValue tests it against NorraBex.Trade.LimitOrderFalg
        /// when it rounds quantities.
        /// </summary>
        public static readonly DependencyProperty SMktPriceProperty =
DependencyProperty.Register("SMktPrice", typeof(char), typeof(StockShortCutOrder),
new FrameworkPropertyMetadata(' ',
FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public char SMktPrice
        {
            get { return (char)GetValue(SMktPriceProperty); }
            set { base.SetValue(SMktPriceProperty, value); }
        }

        private PropertyChangedHandler _SMktPriceChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler SMktPriceChanged
        {
            add
            {
                PropertyChangedHandler handler = _SMktPriceChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SMktPriceChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _SMktPriceChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SMktPriceChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Stock buy/sell flag, defaulting to 'B'. When it is 'S' while SFFlag is 'S',
        /// SetShortCutValue keeps the quantity unrounded. DirectOrder raises the risk alarm only
        /// for items flagged 'B'.
        /// </summary>
        public static readonly DependencyProperty SBSFlagProperty =
DependencyProperty.Register("SBSFlag", typeof(char), typeof(StockShortCutOrder),
new FrameworkPropertyMetadata('B',
FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public char SBSFlag
        {
            get { return (char)GetValue(SBSFlagProperty); }
            set { base.SetValue(SBSFlagProperty, value); }
        }

        private PropertyChangedHandler _SBSFlagChanged;
        /// <summary>
        /// The constructor attaches StockShortCutOrder_BSFlagChanged here so the theme follows the
        /// stock side.
        /// </summary>
        public event PropertyChangedHandler SBSFlagChanged
        {
            add
            {
                PropertyChangedHandler handler = _SBSFlagChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SBSFlagChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _SBSFlagChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SBSFlagChanged, newHandler, handler)));
            }
        }

        /// <summary>
        /// Stock quantity, declared as 0 but overwritten in the constructor with the stock default
        /// amount from the user's amount settings.
        /// </summary>
        public static readonly DependencyProperty SOrderQtyProperty =
    DependencyProperty.Register("SOrderQty", typeof(long), typeof(StockShortCutOrder),
    new FrameworkPropertyMetadata((long)0,
    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public long SOrderQty
        {
            get { return (long)GetValue(SOrderQtyProperty); }
            set { base.SetValue(SOrderQtyProperty, value); }
        }

        private PropertyChangedHandler _SOrderQtyChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler SOrderQtyChanged
        {
            add
            {
                PropertyChangedHandler handler = _SOrderQtyChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SOrderQtyChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _SOrderQtyChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SOrderQtyChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Futures symbol, the counterpart of SSymbolID. SymbolID uses it whenever SFFlag is
        /// anything other than 'S'.
        /// </summary>
        public static readonly DependencyProperty FSymbolIDProperty =
DependencyProperty.Register("FSymbolID", typeof(string), typeof(StockShortCutOrder),
new FrameworkPropertyMetadata(null,
FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public string FSymbolID
        {
            get { return (string)GetValue(FSymbolIDProperty); }
            set { base.SetValue(FSymbolIDProperty, value); }
        }

        private PropertyChangedHandler _FSymbolIDChanged;
        /// <summary>
        /// OnFirstActived attaches the SymbolID relay here as well, so switching either symbol
        /// announces SymbolID.
        /// </summary>
        public event PropertyChangedHandler FSymbolIDChanged
        {
            add
            {
                PropertyChangedHandler handler = _FSymbolIDChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FSymbolIDChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _FSymbolIDChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FSymbolIDChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Futures order price, starting at 0.0. illegal() applies the same positive-price rule to
        /// it as to SPrice.
        /// </summary>
        public static readonly DependencyProperty FPriceProperty =
   DependencyProperty.Register("FPrice", typeof(double), typeof(StockShortCutOrder),
   new FrameworkPropertyMetadata(0.0,
   FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public double FPrice
        {
            get { return (double)GetValue(FPriceProperty); }
            set { base.SetValue(FPriceProperty, value); }
        }

        private PropertyChangedHandler _FPriceChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler FPriceChanged
        {
            add
            {
                PropertyChangedHandler handler = _FPriceChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FPriceChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _FPriceChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FPriceChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Futures market-price flag, defaulting to ' '. It follows the same ' ' rule in illegal()
        /// as SMktPrice.
        /// </summary>
        public static readonly DependencyProperty FMktPriceProperty =
DependencyProperty.Register("FMktPrice", typeof(char), typeof(StockShortCutOrder),
new FrameworkPropertyMetadata(' ',
FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public char FMktPrice
        {
            get { return (char)GetValue(FMktPriceProperty); }
            set { base.SetValue(FMktPriceProperty, value); }
        }

        private PropertyChangedHandler _FMktPriceChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler FMktPriceChanged
        {
            add
            {
                PropertyChangedHandler handler = _FMktPriceChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FMktPriceChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _FMktPriceChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FMktPriceChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Futures buy/sell flag, defaulting to 'B'. Futures quantities are always rounded by
        /// SetShortCutValue, whatever the side.
        /// </summary>
        public static readonly DependencyProperty FBSFlagProperty =
DependencyProperty.Register("FBSFlag", typeof(char), typeof(StockShortCutOrder),
new FrameworkPropertyMetadata('B',
FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public char FBSFlag
        {
            get { return (char)GetValue(FBSFlagProperty); }
            set { base.SetValue(FBSFlagProperty, value); }
        }

        private PropertyChangedHandler _FBSFlagChanged;
        /// <summary>
        /// The constructor attaches the same theme handler here as on SBSFlagChanged.
        /// </summary>
        public event PropertyChangedHandler FBSFlagChanged
        {
            add
            {
                PropertyChangedHandler handler = _FBSFlagChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FBSFlagChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _FBSFlagChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FBSFlagChanged, newHandler, handler)));
            }
        }

        /// <summary>
        /// Futures quantity, overwritten in the constructor with the futures default amount from
        /// the user's amount settings.
        /// </summary>
        public static readonly DependencyProperty FOrderQtyProperty =
       DependencyProperty.Register("FOrderQty", typeof(long), typeof(StockShortCutOrder),
       new FrameworkPropertyMetadata((long)0,
       FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public long FOrderQty
        {
            get { return (long)GetValue(FOrderQtyProperty); }
            set { base.SetValue(FOrderQtyProperty, value); }
        }

        private PropertyChangedHandler _FOrderQtyChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler FOrderQtyChanged
        {
            add
            {
                PropertyChangedHandler handler = _FOrderQtyChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FOrderQtyChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _FOrderQtyChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FOrderQtyChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Open/close flag, which only futures carry, defaulting to 'A'. OCFlag exposes it only
        /// outside stock mode.
        /// </summary>
        public static readonly DependencyProperty FOCFlagProperty =
     DependencyProperty.Register("FOCFlag", typeof(char), typeof(StockShortCutOrder),
     new FrameworkPropertyMetadata('A',
     FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public char FOCFlag
        {
            get { return (char)GetValue(FOCFlagProperty); }
            set { base.SetValue(FOCFlagProperty, value); }
        }

        private PropertyChangedHandler _FOCFlagChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler FOCFlagChanged
        {
            add
            {
                PropertyChangedHandler handler = _FOCFlagChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FOCFlagChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _FOCFlagChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _FOCFlagChanged, newHandler, handler)));
            }
        }

        //属性选择器
        public string SymbolID
        {
            // 'S' reads the stock symbol. Every other SFFlag value, not just 'F', reads the
            // futures one.
            get
            {
                if (SFFlag == 'S') return SSymbolID;
                else return FSymbolID;
            }
            set
            {
                if (SFFlag == 'S') SSymbolID = value;
                else FSymbolID = value;
                // Assigning SSymbolID or FSymbolID alone does not announce the name "SymbolID", so
                // the setter raises it explicitly for anything listening for that name.
                base.OnPropertyChanged("SymbolID");
            }
        }
        /// <summary>
        /// Same SFFlag routing as SymbolID, but it stays private and raises no notice of its own.
        /// Bindings see changes only through SPrice or FPrice. MktPrice, BSFlag and OrderQty below
        /// follow the same pattern.
        /// </summary>
        private double Price
        {
            get
            {
                if (SFFlag == 'S') return SPrice;
                else return FPrice;
            }
            set
            {
                if (SFFlag == 'S') SPrice = value;
                else
                    FPrice = value;
            }
        }
        private char MktPrice
        {
            get
            {
                if (SFFlag == 'S') return SMktPrice;
                else return FMktPrice;
            }
            set
            {
                if (SFFlag == 'S') SMktPrice = value;
                else FMktPrice = value;
            }
        }
        private char BSFlag
        {
            get
            {
                if (SFFlag == 'S') return SBSFlag;
                else return FBSFlag;
            }
            set
            {
                if (SFFlag == 'S') SBSFlag = value;
                else FBSFlag = value;
            }
        }
        /// <summary>
        /// Written by DataGridDoubleClickCommand and read by illegal(), SetShortCutValue,
        /// UpdateShortCutInfo and DirectOrder, always for whichever set SFFlag selects at that
        /// moment.
        /// </summary>
        private long OrderQty
        {
            get
            {
                if (SFFlag == 'S') return SOrderQty;
                else return FOrderQty;
            }
            set
            {
                if (SFFlag == 'S') SOrderQty = value;
                else FOrderQty = value;
            }
        }
        /// <summary>
        /// Stock orders have no open/close flag. In stock mode it reads ' ', and the setter writes
        /// only when SFFlag is exactly 'F', so assignments in stock mode are dropped.
        /// </summary>
        private char OCFlag
        {
            get
            {
                if (SFFlag == 'S') return ' ';
                else return FOCFlag;
            }
            set
            {
                if (SFFlag == 'F') FOCFlag = value;
            }
        }

        /// <summary>
        /// Chooses which property set the selectors use: 'S' for stock, otherwise futures. The
        /// constructor may replace the 'S' default before the XAML loads.
        /// </summary>
        public static readonly DependencyProperty SFFlagProperty =
    DependencyProperty.Register("SFFlag", typeof(char), typeof(StockShortCutOrder),
    new FrameworkPropertyMetadata('S',
    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public char SFFlag
        {
            get { return (char)GetValue(SFFlagProperty); }
            set { base.SetValue(SFFlagProperty, value); }
        }

        private PropertyChangedHandler _SFFlagChanged;
        /// <summary>
        /// The constructor attaches StockShortCutOrder_SFFlagChanged here and also calls it once by
        /// hand, so a flag set before the subscription still takes effect.
        /// </summary>
        public event PropertyChangedHandler SFFlagChanged
        {
            add
            {
                PropertyChangedHandler handler = _SFFlagChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SFFlagChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _SFFlagChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SFFlagChanged, newHandler, handler)));
            }
        }

        /// <summary>
        /// The list shown in the grid. OrderByShortCutInfo replaces it with a new sorted instance,
        /// and each replacement is handed to Managaer as well, so the window and the manager keep
        /// the same reference.
        /// </summary>
        public static readonly DependencyProperty ShortCutInfosProperty =
      DependencyProperty.Register("ShortCutInfos", typeof(ObservableCollection<ShortCutInfo>), typeof(StockShortCutOrder),
      new FrameworkPropertyMetadata(null,
      FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public ObservableCollection<ShortCutInfo> ShortCutInfos
        {
            get { return (ObservableCollection<ShortCutInfo>)GetValue(ShortCutInfosProperty); }
            set { base.SetValue(ShortCutInfosProperty, value); }
        }

        private PropertyChangedHandler _ShortCutInfosChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler ShortCutInfosChanged
        {
            add
            {
                PropertyChangedHandler handler = _ShortCutInfosChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _ShortCutInfosChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _ShortCutInfosChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _ShortCutInfosChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// True while a row is loaded into the form for editing. It is set by the double-click
        /// command and cleared by UpdateCommand and OnDispose.
        /// </summary>
        public static readonly DependencyProperty IsAvailableProperty = DependencyProperty.Register("IsAvailable", typeof(bool), typeof(StockShortCutOrder), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public bool IsAvailable
        {
            get { return (bool)GetValue(IsAvailableProperty); }
            set { base.SetValue(IsAvailableProperty, value); }
        }
        private PropertyChangedHandler _IsAvailableChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler IsAvailableChanged
        {
            add
            {
                PropertyChangedHandler handler = _IsAvailableChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _IsAvailableChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _IsAvailableChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _IsAvailableChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Account display mode. StockShortCutOrder_SFFlagChanged sets it to StockMode for 'S' and
        /// FutureMode for 'F'.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode", typeof(AcctIDDisplayMode), typeof(StockShortCutOrder), new FrameworkPropertyMetadata(AcctIDDisplayMode.StockMode, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public AcctIDDisplayMode DisplayMode
        {
            get { return (AcctIDDisplayMode)GetValue(DisplayModeProperty); }
            set { base.SetValue(DisplayModeProperty, value); }
        }
        private PropertyChangedHandler _DisplayModeChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler DisplayModeChanged
        {
            add
            {
                PropertyChangedHandler handler = _DisplayModeChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _DisplayModeChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _DisplayModeChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _DisplayModeChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// Row to select in the grid. AddCommand and UpdateCommand point it at the record they just
        /// wrote.
        /// </summary>
        public static readonly DependencyProperty SelectShortCutInfoProperty = DependencyProperty.Register("SelectShortCutInfo", typeof(ShortCutInfo), typeof(StockShortCutOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public ShortCutInfo SelectShortCutInfo
        {
            get { return (ShortCutInfo)GetValue(SelectShortCutInfoProperty); }
            set { base.SetValue(SelectShortCutInfoProperty, value); }
        }
        private PropertyChangedHandler _SelectShortCutInfoChanged;
        /// <summary>
        /// Same lock-free handler list as ShortCutKey1Changed.
        /// </summary>
        public event PropertyChangedHandler SelectShortCutInfoChanged
        {
            add
            {
                PropertyChangedHandler handler = _SelectShortCutInfoChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Combine(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SelectShortCutInfoChanged, newHandler, handler)));
            }
            remove
            {
                PropertyChangedHandler handler = _SelectShortCutInfoChanged;
                PropertyChangedHandler newHandler;
                do
                {
                    newHandler = (PropertyChangedHandler)System.Delegate.Remove(handler, value);
                }
                while (handler != (object)
                    (handler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref _SelectShortCutInfoChanged, newHandler, handler)));
            }
        }
        /// <summary>
        /// The record currently loaded for editing, or null when none is. Its IsEditing flag is set
        /// while it is loaded and cleared by update, by a later double-click, and by dispose.
        /// </summary>
        private ShortCutInfo UpDateShortCutInfo { get; set; }
        /// <summary>
        /// Obtained from ShortCutManager.GetInstance(this) and disposed and nulled in OnDispose.
        /// Its ShortCutInfos is kept pointing at this window's list.
        /// </summary>
        private ShortCutManager Managaer;
        /// <summary>
        /// SFFlag is chosen from the user's products before the XAML loads. Stock wins when both
        /// products are present, and the 'S' default stays when neither is.
        /// </summary>
        public StockShortCutOrder()
        {
            if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_ST_000001))
                SFFlag = 'S';
            else if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_FT_000001))
                SFFlag = 'F';
            // Loads the window's XAML into this instance, so bindings and named elements exist
            // only after this call.
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockShortCutOrder.xaml", UriKind.Relative));
            SFFlagChanged += StockShortCutOrder_SFFlagChanged;
            // Applies the display mode, symbol reset and theme for the flag chosen above, since it
            // was set before this handler was attached.
            StockShortCutOrder_SFFlagChanged();
            ShortCutInfos = new ObservableCollection<ShortCutInfo>();
            // Both quantity sets start from the user's default amounts, so switching SFFlag shows
            // a ready default for either kind.
            SOrderQty = GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.DefaultAmount;
            FOrderQty = GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.DefaultAmount;
            SBSFlagChanged += StockShortCutOrder_BSFlagChanged;
            FBSFlagChanged += StockShortCutOrder_BSFlagChanged;
            // Handlers on both side flags repaint the theme whichever set is active. The grid then
            // shows the manager's list instead of the empty one created above.
            Managaer = ShortCutManager.GetInstance(this);
            ShortCutInfos = Managaer.ShortCutInfos;
            // Detached in OnDispose with an equal delegate. Delegates compare equal by target and
            // method, so the -= removes this exact subscription.
            AccountCenter.Instance.AccountStatusChangedEvent += new EventHandler<AccountStatusChangedArgs>(Instance_AccountStatusChangedEvent);
        }
        /// <summary>
        /// Merges the saved rows for an account into the list when its new status has IsLoginCheck
        /// set. Other status changes are ignored.
        /// </summary>
        private void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            if (e.NewAccount.IsLoginCheck)
            {
                // The collection drives the UI, so it is changed on the dispatcher thread. Invoke
                // waits until the merge is finished.
                CommonDispatcher.Dispatcher.Invoke(new Action(delegate
                {
                    // Where never returns null, so the null check below always passes. An empty
                    // match adds nothing. Items whose account and key pair were already in the list
                    // are skipped, so a second status change does not add them again; several
                    // saved rows on one key (one keystroke, several orders) are all added.
                    var data = DataManage.GetData().Where(p => p.AcctID.Account.AcctID == e.NewAccount.AcctID);
                    // A copy taken before the loop, so rows added by this call are never compared
                    // against each other.
                    var present = ShortCutInfos.ToList();
                    if (data != null)
                    {
                        foreach (ShortCutInfo item in data)
                        {
                            if (present.Any(x => x.AcctID != null && x.AcctID.Account != null
                                && x.AcctID.Account.AcctID == item.AcctID.Account.AcctID
                                && x.ShortCutKey1 == item.ShortCutKey1
                                && x.ShortCutKey2 == item.ShortCutKey2)) continue;
                            ShortCutInfos.Add(item);
                        }
                    }
                    // Hands the merged list to the manager so it holds the same instance the grid
                    // shows.
                    Managaer.ShortCutInfos = ShortCutInfos;

                }), new object[0]);
            }
        }
        /// <summary>
        /// The symbol relays are attached only on first activation, so the symbol reset run from
        /// the constructor does not raise SymbolID.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            SSymbolIDChanged += StockShortCutOrder_SymbolIDChanged;
            FSymbolIDChanged += StockShortCutOrder_SymbolIDChanged;
        }

        /// <summary>
        /// Relays a change of either underlying symbol as a change of the selector property.
        /// </summary>
        private void StockShortCutOrder_SymbolIDChanged()
        {
            OnPropertyChanged("SymbolID");
        }
        /// <summary>
        /// Switching kind clears both symbols, so a stock code is never carried into futures mode
        /// or the reverse. A flag that is neither 'S' nor 'F' changes nothing here but still
        /// repaints the theme.
        /// </summary>
        private void StockShortCutOrder_SFFlagChanged()
        {
            if (SFFlag.Equals('S'))
            {
                DisplayMode = AcctIDDisplayMode.StockMode;
                SSymbolID = null;
                FSymbolID = null;
            }
            else if (SFFlag.Equals('F'))
            {
                DisplayMode = AcctIDDisplayMode.FutureMode;
                SSymbolID = null;
                FSymbolID = null;
            }
            // BSFlag now reads the other property set, so the theme is refreshed from that side.
            StockShortCutOrder_BSFlagChanged();
        }
        private void StockShortCutOrder_BSFlagChanged()
        {
            // Passes the active side as a one-character string, for example "B" with the default
            // flags.
            ThemeHelper.SetBSFlag(this, BSFlag.ToString());
        }

        /// <summary>
        /// Returns true only when the form can be saved or sent. It shows a warning and returns
        /// false at the first failed check, in this order: account chosen, symbol known to the
        /// quotation center, positive price when the market-price flag is ' ', positive quantity.
        /// For example, flag ' ' with price 0 fails, while any other flag with price 0 passes.
        /// </summary>
        bool illegal()
        {
            if (AcctID == null)
            {
                MessageBox.Show("请选择资金账号！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (BusinessCenter.QuotationCenter.GetSymbol(SymbolID) == null)
            {
                MessageBox.Show("请选择代码！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (MktPrice.Equals(' '))
            {
                if (Price <= 0)
                {
                    MessageBox.Show("请输入价格！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }
            if (OrderQty <= 0)
            {
                MessageBox.Show("请输入委托数量！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a new record from the form's active property set. The account is resolved through
        /// TradeCenter from the selected account's InternalAcctId.
        /// </summary>
        private ShortCutInfo SetShortCutValue()
        {
            var value = new ShortCutInfo();
            value.AcctID = BusinessCenter.TradeCenter.GetAcctID(AcctID.InternalAcctId);
            value.BSFlag = BSFlag;
            value.MktPrice = MktPrice;
            value.OrderPrice = Price;
            value.ShortCutKey1 = ShortCutKey1;
            value.ShortCutKey2 = ShortCutKey2;
            value.SymbolID = SymbolID;
            value.SFFlag = SFFlag;
            value.OCFlag = OCFlag;
            // A stock sell keeps the typed quantity. Every other combination is rounded by
            // RoundBuyQty with QtyType.Round, using the symbol looked up again and whether the
            // market-price flag differs from LimitOrderFalg.
            if (value.SFFlag == 'S' && value.BSFlag == 'S') value.OrderQty = OrderQty;//sell stock
            else
            {
                value.OrderQty = OrderQtyHelper.RoundBuyQty(OrderQty,
                     QuotationCenter.QuotCenter.GetSymbol(SymbolID),
                     QtyType.Round,
                     MktPrice != NorraBex.Trade.LimitOrderFalg);
            }
            return value;
        }
        /// <summary>
        /// Writes the form into an existing record in place, so the grid row and the manager's list
        /// see the change without re-adding anything. Unlike SetShortCutValue, the quantity is
        /// copied without rounding. A null record is ignored.
        /// </summary>
        private void UpdateShortCutInfo(ShortCutInfo info)
        {
            if (info == null) return;
            info.AcctID = BusinessCenter.TradeCenter.GetAcctID(AcctID.InternalAcctId);
            info.BSFlag = BSFlag;
            info.MktPrice = MktPrice;
            info.OrderPrice = Price;
            info.OrderQty = OrderQty;
            info.ShortCutKey1 = ShortCutKey1;
            info.ShortCutKey2 = ShortCutKey2;
            info.SymbolID = SymbolID;
            info.SFFlag = SFFlag;
            info.OCFlag = OCFlag;
        }
        /// <summary>
        /// Order matters. The account handler goes first so no merge runs while shutting down, the
        /// list is saved while Managaer still exists, and any pending edit is abandoned without
        /// being written back.
        /// </summary>
        public override void OnDispose()
        {
            AccountCenter.Instance.AccountStatusChangedEvent -= new EventHandler<AccountStatusChangedArgs>(Instance_AccountStatusChangedEvent);
            DataManage.SaveData(ShortCutInfos);
            if (UpDateShortCutInfo != null)
            {
                UpDateShortCutInfo.IsEditing = false;
                UpDateShortCutInfo = null;
            }
            IsAvailable = false;
            if (Managaer != null)
            {
                Managaer.Dispose();
                Managaer = null;
            }
            base.OnDispose();
        }

        /// <summary>
        /// Drops SymbolID triggers whose symbol has type EB, so such a symbol never reaches the
        /// form. Everything else, including unknown symbols, goes to the base handler.
        /// </summary>
        public override void OnTrigger(Cubic.Wizard.TriggerInfo source, string name, object value)
        {
            if (name == "SymbolID" && value != null)
            {
                var symble = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symble != null && symble.SymbolType == SymbolType.EB)
                {
                    return;
                }
            }
            base.OnTrigger(source, name, value);
        }

        /// <summary>
        /// A new command object is created on each read. After validation it appends a fresh
        /// record, re-sorts, and then selects the added object, which is still the same instance
        /// inside the new sorted list.
        /// </summary>
        public IControlCommand AddCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (!illegal()) return;
                    var addValue = SetShortCutValue();
                    ShortCutInfos.Add(addValue);
                    OrderByShortCutInfo();
                    SelectShortCutInfo = addValue;
                });
            }
        }
        /// <summary>
        /// Needs both a valid form and a loaded record. It writes the form into that record, ends
        /// editing and then re-sorts, because the key that drives the order may have changed.
        /// </summary>
        public IControlCommand UpdateCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (!illegal()) return;
                    if (UpDateShortCutInfo == null) return;
                    UpdateShortCutInfo(UpDateShortCutInfo);
                    UpDateShortCutInfo.IsEditing = false;
                    SelectShortCutInfo = UpDateShortCutInfo;
                    UpDateShortCutInfo = null;
                    IsAvailable = false;
                    OrderByShortCutInfo();
                });
            }
        }

        /// <summary>
        /// Removes the row passed as the argument. Remove leaves the list unchanged when the row
        /// isn't in it. The argument must be a ShortCutInfo or null for the cast to succeed.
        /// </summary>
        public IControlCommand DelCommand
        {
            get
            {
                return new ControlCommand<object>((cc, arg) =>
                {
                    ShortCutInfos.Remove((ShortCutInfo)arg);
                });
            }
        }


        /// <summary>
        /// Forwards the grid's sender and mouse arguments as a two-element array to
        /// DataGridDoubleClickCommand.
        /// </summary>
        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGridDoubleClickCommand.Execute(new object[] { sender, e });
        }

        /// <summary>
        /// Loads the double-clicked row into the form for editing. If another row is still being
        /// edited with unsaved differences, it first asks whether to save them.
        /// </summary>
        public ICommand DataGridDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>(
                 (s, e) =>
                 {
                     DependencyObject dpsrc1 = (DependencyObject)e.OriginalSource;

                     // Walks up from the clicked element to its row. A double-click on a header or
                     // on blank space finds no DataGridRow and ends the command.
                     while (dpsrc1 != null && !(dpsrc1 is DataGridRow))
                     {
                         dpsrc1 = ViewHelper.GetParentObject(dpsrc1);
                     }
                     if (dpsrc1 == null) return;
                     ShortCutInfo selected = new ShortCutInfo();
                     selected = s.SelectedItem as ShortCutInfo;
                     // Handles a record still open from an earlier double-click before switching
                     // to the new one.
                     if (UpDateShortCutInfo != null)
                     {
                         // IsModify returns true when the record and the form match. A prompt
                         // appears only when they differ, meaning the user changed the form
                         // without pressing update. A form that fails the checks counts as
                         // changed; it can be dropped but not saved.
                         bool valid = illegal();
                         if (!valid || !IsModify(UpDateShortCutInfo, SetShortCutValue()))
                         {
                             MessageBoxResult r = MessageBox.Show("是否要保存上一条修改但没有保存的记录？",
                                 "提示",
                                 MessageBoxButton.OKCancel,
                                 MessageBoxImage.Question);
                             if (r == MessageBoxResult.OK)
                             {
                                 // OK on an invalid form returns here, so the old record stays
                                 // loaded and the new row is not opened. Cancel skips saving and
                                 // the old record is released below.
                                 if (!valid) return;
                                 UpdateShortCutInfo(UpDateShortCutInfo);
                                 OrderByShortCutInfo();
                             }
                         }
                         UpDateShortCutInfo.IsEditing = false;
                         UpDateShortCutInfo = null;
                     }
                     // SFFlag is assigned first because its change handler clears both symbols and
                     // because every selector after it routes by the flag. Setting SymbolID
                     // earlier would write the wrong set or be wiped.
                     UpDateShortCutInfo = selected;
                     SFFlag = UpDateShortCutInfo.SFFlag;
                     SymbolID = UpDateShortCutInfo.SymbolID;
                     AcctID = UpDateShortCutInfo.AcctID.Account;
                     OrderQty = UpDateShortCutInfo.OrderQty;
                     BSFlag = UpDateShortCutInfo.BSFlag;
                     MktPrice = UpDateShortCutInfo.MktPrice;
                     Price = UpDateShortCutInfo.OrderPrice;
                     OrderQty = UpDateShortCutInfo.OrderQty;
                     ShortCutKey1 = UpDateShortCutInfo.ShortCutKey1;
                     ShortCutKey2 = UpDateShortCutInfo.ShortCutKey2;
                     OCFlag = UpDateShortCutInfo.OCFlag;
                     // Marks the row being edited and enables the form state that UpdateCommand
                     // relies on.
                     UpDateShortCutInfo.IsEditing = true;
                     IsAvailable = true;
                 });
            }
        }
        /// <summary>
        /// Rebuilds the list sorted by ShortCutKey2 with the default string comparer. Keys "C",
        /// "A", "B" become A, B, C, and rows with equal keys keep their relative order because
        /// OrderBy is stable. Both the property and the manager receive the new instance.
        /// </summary>
        private void OrderByShortCutInfo()
        {
            var temp = ShortCutInfos.AsEnumerable().OrderBy(p => p.ShortCutKey2);//按快键字母排序
            var items = new ObservableCollection<ShortCutInfo>(temp);
            Managaer.ShortCutInfos = ShortCutInfos = items;
        }
        /// <summary>
        /// Despite its name, it returns true when the two records match on every compared field and
        /// false at the first difference. ShortCutKey1 is not among the compared fields.
        /// </summary>
        public bool IsModify(ShortCutInfo selected, ShortCutInfo setting)
        {
            //比较账户
            if (!selected.AcctID.Equals(setting.AcctID)) return false;
            //比较买卖方向
            if (!selected.BSFlag.Equals(setting.BSFlag)) return false;
            //比较开平标识
            if (!selected.OCFlag.Equals(setting.OCFlag)) return false;
            //比较市价类型
            if (!selected.MktPrice.Equals(setting.MktPrice)) return false;
            //比较价格
            if (!selected.OrderPrice.Equals(setting.OrderPrice)) return false;
            //比较委托数量
            if (!selected.OrderQty.Equals(setting.OrderQty)) return false;
            //比较证券代码
            if (!selected.SymbolID.Equals(setting.SymbolID)) return false;
            //比较股票期货标识
            if (!selected.SFFlag.Equals(setting.SFFlag)) return false;
            //比较组合键
            if (!selected.ShortCutKey2.Equals(setting.ShortCutKey2)) return false;
            return true;
        }

        /// <summary>
        /// Sends the form's current values as a one-item order without saving a shortcut. It
        /// validates first, so the symbol lookup below cannot return null.
        /// </summary>
        public IControlCommand DirectOrder
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (!illegal()) return;
                    SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                    OrderInput orderInput = new OrderInput();
                    // The order is tagged as a short-cut order and its single item is built from
                    // the active property set, using the account's main registration for the
                    // symbol's exchange.
                    orderInput.OrderMode = (int)OrderMode.ShortOrder;
                    OrderItem item = new OrderItem();
                    item.StkID = symbol.TradeCode;
                    item.ExchID = symbol.ExchID;
                    item.InternalAcctId = AcctID.InternalAcctId;
                    item.BSType = BSFlag;
                    item.MktOrderFlag = MktPrice;
                    item.OrderPrice = (ExDouble)Price;
                    item.OrderQty = OrderQty;
                    item.OCFlag = OCFlag;
                    item.ExchID = symbol.ExchID;
                    item.RegID = AcctID.GetMainRegIDByExchID(symbol.ExchID);
                    item.OrderTypeFlag = "0";
                    item.OrderTypeDetailFlag = "00";
                    // The item is converted to a real-price item before it is added, and
                    // TrySplitOrder may then turn the list into several items.
                    orderInput.OrderList.Add(item.ToRealPriceItem());
                    orderInput.TrySplitOrder();
                    // The risk alarm receives exchange ID plus trade code for each buy item. The
                    // order is sent through TradeConfirmation only when the alarm helper returns
                    // true.
                    if (StockRiskMsgAlarmHelper.Show(orderInput.OrderList.Where(x => x.BSType == 'B').Select(x => x.ExchID + x.StkID), this))
                    {
                        TradeConfirmation.SentOrder(orderInput.ToRealOrderInput(), TradeType.StockOrder, this);
                    }
                });
            }
        }
    }
}
