/*
 * Base strategy object that keeps a named parameter list, raises property change notifications,
 * tracks whether data contract deserialization is in progress, and gives derived types virtual
 * hooks for construction, reset, ticks, timers and parameter updates. Both the constructor and the
 * OnDeserializing callback run OnConstruct, so a parameter list exists whether the object was
 * built with new or by the serializer, which skips constructors. Parameter lookups search the
 * virtual Parameters list first and then the backing _Parameters list, matching names without
 * regard to case. Clone makes a shallow copy with no subscribers and an empty parameter list.
 */
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Formula;
using System.Collections.Generic;
using System;
using System.ComponentModel;

namespace StrategyTrade
{
    /// <summary>
    /// These KnownType attributes let the data contract serializer read the listed derived types
    /// wherever a DetailStrategyBase is declared.
    /// </summary>
    [KnownType(typeof(ExecutionStrategy))]
    [KnownType(typeof(TradeStrategy))]
    [KnownType(typeof(TriggerStrategy))]
    [KnownType(typeof(SpecialStrategy))]
    [KnownType(typeof(PriceStrategy))]
    [KnownType(typeof(QuantityStrategy))]
    [KnownType(typeof(WithdrawStrategy))]
    [DataContract]
    public class DetailStrategyBase : INotifyPropertyChanged, ICloneable, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性改变通知
        /// </summary>
        /// <param name="propertyName"></param>
        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, so nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// 父级
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public DetailStrategyBase Parent
        {
            // The value is worked out anew on every read, and it is null unless a derived type
            // overrides GetParent. Both serializers skip it, so it is never written out.
            get { return GetParent(); }
        }


        /// <summary>
        /// Order 10 writes this member before Name (20), and EmitDefaultValue false leaves it out
        /// of the output when it is null.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 10)]
        protected List<ScriptParameter> _Parameters = new List<ScriptParameter>();


        /// <summary>
        /// 参数定义列表
        /// </summary>
        [IgnoreDataMember]
        public virtual List<ScriptParameter> Parameters
        {
            // A derived type may override Parameters to return a different list, which is why the
            // lookups below fall back to this backing list.
            get => _Parameters;
        }


        string _Name;

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 20)]
        [XmlAttribute]
        public virtual string Name
        {
            get => _Name;
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// This is true only between the OnDeserializing and OnDeserialized callbacks.
        /// </summary>
        bool _InDeserialzing;

        /// <summary>
        /// 当前正在反序列化(在反序列化时为 true，在反序列化之后为 false)
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public bool InDeserialzing
        {
            get { return _InDeserialzing; }
            set
            {
                _InDeserialzing = value;
                OnPropertyChanged("InDeserialzing");
            }
        }

        bool _IsDeserialized;

        /// <summary>
        /// 反序列化完成(在反序列化之前为 false，在反序列化之后为 true)
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public bool IsDeserialized
        {
            get { return _IsDeserialized; }
            set
            {
                _IsDeserialized = value;
                OnPropertyChanged("IsDeserialized");
            }
        }

        public DetailStrategyBase()
        {
            OnConstruct();
        }

        /// <summary>
        /// 反序列化开始时调用
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        private void Deserializing(StreamingContext context)
        {
            // The flag is set before the derived hook runs, so the hook already sees
            // InDeserialzing as true.
            InDeserialzing = true;
            OnDeserializing(context);
        }

        //反序列化完了以后会调用这个方法
        [OnDeserialized]
        private void Deserialized(StreamingContext context)
        {            
            // Both flags are updated before the derived hook runs, so the hook sees IsDeserialized
            // as true.
            InDeserialzing = false;
            IsDeserialized = true;
            OnDeserialized(context);
        }

        protected virtual void OnDeserializing(StreamingContext context)
        {
            // The serializer fills data members after this callback, so a _Parameters value from
            // the stream replaces the list built here. If the stream has none, this empty list
            // stays.
            OnConstruct();
        }

        protected virtual void OnDeserialized(StreamingContext context)
        {
            
        }

        /// <summary>
        /// 加载参数
        /// </summary>
        protected internal  virtual void OnConstruct()
        {
            // A new list is assigned rather than the old one cleared, so a list already handed out
            // is not touched.
            _Parameters = new List<ScriptParameter>();
        }

        /// <summary>
        /// 获取父级
        /// </summary>
        protected internal virtual DetailStrategyBase GetParent()
        {
            return null;
        }

        /// <summary>
        /// 策略复位,保证策略可以反复执行
        /// </summary>
        protected internal virtual void Reset()
        {

        }

        /// <summary>
        /// 策略复位,保证策略可以反复执行
        /// </summary>
        /// <param name="dsb"></param>
        protected internal virtual void Reset(DetailStrategyBase dsb)
        {
            // A null argument is ignored; otherwise the call goes to the Reset override of dsb
            // itself.
            if (dsb == null)
                return;
            dsb.Reset();
        }

        /// <summary>
        /// 获取参数值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public virtual T GetParameterValue<T>(string name, T defValue = default(T))
        {
            // Matching ignores case, so a name of "price" finds a parameter named "Price". When
            // names repeat, the first match wins.
            var p = Parameters.FirstOrDefault(x => string.Compare(x.Name, name, true) == 0);
            if (p == null)
                p = _Parameters.FirstOrDefault(x => string.Compare(x.Name, name, true) == 0);
            if (p != null)
                return (T)p.Value;
            // Both branches give the same result, so a missing parameter always yields defValue.
            if (defValue != null)
                return defValue;
            else
                return default(T);
        }

        /// <summary>
        /// 设置参数值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public virtual void SetParameterValue(string name, object value)
        {
            var p = Parameters.FirstOrDefault(x => string.Compare(x.Name, name, true) == 0);
            if (p == null)
                p = _Parameters.FirstOrDefault(x => string.Compare(x.Name, name, true) == 0);
            // An unknown name is silently ignored, and no parameter is added.
            if (p != null)
                p.Value = value;
        }

        /// <summary>
        /// 设置参数值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <param name="value"></param>
        protected internal virtual void SetParameterValue<T>(string name, T value)
        {
            var p = Parameters.FirstOrDefault(x => string.Compare(x.Name, name, true) == 0);
            if (p == null)
                p = _Parameters.FirstOrDefault(x => string.Compare(x.Name, name, true) == 0);
            // This uses the same lookup as the object overload, and the value is boxed into Value.
            if (p != null)
                p.Value = value;
        }

        /// <summary>
        /// 设置参数后，执行时调用
        /// </summary>
        public virtual void OnSetParameters()
        {
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            var res = MemberwiseClone() as DetailStrategyBase;
            // MemberwiseClone copies the event delegate, so it is cleared here to keep the copy
            // from notifying the original's subscribers.
            res.PropertyChanged = null;
            // The copy gets its own empty list, so editing its parameters cannot change the
            // original's.
            res._Parameters = new List<ScriptParameter>();
            return res;
        }

        /// <summary>
        /// 驱动事件
        /// </summary>
        /// <param name="barNum"></param>
        public virtual void OnTick(int barNum = -1)
        {
        }

        /// <summary>
        /// 计时器
        /// </summary>
        /// <param name="barNum"></param>
        public virtual void OnTimer(int barNum = -1)
        {

        }

        /// <summary>
        /// Nothing is released here.
        /// </summary>
        public virtual void Dispose()
        {
            
        }
    }
}
