/*
 * Keeps one position record per stock, exchange and account, and tells listeners when its values
 * change. Every setter raises PropertyChanged, and the event is passed through the shared
 * dispatcher. The quote symbol is looked up lazily, the first time Symbol or NewPrice is read.
 * After that, the symbol's Init and Update events make the subclass recompute floating P/L and
 * raise PositionChanged marked as quotation-only. Subclasses supply the refresh from holding
 * details, the key and the P/L formula.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QuadeRia.Common;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Protocol;

namespace Cubic.Account.Position {
  public abstract class PositionRecordBase : INotifyPropertyChanged {
    protected readonly object syncRoot = new object();

    #region json deserialize

    private long usableQty;
    public long UsableQty {
      get {
        return usableQty;
      }
      set {
        usableQty = value;
        OnPropertyChanged("UsableQty");
      }
    }

    protected long LastModifyTime = 0;

    #endregion

    #region 持

    private char exchID;
    public char ExchID {
      get {
        return exchID;
      }
      private set {
        exchID = value;
        OnPropertyChanged("ExchID");
      }
    }

    private string stkID;
    public string StkID {
      get {
        return stkID;
      }
      private set {
        stkID = value;
        OnPropertyChanged("StkID");
      }
    }

    private string stkName;
    public string StkName {
      get {
        return stkName;
      }
      protected set {
        stkName = value;
        OnPropertyChanged("StkName");
      }
    }

    private AccountInfo acctID;
    public AccountInfo AcctID {
      get {
        return acctID;
      }
      private set {
        acctID = value;
        OnPropertyChanged("AcctID");
      }
    }

    private string regID;
    public string RegID {
      get {
        return regID;
      }
      private set {
        regID = value;
        OnPropertyChanged("RegID");
      }
    }

    private double newPrice;
    public double NewPrice {
      get {
        // Reading the price forces the lazy subscription through Symbol and discards the result.
        // The value returned is whatever a subclass last stored through the protected setter.
        if (symbol == null) {
          var subscribed = Symbol;
        }
        return newPrice;
      }
      protected set {
        newPrice = value;
        OnPropertyChanged("NewPrice");
      }
    }

    //订阅这只股票
    private SymbolBase symbol;
    /// <summary>
    /// The symbol is cached once found, so handlers are attached only on the first successful
    /// lookup. A null result leaves the field null, and the next read retries the lookup.
    /// </summary>
    internal virtual SymbolBase Symbol {
      get {
        if (symbol == null) {
          // A char plus a string concatenates, so ExchID 'A' with StkID "123" looks up "A123".
          symbol = QuotationCenter.QuotCenter.GetSymbol(ExchID + StkID);
          if (symbol != null) {
            // Init and Update share one handler, so the first snapshot and later ticks take the
            // same path.
            symbol.Init += symbol_Update;
            symbol.Update += symbol_Update;
            // Computing P/L and notifying right after subscribing shows the quote-based values
            // without waiting for the next tick.
            SetFloatPL();
            OnPositionChanged(true);
          }
        }
        return symbol;
      }
    }

    protected void symbol_Update(object sender, UpdateEventArgs e) {
      // Only the close, last-trade and best bid/ask price fields cause a recompute. A null field
      // list, or an update to other fields, is ignored.
      if (e.UpdateFields != null && e.UpdateFields.Any(x =>
                                                       x == SymbolField.ClosePrice ||
                                                       x == SymbolField.KnockPrice ||
                                                       x == SymbolField.BuyPrice1 ||
                                                       x == SymbolField.SellPrice1)) {
        SetFloatPL();
        OnPositionChanged(true);
      }
    }

    protected abstract void SetFloatPL();

    #endregion

    #region 注

    //实时持仓量
    private long realTimePositionQty;
    public long RealTimePositionQty {
      get {
        return realTimePositionQty;
      }
      protected set {
        realTimePositionQty = value;
        OnPropertyChanged("RealTimePositionQty");
      }
    }

    private long currentQty;
    /// <summary>
    /// 当前持仓量
    /// </summary>
    public long CurrentQty {
      get {
        return currentQty;
      }
      protected set {
        currentQty = value;
        OnPropertyChanged("CurrentQty");
      }
    }

    /// <summary>
    /// 今平
    /// </summary>
    private long tdTotalCloseQty;
    public long TdTotalCloseQty {
      get {
        return tdTotalCloseQty;
      }
      protected set {
        tdTotalCloseQty = value;
        OnPropertyChanged("TdTotalCloseQty");
      }
    }

    /// <summary>
    /// 今开
    /// </summary>
    private long tdTotalOpenQty;
    public long TdTotalOpenQty {
      get {
        return tdTotalOpenQty;
      }
      protected set {
        tdTotalOpenQty = value;
        OnPropertyChanged("TdTotalOpenQty");
      }
    }

    #endregion

    #region 持仓刷新

    protected PositionRecordBase(string stkid, char exchid, string regid, AccountInfo acctid) {
      StkID = stkid;
      ExchID = exchid;
      RegID = regid;
      AcctID = acctid;

      //如果没有symbol会崩，因此加上判断先初始化
      if (Symbol != null) {
        StkName = Symbol.Name;
      }
    }

    internal abstract bool Update(ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem RTS);

    public abstract PositionKeyBase GetKey();

    #endregion

    #region SubSymbol

    internal virtual List<SymbolBase> GetSubscribeSymbols() {
      // The list always has one entry, which is null when the lookup found no symbol.
      return new List<SymbolBase> { Symbol };
    }

    #endregion

    #region 持仓通知

    public event EventHandler<PositionChangeArgs> PositionChanged;

    /// <summary>
    /// The flag lets listeners tell price-only refreshes (true) apart from quantity changes
    /// (default false).
    /// </summary>
    protected void OnPositionChanged(bool isonlyquotation = false) {
      if (PositionChanged != null) {
        PositionChanged(this, new PositionChangeArgs(this, PositionChangeType.Update, isonlyquotation));
      }
    }

    #endregion

    #region property notify

    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string name) {
      if (PropertyChanged != null) {
        // The handler is checked again inside the delegate because listeners may detach before the
        // dispatcher runs it.
        CommonDispatcher.Dispatcher.Invoke(new Action(() => {
          if (PropertyChanged != null) {
            PropertyChanged(this, new PropertyChangedEventArgs(name));
          }
        }), new object[0]);
      }
    }

    #endregion

  }
}
