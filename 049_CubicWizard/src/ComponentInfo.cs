/*
 * Bindable record of one custom window in the designer. Name, IsReadOnly and IsModifyAllow raise
 * PropertyChanged, so the name editor can follow them. OriginalName, XamlString and References are
 * plain properties that do not notify.
 */
using System.ComponentModel;

namespace Cubic.Wizard
{
    /// <summary>
    /// 设计器中的一个自定义窗体:名称、保存时的原名称、XAML和引用的组件DLL
    /// </summary>
    public class ComponentInfo : INotifyPropertyChanged
    {
        private string name;
        /// <summary>
        /// A name starts out not being edited.
        /// </summary>
        private bool isReadOnly = true;
        /// <summary>
        /// A name starts out valid.
        /// </summary>
        private bool isModifyAllow = true;

        public string Name
        {
            get { return name; }
            set { name = value; OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// 文件保存时使用的名称
        /// </summary>
        public string OriginalName { get; set; }

        public string XamlString { get; set; }

        public string References { get; set; }

        /// <summary>
        /// 名称是否处于只读(非编辑)状态
        /// </summary>
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; OnPropertyChanged("IsReadOnly"); }
        }

        /// <summary>
        /// 修改的名称是否有效
        /// </summary>
        public bool IsModifyAllow
        {
            get { return isModifyAllow; }
            set { isModifyAllow = value; OnPropertyChanged("IsModifyAllow"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The event is raised only when something has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
