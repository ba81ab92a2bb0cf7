/*
 * A designer host for a single child element. WinForms controls are wrapped in a WFControlHost
 * before they become Content. Two bindable flags show or hide the template's scroll bars. A
 * template rectangle named UpLayer sits at z-index 2 above the content, or at 0 with no hit
 * testing, and Select and UnSelect restyle it as a selection highlight. The template parts are
 * looked up in OnApplyTemplate. Select, UnSelect and InputTest use them without null checks, so
 * the template must be applied before these are called. Serialization and trigger-scope
 * enumeration both look through the content to the real child.
 */
using System;
using System.Activities.Presentation;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using QuadeRia.Common.Helpers;

namespace Cubic.Wizard
{
    /// <summary>
    /// Lets XAML put one child directly inside the tag; that child is assigned to Content.
    /// </summary>
    [ContentProperty("Content")]
    public class Container : WindowBase, IDesignerTool
    {
        /// <summary>
        /// Defaults to false and binds two-way by default. Changes are routed through the base
        /// class's DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollableProperty = DependencyProperty.Register("HorizontalScrollable", typeof(bool), typeof(Container), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Inside Cubic.Wizard this resolves to the namespace's own SerializableAttribute, not
        /// System.SerializableAttribute, which cannot be applied to properties.
        /// </summary>
        [Serializable]
        public bool HorizontalScrollable
        {
            get { return (bool)GetValue(HorizontalScrollableProperty); }
            set { SetValue(HorizontalScrollableProperty, value); }
        }
        public event PropertyChangedHandler HorizontalScrollableChanged;

