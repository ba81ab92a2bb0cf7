/*
 * Pairs a SelfStockGroup with a checked flag for a selection list. Setting IsSelect raises
 * PropertyChanged every time, even when the value is unchanged.
 */
using System.ComponentModel;

namespace Cubic.Quotation
{
    /// <summary>
    /// 选择列表中的一个自选股分组及其勾选状态
    /// </summary>
    public class SelectSelfGroup : INotifyPropertyChanged
    {
        private bool isSelect;

        public bool IsSelect
        {
            get { return isSelect; }
            set
            {
                isSelect = value;
                NotifyPropertyChanged("IsSelect");
            }
        }

        /// <summary>
        /// Group raises no notification, so replacing it does not update bindings.
        /// </summary>
        public SelfStockGroup Group { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
