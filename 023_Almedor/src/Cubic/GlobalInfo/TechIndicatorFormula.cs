/*
 * Holds one technical indicator formula's descriptive fields and its list of parameters, and can
 * produce a separate copy of itself. Only FormulaDesc raises PropertyChanged when set, so bound
 * views are notified of changes to that property alone. Clone copies all fields first, then swaps
 * in a new parameter collection built from each parameter's Clone.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Cubic.GlobalInfo
{
    /// <summary>
    /// 技术指标公式
    /// </summary>
    public class TechIndicatorFormula : INotifyPropertyChanged
    {
        #region 指标公式的非参数属性

        /// <summary>
        /// 公式编号
        /// </summary>
        public int FormulaId
        {
            get;
            set;
        }

        /// <summary>
        /// 公式名称
        /// </summary>
        public string FormulaName
        {
            get;
            set;
        }

        /// <summary>
        /// 公式说明
        /// </summary>
        private string _formulaDesc;
        public string FormulaDesc
        {
            get
            {
                return _formulaDesc;
            }
            set
            {
                _formulaDesc = value;
                // The string passed here must match the property name exactly, or listeners bound
                // to FormulaDesc will not recognise the notification.
                this.OnPropertyChanged("FormulaDesc");
            }
        }

        /// <summary>
        /// 分时公式画线方法, (例如: 成交量、分时图的均价, 就是画柱线)
        /// </summary>
        public int LineDrawMethod
        {
            get;
            set;
        }

        /// <summary>
        /// 计算公式内容
        /// </summary>
        public string FormulaScript
        {
            get;
            set;
        }

        /// <summary>
        /// 主图显示标志位
        /// </summary>
        public char MasterMap
        {
            get;
            set;
        }

        /// <summary>
        /// 是否需要输入密码标志位
        /// </summary>
        public char PasswordFlag
        {
            get;
            set;
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Memo
        {
            get;
            set;
        }

        /// <summary>
        /// 是否是用户自己的指标公式
        /// </summary>
        public bool IsUser
        {
            get;
            set;
        }

        /// <summary>
        /// 是否允许修改
        /// </summary>
        public bool IsAllowModify
        {
            get;
            set;
        }

        #endregion

        #region 指标公式的参数属性

        /// <summary>
        /// 指标参数集合
        /// </summary>
        public ObservableCollection<TechIndicatorParameter> Parameters
        {
            get;
            set;
        }

        #endregion

        #region 公式构造及克隆复制

        public TechIndicatorFormula()
        {
            // Starting with an empty collection keeps Parameters non-null for callers and for
            // Clone's loop, unless something later assigns null through the public setter.
            this.Parameters = new ObservableCollection<TechIndicatorParameter>();
        }

        public TechIndicatorFormula Clone()
        {
            // MemberwiseClone copies every field as is, including the PropertyChanged backing
            // field, so the copy starts with the original's subscribers and shares its Parameters
            // collection until that is replaced below.
            TechIndicatorFormula tif = this.MemberwiseClone() as TechIndicatorFormula;

            ObservableCollection<TechIndicatorParameter> parameters = new ObservableCollection<TechIndicatorParameter>();
            foreach (TechIndicatorParameter tip in tif.Parameters)
            {
                parameters.Add(tip.Clone());
            }

            // Replacing the collection means adding or removing parameters on the copy leaves the
            // original's list unchanged.
            tif.Parameters = parameters;

            return tif;
        }

        #endregion

        #region 实现接口: PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // With no subscribers the event field is null, and the notification is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
