/*
 * Holds the buy and sell price-strategy codes and withdraw intervals for an ETF basket, starting
 * from defaults the constructor assigns.
 */
namespace Cubic.Trade.BaseBusiness.ApplyRedeem
{
    public class ETFBasketAutoSet
    {
        public string BuypriceStrategy { get; set; }       

        public int BuyWithdrawInterval { get; set; }

        public string SellpriceStrategy { get; set; }

        public int SellWithdrawInterval { get; set; }

        public ETFBasketAutoSet()
        {
            BuypriceStrategy = "S1";          
            BuyWithdrawInterval = 5;
            SellpriceStrategy = "B1";
            SellWithdrawInterval = 5;
        }
    }
}
