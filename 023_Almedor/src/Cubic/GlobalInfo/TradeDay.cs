/*
 * Pairs an exchange char with a file path, with no logic of its own.
 */
namespace Cubic.GlobalInfo
{
    public class TradeDay
    {
        public char ExchID { get; set; }
        public string FilePath { get; set; }
    }
}
