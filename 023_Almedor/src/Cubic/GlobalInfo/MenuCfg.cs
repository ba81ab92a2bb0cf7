/*
 * Holds the settings for one menu entry as settable strings, with no logic of its own.
 */
namespace Cubic.GlobalInfo
{
    public class MenuCfg
    {
        public string Name { get; set; }
        public string Binary { get; set; }
        public string Class { get; set; }
        public string FilePath { get; set; }
        public string Parameters { get; set; }
    }
}
