/*
 * Base class for objects that raise INotifyPropertyChanged, taking the property name either as a
 * string or from a lambda such as () => Asset.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Linq.Expressions;

namespace Cubic.AssetReportWindow.Core
{
    public class NotifyObject : INotifyPropertyChanged
    {
        /// <summary>
        /// 属性变更通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyname)
        {
            if (PropertyChanged != null)
            { PropertyChanged(this, new PropertyChangedEventArgs(propertyname)); }
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // A null expression raises nothing.
            if (propertyExpression == null) { return; }
            if (PropertyChanged != null)
            {
                // The name is read from the member in the lambda body, so () => Asset raises
                // PropertyChanged with "Asset".
                MemberExpression expression = propertyExpression.Body as MemberExpression;
                PropertyChanged(this, new PropertyChangedEventArgs(expression.Member.Name));            
            }
        }
    }
}
