namespace Formula
{
    /// <summary>
    /// Sends an order based on the trading command.
    /// </summary>
    public interface IScriptOrderManager
    {
        /// <summary>
        /// Sends an order with the given server code (stock id), bs flag (buy or sell), oc flag (open or close), price, and quantity.
        /// </summary>
        /// <returns>True if the order is sent successfully; otherwise False (meaning no orders are sent).</returns>
        bool SendOrder(int barNum, string serverCode, string bsFlag, string ocFlag, double price, int qty);
    }
}
