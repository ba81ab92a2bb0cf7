/*
 * A WPF user control that hides itself whenever the mouse moves over it and lets callers raise
 * property-change notifications for its bindings.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.TechnicalAnalysis;

namespace Cubic.TechnicalAnalysis
{
    public partial class ToolTip : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ToolTip()
        {
            InitializeComponent();
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            // Hidden keeps the control's layout space, unlike Collapsed; the tunneling preview
            // event fires before child elements see the move.
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        public void OnPropertyChanged(String propertyName)
        {
            // The event is null until something subscribes, so calls with no listeners do nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
