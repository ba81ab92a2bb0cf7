namespace Cubic.Trade
{
    /// <summary>
    /// 委托方式 as OrderInput.OrderMode and OrderRecordBase.OrderMode carry it (an int code).
    /// The repo gives no code for pre-trade (预埋) or shortcut-key (快捷下单, 010 ShortCutManager)
    /// orders; 1 and 2 are taken by no other caller.
    /// </summary>
    public enum OrderMode
    {
        Normal = 0,
        PreTradeOrder = 1,
        ShortOrder = 2
    }
}
