/*
 * Wraps a workflow-designer ModelItem so a property editor sees a filtered, rewrapped property
 * list, while nearly everything else is forwarded to the wrapped item. For controls implementing
 * IControlBase, each visible property becomes a DesignModelProperty that points back to this item.
 * A value set through such a property calls RaisePropertyChangedEvent, which may raise the
 * control's XAML-changed routed event. Change notifications from the wrapped item are re-raised
 * with this wrapper as the sender.
 */
using System;
using System.Activities.Presentation.Model;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using QuadeRia.Common;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;

namespace Cubic.Wizard
{
    /// <summary>
    /// 设计器代理，通过代理<see cref="System.Activities.Presentation.Model.ModelItem"/>,实现对容器的再处理
    /// </summary>
    public class DesignModelItem : ModelItem
    {
        /// <summary>
        /// 实例
        /// </summary>
        public object Instance { get; internal set; }

        /// <summary>
        /// 代理
        /// </summary>
        ModelItem Proxy;

        /// <summary>
        /// 缓存的属性集合
        /// </summary>
        DesignModelPropertyCollection properties;

        /// <summary>
        /// 属性变化事件
        /// </summary>
        private PropertyChangedEventHandler _PropertyChanged;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="instance">控件实例</param>
        /// <param name="item">控件设计器对象</param>
        public DesignModelItem(object instance, ModelItem item)
            : base()
        {
            this.Instance = instance;
            Proxy = item;
            // Proxy must be assigned before this point because ItemType and the property lists
            // below read from it; the handler passes the wrapped item's changes on to this
            // wrapper's subscribers.
            Proxy.PropertyChanged += new PropertyChangedEventHandler(Proxy_PropertyChanged);
            var ps = Proxy.Properties.ToList();
            properties = new DesignModelPropertyCollection();
            //如果对象实现IControlBase则只获取有设计可见特性的属性
            if (typeof(IControlBase).IsAssignableFrom(this.ItemType))
            {
                // Only properties whose DesignVisibleAttribute has Visible set are shown, so a
                // property without the attribute is hidden; each kept property is wrapped so that
                // setting it notifies this item.
                foreach (var prop in Proxy.Properties)
                {
                    var attr = prop.Attributes[typeof(DesignVisibleAttribute)] as DesignVisibleAttribute;
                    if (attr != null && attr.Visible)
                        properties.Properties.Add(new DesignModelProperty(this, prop));
                }
            }
            else
            {
                // For other types the wrapped item's properties are used as they are, without
                // wrapping, so setting them does not go through RaisePropertyChangedEvent.
                properties.Properties = ps;
            }
        }

        /// <summary>
        /// 属性值变化代理
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">参数</param>
        private void Proxy_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Subscribers are held in _PropertyChanged by the event accessors below, so this is
            // where they receive the wrapped item's notifications, with the sender replaced by
            // this wrapper.
            if (_PropertyChanged != null)
                _PropertyChanged(this, e);
        }

        #region  ModelItem 属性
        /// <summary>
        /// 特性信息
        /// </summary>
        public override AttributeCollection Attributes
        {
            // Apart from Properties and the PropertyChanged event, every ModelItem member in this
            // region reads from or writes to Proxy, including the Name setter.
            get { return Proxy.Attributes; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        public override ModelProperty Content
        {
            get { return Proxy.Content; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override Type ItemType
        {
            get { return Proxy.ItemType; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public override string Name
        {
            get
            {
                return Proxy.Name;
            }
            set
            {
                Proxy.Name = value;
            }
        }

        /// <summary>
        /// 容器
        /// </summary>
        public override ModelItem Parent
        {
            get { return Proxy.Parent; }
        }

        /// <summary>
        /// 容器的集合
        /// </summary>
        public override IEnumerable<ModelItem> Parents
        {
            get { return Proxy.Parents; }
        }

        /// <summary>
        /// 属性集合
        /// </summary>
        public override ModelPropertyCollection Properties
        {
            // Returns the collection built once in the constructor, so properties added to or
            // removed from the wrapped item later are not reflected here.
            get { return properties; }
        }

        /// <summary>
        /// 根容器
        /// </summary>
        public override ModelItem Root
        {
            get { return Proxy.Root; }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        public override ModelProperty Source
        {
            get { return Proxy.Source; }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        public override IEnumerable<ModelProperty> Sources
        {
            get { return Proxy.Sources; }
        }

        /// <summary>
        /// 视图
        /// </summary>
        public override System.Windows.DependencyObject View
        {
            get { return Proxy.View; }
        }

        public override event PropertyChangedEventHandler PropertyChanged
        {
            // Handlers are stored locally instead of being passed to the wrapped item, which keeps
            // the sender of forwarded events pointing at this wrapper.
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }
        #endregion

        /// <summary>
        /// 当某个特性的值发生变化后触发
        /// </summary>
        /// <param name="property"></param>
        public void RaisePropertyChangedEvent(ModelProperty property)
        {
            //如果输入的属性为空，则直接返回
            if (property == null)
                return;
            //判断属性是否可序列化
            var attr = property.Attributes[typeof(SerializableAttribute)] as SerializableAttribute;
            // Any other property, or an instance that is not a UIElement, leaves the event
            // unraised; when it is raised, the instance itself is the event source.
            if (attr != null && attr.Serializable && this.Instance is UIElement)
            {
                //如果是可序列化属性，则触发XAML序列化属性变化事件，通知代码编辑器更新XAML
                (this.Instance as UIElement).RaiseEvent(new RoutedEventArgs(ControlBase.XamlStringChangedEvent, this.Instance));
            }
        }

        /// <summary>
        /// 开始编辑
        /// </summary>
        /// <returns>编辑行</returns>
        public override ModelEditingScope BeginEdit()
        {
            // Edit scopes, the current value and the text form all come straight from the wrapped
            // item.
            return Proxy.BeginEdit();
        }

        /// <summary>
        /// 开始编辑
        /// </summary>
        /// <param name="description">描述</param>
        /// <returns>编辑行</returns>
        public override ModelEditingScope BeginEdit(string description)
        {
            return Proxy.BeginEdit(description);
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <returns>值</returns>
        public override object GetCurrentValue()
        {
            return Proxy.GetCurrentValue();
        }

        /// <summary>
        /// 转字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            return Proxy.ToString();
        }
 
    }
}
