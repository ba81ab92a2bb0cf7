/*
 * Plain settable properties with no logic: an arbitrage number, basket name, short status code and
 * existence flag.
 */
namespace FSArbitragingWindow
{
    public class RestoreArbitrageInfo
    {
        public int ArbitrageNo{get;set;}

        public string BasketName{get;set;}

        public short ArbitrageStatus{get;set;}

        public bool IsArbitrageExisted{get;set;}
    }
}
