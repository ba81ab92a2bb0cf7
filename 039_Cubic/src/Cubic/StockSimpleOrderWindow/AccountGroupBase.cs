/*
 * Holds three bindable values: an item name, an order number and an order name. Their internal
 * setters call the inherited OnPropertyChanged only when the new value differs. Dispose is an
 * empty virtual method that subclasses can override.
 */
using System;
using QuadeRia.Common;

namespace Cubic.StockSimpleOrderWindow
{
    public class AccountGroupBase : NotifyObjectBase, IDisposable
    {
        string itemName;
        public string ItemName
        {
            get { return itemName; }
            internal set
            {
                // Skipping equal values means assigning the same name twice raises only one
                // ItemName notification.
                if (itemName != value)
                {
                    itemName = value;
                    OnPropertyChanged("ItemName");
                }
            }
        }


        int orderNo;
        public int OrderNo
        {
            get { return orderNo; }
            internal set
            {
                if (orderNo != value)
                {
                    orderNo = value;
                    OnPropertyChanged("OrderNo");
                }
            }
        }

        string orderName;
        public string OrderName
        {
            get { return orderName; }
            internal set
            {
                if (orderName != value)
                {
                    orderName = value;
                    OnPropertyChanged("OrderName");
                }
            }
        }

        public virtual void Dispose()
        {
            
        }
    }
}
