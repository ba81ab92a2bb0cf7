/*
 * Designs a custom window inside a root Container that is the control's content. A preview left
 * click finds the innermost IDesignerTool under the mouse, unselects the old tool and selects the
 * new one. Setting NewComponentInfo loads the component's DLL, creates the class, records the DLL
 * in Referrences and adds the instance to the selected tool. GetXamlString serializes Root with
 * the custom serialization flag set and returns the DLL list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Cubic.GlobalInfo;
using Component = Cubic.GlobalInfo.EntityClass.Component;

namespace Cubic.Wizard
{
    /// <summary>
    /// 自定义窗体设计器:以一个Container为根,点击选择其中的设计工具,向选中的工具加入或移除组件,
    /// 并把设计结果保存为XAML
    /// </summary>
    public class ViewDesigner : ContentControl
    {
        public ViewDesigner()
        {
            this.Referrences = new List<string>();
            this.Root = new Container { IsDefaultSelect = true };
            this.Content = this.Root;
            this.PreviewMouseLeftButtonDown += ViewDesigner_PreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// 设计的窗体根
        /// </summary>
        public Container Root { get; private set; }

        /// <summary>
        /// 当前选中的设计工具
        /// </summary>
        public IDesignerTool SelectedDesignTool { get; set; }

        /// <summary>
        /// 设计窗体引用的组件DLL
        /// </summary>
        public List<string> Referrences { get; set; }

        /// <summary>
        /// 设计窗体是否充满窗口(不固定宽高)
        /// </summary>
        public bool IsMaximized
        {
            // The design counts as maximized only when both Width and Height are NaN. Setting
            // false changes nothing.
            get { return double.IsNaN(Root.Width) && double.IsNaN(Root.Height); }
            set
            {
                if (value)
                {
                    Root.Width = Root.Height = double.NaN;
                }
            }
        }

        /// <summary>
        /// 设置后,创建该组件并加入选中的设计工具
        /// </summary>
        public Component NewComponentInfo
        {
            get { return newComponentInfo; }
            set
            {
                newComponentInfo = value;
                if (value == null)
                {
                    return;
                }
                // Binary is a path relative to GlobalContext.ExecutionPath. With true, GetType
                // throws when the class is not in the assembly.
                Assembly assembly = Assembly.LoadFrom(Path.Combine(GlobalContext.ExecutionPath, value.Binary));
                object component = Activator.CreateInstance(assembly.GetType(value.Class, true));
                // Each DLL is listed once, so the saved reference list has no repeats.
                if (!Referrences.Contains(value.Binary))
                {
                    Referrences.Add(value.Binary);
                }
                // An instance that is not a FrameworkElement is passed on as null.
                AppendComponent(component as FrameworkElement);
            }
        }
        private Component newComponentInfo;

        public void AppendComponent(FrameworkElement fe)
        {
            // The target is the clicked tool, then the root's selected item, then the root itself.
            IDesignerTool tool = SelectedDesignTool ?? Root.GetSelectItem() ?? Root;
            tool.AppendComponent(fe);
        }

        public void RemoveComponent()
        {
            // Nothing is removed while no tool is selected.
            if (SelectedDesignTool != null)
            {
                SelectedDesignTool.RemoveComponent(SelectedDesignTool.GetSelectedComponent());
            }
        }

        /// <summary>
        /// 设计结果的XAML;references为引用的组件DLL,以逗号分隔
        /// </summary>
        public string GetXamlString(out string references)
        {
            // Example: ["A.dll", "B.dll"] becomes "A.dll,B.dll".
            references = string.Join(",", Referrences);
            // The flag is on only while XamlWriter.Save runs. The finally resets it even when Save
            // throws.
            CustomSerializationProvider.InSerializationProcess = true;
            try
            {
                return XamlWriter.Save(Root);
            }
            finally
            {
                CustomSerializationProvider.InSerializationProcess = false;
            }
        }

        private void ViewDesigner_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The innermost designer tool under the mouse becomes the selection.
            DependencyObject element = Root.InputTest(e.GetPosition(Root)) as DependencyObject;
            while (element != null && !(element is IDesignerTool))
            {
                // Visuals climb the visual tree; other elements, such as content elements, climb
                // the logical tree.
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            IDesignerTool tool = element as IDesignerTool;
            // A click outside every tool, or on the tool already selected, leaves the selection as
            // it is.
            if (tool == null || tool == SelectedDesignTool)
            {
                return;
            }
            if (SelectedDesignTool != null)
            {
                SelectedDesignTool.UnSelect();
            }
            tool.Select();
            SelectedDesignTool = tool;
        }
    }
}
