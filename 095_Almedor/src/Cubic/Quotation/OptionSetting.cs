/*
 * Holds two option-pricing settings and raises PropertyChanged whenever either one is assigned, so
 * bound views can refresh. All handlers live in one delegate field. The event accessors update
 * that field without locks, and OnPropertyChanged reads a snapshot of it before invoking the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace Cubic.Quotation
{
    public class OptionSetting:System.ComponentModel.INotifyPropertyChanged
    {
        private double riskFreeRate;
        private int historicalVolatilityDays;

        /// <summary>
        /// 无风险利率，单利, 默认为5%
        /// </summary>
        [RangeAttribute(typeof(double), "0.0", "0.5")]       
        public double RiskFreeRate
        {
            get { return riskFreeRate; }
            // Private, so in this class only the constructor assigns it. Each assignment fires a
            // notification, even when the value is unchanged.
            private set
            {
                riskFreeRate = value;
                OnPropertyChanged("RiskFreeRate");
            }
        }

        /// <summary>
        /// 历史波动率的天数,默认为20
        /// </summary>
        [RangeAttribute(typeof(int), "20", "240")]        
        public int HistoricalVolatilityDays
        {
            get { return historicalVolatilityDays; }
            // Fires PropertyChanged on every set, including when the same value is assigned again.
            set
            {
                historicalVolatilityDays = value;
                OnPropertyChanged("HistoricalVolatilityDays");
            }
        }

        /// <summary>
        /// 默认利率和天数
        /// </summary>
        internal OptionSetting()
        {
            // Both assignments go through the setters, so notifications fire, but no handler can
            // be subscribed yet during construction.
            this.RiskFreeRate = 0.05;
            this.HistoricalVolatilityDays = 20;
        }

        /// <summary>
        /// Backing delegate for PropertyChanged; it is null while no handlers are attached.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler eh;
        /// <summary>
        /// 属性改变事件
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler checkEh;
                System.ComponentModel.PropertyChangedEventHandler newEh;
                // Combines with a snapshot and publishes the result only if eh still equals that
                // snapshot. If another thread changed eh in between, CompareExchange returns that
                // newer value and the loop retries, so no concurrent subscription is lost.
                do
                {
                    checkEh = eh;
                    newEh = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(checkEh, value);
                }
                while (System.Threading.Interlocked.CompareExchange
                    <System.ComponentModel.PropertyChangedEventHandler>(ref eh, newEh, checkEh) != (object)checkEh);
            }
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler checkEh;
                System.ComponentModel.PropertyChangedEventHandler newEh;
                // Uses the same compare-and-swap retry as add. Removing a handler that was never
                // subscribed leaves the delegate unchanged.
                do
                {
                    checkEh = eh;
                    newEh = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(checkEh, value);
                }
                while (System.Threading.Interlocked.CompareExchange
                    <System.ComponentModel.PropertyChangedEventHandler>(ref eh, newEh, checkEh) != (object)checkEh);
            }
        }

        private void OnPropertyChanged(string propertyname)
        {
            System.ComponentModel.PropertyChangedEventHandler checkeh;
            // The local copy means a concurrent removal that sets eh to null between the check and
            // the call cannot cause a NullReferenceException.
            checkeh = eh;
            if (checkeh != null)
            {
                checkeh(this, new System.ComponentModel.PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
