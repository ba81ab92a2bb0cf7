/*
 * A bindable row for a price ladder that holds buy-side and sell-side quantities around one Price.
 * Each property setter stores its value and raises PropertyChanged with the property's name, even
 * when the value has not changed. Setting a buy or sell order quantity or deal quantity also
 * rebuilds that side's MyBuyQty or MySellQty display string.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using QuadeRia.Common;
using Cubic.CommonComponents;
using System.Windows.Threading;
using Cubic.Business;
using QuadeRia.Controls;
using Cubic.Account;
using System.Media;

namespace Cubic.TradeComponents
{
  public class SimpleListItem : INotifyPropertyChanged
  {
    //买盘累计
    long _BuyTouchQty;
    //买盘申报数量
    long _BuyOrderQty;
    //买盘申报成交数量
    long _BuyOrderDealQty;
    //买盘数量(自己委托的)
    string _myBuyQty;
    //买盘单量
    string _BuyQty;

    //价格
    ExDouble _Price;

    //卖盘数量
    string _SellQty;
    //卖盘累计
    long _SellTouchQty;
    //卖盘申报数量
    long _SellOrderQty;
    //卖盘申报成交数量
    long _SellOrderDealQty;
    //卖盘数量(自己委托的)
    string _mySellQty;

    /// <summary>
    /// The long fields start at zero and the string fields start at null, so MyBuyQty and MySellQty
    /// stay null until an order quantity or deal quantity is first assigned.
    /// </summary>
    internal SimpleListItem()
    {
    }

    public long BuyTouchQty
    {
      get { return _BuyTouchQty; }
      set
      {
        _BuyTouchQty = value;
        NotifyPropertyChanged("BuyTouchQty");
      }
    }

    public long BuyOrderQty
    {
      get { return _BuyOrderQty; }
      set
      {
        _BuyOrderQty = value;
        NotifyPropertyChanged("BuyOrderQty");
      }
    }

    public long BuyOrderDealQty
    {
      get { return _BuyOrderDealQty; }
      set
      {
        _BuyOrderDealQty = value;
        NotifyPropertyChanged("BuyOrderDealQty");
      }
    }

    public string MyBuyQty
    {
      get { return _myBuyQty; }
      set
      {
        _myBuyQty = value;
        NotifyPropertyChanged("MyBuyQty");
      }
    }

    public string BuyQty
    {
      get { return _BuyQty; }
      set
      {
        _BuyQty = value;
        NotifyPropertyChanged("BuyQty");
      }
    }

    public ExDouble Price
    {
      get { return _Price; }
      set
      {
        _Price = value;
        NotifyPropertyChanged("Price");
      }
    }

    public string SellQty
    {
      get { return _SellQty; }
      set
      {
        _SellQty = value;
        NotifyPropertyChanged("SellQty");
      }
    }

    public long SellOrderQty
    {
      get { return _SellOrderQty; }
      set
      {
        _SellOrderQty = value;
        NotifyPropertyChanged("SellOrderQty");
      }
    }

    public long SellOrderDealQty
    {
      get { return _SellOrderDealQty; }
      set
      {
        _SellOrderDealQty = value;
        NotifyPropertyChanged("SellOrderDealQty");
      }
    }

    public string MySellQty
    {
      get { return _mySellQty; }
      set
      {
        _mySellQty = value;

        NotifyPropertyChanged("MySellQty");
      }
    }

    public long SellTouchQty
    {
      get { return _SellTouchQty; }
      set
      {
        _SellTouchQty = value;
        NotifyPropertyChanged("SellTouchQty");
      }
    }

    void SetBuyOrderInfo()
    {
      // Clearing to an empty string only when both counts are zero means a side with no order
      // shows nothing, rather than "0(0)".
      if (BuyOrderQty == 0 && BuyOrderDealQty == 0)
      {
        MyBuyQty = string.Empty;
        return;
      }

      // For example, BuyOrderQty 5 and BuyOrderDealQty 2 give "5(2)", and 0 with 3 gives "0(3)".
      MyBuyQty = BuyOrderQty + "(" + BuyOrderDealQty + ")";
    }

    void SetSellOrderInfo()
    {
      if (SellOrderQty == 0 && SellOrderDealQty == 0)
      {
        MySellQty = string.Empty;
        return;
      }
      MySellQty = SellOrderQty + "(" + SellOrderDealQty + ")";
    }

    #region INotifyPropertyChanged 成员

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Listeners are notified before the display string is rebuilt. The rebuild sets MyBuyQty or
    /// MySellQty, which calls this method again under that name. Neither name matches the checks
    /// below, so the recursion stops after one level.
    /// </summary>
    private void NotifyPropertyChanged(String info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }

      if(info == "BuyOrderQty" || info == "BuyOrderDealQty")
        SetBuyOrderInfo();

      // The buy and sell checks are separate, so an update on one side never touches the other
      // side's display string.
      if (info == "SellOrderQty" || info == "SellOrderDealQty")
        SetSellOrderInfo();
    }

    #endregion
  }
}
