/*
 * Defines a closed set of char-valued buy and sell flags built on FlagBase. B and S are used for
 * stock orders, and A and R for fund orders. All four instances are created in the static
 * constructor before Initialize is called.
 */
using QuadeRia.Common.Core;
namespace Cubic.GlobalInfo.Flags
{
    public sealed class BSType : FlagBase<char, BSType>
    {
        public static readonly BSType Buy;
        public static readonly BSType Sell;
        public static readonly BSType Apply;
        public static readonly BSType Redeem;

        static BSType()
        {
            //股票委托使用
            Buy = new BSType('B');
            Sell = new BSType('S');
            //基金委托使用
            Apply = new BSType('A');
            Redeem = new BSType('R');

            Initialize();
        }

        /// <summary>
        /// The constructor is private, so no values outside these four can be made. Every instance
        /// passes 0 as the second base argument.
        /// </summary>
        private BSType(char value)
            : base(value, 0)
        { }
    }
}
