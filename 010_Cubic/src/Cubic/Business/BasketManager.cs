/*
 * Exposes the shared basket group. The static constructor runs before the property is first used,
 * so BasketGroup already has a basket confirmation dialog when callers get it.
 */
using Cubic.Trade.BaseBusiness.Basket;
using Cubic.Wizard;

namespace Cubic.Business
{
    public class BasketManager
    {
        static BasketManager()
        {
            if (BasketGroup.IBasketTradeConfirmation == null)
            {
                BasketGroup.IBasketTradeConfirmation = new UCBasketOrderIF();
            }
        }

        public static BasketGroup BasketGroup
        {
            get
            {
                return BasketGroup.Basket;
            }
        }
    }
}
