/*
 * Declares the shared contracts of the wizard framework. They cover control serialization queries,
 * control commands, theme and icon resource lookup, and window creation by key or by path and
 * class. They also cover a designer component tree that can be cut, extended with tabs and given
 * view and working paths, designer tools with selection and hit testing, and trigger scopes linked
 * as parents and children. Delegates for size changes, triggers, property changes and item
 * validation accompany them. WindowManager.RestoreWindowState relies on
 * IWindowCreator.CreateWindowByKey and treats a null result as failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Cubic.Wizard
{
    public interface IControlBase
    {
        /// <summary>
        /// Returns a nullable bool, so an implementation can give no answer for a descriptor as
        /// well as yes or no.
        /// </summary>
        bool? ShouldSerializeProperty(System.ComponentModel.PropertyDescriptor pd);
    }

    /// <summary>
    /// 控件命令接口
    /// </summary>
    public interface IControlCommand
    {
        void SetControl(ControlBase cb);
        void SetBase(IControlCommand cc);
        void Execute(Object parameter);
    }

    /// <summary>
    /// 产品主题接口
    /// </summary>
    public interface IProductTheme
    {
        ResourceDictionary GetIconResourceDictionary(String themename);
        ResourceDictionary GetThemeResourceDictionary(String themename);
    }

    /// <summary>
    /// 属性变化事件
    /// </summary>
    public delegate void PropertyChangedHandler();

    /// <summary>
    /// 窗口创建器接口
    /// </summary>
    public interface IWindowCreator
    {
        /// <summary>
        /// RestoreWindowState passes its own parameters and repeatCreate values straight through to
        /// this method.
        /// </summary>
        WindowBase CreateWindowByKey(String name, String parameters = null, Boolean repeatCreate = false);
        WindowBase CreateWindow(String path, String clsWindow);
    }

    public interface IDesignerComponent
    {
        /// <summary>
        /// 增加组件
        /// </summary>
        bool AddComponent(IDesignerComponent fe);


        bool RemoveSelf();

        bool HorizontalCut();

        bool VerticalCut();

        bool AddTabControl();
        IDesignerComponent GetSelectedComponent();

        List<IDesignerComponent> DesignerComponents { get; set; }
        /// <summary>
        /// 预设组名
        /// </summary>
        String PriGroupName { get; set; }
        /// <summary>
        /// 视图中的路径
        /// </summary>
        String ViewContent { get; set; }
        /// <summary>
        /// 实际工作路径
        /// </summary>
        String RealContent { get; set; }
    }

    public interface IDesignerTool
    {
        /// <summary>
        /// 增加组件
        /// </summary>
        bool AppendComponent(object fe);

        bool RemoveComponent(object fe);

        void Select();

        void UnSelect();

        object GetSelectedComponent();

        IDesignerTool GetSelectItem();

        bool IsDefaultSelect { get; set; }

        /// <summary>
        /// Hit test at a point, returning the input element found there.
        /// </summary>
        IInputElement InputTest(Point pos);
    }
    /// <summary>
    /// 窗体元素尺寸变化事件委托
    /// </summary>
    /// <param name="leftTop">左上角点坐标</param>
    /// <param name="size">高宽尺寸</param>
    public delegate void SizeChangedHandler(Point leftTop, Size size);

    /// <summary>
    /// 触发器触发事件
    /// </summary>
    public delegate void TriggerHandler(TriggerInfo source, String name, Object value, String group);

    /// <summary>
    /// 控件仓库触发器接口定义
    /// </summary>
    public interface ITriggerScope
    {
        /// <summary>
        /// Together with FindParentTriggerScope, this gives each scope links both down to its
        /// children and up to its parent.
        /// </summary>
        List<ITriggerScope> ChildTriggerScopes { get; }
        ITriggerScope FindParentTriggerScope();
        IEnumerable<ITriggerScope> EnumChildTriggerScopes();
        void OnTrigger(TriggerInfo source, String name, Object value);
        /// <summary>
        /// Subscribers receive a TriggerHandler, whose signature carries a group argument that
        /// OnTrigger does not take.
        /// </summary>
        event TriggerHandler Triggered;
    }

    /// <summary>
    /// 项验证处理方法
    /// </summary>
    public delegate void ItemValidateHandler(object sender, ItemValidateArgs e);
}
