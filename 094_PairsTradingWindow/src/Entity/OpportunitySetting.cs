/*
 * Holds the settings for opportunity alerts: three multipliers, an open threshold, a close
 * threshold and two notify switches. A multiplier setter raises both PropertyChanged and
 * ValueChanged. Setting a threshold or a notify flag raises only PropertyChanged, and the flags
 * raise nothing when the value is unchanged. Clone copies all seven values into a new instance.
 */
using System;
using PairsTradingWindow.Core;

namespace PairsTradingWindow.Entity
{
    public class OpportunitySetting : NotifyObject
    {
        internal OpportunitySetting()
        { }

        /// <summary>
        /// 深交所开仓两边已选标的乘积
        /// </summary>
        public double Multiplier1
        {
            get { return multiplier1; }
            // This setter raises both events on every set, even when the value is the same. All
            // three multipliers start at 1.
            set
            {
                multiplier1 = value;
                OnPropertyChanged("Multiplier1");
                OnValueChanged();
            }

        }
        /// <summary>
        /// 沪市开仓两边已选标的乘积
        /// </summary>
        public double Multiplier2
        {
            get { return multiplier2; }
            set { 
                multiplier2 = value;
                OnPropertyChanged("Multiplier2");
                OnValueChanged();
            }
        }
        /// <summary>
        /// 平仓两边已选标的乘积
        /// </summary>
        public double Multiplier3
        {
            get { return multiplier3; }
            set 
            {
                multiplier3 = value;
                OnPropertyChanged("Multiplier3");
                OnValueChanged();
            }
        }

        /// <summary>
        /// 是否开仓提醒
        /// </summary>
        public bool IsOpenNotify
        {
            get { return _isOpenNotify; }
            set
            {
                // Setting the current value again returns early, so no PropertyChanged is raised.
                if (_isOpenNotify == value) return;
                _isOpenNotify = value; OnPropertyChanged("IsOpenNotify");
            }
        }
        /// <summary>
        /// 是否平仓提醒
        /// </summary>
        public bool IsCloseNotify
        {
            get { return _isCloseNotify; }
            set
            {
                if (_isCloseNotify == value) return;
                _isCloseNotify = value; OnPropertyChanged("IsCloseNotify");
            }

            
        }

        private double multiplier1 = 1;
        private double multiplier2 = 1;
        private double multiplier3 = 1;
        private bool _isOpenNotify;
        private bool _isCloseNotify;

        /// <summary>
        /// 开仓门槛
        /// </summary>
        public double OpenThreshold
        {
            get { return openThreshold; }
            set { openThreshold = value; OnPropertyChanged("OpenThreshold"); }
        }
        /// <summary>
        /// 平仓门槛
        /// </summary>
        public double CloseThreshold
        {
            get { return closeThreshold; }
            set { closeThreshold = value; OnPropertyChanged("CloseThreshold"); }
        }

        private double openThreshold;
        private double closeThreshold;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>当前设置的副本。</returns>
        internal OpportunitySetting Clone()
        {
            // The object initializer runs the setters, but subscribers are not copied, so the
            // clone starts with no ValueChanged handlers.
            return new OpportunitySetting()
            {
                CloseThreshold = CloseThreshold,
                IsCloseNotify = IsCloseNotify,
                OpenThreshold = OpenThreshold,
                IsOpenNotify = IsOpenNotify,
                Multiplier1 = Multiplier1,
                Multiplier2 = Multiplier2,
                Multiplier3 = Multiplier3
            };
        }

        /// <summary>
        /// The event carries no arguments, so listeners must read the properties themselves. Only
        /// the three multiplier setters raise it.
        /// </summary>
        public event Action ValueChanged;

        protected virtual void OnValueChanged()
        {
            // The handler is copied first, so an unsubscribe between the check and the call cannot
            // cause a null reference.
            Action action = ValueChanged;
            if (action != null) action();
        }
    }
}
