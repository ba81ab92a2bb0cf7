/*
 * Base class for INotifyPropertyChanged, so subclasses call OnPropertyChanged with a property name
 * after changing a value.
 */
using System.ComponentModel;

namespace PairsTradingWindow
{
    /// <summary>
    /// 属性变更通知的基类
    /// </summary>
    public class NotifyObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied first, so an unsubscribe between the null check and the call
            // cannot leave a null handler.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
