/*
 * Wraps one ModelProperty for a DesignModelItem and forwards nearly every member to it. Two
 * members differ: Attributes rewrites each DescriptionAttribute to start with the property name,
 * and SetValue, after a successful write, calls back into the owning DesignModelItem so the
 * control can raise its XAML-changed event. IsReadOnly is reported as false, but SetValue still
 * refuses to write through a read-only wrapped property.
 */
using System;
using System.Activities.Presentation.Model;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using QuadeRia.Common;

namespace Cubic.Wizard
{
    /// <summary>
    /// 对<see cref="System.Activities.Presentation.Model.ModelProperty"/>的重写
    /// </summary>
    public class DesignModelProperty : ModelProperty
    {
        /// <summary>
        /// 缓存的属性列表
        /// </summary>
        AttributeCollection _Attributes;

        /// <summary>
        /// 代理对象
        /// </summary>
        ModelProperty Property { get; set; }

        /// <summary>
        /// 当前容器
        /// </summary>
        DesignModelItem ModelItem { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="item">当前容器</param>
        /// <param name="prop">代理对象</param>
        public DesignModelProperty(DesignModelItem item,ModelProperty prop)
        {
            // The owner item is kept so SetValue can notify it; Property is the object every
            // forwarded member reads from.
            Property = prop;
            ModelItem = item;
        }

        #region ModelProperty属性重写
        /// <summary>
        /// 所属类型
        /// </summary>
        public override Type AttachedOwnerType
        {
            get { return Property.AttachedOwnerType; }
        }

        /// <summary>
        /// 特性，修改DescriptionAttribute特性增加属性名称
        /// </summary>
        public override AttributeCollection Attributes
        {
            get
            {
                // Built on first access and cached, so a later change to the wrapped property's
                // attributes or name is not reflected.
                if (_Attributes == null)
                {
                    var attrs = new List<Attribute>();
                    foreach (var item in Property.Attributes)
                    {
                        if (item is DescriptionAttribute)
                        {
                            // Example: a property named Width with the description "Control width"
                            // yields "【Width】Control width"; every other attribute is copied
                            // unchanged.
                            attrs.Add(new DescriptionAttribute(string.Format("【{0}】", Name) + (item as DescriptionAttribute).Description));
                        }
                        else
                        {
                            attrs.Add(item as Attribute);
                        }
                    }
                    _Attributes = new AttributeCollection(attrs.ToArray());
                }
                return _Attributes;
            }
        }

        /// <summary>
        /// 集合
        /// </summary>
        public override ModelItemCollection Collection
        {
            // Collection, Dictionary and Value are returned as the wrapped property gives them,
            // with no wrapping added here.
            get { return Property.Collection; }
        }

        /// <summary>
        /// 计算值
        /// </summary>
        public override object ComputedValue
        {
            get
            {
                return Property.ComputedValue;
            }
            set
            {
                // Writes straight to the wrapped property and skips SetValue, so no change
                // notification reaches the owner item.
                Property.ComputedValue = value;
            }
        }

        /// <summary>
        /// 数据转换器
        /// </summary>
        public override TypeConverter Converter
        {
            get { return Property.Converter; }
        }

        /// <summary>
        /// 默认值
        /// </summary>
        public override object DefaultValue
        {
            get { return Property.DefaultValue; }
        }

        /// <summary>
        /// 字典集
        /// </summary>
        public override ModelItemDictionary Dictionary
        {
            get { return Property.Dictionary; }
        }

        /// <summary>
        /// 是否被附加
        /// </summary>
        public override bool IsAttached
        {
            get { return Property.IsAttached; }
        }

        /// <summary>
        /// 是否浏览
        /// </summary>
        public override bool IsBrowsable
        {
            get { return Property.IsBrowsable; }
        }

        /// <summary>
        /// 是否集合
        /// </summary>
        public override bool IsCollection
        {
            get { return Property.IsCollection; }
        }

        /// <summary>
        /// 是否字典
        /// </summary>
        public override bool IsDictionary
        {
            get { return Property.IsDictionary; }
        }

        /// <summary>
        /// 是否只读
        /// </summary>
        public override bool IsReadOnly
        {
            // Always false whatever the wrapped property says, so the wrapper never reports itself
            // read-only; SetValue still checks the wrapped IsReadOnly.
            get { return false; }
        }

        /// <summary>
        /// 是否设置过
        /// </summary>
        public override bool IsSet
        {
            get { return Property.IsSet; }
        }

        /// <summary>
        /// 属性名称
        /// </summary>
        public override string Name
        {
            get { return Property.Name; }
        }

        /// <summary>
        /// 容器对象集
        /// </summary>
        public override ModelItem Parent
        {
            get { return Property.Parent; }
        }

        /// <summary>
        /// 属性类型
        /// </summary>
        public override Type PropertyType
        {
            get { return Property.PropertyType; }
        }

        /// <summary>
        /// 属性对象
        /// </summary>
        public override ModelItem Value
        {
            get { return Property.Value; }
        }

        #endregion

        #region ModelProperty方法重写
        /// <summary>
        /// 清内存值
        /// </summary>
        public override void ClearValue()
        {
            Property.ClearValue();
        }

        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <returns>是否相等</returns>
        public override bool Equals(object obj)
        {
            // Equality and hash code come from the wrapped property, not from this wrapper's
            // identity; keep the two consistent if either one is changed.
            return Property.Equals(obj);
        }

        /// <summary>
        /// 获取Hashcode
        /// </summary>
        /// <returns>Hashcode</returns>
        public override int GetHashCode()
        {
            return Property.GetHashCode();
        }

        /// <summary>
        /// 设置值，值设置成功后通知<see cref="DesignModelItem"/>,由ModelItem转由控件处理
        /// </summary>
        /// <param name="value">值</param>
        /// <returns>对象</returns>
        public override ModelItem SetValue(object value)
        {
            // A read-only wrapped property is left untouched, and null is returned without
            // notifying the owner.
            if (Property.IsReadOnly)
            {
                return null;
            }
            var result = Property.SetValue(value);
            //当值成功设置后，通知容器
            ModelItem.RaisePropertyChangedEvent(this);
            return result;
        }
        #endregion
    }
}
