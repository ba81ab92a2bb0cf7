/*
 * Base type for a bindable order condition whose comparison and logical relation are ModeBase
 * objects and whose content is an untyped object. The constructor stores the code and name and
 * then calls Clear to set the defaults, so every new instance starts unchecked with content 0.
 * Every property setter raises PropertyChanged with its own name. Clone and Clear are virtual so
 * derived condition types can extend them.
 */
namespace Cubic.FuturePrerequisiteOrderWindow
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// 条件基类
    /// </summary>
    public class ConditionBase : INotifyPropertyChanged, ICloneable
    {
        public ConditionBase(string code, string name)
        {
            Code = code;
            Name = name;

            // Clear is virtual, so a derived override runs here before the derived constructor
            // body has executed.
            Clear();
        }

        #region
        /// <summary>
        /// 是否选中条件
        /// </summary>
        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// 条件代码
        /// </summary>
        private string _Code;
        public string Code
        {
            get { return _Code; }
            set
            {
                _Code = value;
                OnPropertyChanged("Code");
            }
        }
        /// <summary>
        /// 条件名
        /// </summary>
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// 比较情况
        /// </summary>
        private ModeBase _Option;
        public ModeBase Option
        {
            get { return _Option; }
            set
            {
                _Option = value;
                OnPropertyChanged("Option");
            }
        }
        /// <summary>
        /// 逻辑情况
        /// </summary>
        private ModeBase _Relation;
        public ModeBase Relation
        {
            get { return _Relation; }
            set
            {
                _Relation = value;
                OnPropertyChanged("Relation");
            }
        }

        /// <summary>
        /// 内容
        /// </summary>
        private object _Content;
        public object Content
        {
            get { return _Content; }
            set
            {
                _Content = value;
                OnPropertyChanged("Content");
            }
        }
        #endregion
        #region INotifyPropertyChanged 成员
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region ICloneable 成员
        public virtual object Clone()
        {
            // This is a shallow copy. Option and Relation still refer to the same ModeBase
            // objects, a reference-type Content is shared, and the copy keeps the same
            // PropertyChanged subscribers.
            return this.MemberwiseClone();
        }
        #endregion

        public virtual void Clear()
        {
            // The ModeFactory instances are assigned by reference, so every condition reset here
            // points to the same mode objects.
            this.Option = ModeFactory._GradeOrEqual;
            this.Relation = ModeFactory._And;
            // The literal 0 is stored as a boxed int, not a double, so a direct cast of Content to
            // double would throw. Readers go through ToString or a type check instead.
            this.Content = 0;
            this.IsChecked = false;
        }
    }
}
