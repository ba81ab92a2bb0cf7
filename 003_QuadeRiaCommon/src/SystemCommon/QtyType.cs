namespace QuadeRia.Common.SystemCommon
{
    /// <summary>
    /// The stored order-quantity mode of the trade settings (BasicTrade.QtyType); no value or 0
    /// is the plain stock quantity.
    /// </summary>
    public enum QtyType
    {
        ProfessionalMode = 1,
        DistributedMode = 2
    }
}
