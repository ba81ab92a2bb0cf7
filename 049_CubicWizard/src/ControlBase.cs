/*
 * Base WPF user control that adds a local name scope, a named-message ("trigger") network,
 * reflection-raised change events, skinnable templates and resources, ordered Enter/Shift+Tab
 * focus navigation, and cascading disposal. Each instance registers itself, when loaded or
 * reparented, with the ControlBase and ITriggerScope ancestors that ViewHelper.TryFindParentWPF
 * returns; window notifications and OnDispose then walk down those ChildControlBases lists.
 * Trigger messages go inward to ChildTriggerScopes and outward to the parent scope, and the
 * Triggers list stops the same name from re-entering an instance while it is being handled.
 * Dependency property changes reach OnPropertyChanged(d, e) through
 * DefaultPropertyChangedCallback, which raises the matching "…Changed" event and publishes any
 * AutoTrigger bound to the property. Initialization runs in two steps: a later EndInit or the
 * first OnRender calls OnManualInitialize, which applies TemplateKey and ResourceKey before
 * OnInitializeData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Threading;
using System.Xml.Serialization;

using QuadeRia.Common.Controls;
using QuadeRia.Common;
using QuadeRia.Common.Exceptions;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;

namespace Cubic.Wizard
{
    public class ControlBase : UserControl, INotifyPropertyChanged, INameScope, ITriggerScope, IDataErrorInfo, IControlBase, IDisposable
    {
        #region 构造与默认回调
        public ControlBase()
        {
            // In the designer or off the UI thread the constructor returns at once, so none of the
            // collections below are created and no handlers are attached.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            this.IsSupportDataValidation = false;
            this.Triggers = new List<string>();
            this.TriggerCaches = new Dictionary<string, object>();
            this.ChildTriggerScopes = new List<ITriggerScope>();
            this.IsRecursiveTriggerEnabled = true;
            // The control is its own binding source by default; OnApplyTemplate clears this and
            // OnFirstActived restores it when DisableControlBindingBeforeFirstActived is set.
            this.ControlBindingSource = this;
            // IsBusyChanged is not raised by IsBusy's setter; OnPropertyChanged(d, e) finds it by
            // reflection when IsBusyProperty changes ("IsBusy" + "Changed") and calls each
            // subscriber, so OnIsBusyChanged runs on every busy-state change.
            this.IsBusyChanged += new PropertyChangedHandler(OnIsBusyChanged);
            this.Loaded += new RoutedEventHandler(ControlBase_Loaded);
            this.Unloaded += new RoutedEventHandler(ControlBase_Unloaded);
            this.IsLoopFocus = false;
            this.IsLockThisFocus = false;
            this.FocusNavigationIndex = 0;
            this.NavigationControlList = new Dictionary<Control, int>();
            var application = Application.Current as WPFApplication;
            if (application != null)
            {
                // Removing before adding leaves exactly one subscription; OnFirstActived repeats
                // the same pair, so running both does not call OnWindowSkinsChanged twice.
                application.ThemesChanged -= OnWindowSkinsChanged;
                application.ThemesChanged += OnWindowSkinsChanged;
            }
        }

        /// <summary>
        /// 各类型中属性变化事件字段的缓存;
        /// </summary>
        protected static Dictionary<Type, Dictionary<string, FieldInfo>> PropertyChangedEvents = new Dictionary<Type, Dictionary<string, FieldInfo>>();

        /// <summary>
        /// 依赖属性变化时的默认回调,转交元件的OnPropertyChanged处理;
        /// </summary>
        protected static PropertyChangedCallback DefaultPropertyChangedCallback = new PropertyChangedCallback((d, e) =>
        {
            // Every dependency property registered in this class uses this callback, so in the
            // designer or off the UI thread no change events or auto-triggers fire at all.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            ControlBase control = d as ControlBase;
            // A callback on a non-ControlBase object or on a disposed control is dropped, so
            // changes made after OnDispose raise nothing.
            if (control == null || control.IsDisposed)
            {
                return;
            }
            control.OnPropertyChanged(d, e);
        });

        /// <summary>
        /// 命令属性变化时的默认回调,将新命令关联到元件并记录原命令;
        /// </summary>
        protected static PropertyChangedCallback DefaultControlCommandChangedCallback = new PropertyChangedCallback((d, e) =>
        {
            ControlBase control = d as ControlBase;
            if (control == null)
            {
                return;
            }
            // Only a non-null IControlCommand is wired: it is bound to this control and given the
            // previous value through SetBase. Setting the property to null or to a non-command
            // does nothing to the old command.
            IControlCommand command = e.NewValue as IControlCommand;
            if (command != null)
            {
                command.SetControl(control);
                command.SetBase(e.OldValue as IControlCommand);
            }
        });
        #endregion

        #region PropertyChanged 实现自INotifyPropertyChanged接口

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises INotifyPropertyChanged for plain CLR properties such as ControlBindingSource and
        /// AutoDisposed; dependency properties go through the other OnPropertyChanged overload
        /// instead.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// 元件DISPOSED时,引发此事件;
        /// </summary>
        public event RoutedEventHandler Disposed
        {
            // Handlers are stored on the routed event DisposedEvent, which OnDispose raises last
            // and which bubbles to ancestors.
            add { AddHandler(DisposedEvent, value); }
            remove { RemoveHandler(DisposedEvent, value); }
        }

        /// <summary>
        /// 实现INameScope接口
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public object FindNameInScope(string name)
        {
            // Looks only in this control's own items table and returns null when the name is
            // absent; no parent is consulted.
            object found;
            if (items.TryGetValue(name, out found))
            {
                return found;
            }
            return null;
        }

        /// <summary>
        /// 实现INameScope接口，在这里增加了向父窗体递归查找的过程，以帮助全局查找公共的Resources资源。
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public object FindName(string name)
        {
            // Resolves first in the local table, then asks the INameScope ancestor; when that
            // ancestor is another ControlBase its FindName repeats the same step, so the lookup
            // climbs scope by scope until something matches or no scope is left.
            object found = null;
            if (found == null)
            {
                found = this.FindNameInScope(name);
            }
            if (found == null)
            {
                INameScope scope = ViewHelper.TryFindParentWPF<INameScope>(this);
                if (scope != null)
                {
                    found = scope.FindName(name);
                }
            }
            return found;
        }

        /// <summary>
        /// 实现INameScope接口
        /// </summary>
        /// <param name="name"></param>
        /// <param name="scopedElement"></param>
        public void RegisterName(string name, object scopedElement)
        {
            // Empty names and null objects are ignored; registering an existing name replaces the
            // previous object without error.
            if (String.IsNullOrEmpty(name) || scopedElement == null)
            {
                return;
            }
            items[name] = scopedElement;
        }

        /// <summary>
        /// 实现INameScope接口
        /// </summary>
        /// <param name="name"></param>
        public void UnregisterName(string name)
        {
            // Removing a name that was never registered is a no-op.
            items.Remove(name);
        }

        /// <summary>
        /// Name table of this scope; ClearRegisteredNames empties it when the template content is
        /// replaced.
        /// </summary>
        [Browsable(false)]
        Dictionary<string, object> items = new Dictionary<string, object>();

        /// <summary>
        /// Called before a new template's content is loaded so names from the old content stop
        /// resolving; the control's own Name is put back so FindName(Name) still returns this
        /// control.
        /// </summary>
        private void ClearRegisteredNames()
        {
            items.Clear();
            if (!String.IsNullOrEmpty(Name))
            {
                this.RegisterName(Name, this);
            }
        }

        #region Wizard触发器设计功能
        /// <summary>
        /// 触发源的缓存信息
        /// </summary>
        [Browsable(false)]
        protected Dictionary<string, object> TriggerCaches { get; set; }

        /// <summary>
        /// 存放对象外部发出的触发消息名称，触发信息开始时设置，触发信息结束时取消
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        [Browsable(false)]
        protected List<string> Triggers { get; set; }

        /// <summary>
        /// 当前元件包含的可触发元件对象,所有实现了ITriggerScope接口的元件都会在初始化时(立即或延迟)注册于此;
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        [Browsable(false)]
        public List<ITriggerScope> ChildTriggerScopes { get; set; }

        /// <summary>
        /// 是否允许递归传播已触发的事件,如果不使用链接,并且对象又是ITriggerScope对象,应将此值设置为false,以免重复处理
        /// </summary>
        protected bool IsRecursiveTriggerEnabled { get; set; }

        /// <summary>
        /// 触发事件,在触发之后发出,对象不可修改
        /// </summary>
        public event TriggerHandler Triggered;

        /// <summary>
        /// 查找第一个符合条件的可触发对象
        /// </summary>
        /// <returns></returns>
        public ITriggerScope FindParentTriggerScope()
        {
            // Designer tool scopes are skipped: the search continues from each IDesignerTool
            // upward until a non-designer scope or null is reached.
            ITriggerScope scope = ViewHelper.TryFindParentWPF<ITriggerScope>(this);
            while (scope is IDesignerTool)
            {
                scope = ViewHelper.TryFindParentWPF<ITriggerScope>(scope as DependencyObject);
            }
            return scope;
        }

        /// <summary>
        /// 遍历对象的所有子对象;
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<ITriggerScope> EnumChildTriggerScopes()
        {
            // Returns the live ChildTriggerScopes list; InnerTrigger hands every message to each
            // item in it.
            return this.ChildTriggerScopes;
        }

        /// <summary>
        /// Builds the auto-trigger tables once per instance, on first use. Class-level attributes
        /// supply both TriggerName and PropertyName; property-level attributes get PropertyName
        /// from the property they sit on and, when TriggerName is empty, reuse it (a [AutoTrigger]
        /// on property Code gives trigger "Code"). When two entries share a trigger name, both stay
        /// in AutoTriggers but the later one's property wins in AutoTirggerProperties.
        /// </summary>
        void SetupAutoTriggers()
        {
            if (this.AutoTriggers == null)
            {
                this.AutoTriggers = new List<AutoTriggerAttribute>();
                this.AutoTirggerProperties = new Dictionary<string, System.Reflection.PropertyInfo>();
                foreach (AutoTriggerAttribute attribute in this.GetType().GetCustomAttributes(typeof(AutoTriggerAttribute), true))
                {
                    this.AutoTriggers.Add(attribute);
                    this.AutoTirggerProperties[attribute.TriggerName] = GetType().GetProperty(attribute.PropertyName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                }
                // Public and non-public instance properties are scanned, and inherited attributes
                // count, so a property declared in a base class also takes part.
                PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Where(x => x.GetCustomAttributes(typeof(AutoTriggerAttribute), true).Count() > 0).ToArray();
                foreach (PropertyInfo info in properties)
                {
                    AutoTriggerAttribute item = (AutoTriggerAttribute)info.GetCustomAttributes(typeof(AutoTriggerAttribute), true).ToList()[0];
                    if (item != null)
                    {
                        item.PropertyName = info.Name;
                        if (String.IsNullOrEmpty(item.TriggerName))
                        {
                            item.TriggerName = item.PropertyName;
                        }
                        this.AutoTriggers.Add(item);
                        this.AutoTirggerProperties[item.TriggerName] = GetType().GetProperty(item.PropertyName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    }
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        [Browsable(false)]
        List<AutoTriggerAttribute> AutoTriggers;

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Dictionary<string, PropertyInfo> AutoTirggerProperties;

        /// <summary>
        /// Deny wins over allow. deniedTriggers "*" blocks everything; otherwise both lists are
        /// split on commas and compared case-insensitively without trimming, so "A, B" holds " b"
        /// and does not match "b". An empty or "*" allow list admits every name. Example: allowed
        /// "Code,Name", denied "name" — "code" passes, "Name" is refused by the deny list, "Price"
        /// is refused by the allow list.
        /// </summary>
        bool IsTriggerAllowed(string name, string allowedTriggers, string deniedTriggers)
        {
            if (!String.IsNullOrEmpty(deniedTriggers))
            {
                if (deniedTriggers == "*" || deniedTriggers.ToLower().Split(',').Contains(name.ToLower()))
                {
                    return false;
                }
            }
            if (!String.IsNullOrEmpty(allowedTriggers) && allowedTriggers != "*")
            {
                if (!allowedTriggers.ToLower().Split(',').Contains(name.ToLower()))
                {
                    return false;
                }
            }
            return true;
        }

        bool IsTriggerAllowed(TriggerInfo source, string name)
        {
            // A missing source or an empty name is always refused.
            if (source == null || String.IsNullOrEmpty(name))
            {
                return false;
            }

            // This control's own allow/deny lists, read through TriggerDoor, apply to every
            // message it checks, inward or outward.
            string allowedTrigger = TriggerDoor.GetAllowedTriggers(this);
            string deniedTrigger = TriggerDoor.GetDeniedTriggers(this);
            if (!IsTriggerAllowed(name, allowedTrigger, deniedTrigger))
            {
                return false;
            }

            // For inward messages the lists of the plain elements between this control and its
            // enclosing ITriggerScope also apply; any of them can refuse the name.
            if (source.Source == this && source.Orientation == TriggerOrientation.Inner)
            {
                DependencyObject parent = TriggerDoor.TryFindTriggerParent(this);
                while (parent != null && !(parent is ITriggerScope))
                {
                    allowedTrigger = TriggerDoor.GetAllowedTriggers(parent);
                    deniedTrigger = TriggerDoor.GetDeniedTriggers(parent);
                    if (!IsTriggerAllowed(name, allowedTrigger, deniedTrigger))
                    {
                        return false;
                    }

                    parent = TriggerDoor.TryFindTriggerParent(parent);
                }
            }
            // When the message came from another scope the walk also stops at that sender, so only
            // elements strictly between sender and receiver take part.
            if (source.Source != this && source.Orientation == TriggerOrientation.Inner)
            {
                DependencyObject parent = TriggerDoor.TryFindTriggerParent(this);
                while (parent != null && parent != source.Source && !(parent is ITriggerScope))
                {
                    allowedTrigger = TriggerDoor.GetAllowedTriggers(parent);
                    deniedTrigger = TriggerDoor.GetDeniedTriggers(parent);
                    if (!IsTriggerAllowed(name, allowedTrigger, deniedTrigger))
                    {
                        return false;
                    }

                    parent = TriggerDoor.TryFindTriggerParent(parent);
                }
            }
            return true;
        }

        /// <summary>
        /// 触发;
        /// </summary>
        /// <param name="source"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public virtual void OnTrigger(TriggerInfo source, string name, object value)
        {
            // Handling one incoming message: refuse empty names and names already being handled
            // here, filter inward messages, record the value, raise Triggered, try to store the
            // value into an auto-trigger property, and pass the message on when no property took
            // it.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            // Re-entrancy guard: while a name sits in Triggers this control is already processing
            // it, so a copy bounced back from a parent or child is ignored instead of looping.
            if (this.Triggers.Contains(name))
            {
                return;
            }

            // Only inward messages are filtered here; outward ones were already filtered by the
            // sender in OuterTrigger.
            if (source.Orientation == TriggerOrientation.Inner && !IsTriggerAllowed(source, name))
            {
                return;
            }

            this.Triggers.Add(name);

            bool bAutoTriggerTriggered = false;
            try
            {
                // TriggerCaches keeps the last value seen for each name, even when no handler or
                // property uses it.
                this.TriggerCaches[name] = value;
                if (this.Triggered != null)
                {
                    this.Triggered(source, name, value, null);
                }
                //查找当前触发是否已经存在设置的属性，尝试设置当前触发的属性值
                SetupAutoTriggers();
                var autoTriggerAttribute = AutoTriggers.FirstOrDefault(x => x.TriggerName == name);
                if (autoTriggerAttribute != null && AutoTirggerProperties.ContainsKey(name))
                {
                    // OneWayToSource entries only publish; they never receive incoming values.
                    if (autoTriggerAttribute.Mode != AutoTriggerMode.OneWayToSource)
                    {
                        // A null or an exact-type value is assigned as is; a value of a derived
                        // type takes the converter path below.
                        if (value == null || value.GetType() == AutoTirggerProperties[name].PropertyType)
                        {
                            this.AutoTirggerProperties[name].SetValue(this, value, null);
                            bAutoTriggerTriggered = true;
                        }
                        else
                        {
                            // Conversion is tried from the value's side first, then from the
                            // property's side. Example: "5" for an int property — the string
                            // converter cannot convert to int, but Int32's converter can convert
                            // from string, so ConvertFrom("5") assigns 5. When neither side can
                            // convert the message is treated as unconsumed.
                            var valueConverter = TypeDescriptor.GetConverter(value.GetType());
                            var autoTirggerConverter = TypeDescriptor.GetConverter(AutoTirggerProperties[name].PropertyType);
                            if (valueConverter != null && valueConverter.CanConvertTo(AutoTirggerProperties[name].PropertyType))
                            {
                                this.AutoTirggerProperties[name].SetValue(this, valueConverter.ConvertTo(value, AutoTirggerProperties[name].PropertyType), null);
                                bAutoTriggerTriggered = true;
                            }
                            else if (autoTirggerConverter != null && autoTirggerConverter.CanConvertFrom(value.GetType()))
                            {
                                this.AutoTirggerProperties[name].SetValue(this, autoTirggerConverter.ConvertFrom(value), null);
                                bAutoTriggerTriggered = true;
                            }
                        }
                    }
                }
                //如果没有找到符合的属性来满足当前的触发,自动向内外尝试其他触发
                if (IsRecursiveTriggerEnabled && !bAutoTriggerTriggered)
                {
                    this.Trigger(source, name, value);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the control type and message name, then rethrown; the
                // finally block still frees the name.
                QuadeRia.Common.Helpers.LogHelper.LogErrMsg(ex, "元件[{0}]处理触发信息[{1}]发生异常，原因：{2}", GetType().Name, name, ex.Message);
                throw;
            }
            finally
            {
                this.Triggers.Remove(name);
            }
        }

        /// <summary>
        /// 开始触发;
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="bOutTrigger"></param>
        /// <param name="bInnerTrigger"></param>
        public virtual void Trigger(string name, object value, bool bOutTrigger = true, bool bInnerTrigger = true)
        {
            // Public entry point: this control is both the original and the current source of a
            // new message.
            this.Trigger(new TriggerInfo() { OriSource = this, Source = this }, name, value, bOutTrigger, bInnerTrigger);
        }

        /// <summary>
        /// 触发信息的起始点
        /// </summary>
        protected virtual void Trigger(TriggerInfo source, string name, object value, bool bOutTrigger = true, bool bInnerTrigger = true)
        {
            // Inner delivery runs before outer; each copy keeps OriSource but names this control
            // as Source. A failure in the inner pass is logged and rethrown, so the outer pass is
            // then skipped.
            try
            {
                if (bInnerTrigger)
                {
                    this.InnerTrigger(new TriggerInfo() { OriSource = source.OriSource, Source = this, Orientation = TriggerOrientation.Inner }, name, value);
                }
            }
            catch (Exception ex)
            {
                QuadeRia.Common.Helpers.LogHelper.LogErrMsg(ex, "元件[{0}]对内触发信息[{1}]发生异常，原因：{2}", GetType().Name, name, ex.Message);
                throw;
            }
            try
            {
                if (bOutTrigger)
                {
                    this.OuterTrigger(new TriggerInfo() { OriSource = source.OriSource, Source = this, Orientation = TriggerOrientation.Outer }, name, value);
                }
            }
            catch (Exception ex)
            {
                QuadeRia.Common.Helpers.LogHelper.LogErrMsg(ex, "元件[{0}]对外触发信息[{1}]发生异常，原因：{2}", GetType().Name, name, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// With IsRecursiveTriggerEnabled false, property changes and window deactivation publish
        /// nothing.
        /// </summary>
        protected virtual void AutoTrigger(string name, object value, DependencyProperty property)
        {
            if (IsRecursiveTriggerEnabled)
            {
                this.Trigger(new TriggerInfo() { OriSource = this, Source = this }, name, value);
            }
        }
        /// <summary>
        /// 向内传播触发信息;
        /// </summary>
        /// <param name="source"></param>
        ///<param name="name"></param>
        ///<param name="value"></param> 
        protected virtual void InnerTrigger(TriggerInfo source, string name, object value)
        {
            // The name is added only if absent and removed only if this call added it, so a call
            // made from inside OnTrigger leaves that entry for OnTrigger's finally to remove.
            bool bAlreadyExist = Triggers.Contains(name);
            if (!bAlreadyExist)
            {
                Triggers.Add(name);
            }
            try
            {
                // Each child receives the message marked Inner with this control as Source and
                // applies its own filtering in OnTrigger.
                foreach (ITriggerScope item in this.EnumChildTriggerScopes())
                {
                    item.OnTrigger(source, name, value);
                }
            }
            finally
            {
                if (!bAlreadyExist)
                {
                    Triggers.Remove(name);
                }
            }
        }

        /// <summary>
        /// 向外传播触发信息;
        /// </summary>
        /// <param name="source"></param>
        ///<param name="name"></param>
        ///<param name="value"></param> 
        protected virtual void OuterTrigger(TriggerInfo source, string name, object value)
        {
            // Outward messages pass this control's allow/deny lists first; the Inner-only ancestor
            // walks in IsTriggerAllowed are skipped.
            if (!this.IsTriggerAllowed(source, name))
            {
                return;
            }
            bool bAlreadyExist = Triggers.Contains(name);
            if (!bAlreadyExist)
            {
                Triggers.Add(name);
            }
            try
            {
                // Only the scope returned by FindParentTriggerScope is told; it carries the
                // message further through its own OnTrigger.
                ITriggerScope parentScope = this.FindParentTriggerScope();
                if (parentScope != null)
                {
                    parentScope.OnTrigger(source, name, value);
                }
            }
            finally
            {
                if (!bAlreadyExist)
                {
                    Triggers.Remove(name);
                }
            }
        }
        #endregion

        #region DecoratableObject
        /// <summary>
        /// 把value加入委托source(事件add访问器使用)
        /// </summary>
        public static void CombineAction<T>(ref T source, T value) where T : class
        {
            // Delegate.Combine with a null source returns value, so the first subscription just
            // stores it.
            source = Delegate.Combine(source as Delegate, value as Delegate) as T;
        }

        /// <summary>
        /// 从委托source中移除value(事件remove访问器使用)
        /// </summary>
        public static void RemoveFromAction<T>(ref T source, T value) where T : class
        {
            // Delegate.Remove takes out the last matching entry and yields null once no handlers
            // remain.
            source = Delegate.Remove(source as Delegate, value as Delegate) as T;
        }

        /// <summary>
        /// 以较快的方式来创建对象ControlBase对象，本方法主要用于自动控件.
        /// </summary>
        public static T CreateControl<T>() where T : ControlBase
        {
            // Needs a public parameterless constructor. The BeginInit/EndInit pair only sets
            // bInitialized on a fresh control; OnManualInitialize then runs on a later EndInit or
            // at first render.
            T ret = Activator.CreateInstance(typeof(T)) as T;
            if (ret != null)
            {
                ret.BeginInit();
                ret.EndInit();
            }
            return ret;
        }

        /// <summary>
        /// 进行线程调用
        /// </summary>
        /// <param name="dispather"></param>
        /// <param name="method"></param>
        /// <param name="args"></param>
        public static void Invoke(Dispatcher dispather, Delegate method, params object[] args)
        {
            // Runs synchronously either way: from another thread it blocks on Dispatcher.Invoke;
            // on the dispatcher's thread it calls DynamicInvoke directly, which wraps exceptions
            // in TargetInvocationException.
            if (Thread.CurrentThread != dispather.Thread)
            {
                dispather.Invoke(method, args);
            }
            else
            {
                method.DynamicInvoke(args);
            }
        }
        #endregion

        #region 初始化过程
        /// <summary>
        /// 加载指定的组件资源;
        /// </summary>
        /// <param name="uri"></param>
        protected void LoadComponent(Uri uri)
        {
            Application.LoadComponent(this, uri);
        }

        /// <summary>
        /// The first EndInit outside the designer only marks the control initialized; any later
        /// EndInit runs OnManualInitialize, which itself runs once.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
            if (ViewHelper.IsInDesignMode)
            {
                return;
            }
            if (!this.bInitialized)
            {
                this.bInitialized = true;
                return;
            }
            this.OnManualInitialize();
        }

        /// <summary>
        /// bInitialized also gates OnPropertyChanged(d, e): changes before the first EndInit raise
        /// no "…Changed" events. bManualInitialized makes OnManualInitialize one-shot.
        /// </summary>
        protected bool bInitialized = false;
        protected bool bManualInitialized = false;

        /// <summary>
        /// Applies the current TemplateKey and ResourceKey right away, then subscribes so later
        /// changes re-apply them; OnInitializeData runs last, after template content and resources
        /// are in place.
        /// </summary>
        protected virtual void OnManualInitialize()
        {
            if (bManualInitialized)
            {
                return;
            }
            bManualInitialized = true;
            this.OnTemplateKeyChanged();
            this.TemplateKeyChanged += new PropertyChangedHandler(OnTemplateKeyChanged);
            this.OnResourceKeyChanged();
            this.ResourceKeyChanged += new PropertyChangedHandler(OnResourceKeyChanged);
            OnInitializeData();
        }

        /// <summary>
        /// Registering its own Name lets FindName(Name) on this scope return the control itself.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (!string.IsNullOrEmpty(Name))
            {
                this.RegisterName(Name, this);
            }
        }

        /// <summary>
        /// 在应用完控件脚本后执行，在这里将费解态的Binding的值赋null,让他继承上级的DataContext
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Also called from OnTemplateKeyChanged after each content swap, so the binding source
            // is cleared again until the first render.
            if (this.DisableControlBindingBeforeFirstActived)
            {
                this.ControlBindingSource = null;
            }
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Only ArgumentOutOfRangeException from layout is wrapped in HandeledException; other
        /// exceptions pass through unchanged.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            try
            {
                return base.ArrangeOverride(arrangeBounds);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                throw new HandeledException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Acts only when the control itself, not a descendant, receives focus. It first restores
        /// the focus scope's remembered element; failing that it runs InitFocus, and if focus is
        /// still on this control it uses FocusManager's focused element or, when none, the first
        /// ControlBase in Content.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (Keyboard.FocusedElement == this)
            {
                if (!FocusScopeHelper.SetFocusOnActiveElementInScope(this))
                {
                    InitFocus();
                    if (!IsKeyboardFocusWithin || Keyboard.FocusedElement == this)
                    {
                        IInputElement element = FocusManager.GetFocusedElement(this);
                        if (element == null)
                        {
                            //处理当一个scope中包含有多个对象且有多个对象符合获取焦点时的异常,但currentscope仍能获得可响应的焦点(如下level的pnlConditionItem与label都获得过焦点)
                            ControlBase cb = (this.Content as DependencyObject).EnumWPFChildObject<ControlBase>(false, false).FirstOrDefault();
                            if (cb != null)
                            {
                                 cb.Focus();
                                 e.Handled = true;
                            }
                        }
                        else
                        {
                            element.Focus();
                        }
                    }
                }
                // Marked handled only when focus ended up on a descendant; if it stayed on this
                // control the event continues.
                e.Handled = IsKeyboardFocusWithin && Keyboard.FocusedElement != this;
            }
        }

        /// <summary>
        /// 此对象不再显式注册此事件;
        /// </summary>
        /// <param name="child"></param>
        public void RegisterChildControlBase(ControlBase child)
        {
            // Duplicates are ignored, so repeated registration from lazy loading is harmless.
            if (this.ChildControlBases.Contains(child))
            {
                return;
            }
            this.ChildControlBases.Add(child);
        }

        /// <summary>
        /// Duplicates are ignored; the scope appears once in ChildTriggerScopes and receives each
        /// inward message once.
        /// </summary>
        public void RegisterChildTriggerScope(ITriggerScope child)
        {
            if (this.ChildTriggerScopes.Contains(child))
            {
                return;
            }
            this.ChildTriggerScopes.Add(child);
        }

        /// <summary>
        /// Remember which ancestor lists currently hold this control, so re-registration can take
        /// it out of the old ones.
        /// </summary>
        private ControlBase parentControlBase = null;
        private ITriggerScope parentTriggerScope = null;

        /// <summary>
        /// If the ControlBase ancestor is already disposed, this control disposes itself instead of
        /// registering. Otherwise it moves itself from the old parent's lists to the new one's when
        /// the ancestor changed. Unlike FindParentTriggerScope, the trigger-scope lookup here does
        /// not skip IDesignerTool scopes.
        /// </summary>
        public void RegisterToParentControlBase()
        {
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            ControlBase parent = ViewHelper.TryFindParentWPF<ControlBase>(this);
            if (parent != null && parent.IsDisposed == true)
            {
                this.Dispose();
                return;
            }
            if (parent != this.parentControlBase)
            {
                if (this.parentControlBase != null)
                {
                    this.parentControlBase.ChildControlBases.Remove(this);
                    this.parentControlBase = null;
                }
                this.parentControlBase = parent;
                if (this.parentControlBase != null && !this.parentControlBase.ChildControlBases.Contains(this))
                {
                    this.parentControlBase.ChildControlBases.Add(this);
                }
            }

            ITriggerScope triggerScpoe = ViewHelper.TryFindParentWPF<ITriggerScope>(this);
            if (triggerScpoe != this.parentTriggerScope)
            {
                if (this.parentTriggerScope != null)
                {
                    this.parentTriggerScope.ChildTriggerScopes.Remove(this);
                    this.parentTriggerScope = null;
                }
                this.parentTriggerScope = triggerScpoe;
                if (this.parentTriggerScope != null && !this.parentTriggerScope.ChildTriggerScopes.Contains(this))
                {
                    this.parentTriggerScope.ChildTriggerScopes.Add(this);
                }
            }
        }

        /// <summary>
        /// Every change of visual parent re-registers, keeping parent child lists in step with the
        /// tree.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            RegisterToParentControlBase();
        }

        /// <summary>
        /// 如果组件的以前也没有和组件取得焦点，那么自动设置焦点到特定的组件上(主要是parent.focusscope);
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected bool SetDefaultKeyboardFocusedElement(UIElement element)
        {
            // Acts only while this control itself holds keyboard focus and its focus scope has no
            // element to restore; returns true only when it moved focus to element.
            if (element == null)
            {
                return false;
            }
            if (this.IsKeyboardFocused)
            {
                if (!FocusScopeHelper.SetFocusOnActiveElementInScope(this))
                {
                    element.Focus();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the field that keeps the handlers of the event named after the property plus
        /// "Changed" (IsBusy raises IsBusyChanged) and calls each subscriber with no arguments. The
        /// fields are cached per runtime type, by event name.
        /// </summary>
        protected virtual void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Type type = this.GetType();
            // Each runtime type is scanned once; the map then serves every instance of that type.
            if (!PropertyChangedEvents.ContainsKey(type))
            {
                lock (PropertyChangedEvents)
                {
                    // Each PropertyChangedHandler event, the base classes' included, keeps its handlers in
                    // the field its add accessor works on: the field of the event's own name for a field-like
                    // event, any name for one with its own add/remove (_ItemsSourceChanged in TabControl,
                    // pv in 012 DetailSymbolBS, isOnlyAdjustChangedHandler in 085 ConfirmMultiOrder).
                    // Only nop (0x00) and ldarg.0 (0x02) come before it in these accessors, so the first
                    // ldfld, ldflda or stfld byte (0x7B-0x7D) is that instruction and the field's token
                    // follows it.
                    Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
                    foreach (EventInfo ev in type.GetEvents(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(x => x.EventHandlerType == typeof(PropertyChangedHandler)))
                    {
                        MethodInfo add = ev.GetAddMethod(true);
                        byte[] il = add.GetMethodBody().GetILAsByteArray();
                        fields[ev.Name] = add.Module.ResolveField(BitConverter.ToInt32(il, Array.FindIndex(il, x => x >= 0x7B && x <= 0x7D) + 1));
                    }
                    PropertyChangedEvents[type] = fields;
                }
            }
            // Example: setting IsBusy looks up "IsBusyChanged", reads that event's backing field
            // from this instance and invokes every handler with no arguments, so each handler's
            // method must take no parameters.
            if (bInitialized)
            {
                FieldInfo field;
                if (PropertyChangedEvents[type].TryGetValue(e.Property.Name + "Changed", out field))
                {
                    MulticastDelegate multicastDelegate = (MulticastDelegate)field.GetValue(this);
                    if (multicastDelegate != null)
                    {
                        try
                        {
                            foreach (Delegate handler in multicastDelegate.GetInvocationList())
                            {
                                handler.Method.Invoke(handler.Target, null);
                            }
                        }
                        catch (TargetInvocationException exp)
                        {
                            LogHelper.LogErrMsg(exp);
                            throw exp.InnerException;
                        }
                    }
                }
            }

            // Auto-trigger publishing runs even before initialization, unlike the event raising
            // above.
            SetupAutoTriggers();
            {
                var autoTriggerAttribute = AutoTriggers.FirstOrDefault(x => x.PropertyName == e.Property.Name);
                // OneWay entries only take values from messages; OnWindowDeactiving entries publish
                // when the window is deactivated, ExceptStartup ones only after the first render.
                if (autoTriggerAttribute != null && autoTriggerAttribute.Mode != AutoTriggerMode.OneWay
                    && autoTriggerAttribute.Mode != AutoTriggerMode.OnWindowDeactiving
                    && (autoTriggerAttribute.Mode != AutoTriggerMode.ExceptStartup || bFirstActived))
                {
                    // Publishes under the attribute's trigger name with the new value; for
                    // property Code with trigger "Code" set to 5 this is Trigger("Code", 5) inward
                    // and outward.
                    AutoTrigger(autoTriggerAttribute.TriggerName, e.NewValue, e.Property);
                }

            }
        }

        /// <summary>
        /// Cached on first read: if the control has no parent WindowBase at that moment, false is
        /// stored and kept for the instance's lifetime.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public virtual Boolean IsInDesignTime
        {
            get
            {
                if (!this._IsInDesignTime.HasValue)
                {
                    WindowBase parentWindowBase = this.FindParentWindowBase();
                    this._IsInDesignTime = parentWindowBase != null && parentWindowBase.InUserDIY;
                }
                return this._IsInDesignTime.Value;
            }
        }
        private bool? _IsInDesignTime = null;

        public virtual Window FindParentWindow()
        {
            // Null while the control is not inside a Window.
            return Window.GetWindow(this);
        }

        /// <summary>
        /// 强制重绘窗体，让蒙版撤消
        /// </summary>
        public void RedrawWindow()
        {
            ViewHelper.RedrawWindow(FindParentWindow(), true);
        }

        /// <summary>
        /// 实现此对象的所有父窗体对象;
        /// </summary>
        public virtual WindowBase FindParentWindowBase()
        {
            // Found only when the hosting window's Content is itself a WindowBase; a WindowBase
            // nested deeper is not returned.
            Window win = FindParentWindow();
            if (win == null)
            {
                return null;
            }
            if (win.Content is WindowBase)
            {
                return win.Content as WindowBase;
            }
            return null;
        }

        protected ControlBase FindParentControlBase()
        {
            return ViewHelper.TryFindParentWPF<ControlBase>(this);
        }

        /// <summary>
        ///  遍历对象及其所有子对象的DEPTH，查找指定name的对象
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual object GetElementByName(String name)
        {
            // Search order: template part, this control's scope chain, the standard WPF name
            // lookup (base.FindName), then the Content's own FindName. The first non-null result
            // wins; null or empty names return null.
            if (String.IsNullOrEmpty(name))
            {
                return null;
            }
            object element = this.GetTemplateChild(name);
            if (element == null)
            {
                element = FindName(name);
            }
            if (element == null)
            {
                element = base.FindName(name);
            }
            if (element == null && this.Content is FrameworkElement)
            {
                element = (this.Content as FrameworkElement).FindName(name);
            }
            return element;
        }

        public virtual T GetElementByName<T>(String name) where T : class
        {
            return GetElementByName(name) as T;
        }

        /// <summary>
        /// 遍历查找指定功能点关联的界面窗体
        /// </summary>
        /// <param name="funccode"></param>
        /// <returns></returns>
        public WindowBase GetComponentByFuncCode(string funccode)
        {
            // Depth-first over ChildControlBases: this control is checked first, then each child's
            // subtree in list order, and the first match is returned.
            if (this is WindowBase && (this as WindowBase).IsSupportFuncCode(funccode))
            {
                return this as WindowBase;
            }
            else
            {
                foreach (ControlBase controlItem in this.ChildControlBases)
                {
                    WindowBase searchWin = controlItem.GetComponentByFuncCode(funccode);
                    if (searchWin != null)
                    {
                        return searchWin;
                    }
                }
                return null;
            }
        }
        #endregion

        #region Serialization/XAML Design
        /// <summary>
        /// Returns true or false to decide, or null to leave the decision to the caller. Order
        /// matters: DesignName on ControlBase types is always kept; command-typed properties are
        /// dropped; FrameworkElement.Resources is dropped when non-empty; properties declared on
        /// ControlBase or any of its base types, and properties of generic type, are dropped.
        /// </summary>
        public virtual Nullable<Boolean> ShouldSerializeProperty(System.ComponentModel.PropertyDescriptor pd)
        {
            if (typeof(ControlBase).IsAssignableFrom(pd.ComponentType) && pd.Name == "DesignName")
            {
                return true;
            }
            if (typeof(System.Windows.Input.ICommand).IsAssignableFrom(pd.PropertyType) || typeof(IControlCommand).IsAssignableFrom(pd.PropertyType))
            {
                return false;
            }
            if (pd.Name == "Resources" && pd.ComponentType == typeof(FrameworkElement) && this.Resources != null && this.Resources.Count > 0)
            {
                return false;
            }
            if (pd.ComponentType.IsAssignableFrom(typeof(ControlBase)))
            {
                return false;
            }
            if (pd.PropertyType.IsGenericType)
            {
                return false;
            }
            return null;
        }

        /// <summary>
        /// Content is never serialized; template content comes from TemplateKey instead.
        /// </summary>
        public override bool ShouldSerializeContent()
        {
            return false;
        }

        /// <summary>
        /// Applies to dependency properties owned by ControlBase or its subclasses. Command
        /// properties are never written. For the public CLR property of the same name, the first
        /// attribute found among Serializable, DesignVisible and Browsable decides;
        /// InnerDataErrorInfo, marked DesignVisible(true), is therefore written. Without such an
        /// attribute, a property owned by a subclass other than WindowBase or a designer tool is
        /// not written, while ControlBase's own fall through to WPF's rule.
        /// </summary>
        protected override bool ShouldSerializeProperty(DependencyProperty dp)
        {
            if (typeof(ControlBase).IsAssignableFrom(dp.OwnerType))
            {
                if (typeof(System.Windows.Input.ICommand).IsAssignableFrom(dp.PropertyType) || typeof(IControlCommand).IsAssignableFrom(dp.PropertyType))
                {
                    return false;
                }

                var info = dp.OwnerType.GetProperty(dp.Name);
                if (info != default(PropertyInfo))
                {
                    var attributes = info.GetCustomAttributes(true).ToList();
                    var serializableAttribute = attributes.FirstOrDefault(x => x is SerializableAttribute) as SerializableAttribute;
                    if (serializableAttribute != null)
                    {
                        return serializableAttribute.Serializable;
                    }
                    DesignVisibleAttribute desVisibleAttribute = attributes.FirstOrDefault(x => x is DesignVisibleAttribute) as DesignVisibleAttribute;
                    if (desVisibleAttribute != null)
                    {
                        return desVisibleAttribute.Visible;
                    }
                    BrowsableAttribute ba = attributes.FirstOrDefault(x => x is BrowsableAttribute) as BrowsableAttribute;
                    if (ba != null)
                    {
                        return ba.Browsable;
                    }
                }
                if (dp.OwnerType != typeof(ControlBase)
                    && dp.OwnerType != typeof(WindowBase)
                    && !typeof(IDesignerTool).IsAssignableFrom(dp.OwnerType)
                    )
                {
                    return false;
                }
            }
            return base.ShouldSerializeProperty(dp);
        }

        #endregion
        /// <summary>
        /// Set on first render; ExceptStartup auto-triggers publish only after it becomes true.
        /// </summary>
        private bool bFirstActived = false;
        protected override void OnRender(DrawingContext drawingContext)
        {
            // The flag is set before the work runs, so a failing first render is not retried.
            if (!bFirstActived)
            {
                bFirstActived = true;
                if (!ViewHelper.IsInDesignMode && ApplicaionHelper.IsInMainThread)
                {
                    try
                    {
                        // OnManualInitialize does nothing here if a later EndInit already ran it.
                        this.OnManualInitialize();
                        this.OnFirstActived();
                    }
                    catch (TargetInvocationException ex)
                    {
                        // Failures are logged with the control type, the host window is closed and
                        // the exception rethrown; TargetInvocationException is unwrapped first so
                        // the inner error is reported and thrown.
                        Exception innerExp = ex.InnerException;
                        String errMsg = String.Format("{0}:OnRender过程中发生了异常:{1}", this.GetType().FullName, innerExp);
                        LogHelper.LogErrMsg(innerExp, errMsg);
                        var win = FindParentWindow();
                        if (win != null)
                        {
                            win.Close();
                        }
                        throw innerExp;
                    }
                    catch (Exception ex)
                    {
                        String errMsg = String.Format("{0}:OnRender过程中发生了异常:{1}", this.GetType().FullName, ex);
                        LogHelper.LogErrMsg(ex, errMsg);
                        var win = this.FindParentWindow();
                        if (win != null)
                        {
                            win.Close();
                        }
                        throw;
                    }
                }
            }
            base.OnRender(drawingContext);
        }
        #region  处理控件的Loaded与Unloaded事件

        private void ControlBase_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            // Removal with new delegate instances works because delegates compare equal by target
            // and method.
            this.RemoveHandler(Validation.ErrorEvent, new RoutedEventHandler(OnValidationError));
            this.RemoveHandler(LazyLoadedControl.ControlLoadedEvent, new RoutedEventHandler(OnLazyControlLoaded));
            FocusScopeHelper.SetIsFocusScope(this, false);
            ControlBase parent = ViewHelper.TryFindParentWPF<ControlBase>(this);
            // The control leaves its old parent's lists when the ancestor is gone or has changed;
            // when it is unchanged the registration is kept so a reload does not need to redo it.
            if (parent == null || parent != this.parentControlBase)
            {
                if (this.parentControlBase != null)
                {
                    this.parentControlBase.ChildControlBases.Remove(this);
                    this.parentControlBase = null;
                }
            }

            ITriggerScope triggerScope = ViewHelper.TryFindParentWPF<ITriggerScope>(this);
            if (triggerScope == null || triggerScope != this.parentTriggerScope)
            {
                if (this.parentTriggerScope != null)
                {
                    this.parentTriggerScope.ChildTriggerScopes.Remove(this);
                    this.parentTriggerScope = null;
                }
            }
            // Unloading under a disposed parent disposes this control too.
            if (parent != null && parent.IsDisposed == true)
            {
                this.Dispose();
            }
            else
            {
                ContentPresenter presenter = ViewHelper.TryFindParentWPF<ContentPresenter>(this);
                // A ContentPresenter whose Content prints as "{DisconnectedItem}" holds WPF's
                // disconnected-item placeholder, which marks an item container that has been
                // detached.
                if (presenter != null && presenter.Content != null && presenter.Content.ToString() == "{DisconnectedItem}" && IsDisposed == false)
                {
                    //当前对象已从界面中移除,元件可以被释放(元件已被用于弹出窗体等);
                    try
                    {
                        this.OnDispose();
                    }
                    catch (Exception ex)
                    {
                        // Dispose failures here are logged and swallowed so OnUnloaded still runs.
                        QuadeRia.Common.Helpers.LogHelper.LogErrMsg(ex, "元件释放出错");
                    }
                }
                else
                {
                    // Otherwise the control is recorded with the GroupWindow seen at its last
                    // Loaded; ControlBase_Loaded removes it again when the control comes back.
                    if (this.window != null)
                    {
                        window.UnloadedControls.Add(this);
                    }
                }
            }
            this.OnUnloaded();
        }

        /// <summary>
        /// GroupWindow captured at Loaded; null when the host window is not a GroupWindow.
        /// </summary>
        GroupWindow window = null;

        protected virtual void ControlBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            // Leaving the window's UnloadedControls list on every Loaded undoes the entry made by
            // the last Unloaded.
            window = Window.GetWindow(this) as GroupWindow;
            if (window != null)
            {
                window.UnloadedControls.Remove(this);
            }
            // handledEventsToo is false, so an inner ControlBase that marks ControlLoadedEvent
            // handled keeps outer controls from registering the same content.
            this.AddHandler(Validation.ErrorEvent, new RoutedEventHandler(OnValidationError), false);
            this.AddHandler(LazyLoadedControl.ControlLoadedEvent, new RoutedEventHandler(OnLazyControlLoaded), false);
            this.RegisterToParentControlBase();
            FocusScopeHelper.SetIsFocusScope(this, this.IsFocusScope);
            // A busy state set before the adorner layer existed was dropped by OnIsBusyChanged;
            // re-running it here shows it once the control is in the tree.
            if (this.IsBusy)
            {
                OnIsBusyChanged();
            }
            OnLoaded();
        }

        //回车或shift-tab时找到当前导航控件，并按焦点顺序移动焦点
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only keys no one has handled are used. Enter and Shift+Tab climb from the original
            // source to the nearest ControlBase or element with a navigation index; reaching this
            // control swallows the key, and a control found in ControlList becomes the current
            // index before moving forward or backward. Plain Tab is left to WPF.
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }
            if (e.Key == Key.Return)
            {
                DependencyObject dep = GetKeyDownNavigationControl(e.OriginalSource as DependencyObject);
                if (dep == this)//为解决小键盘回车(Enter)不响应切换问题
                {
                    e.Handled = true;
                    return;
                }
                if (dep != null && dep is Control && ControlList.Contains(dep as Control))
                {
                    FocusNavigationIndex = ControlList.IndexOf(dep as Control);
                    this.OnEnterKeyDown();
                    e.Handled = true;

                }
            }
            else if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                if (e.Key == Key.Tab)
                {
                    DependencyObject dep = GetKeyDownNavigationControl(e.OriginalSource as DependencyObject);
                    if (dep == this)//为解决小键盘回车(Enter)不响应切换问题
                    {
                        e.Handled = true;
                        return;
                    }
                    if (dep != null && dep is Control && ControlList.Contains(dep as Control))
                    {
                        FocusNavigationIndex = ControlList.IndexOf(dep as Control);
                        this.OnShiftTabKeyDown();
                        e.Handled = true;
                    }
                }
            }
        }
        #endregion

        #region  处理控件的焦点顺序
        //与控件焦点顺序相关
        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected Int32 FocusNavigationIndex { get; set; }
        //增加对焦点获取顺序的LoopFocus功能
        public Boolean IsLoopFocus { get; set; }
        //防止焦点循环时重复进入
        private Boolean IsLockThisFocus { get; set; }
        /// <summary>
        /// Maps each navigation control to its priority; lower values come first in ControlList.
        /// </summary>
        public readonly System.Collections.Generic.Dictionary<Control, int> NavigationControlList = new Dictionary<Control, int>();
        /// <summary>
        /// Ordered snapshot of NavigationControlList, rebuilt by InitNavigationControl after every
        /// add or remove.
        /// </summary>
        protected readonly List<Control> ControlList = new List<Control>();
        /// <summary>
        /// First control that refused focus in the current move; lets a second refusal by the same
        /// control stop the skip-ahead instead of recursing without end.
        /// </summary>
        private Control LastFocusFailureControl;

        //敲击回车键后执行相关动作
        protected virtual void OnEnterKeyDown()
        {
            // Passing the parent ControlBase lets focus leave this control's list and continue in
            // the parent's once the end is reached.
            this.FocusMoveNext(this.FindParentControlBase(), 1);
        }
        //敲击shift-tab键后执行相关动作
        protected virtual void OnShiftTabKeyDown()
        {
            this.FocusMoveLast(this.FindParentControlBase(), 1);
        }
        //根据所提供的焦点顺序重写焦点的切换逻辑
        protected void FocusNavigationControl()
        {
            this.InitNavigationControl();
            this.FocusMoveNext(this.FindParentControlBase(), 0);
        }

        protected void InitFocus()
        {
            // Starts at index 0 with count 0, so the first listed control gets focus; isinit keeps
            // an empty or exhausted list from handing focus to the parent.
            InitNavigationControl();
            FocusNavigationIndex = 0;
            this.FocusMoveNext(this.FindParentControlBase(), 0, true);
        }

        protected virtual void OnGetFocusFromChild(ControlBase cb, Boolean ismovenext)
        {
            // The child has run off its own list; the parent finds that child in its ControlList
            // and moves one step on. A child not in the list is ignored.
            if (ControlList.Contains(cb))
            {
                FocusNavigationIndex = ControlList.IndexOf(cb);
                if (ismovenext)
                {
                    this.FocusMoveNext(this.FindParentControlBase(), 1);
                }
                else
                {
                    this.FocusMoveLast(this.FindParentControlBase(), 1);
                }
            }
        }

        protected virtual void OnGetFocusFromParent(ControlBase cb, Boolean ismovenext)
        {
            // Entering a child always starts at index 0 with count 0; moving backward therefore
            // also lands on the child's first listed control, since a zero step leaves the index
            // where it is.
            FocusNavigationIndex = 0;
            if (ismovenext)
            {
                this.FocusMoveNext(cb, 0);
            }
            else
            {
                this.FocusMoveLast(cb, 0);
            }
        }

        //向下(以TabIndex和添加时的优先顺序获取焦点)
        private void FocusMoveNext(ControlBase cb, int count, Boolean isinit = false)
        {
            if (count < 0)
            {
                throw new ArgumentException("count必须大于0");
            }
            // Room to advance: with three controls, index 0 and count 1 gives index 1. A
            // ControlBase target takes over with its own list; a plain control that refuses focus
            // is skipped by one more step, and if the remembered refusing control refuses again
            // the index steps back by count instead.
            if (FocusNavigationIndex >= 0 && FocusNavigationIndex <= ControlList.Count - 1 - count)
            {
                FocusNavigationIndex += count;
                if (ControlList[FocusNavigationIndex] is ControlBase)
                {
                    (ControlList[FocusNavigationIndex] as ControlBase).OnGetFocusFromParent(this, true);
                }
                else
                {
                    if (LastFocusFailureControl != ControlList[FocusNavigationIndex])
                    {
                        if (!ControlList[FocusNavigationIndex].Focus())
                        {
                            if (LastFocusFailureControl == null)
                            {
                                LastFocusFailureControl = ControlList[FocusNavigationIndex];
                            }
                            this.FocusMoveNext(cb, 1);
                        }
                    }
                    else
                    {
                        if (!ControlList[FocusNavigationIndex].Focus())
                        {
                            FocusNavigationIndex -= count;
                        }
                    }
                    LastFocusFailureControl = null;
                }
            }
            else if (FocusNavigationIndex >= 0 && FocusNavigationIndex == ControlList.Count - 1)//最后一个
            {
                FocusNavigationIndex = 0;
                if (IsLockThisFocus == true)
                {
                    IsLockThisFocus = false;
                }
                else
                {
                    IsLockThisFocus = true;
                    if (IsLoopFocus == true)
                    {
                        this.FocusMoveNext(cb, 0);
                    }
                    else
                    {
                        if (cb != null && !isinit)
                        {
                            cb.OnGetFocusFromChild(this, true);
                        }
                    }
                    IsLockThisFocus = false;
                }
            }
            else
            {
                // Covers an empty list (index 0 is neither within Count-1-count nor equal to
                // Count-1) and out-of-range indexes: the index resets and focus is handed to the
                // parent unless this is the initial focus.
                if (cb != null && !isinit)
                {
                    FocusNavigationIndex = 0;
                    cb.OnGetFocusFromChild(this, true);
                }
            }
        }

        //向上(以TabIndex和添加时的优先顺序获取焦点)
        private void FocusMoveLast(ControlBase cb, int count, Boolean isinit = false)
        {
            if (count < 0)
            {
                throw new ArgumentException("count必须大于0");
            }
            // Room to go back: index 2 and count 1 gives index 1; focus attempts, skipping and the
            // remembered refusing control work as in FocusMoveNext, in reverse.
            if (FocusNavigationIndex >= count && FocusNavigationIndex <= ControlList.Count - 1)
            {
                FocusNavigationIndex -= count;
                if (ControlList[FocusNavigationIndex] is ControlBase)
                {
                    (ControlList[FocusNavigationIndex] as ControlBase).OnGetFocusFromParent(this, false);
                }
                else
                {
                    if (LastFocusFailureControl != ControlList[FocusNavigationIndex])
                    {
                        if (!ControlList[FocusNavigationIndex].Focus())
                        {
                            if (LastFocusFailureControl == null)
                            {
                                LastFocusFailureControl = ControlList[FocusNavigationIndex];
                            }
                            this.FocusMoveLast(cb, 1);
                        }
                    }
                    else
                    {
                        if (!ControlList[FocusNavigationIndex].Focus())
                        {
                            FocusNavigationIndex += count;
                        }
                    }
                    LastFocusFailureControl = null;
                }
            }
            else if (FocusNavigationIndex == 0 && FocusNavigationIndex <= ControlList.Count - 1)//第一个
            {
                FocusNavigationIndex = ControlList.Count - 1;
                if (IsLockThisFocus == true)
                {
                    IsLockThisFocus = false;
                }
                else
                {
                    IsLockThisFocus = true;
                    if (IsLoopFocus == true)
                    {
                        this.FocusMoveLast(cb, 0);
                    }
                    else
                    {
                        if (cb != null && !isinit)
                        {
                            cb.OnGetFocusFromChild(this, false);
                        }
                    }
                    IsLockThisFocus = false;
                }
            }
            else
            {
                if (cb != null && !isinit)
                {
                    FocusNavigationIndex = 0;
                    cb.OnGetFocusFromChild(this, false);
                }
            }
        }
        /// <summary>
        /// 找到指定的控件，按指定的Index添加至List列表中。
        /// </summary>
        /// <param name="cc">待操作的控件</param>
        /// <param name="index">控件的排序优先级，0为最高优先级。</param>
        public void NavigationControlListAdd(Control cc, Int32 index)
        {
            if (cc == null)
            {
                return;
            }
            // Adding a control again only changes its priority; the ordered list is rebuilt each
            // time.
            this.NavigationControlList[cc] = index;
            this.InitNavigationControl();
        }

        /// <summary>
        /// 核心方法：从控件列表中移除该控件。
        /// </summary>
        /// <param name="cc"></param>
        public void NavigationControlListRemove(Control cc)
        {
            // Unknown controls are ignored without rebuilding.
            if (!this.NavigationControlList.ContainsKey(cc))
            {
                return;
            }
            this.NavigationControlList.Remove(cc);
            this.InitNavigationControl();
        }

        private void InitNavigationControl()
        {
            ControlList.Clear();
            // Sorts by ascending priority; OrderBy is stable, so equal priorities keep the
            // dictionary's enumeration order. Example: {A:2, B:0, C:1} gives B, C, A.
            ControlList.AddRange((from item in (from item in NavigationControlList orderby item.Value select item) select new { Item = item }).ToDictionary(temp => temp.Item.Key, temp => temp.Item.Value).Keys);//根据优先等级给集合内的控件排序
        }

        private DependencyObject GetKeyDownNavigationControl(DependencyObject dep)
        {
            // Int32.MinValue marks an element with no navigation index, so the walk stops at the
            // first ControlBase or explicitly indexed element, or at null.
            while (dep != null && !(dep is ControlBase) && Cubic.Wizard.Helpers.ControlNavigationBehaviour.GetNavigationIndex(dep) == Int32.MinValue)
            {
                dep = ViewHelper.GetParentObject(dep);
            }
            return dep;
        }
        #endregion

        /// <summary>
        /// 侦听XAML代码变化的事件
        /// </summary>
        public event RoutedEventHandler XamlStringChanged
        {
            add { AddHandler(XamlStringChangedEvent, value); }
            remove { RemoveHandler(XamlStringChangedEvent, value); }
        }

        /// <summary>
        /// Bubbling routed event behind XamlStringChanged; handlers attach through the add/remove
        /// accessors above.
        /// </summary>
        public static readonly RoutedEvent XamlStringChangedEvent = EventManager.RegisterRoutedEvent("XamlStringChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ControlBase));

        #region 可覆写的处理过程
        /// <summary>
        /// 初始化数据,在手动初始化的最后调用;
        /// </summary>
        protected virtual void OnInitializeData()
        {
        }

        /// <summary>
        /// 元件第一次呈现时调用;
        /// </summary>
        protected virtual void OnFirstActived()
        {
            // Overrides should call the base so the binding source is restored and the theme
            // subscription stays single.
            if (this.DisableControlBindingBeforeFirstActived)
            {
                this.ControlBindingSource = this;
            }
            var application = Application.Current as WPFApplication;
            if (application != null)
            {
                application.ThemesChanged -= OnWindowSkinsChanged;
                application.ThemesChanged += OnWindowSkinsChanged;
            }
        }

        protected virtual void OnLoaded()
        {
        }

        protected virtual void OnUnloaded()
        {
        }

        /// <summary>
        /// 校验指定属性,返回错误信息;
        /// </summary>
        /// <param name="propName"></param>
        /// <returns></returns>
        protected virtual string OnValidateProperty(string propName)
        {
            // Default reports no error; subclasses return the message for an invalid property.
            return string.Empty;
        }

        protected virtual void OnControlBasePropertyChanged(object sender, ControlBasePropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// 将焦点移至下一个元素;
        /// </summary>
        protected virtual void MoveNext()
        {
            // Uses WPF's own tab traversal, not ControlList.
            if (Keyboard.FocusedElement is FrameworkElement)
            {
                (Keyboard.FocusedElement as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        protected static bool KeyboardFocusWithin(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return element.IsKeyboardFocusWithin;
        }
        #endregion

        #region 绑定源与焦点范围
        /// <summary>
        /// 控件绑定源;
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public object ControlBindingSource
        {
            // The setter raises PropertyChanged on every assignment, even when the value is
            // unchanged.
            get { return _ControlBindingSource; }
            set
            {
                _ControlBindingSource = value;
                OnPropertyChanged("ControlBindingSource");
            }
        }
        private object _ControlBindingSource;

        /// <summary>
        /// 第一次呈现之前是否禁用控件绑定;
        /// </summary>
        public bool DisableControlBindingBeforeFirstActived
        {
            get { return _DisableControlBindingBeforeFirstActived; }
            set { _DisableControlBindingBeforeFirstActived = value; }
        }
        private bool _DisableControlBindingBeforeFirstActived;

        /// <summary>
        /// 是否为焦点范围;
        /// </summary>
        public bool IsFocusScope
        {
            get { return (bool)GetValue(IsFocusScopeProperty); }
            set { SetValue(IsFocusScopeProperty, value); }
        }

        /// <summary>
        /// Applied through FocusScopeHelper only in ControlBase_Loaded (and reset to false on
        /// Unloaded), so a change made while loaded waits for the next Loaded.
        /// </summary>
        public static readonly DependencyProperty IsFocusScopeProperty =
            DependencyProperty.Register("IsFocusScope", typeof(bool), typeof(ControlBase), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        #endregion

        #region Data Validation
        /// <summary>
        /// 是否支持数据校验功能(默认为禁用);
        /// </summary>
        public static readonly DependencyProperty IsSupportDataValidationProperty =
            DependencyProperty.Register("IsSupportDataValidation", typeof(bool), typeof(ControlBase), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// The constructor sets this false; while false the IDataErrorInfo indexer reports no
        /// errors.
        /// </summary>
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSupportDataValidation
        {
            get { return (bool)GetValue(IsSupportDataValidationProperty); }
            set { SetValue(IsSupportDataValidationProperty, value); }
        }

        public event PropertyChangedHandler IsSupportDataValidationChanged;

        public static readonly DependencyProperty InnerDataErrorInfoProperty =
            DependencyProperty.Register("InnerDataErrorInfo", typeof(string), typeof(ControlBase), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Filled by OnValidationError from WPF's validation errors; the setter is protected so
        /// only this class and subclasses write it.
        /// </summary>
        [DesignVisible(true)]
        [Description("组件内部的数据校验错误信息")]
        [Category("数据验证")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        [DisplayName("内部数据错误")]
        public string InnerDataErrorInfo
        {
            get { return (string)this.GetValue(InnerDataErrorInfoProperty); }
            protected set { this.SetValue(InnerDataErrorInfoProperty, value); }
        }

        public event PropertyChangedHandler InnerDataErrorInfoChanged;

        /// <summary>
        /// 是否存在数据错误
        /// </summary>
        /// <returns></returns>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
        public bool HasDataError
        {
            get
            {
                // Reflects WPF's Validation state and does not depend on IsSupportDataValidation.
                return Validation.GetHasError(this);
            }
        }

        /// <summary>
        /// 错误信息集合;
        /// </summary>
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ReadOnlyObservableCollection<ValidationError> Errors { get { return Validation.GetErrors(this); } }

        /// <summary>
        /// Object-level error is always empty; errors are reported per property through the
        /// indexer.
        /// </summary>
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Error { get { return ""; } }

        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string this[string columnName]
        {
            get
            {
                // Returns no error in the designer, off the UI thread or when validation is off; a
                // throwing OnValidateProperty has its message logged and returned as the error
                // text.
                if (!IsSupportDataValidation || ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                {
                    return string.Empty;
                }
                try
                {
                    return OnValidateProperty(columnName);
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex);
                    return ex.Message;
                }
            }
        }

        protected void OnLazyControlLoaded(object sender, RoutedEventArgs args)
        {
            // Lazily loaded content registers with this control: a ControlBase or ITriggerScope
            // content directly, otherwise every match EnumWPFChildObject returns beneath it.
            LazyLoadedControl lazyControl = args.OriginalSource as LazyLoadedControl;
            if (lazyControl == null || lazyControl.Content == null)
            {
                return;
            }
            if (lazyControl.Content is ControlBase)
            {
                this.RegisterChildControlBase(lazyControl.Content as ControlBase);
            }
            else
            {
                foreach (ControlBase item in (lazyControl.Content as DependencyObject).EnumWPFChildObject<ControlBase>(false, true))
                {
                    this.RegisterChildControlBase(item);
                }
            }
            if (lazyControl.Content is ITriggerScope)
            {
                this.RegisterChildTriggerScope(lazyControl.Content as ITriggerScope);
            }
            else
            {
                foreach (ITriggerScope item in (lazyControl.Content as DependencyObject).EnumWPFChildObject<ITriggerScope>(false, true))
                {
                    this.RegisterChildTriggerScope(item);
                }
            }
            // Marking the event handled keeps outer ControlBases from registering the same content
            // again.
            args.Handled = true;
        }
        protected void OnValidationError(object sender, RoutedEventArgs args)
        {
            if (sender != this)
            {
                return;
            }
            // Messages are joined with newlines; ErrorContent that is not a string counts as
            // empty. Two errors "A" and "B" give "A\nB".
            InnerDataErrorInfo = string.Join("\n", (from e in Errors select e.ErrorContent as string).ToArray());
        }
        #endregion

        #region IsBusy
        /// <summary>
        /// 当前是否处于处理繁忙状态;
        /// </summary>
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(ControlBase), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Raised only by reflection in OnPropertyChanged(d, e), like the other
        /// PropertyChangedHandler events in this class.
        /// </summary>
        public event PropertyChangedHandler IsBusyChanged;

        /// <summary>
        /// Created on the first busy state that finds an adorner layer and kept for later toggles.
        /// </summary>
        private ControlBaseBusyAdorner BusyAdorner;

        protected virtual void OnIsBusyChanged()
        {
            // The adorner is created on the first change to true under an adorner layer and then
            // reused. Later changes only switch IsActived. Before the control has a layer nothing
            // is shown; Loaded applies a busy state set before then.
            if (this.IsBusy && this.BusyAdorner == null)
            {
                System.Windows.Documents.AdornerLayer layer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(this);
                if (layer == null)
                {
                    return;
                }
                this.BusyAdorner = new ControlBaseBusyAdorner(this);
                layer.Add(this.BusyAdorner);
            }
            if (this.BusyAdorner != null)
            {
                // Once created the adorner follows IsBusy in both directions; a change to false
                // before it exists does nothing.
                this.BusyAdorner.IsActived = this.IsBusy;
            }
        }

        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool InvokeRequired
        {
            get
            {
                // True when called from a thread other than the one owning this control's
                // dispatcher.
                return Thread.CurrentThread != this.Dispatcher.Thread;
            }
        }

        protected void BeginInvoke(Delegate method, params object[] args)
        {
            // Queues the call and returns without waiting for it to run.
            this.Dispatcher.BeginInvoke(method, args);
        }
        #endregion

        #region 皮肤资源key

        /// <summary>
        /// 皮肤资源Key;宿主没有二级Key(如不存在Action_MyWindowBase_MyCustomSkin),将会尝试加载一级Key的皮肤(如存在Action_MyWindowBase_Default一级皮肤将会被加载)
        /// </summary>
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ResourceKey
        {
            get { return (string)GetValue(ResourceKeyProperty); }
            set { SetValue(ResourceKeyProperty, value); }
        }

        /// <summary>
        /// Defaults to "Default", so the first manual initialization looks up "&lt;full type
        /// name&gt;_Default".
        /// </summary>
        public static readonly DependencyProperty ResourceKeyProperty =
            DependencyProperty.Register("ResourceKey", typeof(string), typeof(ControlBase), new FrameworkPropertyMetadata("Default", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public event PropertyChangedHandler ResourceKeyChanged;

        /// <summary>
        /// 资源字典，动态Resource，控件Xaml文件也会生成该字段，这里加以定义，防止其丢失，加载当前皮肤的动态资源时会用到该字段来记录前面用到的动态资源;
        /// </summary>
        public ResourceDictionary DynamicResource { get; protected set; }

        /// <summary>
        /// Starts null, so the first LoadResource always runs; afterwards an unchanged key returns
        /// early.
        /// </summary>
        private string CurDynamicResourceKey;

        protected virtual void OnResourceKeyChanged()
        {
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            // LoadResource itself skips the work when the key has not changed.
            this.LoadResource();
        }

        protected virtual void LoadResource()
        {
            if (this.CurDynamicResourceKey == this.ResourceKey)
            {
                return;
            }
            this.CurDynamicResourceKey = this.ResourceKey;
            // Dispatcher processing is suspended while the Resources dictionary is rebuilt and
            // swapped.
            using (new ProcessTime(String.Format("{0}: LoadResource({1})", this.GetType().FullName, this.TemplateKey)))
            using (this.Dispatcher.DisableProcessing())
            {
                ResourceDictionary newResource = new ResourceDictionary();
                ResourceDictionary drEx = null;

                if (!String.IsNullOrEmpty(this.ResourceKey))
                {
                    // Example: a control of type Ns.OrderPanel with ResourceKey "Blue" asks
                    // ThemeManager for "Ns.OrderPanel_Blue". An empty key loads no theme
                    // dictionary, so earlier theme entries are dropped.
                    String dictionaryKey = this.GetType().FullName + "_" + this.ResourceKey;
                    drEx = ThemeManager.FindResourceDictionaryByKey(dictionaryKey);

                }

                // Keeps the control's own keys and merged dictionaries but leaves out those the
                // previous theme dictionary contributed, so switching keys replaces theme entries
                // rather than piling them up.
                foreach (var keyItem in this.Resources.Keys)
                {
                    if (this.DynamicResource == null || !this.DynamicResource.Contains(keyItem))
                    {
                        newResource.Add(keyItem, this.Resources[keyItem]);
                    }
                }
                foreach (var merged in this.Resources.MergedDictionaries)
                {
                    if (this.DynamicResource == null || !this.DynamicResource.MergedDictionaries.Contains(merged))
                    {
                        newResource.MergedDictionaries.Add(merged);
                    }
                }

                if (drEx != null)
                {
                    foreach (var keyItem in drEx.Keys)
                    {
                        newResource.Add(keyItem, drEx[keyItem]);
                    }
                    foreach (var merged in drEx.MergedDictionaries)
                    {
                        newResource.MergedDictionaries.Add(merged);
                    }
                }

                this.Resources = newResource;
                // Remembers what the new theme added so the next switch can strip it; an empty
                // dictionary is kept when no theme was found.
                this.DynamicResource = drEx ?? new ResourceDictionary();

                this.OnResourceLoaded();
            }
        }

        protected virtual void OnResourceLoaded()
        {
        }
        #endregion

        #region 控件模版
        /// <summary>
        /// 模板资源Key,宿主没有二级Key(如不存在Action_MyWindowBase_MyCustomSKin),将会尝试加载一级Key的皮肤(如存在Action_MyWindowBase_Default一级模板将会被加载)
        /// </summary>
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TemplateKey
        {
            get { return (string)GetValue(TemplateKeyProperty); }
            set { SetValue(TemplateKeyProperty, value); }
        }

        public static readonly DependencyProperty TemplateKeyProperty =
            DependencyProperty.Register("TemplateKey", typeof(string), typeof(ControlBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Raised by reflection on change; OnManualInitialize subscribes OnTemplateKeyChanged to
        /// it.
        /// </summary>
        public event PropertyChangedHandler TemplateKeyChanged;

        /// <summary>
        /// 当前已经应用的模板
        /// </summary>
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected ControlTemplate CurTemplate { get; set; }

        /// <summary>
        /// Looks up a ControlTemplate named "&lt;full type name&gt;_&lt;TemplateKey&gt;" in the
        /// resources reachable from this control. A null or empty key, a missing template or the
        /// template already in use leaves the content alone.
        /// </summary>
        protected virtual void OnTemplateKeyChanged()
        {
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            if (!String.IsNullOrEmpty(TemplateKey))
            {
                using (new ProcessTime(String.Format("{0}: OnTemplateKeyChanged({1})", this.GetType().FullName, this.TemplateKey)))
                {
                    var templateKey = this.GetType().FullName + "_" + this.TemplateKey;
                    ControlTemplate newTemplate = this.TryFindResource(templateKey) as ControlTemplate;
                    if (newTemplate != null && CurTemplate != newTemplate)
                    {
                        ThreadStart disposeOldContent = null;

                        {
                            //清空注册元件名称
                            ClearRegisteredNames();

                            CurTemplate = newTemplate;
                            DependencyObject content = newTemplate.LoadContent();
                            object oldContent = this.Content;
                            this.Content = content;
                            FrameworkElement fe = oldContent as FrameworkElement;
                            if (fe != null)
                            {
                                // Clears a DataContext set locally on the old content so it no
                                // longer holds that object.
                                fe.ClearValue(FrameworkElement.DataContextProperty);
                            }

                            this.OnApplyTemplate();
                            if (oldContent != null)
                            {
                                if (disposeOldContent == null)
                                {
                                    disposeOldContent = delegate
                                    {
                                        List<ControlBase> list = new List<ControlBase>();
                                        if (oldContent is ControlBase)
                                        {
                                            list.Add(oldContent as ControlBase);
                                        }
                                        else
                                        {
                                            list = (oldContent as DependencyObject).EnumWPFChildObject<ControlBase>(false, true).ToList();
                                        }
                                        foreach (ControlBase item in list)
                                        {
                                            // Each old ControlBase is detached from its Panel,
                                            // ContentControl or ContentPresenter parent before
                                            // OnDispose, which still honours its AutoDisposed
                                            // flag.
                                            if (item.Parent is Panel)
                                            {
                                                (item.Parent as Panel).Children.Remove(item);
                                            }
                                            else if (item.Parent is ContentControl)
                                            {
                                                (item.Parent as ContentControl).Content = null;
                                            }
                                            else if (item.Parent is ContentPresenter)
                                            {
                                                (item.Parent as ContentPresenter).Content = null;
                                            }
                                            if (!item.IsDisposed)
                                            {
                                                item.OnDispose();
                                            }
                                        }
                                    };
                                }
                                // Deferred to ApplicationIdle so the swap and its layout finish
                                // before the old content is torn down.
                                this.Dispatcher.BeginInvoke(disposeOldContent, DispatcherPriority.ApplicationIdle);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 复合控件支持
        protected virtual IEnumerable<ControlBase> EnumChildControlBases()
        {
            // Returns a copy, so a child can remove itself from ChildControlBases (for example
            // while being disposed) during the iteration.
            return this.ChildControlBases.ToList();
        }

        /// <summary>
        /// Filled by RegisterToParentControlBase, RegisterChildControlBase and lazy loading;
        /// cleared by OnDispose.
        /// </summary>
        private List<ControlBase> ChildControlBases = new List<ControlBase>();

        #endregion

        #region GroupWindow相关事件
        /// <summary>
        /// 当窗体激活时，引发此事件;此事件在Loaded事件之前出发，初始化时调用无效;
        /// </summary>
        protected virtual void OnWindowActivated()
        {
            if (IsDisposed)
            {
                return;
            }
            // Window notifications go depth-first through the registered child controls; disposed
            // controls neither react nor forward.
            foreach (var childItem in this.EnumChildControlBases())
            {
                childItem.OnWindowActivated();
            }
        }

        /// <summary>
        /// 当窗体非激活时，引发此事件;
        /// </summary>
        protected virtual void OnWindowDeactivated()
        {
            if (IsDisposed)
            {
                return;
            }
            SetupAutoTriggers();
            // Deactivation publishes every OnWindowDeactiving auto-trigger with the property's
            // current value, read through the property registered for that trigger name.
            foreach (var attribute in AutoTriggers.Where(x => x.Mode == AutoTriggerMode.OnWindowDeactiving).ToList())
            {
                AutoTrigger(attribute.TriggerName, AutoTirggerProperties[attribute.TriggerName].GetValue(this, null), null);
            }
            foreach (var childItem in this.EnumChildControlBases())
            {
                childItem.OnWindowDeactivated();
            }
        }

        protected virtual void OnWindowSkinsChanged(object sender, ThemeChangedArgs e)
        {
            // Nothing else happens here by default; overrides react to theme changes.
            if (IsDisposed)
            {
                return;
            }
        }


        /// <summary>
        /// 当窗体关闭时，引发此事件;
        /// </summary>
        protected virtual void OnWindowClosing(CancelEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            foreach (var childItem in this.EnumChildControlBases())
            {
                childItem.OnWindowClosing(e);
            }
        }

        /// <summary>
        /// 当窗体关闭后，引发此事件;
        /// </summary>
        protected virtual void OnWindowClosed()
        {
            if (IsDisposed)
            {
                return;
            }
            foreach (var childItem in this.EnumChildControlBases())
            {
                childItem.OnWindowClosed();
            }
        }

        /// <summary>
        /// 当全局窗体groupWindow.ShowDialog时，引发此事件，对象可显示诸如模拟按钮的信息;
        /// </summary>
        protected virtual void OnShowDialog()
        {
            if (IsDisposed)
            {
                return;
            }
            foreach (var childItem in this.EnumChildControlBases())
            {
                childItem.OnShowDialog();
            }
        }

        /// <summary>
        /// 当全局窗体groupWindow发生变化时
        /// </summary>
        protected virtual void OnWindowGroupChanged()
        {
            if (IsDisposed)
            {
                return;
            }
            foreach (var childItem in this.EnumChildControlBases())
            {
                childItem.OnWindowGroupChanged();
            }
        }

        /// <summary>
        /// 在窗体显示期间按键时发生
        /// </summary>
        protected virtual void OnWindowPreviewKeyDown(KeyEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            // Stops at the first child that marks the key handled, so later children never see it.
            foreach (var childItem in this.EnumChildControlBases())
            {
                childItem.OnWindowPreviewKeyDown(e);
                if (e.Handled)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 当全局窗体groupWindow状态变化时，引发此事件(如，最小化或者最大化);
        /// </summary>
        protected virtual void OnWindowStateChanged()
        {
            if (IsDisposed)
            {
                return;
            }
            foreach (var childItem in this.EnumChildControlBases())
            {
                childItem.OnWindowStateChanged();
            }
        }

        /// <summary>
        /// 全局窗体Left,Top属性变化时，会引发此事件;
        /// </summary>
        protected virtual void OnWindowLocationChanged()
        {
            if (IsDisposed)
            {
                return;
            }
            foreach (var childItem in this.EnumChildControlBases())
            {
                childItem.OnWindowLocationChanged();
            }
        }

        /// <summary>
        /// 主窗体进入多窗体方式或单窗体方式时触发Popup通知全局控件更改触发器属性
        /// </summary>
        protected virtual void OnWindowMDIStateChanged(bool mdiState)
        {
            if (IsDisposed)
            {
                return;
            }
            foreach (var childItem in this.EnumChildControlBases())
            {
                childItem.OnWindowMDIStateChanged(mdiState);
            }
        }


        #endregion

        #region 释放元件

        /// <summary>
        /// 当释放元件之后,元件不再(手动)释放,依赖WPF回收内存(手动释放之会导致后续逻辑出现问题);
        /// </summary>
        public bool AutoDisposed
        {
            // Defaults to true; when false OnDispose returns at once, so neither Dispose nor a
            // parent's cascade disposes this control.
            get { return _AutoDisposed; }
            set
            {
                _AutoDisposed = value;
                OnPropertyChanged("AutoDisposed");
            }
        }
        private bool _AutoDisposed = true;

        /// <summary>
        /// 释放此对象,不要手动调用此方法显隐,如果要保持对象打开或存在需要设置AutoDispose = false;
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing once the control is disposed.
            if (IsDisposed)
            {
                return;
            }
            OnDispose();
        }

        public bool IsDisposed
        {
            get { return _IsDisposed; }

            protected set
            {
                _IsDisposed = value;
            }
        }
        protected bool _IsDisposed = false;

        /// <summary>
        /// 释放当前对象,并调用XAML窗体的Dispose方法，使XAML可以删除引用;子类覆写时不能隐藏
        /// </summary>
        public virtual void OnDispose()
        {
            // Children are disposed first, then the flag is set, then child lists, binding source,
            // DataContext and parent links are cleared, and Disposed is raised last so handlers
            // see a fully disposed control.
            if (IsDisposed || !AutoDisposed)
            {
                return;
            }

            var application = Application.Current as WPFApplication;
            if (application != null)
            {
                application.ThemesChanged -= OnWindowSkinsChanged;
            }

            // Each child applies its own AutoDisposed check, so a child with AutoDisposed false
            // survives its parent.
            foreach (var childItem in this.EnumChildControlBases())
            {
                if (!childItem.IsDisposed)
                {
                    childItem.OnDispose();
                }
            }
            this.IsDisposed = true;

            this.ChildControlBases.Clear();
            this.ChildControlBases.TrimExcess();
            this.ChildTriggerScopes.Clear();
            this.ChildTriggerScopes.TrimExcess();
            this.ControlBindingSource = null;
            this.DataContext = null;

            //解除本对象与父级的引用关系
            this.parentControlBase = null;
            this.parentTriggerScope = null;

            // Disposed bubbles, so ancestors can observe a descendant being disposed.
            this.RaiseEvent(new RoutedEventArgs(DisposedEvent, this));
        }
        /// <summary>
        /// 当组件释放资源时发生，如界面关闭;
        /// </summary>
        public static readonly RoutedEvent DisposedEvent = EventManager.RegisterRoutedEvent("Disposed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ControlBase));
        #endregion

    }
}
