/*
 * Same shape as the close-sound node, but for open notifications: an audio path, a default path
 * marked with NotAttribute, and an enable switch. Each setter stores the value and then notifies
 * by property name.
 */
using QuadeRia.Common;
using QuadeRia.Common.Utils;
using System.ComponentModel;

namespace FSArbitragingWindow
{
    public class OpenOrderAudio : ConfigNode
    {
        /// <summary>
        /// Null until set.
        /// </summary>
        private string audioPath;
        /// <summary>
        /// 声音路径
        /// </summary>
        public string AudioPath
        {
            get
            {
                return audioPath;
            }
            set
            {
                audioPath = value;
                this.NotifyPropertyChanged("AudioPath");
            }
        }
        private string defaultPath;
        /// <summary>
        /// 声音路径
        /// </summary>
        [NotAttribute]
        public string DefaultPath
        {
            get
            {
                return defaultPath;
            }
            set
            {
                defaultPath = value;
                this.NotifyPropertyChanged("DefaultPath");
            }
        }
        /// <summary>
        /// Starts false, matching its DefaultValue attribute, so the open sound is off on a new
        /// instance until configured.
        /// </summary>
        private bool isEnabled;
        /// <summary>
        /// 开仓声音配置
        /// </summary>
        [DefaultValue(false)]
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
                this.NotifyPropertyChanged("IsEnabled");
            }

        }
    }
}
