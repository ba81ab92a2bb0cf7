/*
 * Sets the inherited item name once at construction, which changes it from null and so raises one
 * ItemName notification.
 */
namespace Cubic.StockSimpleOrderWindow
{
    public class AccountGroupCreateOrder : AccountGroupBase
    {
        public AccountGroupCreateOrder()
        {
            this.ItemName = "创建委托";
        }
    }
}
