/*
 * Lets XAML attach a list of property triggers to any element. Each trigger watches one dependency
 * property, and when its value equals the trigger's Value, its setters write values either onto
 * the element itself or onto a property of a resource found by key. PropertyTriggers and
 * PropertyTrigger collect their children through IAddChild. TriggerHelper.SetPropertyTriggers
 * stores the collection and subscribes one value-changed handler per trigger. Values are converted
 * to the target type with CalculateExpression.ChangeType before they are compared or assigned.
 * Subscriptions are made only when the collection is set, so triggers added to it later are not
 * watched.
 */
namespace Cubic.Wizard
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Collections.Generic;
    using System.Windows.Markup;

    public static class TriggerHelper {
        #region PropertyTriggersProperty依赖属性

        /// <summary>
        /// PropertyTriggersProperty依赖属性
        /// </summary>
        public static readonly DependencyProperty PropertyTriggersProperty = DependencyProperty.RegisterAttached("PropertyTriggers", typeof(PropertyTriggers), typeof(DependencyObject));
        #endregion

        #region SetPropertyTriggers方法

        /// <summary>
        /// Stores the collection as the attached value and then subscribes a handler for each
        /// trigger. A null obj is ignored, and a null collection is stored without subscribing.
        /// Each call adds new handlers and leaves earlier ones in place.
        /// </summary>
        public static void SetPropertyTriggers(DependencyObject obj, PropertyTriggers triggers) {
            if (obj == null) {
                return;
            }

            // set attached triggers property
            obj.SetValue(PropertyTriggersProperty, triggers);

            // and subscribe to property changed events
            if (triggers != null) {
                // loop over all triggers
                foreach (PropertyTrigger trigger in triggers.Triggers) {
                    // subscribe to property changed event
                    DependencyPropertyDescriptor pd = DependencyPropertyDescriptor.FromProperty(trigger.Property, obj.GetType());

                    // The descriptor is null when the trigger's property can't be described for
                    // the element's type, and that trigger is then skipped.
                    if (pd != null) {
                        // Copies the loop variable so each handler closes over its own trigger.
                        PropertyTrigger localTrigger = trigger;
                        pd.AddValueChanged(obj, delegate {
                            object propValue = pd.GetValue(obj);

                            object triggerValue;
                            // Converts the trigger's Value to the watched property's type so both
                            // sides of the comparison have the same type. If the conversion fails,
                            // the handler does nothing.
                            if (!CalculateExpression.ChangeType(localTrigger.Value, pd.PropertyType, out triggerValue)) {
                                return;
                            }

                            // If the references differ and either side is null, there is no match.
                            // Otherwise Equals decides: two boxed booleans that are both true are
                            // distinct objects but still equal.
                            if (propValue != triggerValue) {
                                if ((propValue == null) || (localTrigger.Value == null)) {
                                    return;
                                }
                            }


                            if (!propValue.Equals(triggerValue)) {
                                return;
                            }

                            // setter found, apply properties
                            foreach (object setter in localTrigger.Setters) {
                                // A WPF Setter writes its converted value onto the element itself.
                                // A value that fails conversion is skipped and the loop goes on.
                                if (typeof(Setter).IsAssignableFrom(setter.GetType())) {
                                    Setter typedSetter = setter as Setter;
                                    object styleValue;
                                    if (CalculateExpression.ChangeType(typedSetter.Value, typedSetter.Property.PropertyType, out styleValue)) {
                                        obj.SetValue(typedSetter.Property, styleValue);
                                    }
                                }
                                else if (typeof(ResourceSetter).IsAssignableFrom(setter.GetType())) {
                                    ResourceSetter typedSetter = setter as ResourceSetter;
                                    // Finding a resource needs a FrameworkElement; on any other
                                    // object this setter is skipped.
                                    FrameworkElement element = obj as FrameworkElement;

                                    if (element != null) {
                                        object resource = element.TryFindResource(typedSetter.Key);
                                        // These returns leave the whole handler, not just this
                                        // setter, so later setters in the list are not applied
                                        // when a resource or its property is missing.
                                        if (resource == null) {
                                            return;
                                        }

                                        // Finds a public property on the resource by name through
                                        // reflection and assigns the converted value to it.
                                        var prop = resource.GetType().GetProperty(typedSetter.Property);
                                        if (prop == null) {
                                            return;
                                        }

                                        object styleValue;
                                        if (CalculateExpression.ChangeType(typedSetter.Value, prop.PropertyType, out styleValue)) {
                                            prop.SetValue(resource, styleValue, null);
                                        }
                                    }
                                }
                            }
                        });
                    }
                }
            }
        }
        #endregion
    }

    #region PropertyTriggers类

    /// <summary>
    /// PropertyTriggers类
    /// </summary>
    [ContentProperty("Triggers")]
    public class PropertyTriggers : DependencyObject, IAddChild {
        #region Triggers属性

        /// <summary>
        /// 得到/设置Triggers属性的值
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<PropertyTrigger> Triggers {
            get;

            set;
        }

        #endregion

        #region 构造函数

        public PropertyTriggers() {
            this.Triggers = new List<PropertyTrigger>();
        }

        #endregion

        #region AddChild方法

        /// <summary>
        /// Receives content children and keeps only PropertyTrigger instances; any other child is
        /// dropped without error.
        /// </summary>
        public void AddChild(object value) {
            if (value is PropertyTrigger) {
                this.Triggers.Add((value as PropertyTrigger));
            }
        }

        public void AddText(string text) {
        }
        #endregion
    }
    #endregion

    #region PropertyTrigger类

    /// <summary>
    /// PropertyTrigger类
    /// </summary>
    [ContentProperty("Setters")]
    public class PropertyTrigger : IAddChild {
        #region 构造函数

        /// <summary>
        /// Starts with an empty setter list, so AddChild and the handler in SetPropertyTriggers can
        /// iterate it without a null check.
        /// </summary>
        public PropertyTrigger() {
            this.Setters = new List<object>();
        }

        #endregion

        #region Property属性

        /// <summary>
        /// 得到/设置Property属性的值
        /// </summary>
        public DependencyProperty Property {
            get;

            set;
        }

        #endregion

        #region Value属性

        /// <summary>
        /// 得到/设置Value属性的值
        /// </summary>
        public object Value {
            get;

            set;
        }

        #endregion

        #region Setters属性

        /// <summary>
        /// 得到/设置Setters属性的值
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<object> Setters {
            get;

            set;
        }

        #endregion

        #region AddChild方法

        /// <summary>
        /// Accepts only Setter and ResourceSetter children, the two kinds the value-changed handler
        /// can apply.
        /// </summary>
        public void AddChild(object value) {
            if (value is Setter) {
                this.Setters.Add((value as Setter));
            }
            else if (value is ResourceSetter) {
                this.Setters.Add((value as ResourceSetter));
            }
        }

        public void AddText(string text) {
        }
        #endregion
    }
    #endregion

    #region ResourceSetter类

    /// <summary>
    /// ResourceSetter类
    /// </summary>
    public class ResourceSetter : DependencyObject {
        #region Key属性

        /// <summary>
        /// 得到/设置Key属性的值
        /// </summary>
        public string Key {
            // Key passed to TryFindResource, so the lookup starts at the element and continues
            // through its ancestors and the application resources.
            get;

            set;
        }

        #endregion

        #region Property属性

        /// <summary>
        /// 得到/设置Property属性的值
        /// </summary>
        public string Property {
            // Name of a plain property on the resource that was found, not of a dependency
            // property.
            get;

            set;
        }

        #endregion

        #region Value属性

        /// <summary>
        /// 得到/设置Value属性的值
        /// </summary>
        public object Value {
            get;

            set;
        }

        #endregion
    }

    #endregion
}
