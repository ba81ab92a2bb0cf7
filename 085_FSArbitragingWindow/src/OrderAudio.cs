/*
 * Pairs the open and close sound nodes so ArbitragingTrade can hold both under one OrderAudio
 * property. Both start null until assigned.
 */
using QuadeRia.Common.Utils;

namespace FSArbitragingWindow
{
    public class OrderAudio : ConfigNode
    {
        private OpenOrderAudio openOrderAudio;
        private CloseOrderAudio closeOrderAudio;
        /// <summary>
        /// 开仓声音配置
        /// </summary>
        public OpenOrderAudio OpenOrderAudio
        {
            get
            {
                return openOrderAudio;
            }
            // Replacing a child node raises a notification for this property only, not for the
            // child's own properties.
            set
            {
                openOrderAudio = value;
                this.NotifyPropertyChanged("OpenOrderAudio");
            }
        }
        /// <summary>
        /// 平仓声音配置
        /// </summary>
        public CloseOrderAudio CloseOrderAudio
        {
            get
            {
                return closeOrderAudio;
            }
            set
            {
                closeOrderAudio = value;
                this.NotifyPropertyChanged("CloseOrderAudio");
            }
        }
    }
}
