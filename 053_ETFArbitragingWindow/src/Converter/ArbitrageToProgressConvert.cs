/*
 * Builds the status text for an arbitrage row from five bound values: a direction, a stage, two
 * progress fractions and a cash-step result. EnumHelper.OptStatusToText gives the base label.
 * Buying and selling stages add a percentage, and the purchase-or-redeem stage adds a result word.
 * Any other stage shows the label alone.
 */
namespace ETFArbitragingWindow.Converter {
    using System;
    using System.Windows.Data;
    using ETFArbitragingWindow.Model;
    
    /// <summary>
    /// 套利对象到进度条的转换类
    /// Arbitrage object to progress convert class
    /// </summary>
    class ArbitrageToProgressConvert : IMultiValueConverter {
        #region IMultiValueConverter 成员

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="values">绑定到的值</param>
        /// <param name="targetType"></param>
        /// <param name="parameter">参数</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Expected order is direction, stage, buy progress, cash step result, sell progress.
            // Until the first two are set, no text is shown.
            if (!(values[0] is DPFlag) || !(values[1] is OptStatus))
                return string.Empty;
            DPFlag dpFlag = (DPFlag)values[0];
            OptStatus optStatus = (OptStatus)values[1];

            double buyProgress = 0;
            // An unset binding counts as 0, so the percentage reads 0% before progress arrives. A
            // set value must be a boxed double, since it is unboxed directly.
            if (values[2] != System.Windows.DependencyProperty.UnsetValue)
                buyProgress = (double)values[2];
            double cashSubProgress = 0;
            if (values[3] != System.Windows.DependencyProperty.UnsetValue)
                cashSubProgress = (double)values[3];
            double sellProgress = 0;
            if (values[4] != System.Windows.DependencyProperty.UnsetValue)
                sellProgress = (double)values[4];
            string strOptStatus = EnumHelper.OptStatusToText(optStatus, dpFlag);
            if (optStatus == OptStatus.Buying)
            {
                // For PurchaseETF the buying stage reads the third value, and for other directions
                // it reads the fifth. "{1:0%}" multiplies by 100 and rounds, so 0.456 gives
                // "股票买入中：46%".
                return string.Format("{0}：{1:0%}", strOptStatus, (dpFlag == DPFlag.PurchaseETF) ? buyProgress : sellProgress);
            }
            else if (optStatus == OptStatus.PurchasingOrRedeeming)
            {
                string subStatus = string.Empty;
                // The cast truncates toward zero, so 0.7 and -0.5 both read as 0. Only -1, 0 and 1
                // add a suffix; any other value leaves the label bare.
                switch ((int)cashSubProgress)
                {
                    //问题
                    case -1:
                        subStatus = "失败";
                        break;
                    case 0:
                        subStatus = "中";
                        break;
                    //成功
                    case 1:
                        subStatus = "成功";
                        break;
                }
                return string.Format("{0}{1}", strOptStatus ,subStatus);
            }
            else if (optStatus == OptStatus.Selling)
            {
                // This mirrors the buying stage with the two values swapped: PurchaseETF reads the
                // fifth value here, and other directions read the third.
                return string.Format("{0}：{1:0%}", strOptStatus ,(dpFlag == DPFlag.PurchaseETF )? sellProgress:buyProgress);
            }
            else
            {
                // Completed stages show only their label, and stages that OptStatusToText does not
                // map give an empty string.
                return strOptStatus;
            }
        }

        /// <summary>
        /// 转换返回
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }

        #endregion
    }
}
