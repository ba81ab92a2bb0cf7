/*
 * A bindable item that describes one selectable strategy: a display name, an interior id, a
 * checked flag, a style and a group code. Every setter stores its value and then raises
 * PropertyChanged with that property's name, so WPF bindings refresh.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Automation;
using System.Windows.Controls;

namespace Cubic.CommonComponents
{
    public class StrategyInfo:INotifyPropertyChanged
    {
        private string displayName;
        public string DisplayName
        {
            get { return displayName; }
            set
            {
                // The field is assigned before the notification, so a listener that reads the
                // property sees the new value. The notification is raised even when the value is
                // unchanged.
                displayName = value;
                NotifyPropertyChanged("DisplayName");
            }
        }

        private string interiorId;
        public string InteriorId
        {
            get { return interiorId; }
            set
            {
                interiorId = value;
                NotifyPropertyChanged("InteriorId");
            }
        }

        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                NotifyPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// A WPF Style stored as data, which lets each item carry its own look.
        /// </summary>
        private Style rBStyle;
        public Style RBStyle
        {
            get { return rBStyle; }
            set
            {
                rBStyle = value;
                NotifyPropertyChanged("RBStyle");
            }
        }

        /// <summary>
        /// A plain int, so it starts at 0 until it is set.
        /// </summary>
        private int groupCode;
        public int GroupCode
        {
            get { return groupCode; }
            set
            {
                groupCode = value;
                NotifyPropertyChanged("GroupCode");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when there are no subscribers. The name passed in must match the property
        /// name exactly, or a binding will not update.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
