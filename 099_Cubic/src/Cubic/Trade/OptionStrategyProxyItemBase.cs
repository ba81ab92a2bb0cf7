using System.ComponentModel;

namespace Cubic.Trade
{
    /// <summary>
    /// 策略代理的一条腿: the row type an option strategy proxy (032 OptionStrategyProxyInfo) lists;
    /// the strategy's own item adds the order, its quantities and its state.
    /// </summary>
    public abstract class OptionStrategyProxyItemBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
