/*
 * Implements a Windows Forms user control base that passes named trigger messages through a tree
 * of trigger scopes and links them to properties marked with AutoTriggerAttribute. OnTrigger
 * receives a message, caches it and raises Triggered, then either writes the value into a matching
 * auto-trigger property or rebroadcasts it through Trigger. Trigger sends the message down to
 * child scopes (InnerTrigger) and up to the nearest parent scope (OuterTrigger). The Triggers list
 * holds names in flight, so a message that comes back to this control is dropped. Property setters
 * raise PropertyChanged, which the constructor routes to the reflective OnPropertyChanged overload
 * that calls "XxxChanged" handlers and starts auto triggers.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Forms;
using System.Windows;
using QuadeRia.Common.Helpers;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
namespace Cubic.Wizard
{
    public class WFControlBase : System.Windows.Forms.UserControl, INotifyPropertyChanged, ITriggerScope, System.ComponentModel.IDataErrorInfo, IControlBase
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The constructor subscribes this control to its own PropertyChanged, so each setter that
        /// calls this also reaches the protected reflective overload below.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        [Browsable(false)]
        protected Dictionary<string, object> TriggerCaches { get; set; }
        [Browsable(false)]
        protected List<string> Triggers { get; set; }
        [Browsable(false)]
        public List<ITriggerScope> ChildTriggerScopes { get; set; }
        /// <summary>
        /// When true, incoming triggers that no property absorbs are rebroadcast, and auto-trigger
        /// property changes start new triggers. The constructor sets it to true.
        /// </summary>
        protected bool IsRecursiveTriggerEnabled { get; set; }
        [Browsable(false)]
        private List<AutoTriggerAttribute> AutoTriggers;
        [Browsable(false)]
        private Dictionary<string, PropertyInfo> AutoTirggerProperties;
        public event TriggerHandler Triggered;
        //协助触发
        public ITriggerScope FindParentTriggerScope()
        {
            // Starts from the nearest Windows Forms ancestor scope. Designer tools are skipped by
            // continuing the search through WPF ancestors. The loop ends on the first result that
            // is not an IDesignerTool, including null.
            ITriggerScope trigeScopeObi = ViewHelper.TryFindParentForm<ITriggerScope>(this);
            while (trigeScopeObi is IDesignerTool)
            {
                trigeScopeObi = ViewHelper.TryFindParentWPF<ITriggerScope>(trigeScopeObi as DependencyObject);
            }
            return trigeScopeObi;
        }
        /// <summary>
        /// A non-empty cached list is returned without a rescan, so child scopes added after the
        /// first scan are not found until the list is cleared.
        /// </summary>
        public virtual IEnumerable<ITriggerScope> EnumChildTriggerScopes()
        {
            //兼容旧代码
            if (this.ChildTriggerScopes == null)
            {
                ChildTriggerScopes = ViewHelper.EnumFormChildObject<ITriggerScope>(this, false, true).ToList();
            }

            if (this.ChildTriggerScopes.Count == 0)
            {
                this.ChildTriggerScopes = ViewHelper.EnumFormChildObject<ITriggerScope>(this, false, true).ToList();
            }
            return this.ChildTriggerScopes;
        }
        /// <summary>
        /// Runs only while AutoTriggers is null. Class-level attributes supply both the trigger
        /// name and the property name. Property-level attributes take the property's own name, and
        /// their trigger name defaults to that name when empty.
        /// </summary>
        private void SetupAutoTriggers()
        {
            if (this.AutoTriggers == null)
            {
                this.AutoTriggers = new List<AutoTriggerAttribute>();
                this.AutoTirggerProperties = new Dictionary<string, PropertyInfo>();
                foreach (AutoTriggerAttribute attr in this.GetType().GetCustomAttributes(typeof(AutoTriggerAttribute), true))
                {
                    this.AutoTriggers.Add(attr);
                    this.AutoTirggerProperties[attr.TriggerName] = this.GetType().GetProperty(attr.PropertyName, BindingFlags.Instance | BindingFlags.Public);
                }
                foreach (PropertyInfo property in this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(x => x.GetCustomAttributes(typeof(AutoTriggerAttribute), true).Count() > 0))
                {
                    // Only the first AutoTriggerAttribute on a property is used.
                    AutoTriggerAttribute attr = property.GetCustomAttributes(typeof(AutoTriggerAttribute), true).ToList()[0] as AutoTriggerAttribute;
                    if (attr != null)
                    {
                        attr.PropertyName = property.Name;
                        if (string.IsNullOrEmpty(attr.TriggerName))
                        {
                            attr.TriggerName = attr.PropertyName;
                        }
                        this.AutoTriggers.Add(attr);
                        this.AutoTirggerProperties[attr.TriggerName] = this.GetType().GetProperty(attr.PropertyName, BindingFlags.Instance | BindingFlags.Public);
                    }
                }
            }
        }
        /// <summary>
        /// Entry point for triggers sent by other scopes. The name is marked in flight for the
        /// whole call and removed in finally, so an exception cannot leave it blocked.
        /// </summary>
        public virtual void OnTrigger(TriggerInfo source, string name, object value)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            if (Triggers.Contains(name))
            {
                return;
            }
            Triggers.Add(name);
            try
            {
                this.TriggerCaches[name] = value;
                if (Triggered != null)
                    Triggered(source, name, value, null);

                SetupAutoTriggers();
                AutoTriggerAttribute autoTrigger = AutoTriggers.FirstOrDefault(x => x.TriggerName == name);
                bool bHandled = false;
                // OneWayToSource attributes only send their property's changes outward, so
                // incoming values are never written to them.
                if (autoTrigger != null && AutoTirggerProperties.ContainsKey(name) && autoTrigger.Mode != AutoTriggerMode.OneWayToSource)
                {
                    // A null value, or one of exactly the property's type, is assigned directly.
                    // Otherwise the source converter is tried first and then the target converter.
                    // For example, an int property receiving "5": the string converter cannot
                    // convert to int, but the int converter converts from string and yields 5.
                    if (value == null || value.GetType() == AutoTirggerProperties[name].PropertyType)
                    {
                        AutoTirggerProperties[name].SetValue(this, value, null);
                        bHandled = true;
                    }
                    else
                    {
                        var srcConvert = TypeDescriptor.GetConverter(value.GetType());
                        var dstConvert = TypeDescriptor.GetConverter(AutoTirggerProperties[name].PropertyType);
                        if (srcConvert != null && srcConvert.CanConvertTo(AutoTirggerProperties[name].PropertyType))
                        {
                            AutoTirggerProperties[name].SetValue(this, srcConvert.ConvertTo(value, AutoTirggerProperties[name].PropertyType), null);
                            bHandled = true;
                        }
                        else if (dstConvert != null && dstConvert.CanConvertFrom(value.GetType()))
                        {
                            AutoTirggerProperties[name].SetValue(this, dstConvert.ConvertFrom(value), null);
                            bHandled = true;
                        }
                    }
                }
                // Only unhandled values are rebroadcast. The name is still in Triggers, so if the
                // message comes back here from the scope that sent it, this control ignores it.
                if (this.IsRecursiveTriggerEnabled && !bHandled)
                {
                    this.Trigger(source, name, value);
                }
            }
            finally
            {
                Triggers.Remove(name);
            }
        }
        /// <summary>
        /// Starts a message at this control, so the original source and the current source are both
        /// this control.
        /// </summary>
        public virtual void Trigger(string name, object value, bool bOutTrigger = true, bool bInnerTrigger = true)
        {
            this.Trigger(new TriggerInfo()
            {
                OriSource = this,
                Source = this
            }, name, value, bOutTrigger, bInnerTrigger);

        }
        /// <summary>
        /// Each direction gets a fresh TriggerInfo that keeps the original source and names this
        /// control as the sender. Exceptions in either direction are swallowed, so a failure going
        /// down does not stop the message from going up.
        /// </summary>
        protected virtual void Trigger(TriggerInfo source, string name, object value, bool bOutTrigger = true, bool bInnerTrigger = true)
        {
            try
            {
                if (bInnerTrigger)
                {
                    this.InnerTrigger(new TriggerInfo() { OriSource = source.OriSource, Source = this }, name, value);
                }
            }
            catch (Exception)
            {
            }

            try
            {
                if (bOutTrigger)
                {
                    this.OuterTrigger(new TriggerInfo() { OriSource = source.OriSource, Source = this }, name, value);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Called from OnPropertyChanged when an auto-trigger property changes; it starts a new
        /// message with this control as the original source.
        /// </summary>
        protected virtual void AutoTrigger(string name, object value, PropertyInfo property)
        {
            if (this.IsRecursiveTriggerEnabled)
            {
                this.Trigger(new TriggerInfo() { OriSource = this, Source = this }, name, value);
            }
        }

        protected virtual void InnerTrigger(TriggerInfo source, string name, object value)
        {
            // If OnTrigger already marked the name, it is left in place here and OnTrigger removes
            // it. When the call starts here, this method both adds and removes the name.
            bool bFind = Triggers.Contains(name);
            if (!bFind)
            {
                Triggers.Add(name);
            }
            try
            {
                foreach (ITriggerScope childScope in this.EnumChildTriggerScopes())
                {
                    // A child that passes the message back up reaches this control's OnTrigger
                    // while the name is listed, and the message stops there.
                    childScope.OnTrigger(source, name, value);
                }
            }
            finally
            {
                if (!bFind)
                {
                    Triggers.Remove(name);
                }
            }
        }
        /// <summary>
        /// Uses the same in-flight guard as InnerTrigger and sends the message only to the nearest
        /// parent scope. If no parent scope exists, nothing happens.
        /// </summary>
        protected virtual void OuterTrigger(TriggerInfo source, string name, object value)
        {
            bool bFind = Triggers.Contains(name);

            if (!bFind)
            {
                Triggers.Add(name);
            }
            try
            {
                var parentScope = FindParentTriggerScope();
                if (parentScope != null)
                {
                    parentScope.OnTrigger(source, name, value);
                }
            }
            finally
            {
                if (!bFind)
                {
                    Triggers.Remove(name);
                }
            }
        }


        /// <summary>
        /// When false, the IDataErrorInfo indexer reports no errors and OnValidateProperty is never
        /// called.
        /// </summary>
        private bool _IsSupportDataValidation = false;

        /// <summary>
        /// 是否支持数据验证
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSupportDataValidation
        {
            get { return _IsSupportDataValidation; }
            set
            {
                _IsSupportDataValidation = value;
                OnPropertyChanged("IsSupportDataValidation");
            }
        }

        /// <summary>
        /// Found by name through the "Changed" suffix lookup in the reflective OnPropertyChanged,
        /// not through a direct call from the setter.
        /// </summary>
        public event PropertyChangedHandler IsSupportDataValidationChanged;

        /// <summary>
        /// Filled by OnValidationError with the current error messages joined by newlines.
        /// </summary>
        private string _InnerDataErrorInfo = string.Empty;

        [DesignVisible(true)]
        [Category("数据验证")]
        [Description("组件内部的数据校验错误信息")]
        [System.Xml.Serialization.XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("内部数据错误")]
        public string InnerDataErrorInfo
        {
            get { return _InnerDataErrorInfo; }
            set
            {
                _InnerDataErrorInfo = value;
                OnPropertyChanged("InnerDataErrorInfo");
            }
        }

        public event PropertyChangedHandler InnerDataErrorInfoChanged;

        [System.Xml.Serialization.XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasDataError
        {
            get { return false; }
        }

        [System.Xml.Serialization.XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ReadOnlyObservableCollection<ValidationError> Errors
        {
            get
            {
                return null;
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Error
        {
            get { return ""; }
        }

        [System.Xml.Serialization.XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string this[string columnName]
        {
            get
            {
                if (ViewHelper.IsInDesignMode || (!IsSupportDataValidation))
                    return string.Empty;
                try
                {
                    return OnValidateProperty(columnName);
                }
                catch (Exception e)
                {
                    return e.Message;
                }
            }
        }

        /// <summary>
        /// Reacts only to events raised for this control. For example, errors "A" and "B" become
        /// "A\nB". An error whose ErrorContent is not a string adds an empty line.
        /// </summary>
        protected void OnValidationError(object sender, RoutedEventArgs args)
        {
            if (sender != this) return;
            this.InnerDataErrorInfo = string.Join("\n", (from p in this.Errors select p.ErrorContent as string).ToArray());
        }

        /// <summary>
        /// Override to return an error message for the named property, or an empty string when it
        /// is valid.
        /// </summary>
        protected virtual string OnValidateProperty(string propName)
        {
            return string.Empty;
        }

        /// <summary>
        /// Set to the runtime type name by the constructor. ShouldSerializeProperty always keeps
        /// it.
        /// </summary>
        private string _DesignName = string.Empty;

        [DesignVisible(true)]
        [Category("数据")]
        [DisplayName("组件的名称")]
        [Description("组件的名称，主要用于测试。")]
        public string DesignName
        {
            get { return _DesignName; }
            set
            {
                _DesignName = value;
                OnPropertyChanged("DesignName");
            }
        }
        /// <summary>
        /// Static caches shared by all instances and keyed by runtime type; both are filled
        /// together the first time a type raises a change.
        /// </summary>
        protected static Dictionary<Type, List<FieldInfo>> PropertyChangedEvents = new Dictionary<Type, List<FieldInfo>>();
        protected static Dictionary<Type, List<PropertyInfo>> Properties = new Dictionary<Type, List<PropertyInfo>>();

        /// <summary>
        /// Reflection results are cached per runtime type. The cache holds non-public fields of
        /// type PropertyChangedHandler, plus those declared on WFControlBase. A change to "IsBusy"
        /// looks up the field "IsBusyChanged" and invokes each handler with no arguments, so those
        /// handlers must take no parameters.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            Type type = this.GetType();
            if (!PropertyChangedEvents.ContainsKey(type))
            {
                lock (PropertyChangedEvents)
                {
                    PropertyChangedEvents[type] = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType == typeof(PropertyChangedHandler)).ToList();
                    // Reflection on the derived type does not return private fields declared on
                    // base classes, so WFControlBase's own handler fields, such as IsBusyChanged,
                    // are added explicitly.
                    PropertyChangedEvents[type].AddRange(typeof(WFControlBase).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType == typeof(PropertyChangedHandler)).ToList());
                }
                lock (Properties)
                {
                    Properties[type] = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                }
            }
            FieldInfo eventContainer = PropertyChangedEvents[type].FirstOrDefault(x => x.Name == e.PropertyName + "Changed");
            if (eventContainer != null)
            {
                // The event's backing field holds the multicast delegate and is null when there
                // are no subscribers.
                MulticastDelegate haEvent = (MulticastDelegate)eventContainer.GetValue(this);
                if (haEvent != null)
                {
                    foreach (Delegate handle in haEvent.GetInvocationList())
                    {
                        handle.Method.Invoke(handle.Target, null);
                    }
                }
            }

            //auto trigger
            {
                SetupAutoTriggers();
                AutoTriggerAttribute autoTrigger = AutoTriggers.FirstOrDefault(x => x.PropertyName == e.PropertyName);
                if (autoTrigger != null)
                {
                    // Attributes whose mode equals the enum's default value do not fire on
                    // property change. For the rest, the property's current value is read and
                    // passed to AutoTrigger.
                    if (autoTrigger.Mode != default(AutoTriggerMode))
                    {
                        PropertyInfo property = Properties[type].FirstOrDefault(x => x.Name == e.PropertyName);
                        if (property != null)
                        {
                            object value = property.GetValue(this, null);
                            this.AutoTrigger(autoTrigger.TriggerName, value, property);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false, so the Controls collection is not serialized unless a subclass overrides
        /// this.
        /// </summary>
        public virtual bool ShouldSerializeContent()
        {
            return false;
        }

        /// <summary>
        /// Returns true to force serialization, false to suppress it, and null to leave the
        /// decision to the caller. The order matters because DesignName must be accepted before the
        /// next rules reject properties declared on WFControlBase or its base types. Command-typed
        /// and generic-typed properties are always rejected.
        /// </summary>
        public virtual bool? ShouldSerializeProperty(System.ComponentModel.PropertyDescriptor pd)
        {
            if (pd.Name == "Controls")
                return ShouldSerializeContent();
            if (typeof(WFControlBase).IsAssignableFrom(pd.ComponentType) && pd.Name == "DesignName")
                return true;
            if (typeof(ICommand).IsAssignableFrom(pd.PropertyType) || typeof(IControlCommand).IsAssignableFrom(pd.PropertyType))
                return false;
            if (pd.ComponentType.IsAssignableFrom(typeof(WFControlBase)))
                return false;
            if (pd.PropertyType.IsGenericType)
                return false;
            return null;
        }
        /// <summary>
        /// Climbs to the topmost Windows Forms control; the host object is expected in that
        /// control's Tag. Any other Tag gives null.
        /// </summary>
        protected WFControlHost GetWFControlHost()
        {

            System.Windows.Forms.Control item = this;
            while (item.Parent != null)
            {
                item = item.Parent;
            }
            if (item.Parent == null && item.Tag is WFControlHost)
            {
                return item.Tag as WFControlHost;
            }
            return null;
        }
        public virtual System.Windows.Window FindParentWindow()
        {
            var hostControl = GetWFControlHost();
            if (hostControl == null)
            {
                return null;
            }
            return hostControl.FindParentWindow();
        }
        /// <summary>
        /// Returns the window's content only when it is a WindowBase; otherwise it returns null, as
        /// it does when no window is found.
        /// </summary>
        public virtual WindowBase FindParentWindowBase()
        {
            var window = FindParentWindow();
            if (window == null)


                return null;
            if (window.Content is WindowBase)
            {
                return window.Content as WindowBase;
            }
            return null;
        }
        /// <summary>
        /// Passes the event up to the nearest WFControlBase ancestor. The topmost one returns false
        /// unless a subclass overrides this. OnMouseDown calls it for every mouse button.
        /// </summary>
        public virtual bool OnPreviewMouseLeftButtonDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (this.Parent != null)
            {
                System.Windows.Forms.Control temp = this.Parent;
                while ((!(temp is WFControlBase)) && temp != null) { temp = temp.Parent; }
                if (temp != null)
                    return (temp as WFControlBase).OnPreviewMouseLeftButtonDown(e);
            }
            return false;
        }
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // A true result from any override in the chain skips the base mouse-down handling.
            if (OnPreviewMouseLeftButtonDown(e))
            {
                return;
            }
            base.OnMouseDown(e);
        }
        private bool _IsBusy;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.Xml.Serialization.XmlIgnore]
        public bool IsBusy
        {
            get { return _IsBusy; }
            set
            {
                _IsBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }


        public event PropertyChangedHandler IsBusyChanged;
        private void ControlBase_IsBusyChanged()
        {
            bool t = IsBusy;
        }

        /// <summary>
        /// Reacts only to this control's own changes and hands them to the reflective overload.
        /// </summary>
        void WFControlBase_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender == this)
                OnPropertyChanged(e);
        }
        /// <summary>
        /// With no entry assembly, everything after the early return is skipped. Trigger
        /// collections then stay null and no change handlers are attached.
        /// </summary>
        public WFControlBase()
        {
            //Check whether is in design mode in VS
            if (Assembly.GetEntryAssembly() == null)
            {
                return;

            }
            // These assignments run before the PropertyChanged subscription below, so the
            // reflective handlers and auto triggers do not see them.
            IsSupportDataValidation = false;
            this.DesignName = this.GetType().Name;
            Triggers = new List<string>();
            this.TriggerCaches = new Dictionary<string, object>();
            this.ChildTriggerScopes = new List<ITriggerScope>();
            this.IsRecursiveTriggerEnabled = true;
            IsBusyChanged += ControlBase_IsBusyChanged;
            this.PropertyChanged += WFControlBase_PropertyChanged;
        }
    }
}
