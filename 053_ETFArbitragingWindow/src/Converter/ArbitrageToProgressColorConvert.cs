using System;
using System.Windows.Data;
using System.Windows.Media;

namespace ETFArbitragingWindow.Converter
{
    using ETFArbitragingWindow.Model;

    /// <summary>
    /// 套利对象到进度条颜色的转换类
    /// arbitrage object to progress color convert class
    /// </summary>
    class ArbitrageToProgressColorConvert : IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="values">绑定到的值</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values must arrive in the order direction, stage. Until both are set, the fallback
            // white is shown.
            if (!(values[0] is DPFlag) || !(values[1] is OptStatus))
                return Brushes.White;
            DPFlag dpFlag = (DPFlag)values[0];
            OptStatus optStatus = (OptStatus)values[1];
            switch (optStatus)
            {
                // Red marks the buy half of a run and blue the sell half. The create/redeem stage
                // takes the colour of its direction's half.
                case OptStatus.Buying:
                case OptStatus.BuyCompleted:
                    return Brushes.Red;
                case OptStatus.PurchasingOrRedeeming:
                case OptStatus.PurchasOrRedeemCompleted:
                    if (dpFlag == DPFlag.PurchaseETF)
                    {
                        return Brushes.Red;
                    }
                    else
                    {
                        return Brushes.Blue;
                    }
                case OptStatus.Selling:
                case OptStatus.AllCompleted:
                    return Brushes.Blue;
                // Stages not listed fall back to white.
                default:
                    return Brushes.White;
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
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported.
            throw new NotImplementedException();
        }

        #endregion
    }
}
