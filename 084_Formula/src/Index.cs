using System;

namespace Formula
{
    /// <summary>
    /// Numeric values start at 0 and follow declaration order, so adding members in the middle
    /// shifts them.
    /// </summary>
    public enum LineType
    {
        LINE = 0,   //线
        STICK,      //柱
        VOLSTICK,   //成交量柱
        COLORSTICK  //颜色柱
    }

    public enum LineThick
    {
        Thick1 = 0,
        Thick2,
        Thick3,
        Thick4,
        Thick5,
        Thick6,
        Thick7,
        Thick8,
        Thick9,
    }
    /// <summary>
    /// Candle styles; MTOW carries no explicit label.
    /// </summary>
    public enum KLineType
    {
        K = 0,      //普通K线
        KR,         //红色实体K线 
        BAR,        //美国线
        CLOSE,      //收盘线
        SCLOSE,     //带前一交易日收盘价
        MTOW
    }

    /// <summary>
    /// Raised with the Index whose script changed.
    /// </summary>
    public delegate void IndexScriptChangedHandler(Index index);
}
