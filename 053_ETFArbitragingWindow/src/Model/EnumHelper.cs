/*
 * Turns an operation stage and a trade direction into the label the progress converter shows. For
 * every stage except AllCompleted, the text depends on whether the direction equals PurchaseETF.
 * Any other direction takes the else branch. Stages not listed yield an empty string.
 */
namespace ETFArbitragingWindow.Model
{
    static class EnumHelper
    {
        /// <summary>
        /// 操作阶段到文字
        /// </summary>
        /// <param name="optStatus"></param>
        /// <param name="dpFlag">买卖方向</param>
        /// <returns></returns>
        public static string OptStatusToText(OptStatus optStatus,DPFlag dpFlag)
        {
            switch (optStatus)
            {               
                case OptStatus.Buying:
                    // In the buying stage, PurchaseETF buys stocks and other directions buy the
                    // fund. The later Selling case sells the opposite side.
                    if (dpFlag == DPFlag.PurchaseETF)
                    {
                        return "股票买入中";
                    }
                    else
                    {
                        return "基金买入中";
                    }
                case OptStatus.BuyCompleted:
                    if (dpFlag == DPFlag.PurchaseETF)
                    {
                        return "股票买入完成";
                    }
                    else
                    {
                        return "基金买入完成";
                    }
                // The middle stage is a purchase for PurchaseETF and a redemption otherwise, which
                // is why one enum value covers both.
                case OptStatus.PurchasingOrRedeeming:
                    if (dpFlag == DPFlag.PurchaseETF)
                    {
                        return "申购";
                    }
                    else
                    {
                        return "赎回";
                    }
                case OptStatus.PurchasOrRedeemCompleted:
                    if (dpFlag == DPFlag.PurchaseETF)
                    {
                        return "申购完成";
                    }
                    else
                    {
                        return "赎回完成";
                    }
                // The selling side is the reverse of the buying side: PurchaseETF sells the fund,
                // and other directions sell stocks.
                case OptStatus.Selling:
                    if (dpFlag == DPFlag.PurchaseETF)
                    {
                        return "基金卖出中";
                    }
                    else
                    {
                        return "股票卖出中";
                    }
                // The final stage has one label for both directions.
                case OptStatus.AllCompleted:                  
                    return "全部完成";                    
                default:
                    return string.Empty;
            }
        }
    }
}
