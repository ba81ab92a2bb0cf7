namespace Cubic.Trade
{
    /// <summary>
    /// 委托方式 as OrderInput.OrderMode and OrderRecordBase.OrderMode carry it (an int code).
    /// The repo gives no code for pre-trade (预埋) orders; 1 is taken by no other caller.
    /// </summary>
    public enum OrderMode
    {
        Normal = 0,
        PreTradeOrder = 1
    }
}
