/*
 * Holds one strategy parameter as an editable row: its name, title, description, value text, data
 * type, option list, control kind and input format. Each setter stores the value and then calls
 * OnPropertyChanged with the property's name. StrategyParams builds these rows from
 * ScriptParameter objects, and in OnSure it converts DefaultValue back to the parameter's type.
 */
namespace Cubic.TradeComponents.StrategyTrades
{
    using QuadeRia.Common;
    using Formula;
    using System.Collections.Generic;

    /// <summary>
    /// 参数信息
    /// </summary>
    public class ParamInfo : NotifyObjectBase
    {
        string _Name;
        /// <summary>
        /// 参数名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        string _Title;
        /// <summary>
        /// 参数显示标题
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; OnPropertyChanged("Title"); }
        }

        string _Description;
        /// <summary>
        /// 参数介绍描述
        /// </summary>
        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }

        string _DefaultValue;
        /// <summary>
        /// 缺省值
        /// </summary>
        public string DefaultValue
        {
            get { return _DefaultValue; }
            set
            {
                // A null assignment is ignored, so the previous text stays and no change is
                // raised. StrategyParams.OnSure later converts this text to the parameter's
                // DataType.
                if (value == null) return;
                _DefaultValue = value; OnPropertyChanged("DefaultValue");
            }
        }

        DataType _DataType;
        /// <summary>
        /// 数据类型
        /// </summary>
        public DataType DataType
        {
            get { return _DataType; }
            // "ControlType" is raised as well even though _ControlType does not change, so
            // anything bound to ControlType re-reads it when the data type changes.
            set { _DataType = value; OnPropertyChanged("DataType"); OnPropertyChanged("ControlType"); }
        }

        List<string> _EnumValues;
        /// <summary>
        /// 可枚举选项
        /// </summary>
        public List<string> EnumValues
        {
            get { return this._EnumValues; }
            // Like DataType, this also raises "ControlType" so bindings re-evaluate the control
            // choice when the option list is replaced.
            set { this._EnumValues = value; this.OnPropertyChanged("EnumValues"); this.OnPropertyChanged("ControlType"); }
        }

        /// <summary>
        /// StrategyParams fills this by casting the ScriptParameter's Type to int.
        /// </summary>
        int _ControlType;
        /// <summary>
        /// 控件类型
        /// </summary>
        /// <remarks>
        /// 0 - 输入框
        /// 1 - 下拉列表
        /// </remarks>
        public int ControlType
        {
            get { return this._ControlType; }
            set { this._ControlType = value; this.OnPropertyChanged("ControlType"); }
        }

        /// <summary>
        /// StrategyParams sets "5.0" for PRICE parameters on future or option symbols and "9.0" in
        /// every other case.
        /// </summary>
        string _InputFormat;
        /// <summary>
        /// 输入格式
        /// </summary>
        public string InputFormat
        {
            get { return this._InputFormat; }
            set { this._InputFormat = value; this.OnPropertyChanged("InputFormat"); }
        }
    }
}