        /// <summary>
        /// Vertical counterpart of HorizontalScrollable, with the same default and options.
        /// </summary>
        public static readonly DependencyProperty VerticalScrollableProperty = DependencyProperty.Register("VerticalScrollable", typeof(bool), typeof(Container), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        [Serializable]
        public bool VerticalScrollable
        {
            get { return (bool)GetValue(VerticalScrollableProperty); }
            set { SetValue(VerticalScrollableProperty, value); }
        }
        public event PropertyChangedHandler VerticalScrollableChanged;

        /// <summary>
        /// Template parts are null until OnApplyTemplate has looked them up.
        /// </summary>
        private ScrollViewer ScrollViewer { get; set; }
        
        private Rectangle UpLayer { get; set; }
        private Border Root { get; set; }

        /// <summary>
        /// When true, GetSelectItem falls back to this container if no nested selection is found.
        /// </summary>
        public bool IsDefaultSelect { get; set; }

        static Container()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Container), new FrameworkPropertyMetadata(typeof(Container)));
        }

        public Container()
        {
            // These handlers push each flag into the ScrollViewer whenever the matching event
            // fires.
            HorizontalScrollableChanged += new PropertyChangedHandler(Container_HorizontalScrollableChanged);
            VerticalScrollableChanged += new PropertyChangedHandler(Container_VerticalScrollableChanged);
            IsDefaultSelect = false;
        }

        void Container_VerticalScrollableChanged()
        {
            // The flag can change before the template is applied, when no ScrollViewer exists yet;
            // OnApplyTemplate re-syncs it later.
            if (ScrollViewer != null)
            {
                // False uses Hidden rather than Disabled, so only the bar is hidden.
                ScrollViewer.VerticalScrollBarVisibility = VerticalScrollable ? ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden;
            }
        }

        void Container_HorizontalScrollableChanged()
        {
            if (ScrollViewer != null)
            {
                ScrollViewer.HorizontalScrollBarVisibility = HorizontalScrollable ? ScrollBarVisibility.Visible : ScrollBarVisibility.Hidden;
            }
        }

        public override void OnApplyTemplate()
        {
            UpLayer = this.GetElementByName<Rectangle>("UpLayer");
            Root = this.GetElementByName<Border>("Root");
            ScrollViewer = this.GetElementByName<ScrollViewer>("ScrollViewer");

            // Re-applies both flags now that the ScrollViewer exists, because values set earlier
            // had nothing to act on.
            Container_VerticalScrollableChanged();
            Container_HorizontalScrollableChanged();

            if (UpLayer != null)
            {
                WindowBase wb = FindParentWindowBase();

                // The overlay goes to 0 when the parent window is not in DIY mode, or when the
                // content is not a ControlBase, or when it is an IDesignerTool; otherwise it goes
                // to 2. Example: in DIY mode with a ControlBase child that is not a designer tool,
                // the result is 2.
                Panel.SetZIndex(UpLayer, ((wb != null && !wb.InUserDIY) || (Content != null && (!(Content is ControlBase) || (Content is IDesignerTool))))?0:2);

                if (Panel.GetZIndex(UpLayer) == 0)
                {
                    // At z-index 0 the overlay stops taking mouse input, so the content receives
                    // it.
                    UpLayer.IsHitTestVisible = false;
                }
            }

            base.OnApplyTemplate();
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // The desired size ignores both the constraint and the content. It uses MinWidth and
            // MinHeight, or 20 for a NaN value; MinWidth 50 with MinHeight NaN gives 50×20.
            return new Size(double.IsNaN(MinWidth) ? 20 : MinWidth, double.IsNaN(MinHeight) ? 20 : MinHeight);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            return base.ArrangeOverride(arrangeBounds);
        }

        public override bool ShouldSerializeContent()
        {
            // Null content, or a WindowsFormsHost with no child, is not serialized.
            if (Content == null)
            {
                return false;
            }
            Type ctp = Content.GetType();
            // For a WindowsFormsHost, the type of the hosted WinForms child decides what happens.
            if (typeof(WindowsFormsHost).IsAssignableFrom(ctp))
            {
                WindowsFormsHost whoc = Content as WindowsFormsHost;
                if (whoc.Child == null)
                {
                    return false;
                }
                ctp = whoc.Child.GetType();
                // Control-base children that are not designer tools get the custom provider before
                // serialization, so their properties go through CustomSerializationDescriptor.
                if (typeof(IControlBase).IsAssignableFrom(ctp) && !typeof(IDesignerTool).IsAssignableFrom(ctp))
                {
                    CustomSerializationProvider.AddTypeDescriptionProvider(whoc.Child as IControlBase);
                }

            }else if (typeof(IControlBase).IsAssignableFrom(ctp) && !typeof(IDesignerTool).IsAssignableFrom(ctp))
            {
                CustomSerializationProvider.AddTypeDescriptionProvider(Content as IControlBase);
            }
            

            // Any other non-null content is serialized as it is.
            return true;
        }

        #region IDesinerTool Members

        public object GetSelectedComponent()
        {
            // Returns the hosted WinForms control, not its wrapper.
            if (Content is WFControlHost)
            {
                return (Content as WFControlHost).Child;
            }
            return Content;
        }

        public bool AppendComponent(object fe)
        {
            // WinForms controls must be wrapped before they can be WPF content; anything else,
            // including null, is assigned directly.
            if (fe is System.Windows.Forms.Control)
            {
                WFControlHost wfc = new WFControlHost();
                wfc.Child = fe as System.Windows.Forms.Control;
                Content = wfc;
            }else
            {
                Content = fe;
            }
            

            if (UpLayer != null)
            {
                // Follows the rule used in OnApplyTemplate but tests IControlBase and ignores the
                // window's DIY mode. A null argument gives 2.
                Panel.SetZIndex(UpLayer, (fe != null && (!(fe is IControlBase) || (fe is IDesignerTool)))?0:2);
            }

            return true;
        }

        public bool RemoveComponent(object fe)
        {
            // The argument is ignored; whatever content is present is cleared.
            Content = null;
            return true;
        }

        public void Select()
        {
            WindowBase wb = FindParentWindowBase();
            // Outside DIY mode the overlay drops behind the content with a faint 0.01 opacity. In
            // DIY mode it sits on top at half opacity as the selection highlight.
            if (wb != null && !wb.InUserDIY)
            {

                Panel.SetZIndex(UpLayer, 0);
                UpLayer.Fill = TryFindResource("DiyWindowLabel_Select_Background_ColorBrush") as SolidColorBrush;
                UpLayer.Opacity = 0.01;
                return;
            }
            Panel.SetZIndex(UpLayer, 2);
            UpLayer.Fill = TryFindResource("DiyWindowLabel_Select_Background_ColorBrush") as SolidColorBrush;
            UpLayer.Opacity = 0.5;
        }

        public void UnSelect()
        {
            // Only fades the overlay; its z-index is left unchanged.
            UpLayer.Opacity = 0.01;
        }

        public IInputElement InputTest(Point pos)
        {
            // The point is hit-tested against the template's Root border.
            return Root.InputHitTest(pos);
        }
        #endregion IDesignerTool Members
        /// <summary>
        /// 获取当前控件选中的子对象
        /// </summary>
        /// <returns></returns>
        public IDesignerTool GetSelectItem()
        {
            IDesignerTool cb = null;
            // Only a SplitPanel child is searched for a nested selection.
            if(Content!=null&&Content is SplitPanel)
            {
                SplitPanel sp = Content as SplitPanel;
                if(sp!=null&&sp.GetSelectItem()!=null)
                {
                    cb=   sp.GetSelectItem();
                }
            }
            if(cb == null && IsDefaultSelect)
            {
                return this;
            }
            return cb;
        }

        public override IEnumerable<ITriggerScope> EnumChildTriggerScopes()
        {
            // Empty content yields nothing. A trigger scope that is not a designer tool is yielded
            // itself. A designer-tool scope yields its children instead of itself. Any other
            // content is walked for ITriggerScope descendants in the WPF tree.
            if (Content == null)
            {
                yield break;
            }
            else if (Content is ITriggerScope && !(Content is IDesignerTool))
            {
                yield return Content as ITriggerScope;
                yield break;
            }
            else if (Content is ITriggerScope)
            {
                foreach (var v in (Content as ITriggerScope).EnumChildTriggerScopes())
                {
                    yield return v;
                }
            }
            else
            {
                foreach (ITriggerScope child in ViewHelper.EnumWPFChildObject<ITriggerScope>(Content as DependencyObject, false, true))
                {
                    yield return child;
                }
            }
        }
    }
}
