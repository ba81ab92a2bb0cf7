/*
 * Holds the open and close spread conditions and the sound settings as a config node. Every setter
 * stores the new value and then raises a change notification carrying the property's name, so
 * bound views and config saving see the edit.
 */
using QuadeRia.Common.Utils;

namespace FSArbitragingWindow
{
    public class ArbitragingTrade : ConfigNode
    {
        /// <summary>
        /// Starts as the default char '\0' until set, which is none of the N/S/X codes listed on
        /// the property.
        /// </summary>
        private char openFlag;
        private double openValue = 0.0;
        private char closeFlag;
        private double closeValue = 0.0;
        /// <summary>
        /// Stays null until assigned, so the OrderAudio getter returns null on a fresh instance.
        /// </summary>
        private OrderAudio orderAudio;
        /// <summary>
        /// 开仓条件：N:不提示，S：大于等于；X：小于等于
        /// </summary>
        public char OpenFlag
        {
            get
            {
                return openFlag;
            }
            set
            {
                openFlag = value;
                // The name string must match the property name exactly, or listeners keyed on it
                // miss the change.
                this.NotifyPropertyChanged("OpenFlag");
            }

        }
        /// <summary>
        /// 开仓价差值
        /// </summary>
        public double OpenValue
        {
            get
            {
                return openValue;
            }
            set
            {
                openValue = value;
                this.NotifyPropertyChanged("OpenValue");
            }

        }
        /// <summary>
        /// 平仓条件：N:不提示，S：大于等于；X：小于等于
        /// </summary>
        public char CloseFlag
        {
            get
            {
                return closeFlag;
            }
            set
            {
                closeFlag = value;
                this.NotifyPropertyChanged("CloseFlag");
            }

        }
        /// <summary>
        /// 平仓价差值
        /// </summary>
        public double CloseValue
        {
            get
            {
                return closeValue;
            }
            set
            {
                closeValue = value;
                this.NotifyPropertyChanged("CloseValue");
            }

        }

        /// <summary>
        /// 声音配置
        /// </summary>
        public OrderAudio OrderAudio
        {
            get { return orderAudio; }
            set
            {
                orderAudio = value;
                this.NotifyPropertyChanged("OrderAudio");
            }
        }
    }
}
