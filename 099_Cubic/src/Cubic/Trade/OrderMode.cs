namespace Cubic.Trade
{
    /// <summary>
    /// 委托方式 as OrderInput.OrderMode and OrderRecordBase.OrderMode carry it (an int code).
    /// The repo gives no code for pre-trade (预埋) orders; 1 is taken by no other caller.
    /// Shortcut-key orders (快捷下单) are 7, as 038 sends them.
    /// </summary>
    public enum OrderMode
    {
        Normal = 0,
        PreTradeOrder = 1,
        ShortOrder = 7
    }
}
