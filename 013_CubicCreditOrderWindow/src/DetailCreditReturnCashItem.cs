namespace Cubic.CreditOrderWindow
{
    /// <summary>One contract's repayment as the confirmation dialog lists it.</summary>
    public class DetailCreditReturnCashItem
    {
        public string AcctID { get; set; }
        public string CompactId { get; set; }
        public double OrderAmt { get; set; }
    }
}
