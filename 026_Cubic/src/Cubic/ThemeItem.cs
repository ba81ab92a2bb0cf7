/*
 * Pairs a wizard theme with a checked flag for data binding; setting IsCheck raises
 * PropertyChanged through a shared dispatcher.
 */
using System;

namespace Cubic
{
    /// <summary>
    /// 风格项
    /// </summary>
    public class ThemeItem:System.ComponentModel.INotifyPropertyChanged
    {
        bool isCheck ;
        

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsCheck {
            get { return isCheck; }
            set {
                isCheck = value;
                // Notifies on every assignment, even when the value is unchanged.
                OnPropertyChanged("IsCheck");           
            }
        }
        /// <summary>
        /// 风格信息
        /// </summary>
        public Cubic.Wizard.ThemeInfo Theme { get; private set; }

        #region ##实现INotifyPropertyChanged接口

        /// <summary>
        /// 属性改变通知事件
        /// </summary>   
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// 属性值改变事件处理函数
        /// </summary>
        /// <param name="name">属性名称</param>
        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
            {

                // The event is raised through the shared dispatcher rather than directly on the
                // setter's thread.
                QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke
                    (new Action(() =>
                    {
                        // Checked again inside the delegate because handlers can be removed
                        // between the outer check and the dispatched call.
                        if (PropertyChanged != null)
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name)); 
                    }), new object[0]);
            }
        }
        
        #endregion

        
        /// <summary>
        /// Only code in this assembly can create items; Theme is set once here and IsCheck starts
        /// false.
        /// </summary>
        internal ThemeItem(Cubic.Wizard.ThemeInfo theme)
        {
            this.Theme = theme;
        }
    }
}
