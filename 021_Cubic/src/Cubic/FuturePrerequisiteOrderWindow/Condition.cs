/*
 * Holds one editable order condition for data binding: a code and a name, a checked flag, a
 * numeric content, a comparison mode and a logical relation. Setting Option or Relation also
 * recomputes text forms through ModeConverter, so OptionCode, RelationCode and RelationName follow
 * their modes only when those modes are changed through the setters. Every setter raises
 * PropertyChanged with the property's name. Clear restores the constructor defaults, and Clone
 * returns a shallow copy.
 */
namespace Cubic.FuturePrerequisiteOrderWindow
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// 条件类
    /// </summary>
    public class Condition : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// The constructor assigns through the properties rather than the fields, so the Option and
        /// Relation setters fill in OptionCode "&gt;=", RelationCode "&amp;&amp;" and RelationName
        /// "And". Assigning the fields directly would leave those three strings null.
        /// </summary>
        public Condition(string conditionCode, string conditionName)
        {
            ConditionCode = conditionCode;
            ConditionName = conditionName;
            IsChecked = false;
            Content = 0;
            //比较情况
            Option = ConditionMode.GradeAndeEqual;
            //逻辑情况
            Relation = ConditionMode.And;
        }
        #region INotifyPropertyChanged Members
        /// <summary>
        /// 属性修改事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性修改通知事件
        /// </summary>
        /// <param name="name"></param>
        private void OnPropertyChanged(string name)
        {
            // The event is raised only when at least one handler is attached; with none, nothing
            // happens.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region ICloneable 成员
        public object Clone()
        {
            // MemberwiseClone makes a shallow copy. The copy also carries the same PropertyChanged
            // delegate, so handlers attached to the original also receive the clone's
            // notifications.
            return this.MemberwiseClone() as Condition;
        }
        #endregion

        /// <summary>
        /// 是否选中条件
        /// </summary>
        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        private string conditionName;
        /// <summary>
        /// 条件名
        /// </summary>
        public string ConditionName
        {
            get { return conditionName; }
            set
            {
                conditionName = value;
                OnPropertyChanged("ConditionName");
            }
        }

        private string conditionCode;
        /// <summary>
        /// 条件代码
        /// </summary>
        public string ConditionCode
        {
            get { return conditionCode; }
            set
            {
                conditionCode = value;
                OnPropertyChanged("ConditionCode");
            }
        }

        private double content;
        /// <summary>
        /// 条件内容
        /// </summary>
        public double Content
        {
            get { return content; }
            set
            {
                content = value;
                OnPropertyChanged("Content");
            }
        }

        private ConditionMode option;
        /// <summary>
        /// 比较情况
        /// </summary>
        public ConditionMode Option
        {
            get { return option; }
            set
            {
                option = value;
                OnPropertyChanged("Option");
                // Option is raised first and OptionCode second through its own setter, so bound
                // views get two notifications. For LessAndEqual the code becomes "<=".
                OptionCode = ModeConverter(option);
            }
        }

        /// <summary>
        /// 比较情况 符号
        /// </summary>
        private string _OptionCode;
        /// <summary>
        /// OptionCode can also be set directly. It then no longer matches Option until Option is
        /// assigned again.
        /// </summary>
        public string OptionCode
        {
            get { return _OptionCode; }
            set
            {
                _OptionCode = value;
                OnPropertyChanged("OptionCode");
            }
        }

        private ConditionMode relation;
        /// <summary>
        /// 逻辑情况
        /// </summary>
        public ConditionMode Relation
        {
            get { return relation; }
            set
            {
                relation = value;
                OnPropertyChanged("Relation");
                // The symbol form and the word form come from the same mode. For Or this gives
                // RelationCode "||" and RelationName "Or".
                RelationCode = ModeConverter(relation);
                RelationName = ModeConverter(relation, false);
            }
        }

        /// <summary>
        /// 逻辑情况符号
        /// </summary>
        private string _RelationCode;
        public string RelationCode
        {
            get { return _RelationCode; }
            set
            {
                _RelationCode = value;
                OnPropertyChanged("RelationCode");
            }
        }
        /// <summary>
        /// 逻辑情况名称
        /// </summary>
        private string _RelationName;
        public string RelationName
        {
            get { return _RelationName; }
            set
            {
                _RelationName = value;
                OnPropertyChanged("RelationName");
            }
        }
        /// <summary>
        /// Resets the same values the constructor sets and leaves ConditionCode and ConditionName
        /// unchanged. Each assignment raises its notification even when the value is already the
        /// default.
        /// </summary>
        public void Clear()
        {
            IsChecked = false;
            Content = 0;
            Option = ConditionMode.GradeAndeEqual;
            Relation = ConditionMode.And;
        }
        /// <summary>
        /// ConditionMode转换为字符
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="issign">符号标志</param>
        /// <returns></returns>
        private string ModeConverter(ConditionMode mode, bool issign=true)
        {
            string text = string.Empty;
            // Comparison modes map to the same symbol whatever issign is; only the logical modes
            // have a word form. Any other mode yields an empty string. A Relation set to
            // GradeAndeEqual would therefore get ">=" as both RelationCode and RelationName.
            switch (mode)
            {
                case ConditionMode.GradeAndeEqual:
                    text = ">=";
                    break;
                case ConditionMode.LessAndEqual:
                    text = "<=";
                    break;
                case ConditionMode.And:
                    text = issign ? "&&" : "And";
                    break;
                case ConditionMode.Or:
                    text = issign ? "||" : "Or";
                    break;
                default:
                    text = string.Empty;
                    break;
            }
            return text;
        }
    }
}
