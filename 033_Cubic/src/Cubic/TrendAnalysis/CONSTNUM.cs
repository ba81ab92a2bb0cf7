/*
 * Pixel constants for time-share price and volume chart heights and label spacing.
 */
namespace Cubic.TrendAnalysis
{
    static class CONSTNUM
    {
        //此部分控制分时量线/分形图的高度和文本显示位置
        //----------------------------------------
        public const int PERHEIGHT = 40; //分时量线单位高度像素数

        /// <summary>
        /// With PERHEIGHT at 40, the price area is 40 × 14 = 560 pixels and the volume area 40 × 8
        /// = 320.
        /// </summary>
        public const int PRICE_UNIT_NUM = 14; //分时量线价格图单位数，即14格，图形高度就是PERHEIGHT * PRICE_UNIT_NUM
        public const int VOLUME_UNIT_NUM = 8; //分时量线成交量单位数，即8格，图形高度就是PERHEIGHT * VOLUME_UNIT_NUM

        public const int NUMDISTANCE = 4; //右边数值的title，文本的距离
        //-----------------------------------------
    }
}
