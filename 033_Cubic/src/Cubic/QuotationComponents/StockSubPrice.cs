/*
 * Holds one row of a price-volume breakdown: a price, the quantity traded at it, its percentage
 * share and a grid length used for its bar. Each setter stores the value and then raises
 * PropertyChanged with the property's name, so bound views refresh. The event fires even when the
 * new value equals the old one.
 */
using QuadeRia.Common;
using System.ComponentModel;
using System.Windows;

namespace Cubic.QuotationComponents
{
   public class StockSubPrice:INotifyPropertyChanged 
   {

       #region Properties
       private ExDouble price;
       public ExDouble Price
       {
           get { return price; }
           set
           {
               price = value;
               NotifyPropertyChanged("Price");
           }
       }
       private long knockQty;
       public long KnockQty
       {
           get { return knockQty; }
           set
           {
               knockQty = value;
               NotifyPropertyChanged("KnockQty");
           }
       }
       private double percentage;
       public double Percentage
       {
           get { return percentage; }
           set
           {
               percentage = value;
               NotifyPropertyChanged("Percentage");
           }
       }

       /// <summary>
       /// The owning component sets this as a star-sized GridLength so the bar's width follows the
       /// row's share.
       /// </summary>
       private GridLength labelWidth;
       public GridLength LabelWidth
       {
           get { return labelWidth; }
           set
           {
               labelWidth = value;
               NotifyPropertyChanged("LabelWidth");
           }
       }
       #endregion
       #region INotifyPropertyChanged 成员

       public event PropertyChangedEventHandler PropertyChanged;

       #endregion


       void NotifyPropertyChanged(string info)
       {
           // Without this check, raising the event while no handler is attached would throw on the
           // null delegate.
           if (PropertyChanged != null)
           {
               PropertyChanged(this, new PropertyChangedEventArgs(info));
           }
       }


    }
}
