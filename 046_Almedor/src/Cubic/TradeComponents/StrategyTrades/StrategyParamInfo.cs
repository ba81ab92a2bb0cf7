/*
 * Groups one strategy's parameters for the parameter dialog. Parameters holds the ScriptParameter
 * objects that are written back on confirm. ParamInfos holds the editable rows built from them.
 * StrategyParams.AddStrategyParameters creates this object with an empty ParamInfos collection,
 * and OnInitializeData fills it.
 */
namespace Cubic.TradeComponents.StrategyTrades
{
    using QuadeRia.Common;
    using Formula;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// 策略参数信息
    /// </summary>
    public class StrategyParamInfo : NotifyObjectBase
    {
        string _Name;
        /// <summary>
        /// 策略名称
        /// </summary>
		public string Name
        {
            get { return this._Name; }
            set { this._Name = value; this.OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// OnSure matches each row to an entry here by Name and assigns the converted value to it.
        /// </summary>
        List<ScriptParameter> _Parameters;
        /// <summary>
        /// 策略参数
        /// </summary>
        public List<ScriptParameter> Parameters
        {
            get { return this._Parameters; }
            set
            {
                this._Parameters = value;
                this.OnPropertyChanged("Parameters");
            }
        }

        /// <summary>
        /// One row per entry in Parameters, in the same order, added by
        /// StrategyParams.OnInitializeData.
        /// </summary>
        ObservableCollection<ParamInfo> _ParamInfos;
        /// <summary>
        /// 参数信息集
        /// </summary>
        public ObservableCollection<ParamInfo> ParamInfos
        {
            get { return this._ParamInfos; }
            set { this._ParamInfos = value; this.OnPropertyChanged("ParamInfos"); }
        }
    }
}
