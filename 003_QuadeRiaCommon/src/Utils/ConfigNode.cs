/*
 * Maps configuration XML nodes onto objects by reflection. The constructor gives each writable
 * scalar property its DefaultValueAttribute value or a type default, and creates empty nested
 * nodes and lists. LoadConfigInfo then overwrites them from a Node's attributes and children, and
 * UpdateNodeInfo writes the object tree back into a Node. Scalar properties map to XML attributes,
 * ChildNode properties to child element text, a ContentNode property to raw inner XML, and
 * ConfigNode and List<ConfigNode> properties to nested elements named by ConfigHelper.GetNodeName.
 * Element children that match no ChildNode property and no single ConfigNode property are also
 * kept as WindowNode entries holding their outer XML, which GetNode<T> parses on demand and
 * UpdateNodeInfo appends back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

using Document = QuadeRia.Common.Config.Document;
using Node = QuadeRia.Common.Config.Node;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Config;

namespace QuadeRia.Common.Utils
{
    /** 
    * @brief 对属性节点的检视类
    * @details  子类的属性进行检视，根据其类型，自动生成考虑到默认值处理在内，生成属性对于的值。在写xml属性为属性原来的值加上DefaultValueAttribute的值的后，正式写文件信息。
    */
    public class ConfigNode : INotifyPropertyChanged
    {
        /**
        *@brief 名字属性，用来描述此节点的名字，在加载xml配置文件的时候，必须与配置文件中的字段名一致
        */
        [NotAttribute]
        public string NodeName { get; protected set; }

        //对属性被修改时的通知事件
        public event PropertyChangedEventHandler PropertyChanged;

        /**
        *@brief 通过反射技术得到子类中目前现有的所有属性，根据类型对自己初始化赋值。对于非ConfigNode及List<ConfigNode>类型的属性考虑到DefaultValueAttrubte特性。
        *@details 读取出各属性的默认值，通过CreateNavigator就可生成一个xml文件的新的配置，配置的属性值为其各自的默认值 
        */
        public ConfigNode()
        {
            //得到自己需要使用的节点名字
            this.NodeName = ConfigHelper.GetNodeName(this.GetType());
            //根据PropertyInfo的属性，筛选出没有特殊的NotAttribute即是可配置的属性，然后再过滤出PropertyType类型为int、uint、char、long、bool、double、string类型的属性，因为以上类型可在xml中直接使用
            var props = this.GetType().GetProperties().Where(x => x.CanWrite && x.GetCustomAttributes(false).Where(y => y.GetType() == typeof(NotAttributeAttribute)).Count() == 0 && (x.PropertyType == typeof(int) || x.PropertyType == typeof(uint) || x.PropertyType == typeof(char) || x.PropertyType == typeof(long) || x.PropertyType == typeof(bool) || x.PropertyType == typeof(double) || x.PropertyType == typeof(string))).ToList();
            // Reused across iterations, so it is reset to null at the top of each one.
            object v;
            //得到此属性上的DefaultValueAttribute属性值列表，列表中数目默认为1
            List<object> vs;
            //对所有属性进行操作
            foreach (PropertyInfo prop in props)
            {
                // Clearing v here keeps a value from the previous property from reaching a type
                // with no branch below, such as uint with no DefaultValueAttribute.
                v = null;
                //取得属性上的DefaultValueAttribute属性的值列表
                vs = prop.GetCustomAttributes(typeof(DefaultValueAttribute), true).ToList();
                //进行属性的初始化操作
                try
                {
                    //如果没有DefaultValueAttribute属性，按照PropertyType给与一个默认对象
                    if (vs.Count <= 0)
                    {
                        // Nullable properties are not in the list selected above, so in the
                        // constructor this test decides nothing and the checks below pick the
                        // default.
                        if (IsNullAbleType(prop))
                        {
                            v = null;
                        }
                        else if(prop.PropertyType == typeof(int) || prop.PropertyType == typeof(long) || prop.PropertyType == typeof(double))
                        {
                            // The default is a boxed int 0 whatever the property type, and
                            // SetValue must accept it for long and double as well.
                            v = 0;
                        }
                        else if (prop.PropertyType == typeof(bool))
                        {
                            v = false;
                        }
                        else if (prop.PropertyType == typeof(string))
                        {
                            // Strings start as an empty string, so UpdateNodeInfo writes an empty
                            // attribute rather than relying on its null coalescing.
                            v = "";
                        }
                        else if (prop.PropertyType == typeof(char))
                        {
                            v = '\0';
                        }
                    }
                    else//如果有DefaultValueAttribute属性，取值第一个属性
                    {
                        // Only the first DefaultValueAttribute is used; GetCustomAttributes was
                        // asked with inherit true, so one declared on an overridden base property
                        // also counts.
                        DefaultValueAttribute dva = vs[0] as DefaultValueAttribute;
                        // The attribute may store a value of another type than the property, for
                        // example DefaultValue(5) on a long property holds a boxed int.
                        v = dva.Value;
                        //保证类型一致
                        v = Convert.ChangeType(v, prop.PropertyType);
                    }

                    //进行属性的赋值
                    prop.SetValue(this, v, null);
                }
                catch (Exception e)
                {
                    // A failure only skips this one property; the constructor goes on with the
                    // remaining properties, nested nodes and lists.
                    LogHelper.LogErrMsg(e, "解析配置文件信息失败，原因：{0}", e.Message);//出错时指记录日志
                }
            }

            //解析ConfigNode类型的属性
            //根据PropertyInfo的属性，筛选出没有特殊的NotAttribute即是可配置的属性，然后再过滤出PropertyType类型派生自ConfigNode类型的属性
            props = this.GetType().GetProperties().Where(x => x.CanWrite && x.GetCustomAttributes(false).Where(y => y.GetType() == typeof(NotAttributeAttribute)).Count() == 0 && typeof(ConfigNode).IsAssignableFrom(x.PropertyType)).ToList();
            // Second pass: each writable ConfigNode-typed property without NotAttribute gets a new
            // instance, whose own constructor fills its defaults in turn, so the whole tree is
            // built.
            object vvalue;
            foreach (PropertyInfo prop in props)
            {
                // Activator.CreateInstance needs a public parameterless constructor on the
                // property's declared type.
                vvalue = Activator.CreateInstance(prop.PropertyType);
                //赋值
                prop.SetValue(this, vvalue, null);
            }

            //解析List<ConfigNode>类型收的属性
            //根据PropertyInfo的属性，筛选出没有特殊的NotAttribute即是可配置的属性，然后再过滤出PropertyType类型为List<ConfigNode>类型的属性，如List<StaffInfo>类型
            props = this.GetType().GetProperties().Where(x => x.CanWrite && x.GetCustomAttributes(false).Where(y => y.GetType() == typeof(NotAttributeAttribute)).Count() == 0 && x.PropertyType.IsGenericType && x.PropertyType.GetGenericTypeDefinition() == typeof(List<>) && typeof(ConfigNode).IsAssignableFrom(x.PropertyType.GetGenericArguments()[0])).ToList();
            // Third pass: each List<T> property whose T derives from ConfigNode starts as an empty
            // list, so LoadConfigInfo and UpdateNodeInfo can add to it and enumerate it.
            object vvvalue;
            foreach (PropertyInfo prop in props)
            {
                //创建此集合对象
                vvvalue = Activator.CreateInstance(prop.PropertyType);
                //赋值
                prop.SetValue(this, vvvalue, null);
            }
        }
        // 判断是否是可空的类型
        private bool IsNullAbleType(PropertyInfo pi)
        {
            // Only these five nullable value types are recognised; uint? and other Nullable<T>
            // types count as not nullable here.
            if (pi.PropertyType == typeof(int?) ||
                pi.PropertyType == typeof(long?) ||
                pi.PropertyType == typeof(double?) ||
                pi.PropertyType == typeof(bool?) ||
                pi.PropertyType == typeof(char?))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Parses a raw attribute or element text into the given property type and returns null for
        /// a null string, an unparsable string or an unsupported type. For example "12" for int
        /// gives 12, "abc" gives null, and "x" for char gives 'x' while "xy" gives null.
        /// </summary>
        private object GetValue(Type propType, string strValue)
        {
            // Stays null unless a branch below succeeds, which is how parse failures are reported
            // to callers.
            object pValue = null;
            try
            {
                // Each branch covers both the plain and the nullable form of a type, so one parser
                // serves both kinds of property.
                if (propType == typeof(int) || propType == typeof(int?))
                {
                    if (strValue == null)
                    {
                        pValue = null;
                    }
                    else
                    {
                        int value = 0;
                        // TryParse with the current culture's formatting; failure leaves pValue
                        // null instead of throwing.
                        if (int.TryParse(strValue, out value))
                        {
                            pValue = value;
                        }
                    }
                }
                else if (propType == typeof(uint) || propType == typeof(uint?))
                {
                    if (strValue == null)
                    {
                        pValue = null;
                    }
                    else
                    {
                        uint value = 0;
                        if (uint.TryParse(strValue, out value))
                        {
                            pValue = value;
                        }
                    }
                }
                else if (propType == typeof(long) || propType == typeof(long?))
                {
                    if (strValue == null)
                    {
                        pValue = null;
                    }
                    else
                    {
                        long value = 0;
                        if (long.TryParse(strValue, out value))
                        {
                            pValue = value;
                        }
                    }
                }
                else if (propType == typeof(bool) || propType == typeof(bool?))
                {
                    if (strValue == null)
                    {
                        pValue = null;
                    }
                    else
                    {
                        bool value = false;
                        // bool.TryParse accepts only "True" or "False" in any letter case, so
                        // values like "1" or "yes" give null.
                        if (bool.TryParse(strValue, out value))
                        {
                            pValue = value;
                        }
                    }
                }
                else if (propType == typeof(double) || propType == typeof(double?))
                {
                    if (strValue == null)
                    {
                        pValue = null;
                    }
                    else
                    {
                        double value = 0;
                        // double.TryParse uses the current culture, so the decimal separator the
                        // XML needs depends on the machine's culture settings.
                        if (double.TryParse(strValue, out value))
                        {
                            pValue = value;
                        }
                    }
                }
                else if (propType == typeof(char) || propType == typeof(char?))
                {
                    if (strValue == null)
                    {
                        pValue = null;
                    }
                    else
                    {
                        char value = '\0';
                        // char.TryParse succeeds only for a string of exactly one character.
                        if (char.TryParse(strValue, out value))
                        {
                            pValue = value;
                        }
                    }
                }
                else if (propType == typeof(string) )
                {
                    // Strings pass through as they are, including the empty string.
                    if (strValue == null )
                    {
                        pValue = null;
                    }
                    else
                    {
                        pValue = strValue;
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.LogErrMsg(e, "解析配置文件中节点信息失败，原因：{0}", e.Message);//出错时指记录日志
            }
            // For any type not listed above, for example an enum, the result is null.
            return pValue;
        }

        /**
        * @brief  获取指定类型的节点对象
        * @param node 将读取的结果存储到的对象
        */
        public void GetNode<T>(out T node) where T : ConfigNode, new()
        {
            // Depth-first search for the first non-null node of type T; it stays null when none is
            // found. The result is either an object already held in this tree or, through the
            // WindowNode lists, a newly built object that this tree does not keep.
            node = null;
            //循环所有的属性
            foreach (PropertyInfo p in this.GetType().GetProperties())
            {
                //判断属性的类型，如果类型是继承于ConfigNode，通过此判断，很多节点属性可以快速找到
                if (typeof(ConfigNode).IsAssignableFrom(p.PropertyType))
                {
                    //如果属性的类型为存储节点的类型，直接获取其返回值
                    if (p.PropertyType.Equals(typeof(T)))
                    {
                        // The type must match T exactly; a property of a type derived from T is
                        // searched into rather than returned.
                        node = p.GetValue(this, null) as T; 
                        // A null property of type T does not end the search, so a later property
                        // or branch may still supply the node.
                        if (node != null)
                        {
                            break;
                        }
                    }
                    else if (p.GetValue(this, null) != null)//否则通过非空判断其值是否为非空，反之，递归过程中会出现NullReferenceException
                    {
                        //转为ConfigNode类型from一个非空的类
                        ConfigNode cnode = p.GetValue(this, null) as ConfigNode;
                        if (cnode != null)
                        {
                            // The recursive call resets node to null first, so a miss in this
                            // branch leaves node null and the loop moves on to the next property.
                            cnode.GetNode<T>(out node);
                            if (node != null)
                            {
                                break;
                            }
                        }
                    }
                }
                else if (p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(List<>) && typeof(WindowNode) == p.PropertyType.GetGenericArguments()[0])
                {
                    // Only List<WindowNode> properties are searched this way; other ConfigNode
                    // lists are never looked into.
                    List<WindowNode> Nodes = (p.GetValue(this, null) as List<WindowNode>);
                    if (Nodes != null)
                    {
                        //加载窗口配置信息
                        foreach (WindowNode Node in Nodes)
                        {
                            Document doc = new Document();
                            // Each entry's Content is the outer XML stored by LoadConfigInfo,
                            // parsed again on every call.
                            doc.LoadXml(Node.Content);
                            // The node is looked up by the CLR class name of T, not by
                            // ConfigHelper.GetNodeName.
                            Node docnode = doc.GetNode(typeof(T).Name);
                            if (docnode != null)
                            {
                                //构造此节点类型T对象
                                node = new T();
                                //构造此节点类型对象
                                node.LoadConfigInfo(docnode, typeof(T).Namespace);
                                // The first window whose XML contains a node of that name wins;
                                // later windows are not examined.
                                break;
                            }
                        }
                    }    
                }
            }
        }

        /**
        * @brief  根据配置文件中的节点生成当前ConfigNode对象的自写属性
        * @details  此函数为ConfigNode类的分析节点的主要函数，用来得到此书写节点中的属性值
        * @param node 需要反射的节点
        */
        public void LoadConfigInfo(Node node,string sNamespace)
        {
            // A null node leaves every property at its constructor default.
            if (node == null)
            {
                return;
            }

            //获取此类对象
            object loadconfignodeobject = this;

            // Copied out of the loop variable so the LINQ predicate below reads a plain local.
            string attribstr;
            //循环子类节点的属性，得到属性的名字和属性值
            foreach (string attrib in node.Attributes)
            {
                attribstr = attrib;
                //从配置文件中获取属性值
                string value = node.GetAttribute(attrib);

                //根据PropertyInfo的属性，筛选出没有特殊的NotAttribute即是可配置的属性，然后再过滤出PropertyType类型为int、char、long、bool、double、string类型的属性(因为以上类型可在xml中直接使用)，给此类对象通过属性名字赋属性值
                List<PropertyInfo> pilist = loadconfignodeobject.GetType().GetProperties().Where(x => x.CanWrite && string.Compare(x.Name, attribstr, true) == 0 && x.GetCustomAttributes(false).Where(y => y.GetType() == typeof(NotAttributeAttribute)).Count() == 0 && x.GetCustomAttributes(false).Where(y => y.GetType() == typeof(ContentNodeAttribute)).Count() == 0 && (x.PropertyType == typeof(int) || x.PropertyType == typeof(uint) || x.PropertyType == typeof(char) || x.PropertyType == typeof(long) || x.PropertyType == typeof(bool) || x.PropertyType == typeof(double) || x.PropertyType == typeof(string) || IsNullAbleType(x))).ToList();
                // Attribute names match property names in any letter case, and a value is applied
                // only when exactly one writable scalar or nullable property matches; unknown or
                // ambiguous attributes are ignored.
                if (pilist.Count == 1)
                {
                    PropertyInfo pi = pilist[0];
                    // A failed parse yields null, which on a nullable property clears the value.
                    object pValue = GetValue(pi.PropertyType, value); 
                    //如果支持null值，判断指是否为null，即当配置文件的值设为"null"的时候，特指其优先级为最高
                    if (IsNullAbleType(pi) && value != null && String.Equals(value.ToString(), "null"))
                    {
                        // The literal "null" clears a nullable property; UpdateNodeInfo writes
                        // this literal for null values, so a save and a reload round-trip. On
                        // non-nullable properties it is just parsed, for example as a string
                        // "null".
                        pValue = null;
                    }

                    //记录下命名空间信息
                    if (String.IsNullOrEmpty(sNamespace) && pi.Name == "Namespace")
                    {
                        // The first Namespace attribute becomes the namespace used for child
                        // objects built later in this call, but only when the caller passed none;
                        // attributes read before it see the old value.
                        sNamespace = value;
                    }

                    //最终赋值属性
                    pi.SetValue(loadconfignodeobject, pValue , null);
                }
            }
            //如果此节点属性包含NodeContentAttribute，整个此节点应当赋值为字符串
            PropertyInfo exi = loadconfignodeobject.GetType().GetProperties().FirstOrDefault(x => x.CanWrite && x.PropertyType == typeof(string) && x.GetCustomAttributes(typeof(ContentNodeAttribute), true).Count() > 0);
            // A ContentNode string property takes the whole inner XML and ends loading, so its
            // children are not mapped to other properties.
            if (exi != null)
            {
                //输出内容
                exi.SetValue(loadconfignodeobject, node.CreateNavigator().InnerXml, null);
                return;
            }

            //循环节点，筛选类型，生成属性
            foreach (Node cnode in node.Children)
            {
                // Children are handled in document order, so when several children fill the same
                // property the last one wins.
                string childnodename = cnode.Name;

                //文本节点赋值给Value属性
                if (childnodename == "#text")
                {
                    // Text children are written into a string property named exactly Value, if the
                    // class has one.
                    var valueProperty = loadconfignodeobject.GetType().GetProperty("Value");
                    if (valueProperty != null && valueProperty.PropertyType == typeof(string))
                    {
                        valueProperty.SetValue(loadconfignodeobject, cnode.Value, null);
                    }
                }

                // Names starting with "#" are text, comment and similar nodes; only elements go
                // through the property matching below.
                if (!childnodename.StartsWith("#"))
                {
                    //先找名字与子节点相同且带有ChildNodeAttribute的属性
                    List<PropertyInfo> pilist = loadconfignodeobject.GetType().GetProperties().Where(
                        x => x.CanWrite
                        && string.Compare(x.Name, childnodename, true) == 0
                        && x.GetCustomAttributes(typeof(ChildNodeAttribute), false).Count() > 0
                        && x.Name == childnodename
                      ).ToList();
                    // The predicate requires both a case-insensitive and an exact name match, so
                    // in effect a ChildNode property must be spelled exactly as the element.
                    if (pilist.Count == 1)
                    {
                        PropertyInfo pi = pilist[0];

                        // The element's text value is parsed like an attribute, so a ChildNode
                        // property is a scalar written as a child element.
                        string value = cnode.Value;
                        //将字符串类型转换为属性的类型
                        object pValue = GetValue(pi.PropertyType, value); 
                        //将属性的值赋值为上一步获取的值
                        pi.SetValue(loadconfignodeobject, pValue, null);
                    }
                    else
                    {
                        //再找名字与子节点相同且节点名一致的ConfigNode类型属性
                        pilist = loadconfignodeobject.GetType().GetProperties().Where(
                            x => x.CanWrite
                            && string.Compare(x.Name, childnodename, true) == 0
                            && x.GetCustomAttributes(typeof(NotAttributeAttribute), false).Count() == 0
                            && ConfigHelper.GetNodeName(x.PropertyType) == childnodename
                          ).ToList();
                        // A single ConfigNode property matches when its name equals the element
                        // name in any letter case and its type's node name equals it exactly. More
                        // than one match leaves the element unused.
                        if (pilist.Count == 1)
                        {
                            // Builds the object from the element name and the current namespace,
                            // not from the property's declared type.
                            object vvvvvalue = LoadConfigObject(cnode, sNamespace);
                            // If no object could be built, the constructor's default instance
                            // stays in place.
                            if (vvvvvalue != null)
                            {
                                pilist[0].SetValue(loadconfignodeobject, vvvvvalue, null);
                            }
                        }
                        else if (pilist.Count == 0)
                        {
                            //上述属性不存在，找元素类型节点名为childnodename的ConfigNode集合
                            pilist = loadconfignodeobject.GetType().GetProperties().Where(
                                        x => x.CanWrite
                                        && x.GetCustomAttributes(false).Where(y => y.GetType() == typeof(NotAttributeAttribute)).Count() == 0
                                        && x.PropertyType.IsGenericType && x.PropertyType.GetGenericTypeDefinition() == typeof(List<>)
                                        && typeof(ConfigNode).IsAssignableFrom(x.PropertyType.GetGenericArguments()[0])
                                        && ConfigHelper.GetNodeName(x.PropertyType.GetGenericArguments()[0]) == childnodename
                                        && !typeof(WindowNode).Equals(x.PropertyType.GetGenericArguments()[0])
                                    ).ToList();
                            //此属性必须不为空
                            foreach (PropertyInfo item in pilist)
                            {
                                // Only the first list whose element node name matches receives the
                                // item; the break below stops after one list.
                                object vvvvvalue = LoadConfigObject(cnode, sNamespace);
                                if (vvvvvalue == null)
                                {
                                    // If no object can be built from the element, no list receives
                                    // it.
                                    break;
                                }
                                object instance = item.GetValue(this, null);
                                if (instance == null)
                                {
                                    // Covers a list that is still null, for example after a setter
                                    // replaced the constructor's empty list.
                                    instance = Activator.CreateInstance(item.PropertyType);
                                    item.SetValue(this, instance, null);
                                }
                                // Add is called by reflection because the element type of the list
                                // is only known at runtime.
                                item.PropertyType.InvokeMember("Add", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, instance, new object[] { vvvvvalue });
                                break;
                            }

                            // Runs even when a ConfigNode list above took the element, so a class
                            // with a List<WindowNode> keeps every such element; UpdateNodeInfo
                            // uses list node names to avoid writing those twice.
                            pilist = loadconfignodeobject.GetType().GetProperties().Where(
                                        x => x.CanWrite
                                        && x.GetCustomAttributes(false).Where(y => y.GetType() == typeof(NotAttributeAttribute)).Count() == 0
                                        && x.PropertyType.IsGenericType && x.PropertyType.GetGenericTypeDefinition() == typeof(List<>)
                                        && typeof(WindowNode).Equals(x.PropertyType.GetGenericArguments()[0])
                                   ).ToList();
                            // The break below means only the first List<WindowNode> property
                            // collects the element.
                            foreach (PropertyInfo item in pilist)
                            {
                                //生成容器窗口对象
                                WindowNode vvvvvalue = new WindowNode()
                                {
                                    Content = cnode.OuterXmlValue,
                                    NodeName = cnode.Name,
                                };

                                if (vvvvvalue != null)
                                {
                                    object instance = item.GetValue(this, null);
                                    if (instance == null)
                                    {
                                        instance = Activator.CreateInstance(item.PropertyType);
                                        item.SetValue(this, instance, null);
                                    }
                                    item.PropertyType.InvokeMember("Add", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, instance, new object[] { vvvvvalue });
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /**
        * @brief  通过节点名字和命名空间构造一个节点类的对象并赋值其属性
        * @param node 节点
        * @param nodenamespace 命名空间
        * @return 构造出来类的对象
        */
        public static object LoadConfigObject(Node node, string nodenamespace)
        {
            // Both the class and its namespace come from the element name and the given namespace,
            // so the element name chooses which ConfigNode subclass is built.
            ConfigNode configObject = ConfigHelper.CreateConfigInfoObject(node.Name, nodenamespace);
            if (configObject == null)
            {
                // A name that CreateConfigInfoObject cannot map gives null, which callers treat as
                // skip this element.
                return null;
            }
            // Loads the new object recursively with the same namespace, so the whole subtree uses
            // the namespace found so far.
            configObject.LoadConfigInfo(node, nodenamespace);
            return configObject;
        }

        /**
        * @brief  将此对象的属性写入节点
        * @param node 节点
        */
        public void UpdateNodeInfo(Node node)
        {
            // Writes attributes, child elements and nested nodes in this order, mirroring what
            // LoadConfigInfo reads; the node is expected to exist and is edited in place.
            List<PropertyInfo> pilist = this.GetType().GetProperties().Where(
                x => x.CanWrite 
                && x.GetCustomAttributes(typeof(NotAttributeAttribute), false).Count() == 0 
                && x.GetCustomAttributes(typeof(ChildNodeAttribute), false).Count() == 0 
                && x.GetCustomAttributes(typeof(ContentNodeAttribute), false).Count() == 0 
                && (x.PropertyType == typeof(int) || x.PropertyType == typeof(uint) || x.PropertyType == typeof(long) || x.PropertyType == typeof(bool) || x.PropertyType == typeof(double) || x.PropertyType == typeof(string) || x.PropertyType == typeof(char) || IsNullAbleType(x))
                ).ToList();
            foreach (PropertyInfo pi in pilist)
            {
                // A non-nullable property that is null, in practice a string, is written as an
                // empty attribute, not as "null".
                if (!IsNullAbleType(pi))
                {
                    node.SetAttribute(pi.Name, (pi.GetValue(this, null) ?? "").ToString());
                }
                else//根据是否支持null值来赋值
                {
                    object v = pi.GetValue(this, null);
                    if (v != null)
                    {
                        node.SetAttribute(pi.Name, v.ToString());
                    }
                    else
                    {
                        // Nullable properties write the literal "null" so LoadConfigInfo can tell
                        // a null from a missing attribute.
                        node.SetAttribute(pi.Name, "null");
                    }
                }
            }

            //如果此节点属性包含NodeContentAttribute，整个此节点应当赋值为字符串
            PropertyInfo exi = this.GetType().GetProperties().FirstOrDefault(x => x.CanWrite && x.PropertyType == typeof(string) && x.GetCustomAttributes(typeof(ContentNodeAttribute), true).Count() > 0);
            // With a ContentNode property the node's inner XML is replaced by that string and no
            // child elements are written.
            if (exi != null)
            {
                //输出内容
                node.CreateNavigator().InnerXml = exi.GetValue(this, null) as string;
                return;
            }

            //循环属性
            pilist = this.GetType().GetProperties().Where(x => x.CanWrite && x.GetCustomAttributes(typeof(ChildNodeAttribute), false).Count() > 0).ToList();
            // For each ChildNode property, the first child with exactly the property name is
            // reused or a new one is appended, then its text becomes the property value or an
            // empty string for null.
            foreach (PropertyInfo pi in pilist)
            {
                string childnodename = pi.Name;
                var item = node.Children.FirstOrDefault(x => x.Name == childnodename);
                if (item == null)
                {
                    item = new Node(node.doc, childnodename);
                    node.Add(item);
                }
                item.Value = (pi.GetValue(this, null) ?? "").ToString();
            }
            // Nested ConfigNode properties are matched by their type's node name, not by the
            // property name, so two properties of the same type share one child element.
            pilist = this.GetType().GetProperties().Where(x => x.CanWrite && x.GetCustomAttributes(false).Where(y => y.GetType() == typeof(NotAttributeAttribute)).Count() == 0 && typeof(ConfigNode).IsAssignableFrom(x.PropertyType)).ToList();
            foreach (PropertyInfo pi in pilist)
            {
                string childnodename = ConfigHelper.GetNodeName(pi.PropertyType);
                var item = node.Children.FirstOrDefault(x => x.Name == childnodename);
                if (item == null)
                {
                    item = new Node(node.doc, childnodename);
                    node.Add(item);
                }
                (pi.GetValue(this, null) as ConfigNode).UpdateNodeInfo(item);
            }
            // Lists of WindowNode are excluded here and written last, after the node names of the
            // typed lists are known.
            pilist = this.GetType().GetProperties().Where(x => x.CanWrite && x.GetCustomAttributes(false).Where(y => y.GetType() == typeof(NotAttributeAttribute)).Count() == 0 && x.PropertyType.IsGenericType && x.PropertyType.GetGenericTypeDefinition() == typeof(List<>) && typeof(ConfigNode).IsAssignableFrom(x.PropertyType.GetGenericArguments()[0]) && typeof(WindowNode) != x.PropertyType.GetGenericArguments()[0]).ToList();
            // Collects the node names owned by typed lists, so WindowNode entries holding the same
            // elements are not written a second time.
            HashSet<string> listNodeNames = new HashSet<string>();
            foreach (PropertyInfo pi in pilist)
            {
                System.Collections.IEnumerable ie = pi.GetValue(this, null) as System.Collections.IEnumerable;
                // Copied into a list so the item count and order are fixed before the XML is
                // changed.
                List<ConfigNode> se = new List<ConfigNode>(from d in ie.Cast<ConfigNode>() select d);

                string childnodename = ConfigHelper.GetNodeName(pi.PropertyType.GetGenericArguments()[0]);
                listNodeNames.Add(childnodename);
                // Existing children with the list's node name are matched to list items by
                // position.
                List<Node> children = new List<Node>(from d in node.Children where d.Name == childnodename select d);
                //删除多余的节点
                for (int i = children.Count; i > se.Count; i--)
                {
                    // Removes extra children from the end; for example 5 existing children and 3
                    // items delete children[4] and children[3].
                    children[i-1].Delete();
                }
                //添加缺少的节点
                for (int i = children.Count; i < se.Count; i++)
                {
                    // Appends missing children; for example 2 existing children and 4 items add 2
                    // new elements after the existing ones.
                    node.Add(new Node(node.doc, childnodename));
                }
                //同一节点名的相同节点进行更新
                children = new List<Node>(from d in node.Children where d.Name == childnodename select d);
                int ni = 0;
                foreach (ConfigNode cnode in se)
                {
                    // The i-th item writes into the i-th child of that name, keeping document
                    // order in line with list order.
                    cnode.UpdateNodeInfo(children[ni++]);
                }
            }

            //WindowNode类特别处理
            pilist = this.GetType().GetProperties().Where(x => x.CanWrite && x.GetCustomAttributes(false).Where(y => y.GetType() == typeof(NotAttributeAttribute)).Count() == 0 && x.PropertyType.IsGenericType && x.PropertyType.GetGenericTypeDefinition() == typeof(List<>) && typeof(WindowNode) == x.PropertyType.GetGenericArguments()[0]).ToList();
            // WindowNode entries are written back as raw XML after all typed content.
            foreach (PropertyInfo pi in pilist)
            {
                List<WindowNode> Nodes = (pi.GetValue(this, null) as List<WindowNode>);
                if (Nodes != null)
                {
                    foreach (WindowNode Node in Nodes)
                    {
                        // Windows whose name belongs to a typed list are skipped here, since that
                        // list has already written those elements.
                        if (Node != null && !listNodeNames.Contains(Node.NodeName))
                        {
                            //取同一节点名的相同节点
                            List<Node> deleteNodeList = new List<Node>();
                            foreach (Node chnode in node.Children)
                            {
                                if (chnode != null && chnode.Name == Node.NodeName)
                                {
                                    deleteNodeList.Add(chnode);
                                }
                            }

                            // All old copies are deleted before anything is appended; deleting
                            // inside the append loop would remove a window appended just before
                            // under the same name.
                            foreach (Node delnode in deleteNodeList)
                            {
                                delnode.Delete();
                            }
                        }
                    }
                    //加载窗口配置信息
                    foreach (WindowNode Node in Nodes)
                    {
                        // Each window's stored outer XML is added to the end of the node's inner
                        // XML, so two windows of the same name both end up in the output.
                        if (Node != null && !listNodeNames.Contains(Node.NodeName))
                        {
                            //添加容器节点的后续内容
                            node.CreateNavigator().InnerXml += Node.Content;
                        }
                    }
                }
            }
        }

        /** 
        * @brief  获取属性上的DefaultValueAttribute特性
        * @param pi 属性
        * @return 第一个DefaultValueAttribute特性，没有时为null
        */
        private object AddDefaultValue(PropertyInfo pi)
        {
            object v = null;
            if (pi != null)
            {
                // Only attributes declared on this property are read, because inherit is false.
                object[] objs = pi.GetCustomAttributes(typeof(DefaultValueAttribute), false);
                if (objs != null && objs.Length > 0)
                {
                    v = objs[0];
                }
            }
            return v;
        }

        /**
        * @brief  属性订阅事件
        * @param info 属性值发生发生改变时的参数信息
        */
        protected void NotifyPropertyChanged(String info)
        {
            // The event field is null while nobody has subscribed, so raising it without this
            // check would throw.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
