/*
 * Filters the property list that a control exposes through type descriptors while a custom
 * serialization pass is running. Outside that pass, or with no control instance, GetProperties
 * returns the parent descriptor's full list. Inside it, the control decides for each property
 * whether it is kept, and the filtered list is cached on this descriptor for later calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cubic.Wizard.Helpers;
using QuadeRia.Common;

namespace Cubic.Wizard
{
    /// <summary>
    /// 自定义序列化描述，配合自定义序列化提供程序逻辑实现自定义属性的序列化及反序列化
    /// </summary>
    public class CustomSerializationDescriptor: CustomTypeDescriptor
    {
        /// <summary>
        /// 当前对象实例
        /// </summary>
        private IControlBase Instance;

        /// <summary>
        /// 保存当前对象，用于后续自定义序列化时对属性进行二次判断
        /// </summary>
        /// <param name="parent">父级类型描述</param>
        /// <param name="instance">当前对象实例</param>
        public CustomSerializationDescriptor(ICustomTypeDescriptor parent, IControlBase instance) :base(parent)
        {
            this.Instance = instance;
        }

        /// <summary>
        /// 缓存的自定义属性集合
        /// </summary>
        private PropertyDescriptorCollection newPropertyCollection;
        
        /// <summary>
        /// 获取属性集合
        /// </summary>
        /// <returns>属性集合</returns>
        public override PropertyDescriptorCollection GetProperties()
        {
            // CustomSerializationProvider.InSerializationProcess is a shared flag, so the same
            // descriptor returns a filtered or an unfiltered list depending on when it is asked;
            // the cache below is reached only while the flag is set.
            if (this.Instance == null || !CustomSerializationProvider.InSerializationProcess)
            {
                return base.GetProperties();
            }
            if (newPropertyCollection != null)
            {
                return newPropertyCollection;
            }
            PropertyDescriptorCollection properties = base.GetProperties();
            List<PropertyDescriptor> result = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor item in properties)
            {
                var attr = item.Attributes[typeof(System.Xml.Serialization.XmlIgnoreAttribute)];
                // A property marked XmlIgnore, found either by attribute type or by equality with
                // the static xia instance, is kept without asking the control.
                if (attr != null || item.Attributes.Contains(xia))
                {
                    result.Add(item);
                    continue;
                }

                bool? isSerialize = this.Instance.ShouldSerializeProperty(item);
                // A null answer is treated as no opinion and keeps the property; only an explicit
                // false drops it, e.g. true gives kept, null gives kept, false gives omitted.
                if (!isSerialize.HasValue || isSerialize.Value == true)
                {
                    result.Add(item);
                    continue;
                }
            }
            // Built once as a read-only collection; later serialization passes reuse it, so a
            // later change in what ShouldSerializeProperty would answer does not alter this
            // descriptor's list.
            newPropertyCollection = new PropertyDescriptorCollection(result.ToArray(), true);
            return newPropertyCollection;
        }

        /// <summary>
        /// 隐藏的序列化可见性特性
        /// </summary>
        private static DesignerSerializationVisibilityAttribute dsv = new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden);

        private static System.Xml.Serialization.XmlIgnoreAttribute xia = new System.Xml.Serialization.XmlIgnoreAttribute();

    }
    
}
