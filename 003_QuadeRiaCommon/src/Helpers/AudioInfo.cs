using QuadeRia.Common.Utils;

namespace QuadeRia.Common.Helpers
{
    /// <summary>
    /// One sound of a settings page: its name, whether it plays and its file, edited apart from
    /// the config node it was read from (ConfigItem) until the page writes it back.
    /// </summary>
    public class AudioInfo
    {
        public AudioInfo(ConfigNode configItem)
        {
            ConfigItem = configItem;
        }

        public ConfigNode ConfigItem { get; private set; }

        public string AudioName { get; set; }

        public bool IsEnabled { get; set; }

        public string Path { get; set; }
    }
}
