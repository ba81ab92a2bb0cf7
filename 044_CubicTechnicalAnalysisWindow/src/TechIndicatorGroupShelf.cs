/*
 * Shelf window that hosts an accordion loaded from XAML and exposes two bindable properties: a
 * collection of technical indicators and a selected formula. The constructor loads the XAML and
 * subscribes to size changes. The accordion is only looked up on first activation, so resizes
 * before then have no effect. After that, each resize stretches the accordion to the shelf. On
 * dispose, the accordion's selection is cleared before the base cleanup runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.TechnicalAnalysisWindow
{
    public class TechIndicatorGroupShelf:WindowBase
    {
        #region Property
        /// <summary>
        /// Binds two-way by default, is journaled, and routes changes through the shared
        /// ControlBase callback.
        /// </summary>
        public static readonly DependencyProperty TechIndicatorGroupsProperty =
            DependencyProperty.Register("TechIndicatorGroups", typeof(ObservableCollection<TechIndicator>), typeof(TechIndicatorGroupShelf), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<TechIndicator> TechIndicatorGroups
        {
            get { return (ObservableCollection<TechIndicator>)GetValue(TechIndicatorGroupsProperty); }
            set { SetValue(TechIndicatorGroupsProperty, value); }
        }

        public event PropertyChangedHandler TechIndicatorGroupsChanged;

        public static readonly DependencyProperty SelectedTechIndicatorGroupProperty =
            DependencyProperty.Register("SelectedTechIndicatorGroup", typeof(TechIndicatorFormula), typeof(TechIndicatorGroupShelf), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public TechIndicatorFormula SelectedTechIndicatorGroup
        {
            get { return (TechIndicatorFormula)GetValue(SelectedTechIndicatorGroupProperty); }
            set { SetValue(SelectedTechIndicatorGroupProperty, value); }
        }

        public event PropertyChangedHandler SelectedTechIndicatorGroupChanged;

        #endregion

        public TechIndicatorGroupShelf()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("TechIndicatorGroupShelf.xaml", System.UriKind.Relative));
            this.SizeChanged += new SizeChangedEventHandler(TechIndicatorGroupShelf_SizeChanged);
        }
        
        private Accordion accordion;

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // Assigned here rather than in the constructor, so until first activation the size
            // handler does nothing.
            accordion = GetElementByName<Accordion>("accordion");
        }

        private void TechIndicatorGroupShelf_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (accordion != null)
            {
                accordion.Height = this.ActualHeight;
                // Width comes from the event's new size, while height uses ActualHeight.
                accordion.Width = e.NewSize.Width;
            }
        }

        public override void OnDispose()
        {
            if (accordion != null)
            {
                // ZeroOrOne is set first so that an index of -1, meaning no selected item, is
                // permitted.
                accordion.SelectionMode = AccordionSelectionMode.ZeroOrOne;
                accordion.SelectedIndex = -1;
            }
            base.OnDispose();
        }
    }
}
