/*
 * Holds a price, a time and a bool flag for one point. KnockTime and UDFlag are dependency
 * properties that bind two-way by default and are journaled. KnockPrice is a plain property.
 */
using System;
using System.Windows;

namespace ETFArbitragingWindow.Chart
{
    public class KnockPoint:DependencyObject
    {
        public KnockPoint()
        {
            // Sets the flag to true over the registered default of false.
            UDFlag = true;
        }
        /// <summary>
        /// As a plain auto-property, KnockPrice sends no change notice to bindings.
        /// </summary>
        public double KnockPrice
        {
            get;
            set;
        }

        public DateTime KnockTime
        {
            get
            {
                return (DateTime)base.GetValue(KnockTimeProperty);
            }
            set
            {
                base.SetValue(KnockTimeProperty, value);
            }
        }

        public static readonly DependencyProperty KnockTimeProperty =
DependencyProperty.Register("KnockTime", typeof(DateTime), typeof(KnockPoint),
  new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public bool UDFlag
        {
            get
            {
                return (bool)base.GetValue(UDFlagProperty);
            }
            set
            {
                base.SetValue(UDFlagProperty, value);
            }
        }

        public static readonly DependencyProperty UDFlagProperty =
DependencyProperty.Register("UDFlag", typeof(bool), typeof(KnockPoint),
  new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
(dp,args)=> 
    { 
    }));
    }   
}
