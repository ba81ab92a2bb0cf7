namespace Formula.Extends
{
    /// <summary>
    /// An indicator given by its formula text.
    /// </summary>
    public class ExtendIndex : Index
    {
        public ExtendIndex(string name, string formulaText, double[] parameters = null)
        {
            Compile(name, formulaText, parameters);
        }
    }
}

namespace Formula.InnerIndex
{
    /// <summary>
    /// MACD: DIF = EMA(CLOSE,SHORT) - EMA(CLOSE,LONG), DEA = EMA(DIF,MID), MACD = (DIF-DEA)*2;
    /// EMA(X,N) is DMA(X,2/(N+1)).
    /// </summary>
    public class MACD : Extends.ExtendIndex
    {
        public MACD()
            : base("MACD", @"Input:SHORT=12,LONG=26,MID=9;
DIF:DMA(CLOSE,2/(SHORT+1))-DMA(CLOSE,2/(LONG+1));
DEA:DMA(DIF,2/(MID+1));
MACD:(DIF-DEA)*2,COLORSTICK;")
        {
        }
    }
}
