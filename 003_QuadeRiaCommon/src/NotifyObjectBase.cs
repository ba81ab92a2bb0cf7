using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace QuadeRia.Common
{
    /// <summary>
    /// Base of objects that tell bindings when a property changes.
    /// </summary>
    public class NotifyObjectBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the property that property reads, as in
        /// OnPropertyChanged(() => Name).
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body as MemberExpression;
            if (body == null)
            {
                throw new ArgumentException("The expression must read a property.", "property");
            }
            OnPropertyChanged(body.Member.Name);
        }
    }
}
