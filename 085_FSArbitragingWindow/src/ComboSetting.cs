/*
 * Holds combo alert settings: two on/off switches, the matching error and per-minute
 * deviation-rate content strings, and a quotation-analysis index. Each setter stores the value and
 * then notifies by property name.
 */
using QuadeRia.Common.Utils;
using System.ComponentModel;

namespace FSArbitragingWindow
{
    public class ComboSetting : ConfigNode
    {
        /// <summary>
        /// Explicitly false, matching the DefaultValue attribute, which does not set the field
        /// itself.
        /// </summary>
        private bool errorFlag = false;
        /// <summary>
        /// 报错开关
        /// </summary>
        [DefaultValue(false)]
        public bool ErrorFlag
        {
            get { return errorFlag; }
            set
            {
                errorFlag = value;
                this.NotifyPropertyChanged("ErrorFlag");
            }
        }
        private bool errorRateFlag = false;
        /// <summary>
        /// 分钟偏差率开关
        /// </summary>
        [DefaultValue(false)]
        public bool ErrorRateFlag
        {
            get { return errorRateFlag; }
            set
            {
                errorRateFlag = value;
                this.NotifyPropertyChanged("ErrorRateFlag");
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so readers get "" before any value is
        /// assigned; errorRateContent works the same way.
        /// </summary>
        private string errorContent = string.Empty;
        /// <summary>
        /// 报错信号设置
        /// </summary>
        public string ErrorContent
        {
            get
            {
                return this.errorContent;
            }
            set
            {
                this.errorContent = value;
                this.NotifyPropertyChanged("ErrorContent");
            }

        }

        private string errorRateContent = string.Empty;
        /// <summary>
        /// 分钟偏差率设置
        /// </summary>
        public string ErrorRateContent
        {
            get
            {
                return this.errorRateContent;
            }
            set
            {
                this.errorRateContent = value;
                this.NotifyPropertyChanged("ErrorRateContent");
            }

        }
        /// <summary>
        /// Defaults to 0 until set; the code places no range limit on this index.
        /// </summary>
        private int quotationAnalysisIndex;
        /// <summary>
        /// 行情分析设置
        /// </summary>
        public int QuotationAnalysisIndex
        {
            get
            {
                return this.quotationAnalysisIndex;
            }
            set
            {
                this.quotationAnalysisIndex = value;
                this.NotifyPropertyChanged("QuotationAnalysisIndex");
            }

        }
    }
}
