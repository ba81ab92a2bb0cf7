/*
 * Holds one editable condition as bindable state: a property name, display name, current value,
 * comparison relation and value, a price and a relation. Every setter stores its value and then
 * raises PropertyChanged with the matching property name, so bound views or listeners refresh. It
 * raises the event even when the new value equals the old one. No validation or comparison logic
 * lives here.
 */
namespace Cubic.Business
{
    /// <summary>
    /// 通用的条件项
    /// </summary>
    public class CommonConditionItem : System.ComponentModel.INotifyPropertyChanged
    {
        private string propertyName;
        /// <summary>
        /// 属性名
        /// </summary>
        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            set
            {
                propertyName = value;
                // The string passed must match the property name exactly; a mismatch means
                // listeners bound to PropertyName are never told it changed.
                this.NotifyPropertyChanged("PropertyName");
            }
        }

        private string displayName;
        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                displayName = value;
                this.NotifyPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Typed as object so any value can be held; no conversion or type check is done when it is
        /// set.
        /// </summary>
        private object currentValue;
        /// <summary>
        /// 当前值
        /// </summary>
        public object CurrentValue
        {
            get
            {
                return currentValue;
            }
            set
            {
                currentValue = value;
                this.NotifyPropertyChanged("CurrentValue");
            }
        }

        private string compareRelation;
        /// <summary>
        /// 比较关系
        /// </summary>
        public string CompareRelation
        {
            get
            {
                return compareRelation;
            }
            set
            {
                compareRelation = value;
                this.NotifyPropertyChanged("CompareRelation");
            }
        }

        private object compareValue;
        /// <summary>
        /// 比较值
        /// </summary>
        public object CompareValue
        {
            get
            {
                return compareValue;
            }
            set
            {
                compareValue = value;
                this.NotifyPropertyChanged("CompareValue");
            }
        }

        /// <summary>
        /// Stored as text rather than a number, so any parsing happens wherever it is read.
        /// </summary>
        private string price;
        /// <summary>
        /// 价格
        /// </summary>
        public string Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
                this.NotifyPropertyChanged("Price");
            }
        }

        private string relation;

        public string Relation
        {
            get { return relation; }
            set
            {
                relation = value;
                this.NotifyPropertyChanged("Relation");
            }
        }



        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event field is null, and invoking it would throw
            // NullReferenceException, so nothing is raised then.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

    }
}
