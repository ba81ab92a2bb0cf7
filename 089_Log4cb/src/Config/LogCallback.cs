using QuadeRia.Common.Utils;

namespace Log4cb.Config
{
    /// <summary>
    /// Level is held as a string, so no level value is checked here.
    /// </summary>
    public class LogCallback : ConfigNode
    {
        /// <summary>
        /// 默认级别
        /// </summary>
        public string Level { get; set; }

        /// <summary>
        /// 备注说明
        /// </summary>
        public string Description { get; set; }
    }
}
