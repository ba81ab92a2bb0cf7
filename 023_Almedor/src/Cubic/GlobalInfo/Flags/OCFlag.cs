/*
 * Defines a closed set of futures open and close flags built on FlagBase, with the char codes O,
 * C, A, T and Y. The static constructor creates all five instances and only then calls Initialize.
 */
using QuadeRia.Common.Core;

namespace Cubic.GlobalInfo.Flags
{
    /// <summary>
    /// 期货开平标识码
    /// </summary>
    public sealed class OCFlag : FlagBase<char, OCFlag>
    {
        public static readonly OCFlag Open;
        public static readonly OCFlag Close;
        public static readonly OCFlag Auto;
        public static readonly OCFlag CloseToday;
        public static readonly OCFlag CloseYesterday;
        static OCFlag()
        {
            Open = new OCFlag('O');
            Close = new OCFlag('C');
            Auto = new OCFlag('A');
            CloseToday = new OCFlag('T');
            CloseYesterday = new OCFlag('Y');

            Initialize();
        }

        /// <summary>
        /// The constructor is private, so these five are the only instances. Each passes 0 as the
        /// second base argument.
        /// </summary>
        private OCFlag(char value)
            : base(value, 0)
        {
        }
    }
}
