/*
 * Holds the default price strategy codes and withdraw intervals for the buy and sell sides, set in
 * the constructor; BasketGroup exposes one shared instance as AutoSet.
 */
namespace Cubic.Trade.BaseBusiness.Basket
{
    public class BasketAutoSet
    {
        public string BuypriceStrategy;
        public int BuyWithdrawInterval;
        public string SellpriceStrategy;
        public int SellWithdrawInterval;

        public BasketAutoSet()
        {
            BuypriceStrategy = "S1";
            BuyWithdrawInterval = 5;
            SellpriceStrategy = "B1";
            SellWithdrawInterval = 5;
        }
    }
}
